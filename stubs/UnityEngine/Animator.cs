// Stand-in for the Unity engine's animation: an Animator holds parameters and the states that the
// host registers, as the controller asset would. The first registered state whose bool is true (or
// whose trigger was set) runs; it calls its StateMachineBehaviours on entry and exit, and sends its
// clip's events by name to the animator's object, again on each loop.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }

    /// <summary>
    /// Empty here, and every behaviour call passes default with layer 0; Unity's AnimatorStateInfo
    /// carries the state's hash, length and normalized time.
    /// </summary>
    public struct AnimatorStateInfo { }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    /// <summary>A clip asset: its length and the events it sends.</summary>
    public class AnimationClip : Object
    {
        public float length = 1;
        public AnimationEvent[] events = new AnimationEvent[0];

        public AnimationClip(string name, float length, params (float time, string function)[] events)
        {
            this.name = name;
            this.length = length;
            this.events = events.Select(e => new AnimationEvent { time = e.time, functionName = e.function }).ToArray();
        }
    }

    [Serializable]
    public class AnimatorState
    {
        public string name, parameter, blendParameter;
        public bool trigger;
        /// <summary>One clip, or one per whole value of the blend parameter, each with its speed parameter.</summary>
        public List<AnimationClip> clips = new List<AnimationClip>();
        public List<string> speedParameters = new List<string>();
        public List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();

        /// <summary>Host: plays clips[n] for the whole value n of the blend parameter, at the speed
        /// that speedParameters[n] names (1 when it is null or not set).</summary>
        public AnimatorState Blend(string parameter, AnimationClip[] clips, params string[] speedParameters)
        {
            blendParameter = parameter;
            this.clips = clips.ToList();
            this.speedParameters = clips.Select((c, i) => i < speedParameters.Length ? speedParameters[i] : null).ToList();
            return this;
        }
    }

    public class Animator : Behaviour
    {
        public List<AnimatorState> states = new List<AnimatorState>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly HashSet<string> triggers = new HashSet<string>();
        readonly Dictionary<AvatarIKGoal, (Vector3 position, Quaternion rotation, float positionWeight, float rotationWeight)> ik =
            new Dictionary<AvatarIKGoal, (Vector3, Quaternion, float, float)>();
        AnimatorState current;
        AnimationClip clip;
        float stateTime;
        bool finished;

        /// <summary>Host: registers a state, as the controller asset holds it; earlier states win.</summary>
        public AnimatorState AddState(string name, string parameter, bool trigger, AnimationClip clip, params StateMachineBehaviour[] behaviours)
        {
            var s = new AnimatorState { name = name, parameter = parameter, trigger = trigger, behaviours = behaviours.ToList() };
            s.clips.Add(clip);
            s.speedParameters.Add(null);
            states.Add(s);
            return s;
        }

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out var v) ? v : 0;
        public void SetTrigger(string name) => triggers.Add(name);
        public void SetIKPosition(AvatarIKGoal goal, Vector3 p) => ik[goal] = (p, IK(goal).rotation, IK(goal).positionWeight, IK(goal).rotationWeight);
        public void SetIKRotation(AvatarIKGoal goal, Quaternion r) => ik[goal] = (IK(goal).position, r, IK(goal).positionWeight, IK(goal).rotationWeight);
        public void SetIKPositionWeight(AvatarIKGoal goal, float w) => ik[goal] = (IK(goal).position, IK(goal).rotation, w, IK(goal).rotationWeight);
        public void SetIKRotationWeight(AvatarIKGoal goal, float w) => ik[goal] = (IK(goal).position, IK(goal).rotation, IK(goal).positionWeight, w);
        public (Vector3 position, Quaternion rotation, float positionWeight, float rotationWeight) IK(AvatarIKGoal goal) =>
            ik.TryGetValue(goal, out var v) ? v : (Vector3.zero, Quaternion.identity, 0, 0);

        internal void Step(float dt)
        {
            var next = states.FirstOrDefault(s => s.trigger ? (s == current && !finished) || triggers.Contains(s.parameter) : GetBool(s.parameter));
            if (next != current)
            {
                var old = current;
                current = next;
                if (old != null) foreach (var b in old.behaviours) b.OnStateExit(this, default, 0);
                if (next != null)
                {
                    if (next.trigger) triggers.Remove(next.parameter);
                    stateTime = 0;
                    finished = false;
                    // A blend tree in Unity mixes neighbouring clips by weight and follows the
                    // parameter as it changes; this stub plays only the one clip nearest the
                    // value, fixed on entry, so a blend value of 1.6 over three clips rounds to 2
                    // and plays clips[2] until the state is left.
                    int i = next.blendParameter == null ? 0 : (int)Mathf.Clamp((float)Math.Round(GetFloat(next.blendParameter)), 0, next.clips.Count - 1);
                    clip = next.clips[i];
                    Events(-1, 0);
                    foreach (var b in next.behaviours) b.OnStateEnter(this, default, 0);
                }
            }
            if (current != null && current == next)
            {
                int i = current.clips.IndexOf(clip);
                string speed = current.speedParameters[i];
                float t0 = stateTime;
                stateTime += dt * (speed != null && floats.ContainsKey(speed) ? floats[speed] : 1);
                Events(t0, Math.Min(stateTime, clip.length));
                if (stateTime >= clip.length)
                {
                    if (current.trigger) finished = true;
                    else
                    {
                        stateTime -= clip.length;
                        Events(-1, stateTime);
                    }
                }
            }
            // Sent every step whether or not any IK pass is on; Unity calls OnAnimatorIK only for
            // layers with IK Pass enabled, once per such layer.
            Host.Message(gameObject, "OnAnimatorIK", 0, false);
        }

        void Events(float after, float upTo)
        {
            foreach (var e in clip.events.Where(e => e.time > after && e.time <= upTo))
                if (current != null && !destroyed) Host.Message(gameObject, e.functionName, null, true);
        }
    }
}
