// Stand-in for the DOTween asset (DG.Tweening): DOMove with SetEase, SetDelay and OnComplete. The
// tweens are moved by a hidden runner object, as the asset's own [DOTween] object does.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear }

    public delegate void TweenCallback();

    public class Tweener
    {
        internal Transform target;
        internal Vector3 start, end;
        internal float duration, delay, elapsed;
        internal bool started;
        internal TweenCallback onComplete;

        /// <summary>
        /// The ease is ignored in this stub, so every tween moves linearly, unlike DOTween, which
        /// applies the chosen ease to the motion.
        /// </summary>
        public Tweener SetEase(Ease ease) => this;
        public Tweener SetDelay(float delay) { this.delay = delay; return this; }
        public Tweener OnComplete(TweenCallback action) { onComplete = action; return this; }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            var t = new Tweener { target = target, end = endValue, duration = duration };
            DOTweenComponent.Add(t);
            return t;
        }
    }

    public class DOTweenComponent : MonoBehaviour
    {
        static DOTweenComponent runner;
        readonly List<Tweener> tweens = new List<Tweener>();

        internal static void Add(Tweener t)
        {
            if (runner == null)
            {
                var go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                runner = go.AddComponent<DOTweenComponent>();
            }
            runner.tweens.Add(t);
        }

        void Update()
        {
            foreach (var t in tweens.ToArray())
            {
                if (t.target == null) { tweens.Remove(t); continue; }
                t.elapsed += Time.deltaTime;
                if (t.elapsed < t.delay) continue;
                if (!t.started) { t.started = true; t.start = t.target.position; }
                float k = t.duration > 0 ? Mathf.Clamp01((t.elapsed - t.delay) / t.duration) : 1;
                t.target.position = Vector3.Lerp(t.start, t.end, k);
                if (k >= 1)
                {
                    tweens.Remove(t);
                    t.onComplete?.Invoke();
                }
            }
        }
    }
}
