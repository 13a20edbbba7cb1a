// Stand-in for the Unity engine's UI: Canvas, Sprite, UnityEvent with the persistent calls that a
// prefab's buttons hold (re-pointed at the copy when the prefab is instantiated), UnityEngine.UI's
// Text, Image and Button, and EventSystems' pointer-down/up bindings. Nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        public Camera worldCamera;
        public float planeDistance = 100;
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string methodName;
        public object argument;
    }

    [Serializable]
    public class UnityEvent
    {
        public List<PersistentCall> calls = new List<PersistentCall>();
        readonly List<UnityAction> listeners = new List<UnityAction>();

        /// <summary>Host: a call kept with the prefab, as the inspector binds a button.</summary>
        public void AddCall(Object target, string methodName, object argument = null) =>
            calls.Add(new PersistentCall { target = target, methodName = methodName, argument = argument });
        public void AddListener(UnityAction call) => listeners.Add(call);

        public void Invoke()
        {
            foreach (var c in calls.ToArray())
                if (c.target && !(c.argument == null ? Host.Call(c.target, c.methodName) : Host.Call(c.target, c.methodName, c.argument)))
                    Debug.LogError($"{c.target.GetType().Name} has no method {c.methodName}");
            foreach (var l in listeners.ToArray()) l();
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        /// <summary>No renderer: the alpha is set at once.</summary>
        public float alpha = 1;
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => this.alpha = alpha;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>Pointer bindings, called by the host when the pointer goes down or up on the object.</summary>
    public class EventTrigger : MonoBehaviour
    {
        public UnityEvent pointerDown = new UnityEvent(), pointerUp = new UnityEvent();
    }
}

namespace UnityEngine.AI
{
    /// <summary>Named by a using line only.</summary>
    public class NavMeshAgent : Behaviour { }
}
