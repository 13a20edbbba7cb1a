// Stand-in for the Unity engine's player loop: the part of the engine that runs the scripts.
// The host program (example/) registers a builder per build index, marks prefabs, and steps
// frames; everything else here is called by the engine types themselves.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Runs scripts the way the engine's player loop does, for a host program that registers scene
    /// builders with AddScene, loads one with LoadScene, then calls Step once per frame. All of its
    /// state is static: the object list, coroutines, pending Invoke calls and two destroy queues,
    /// and Reset clears it. GameObject, Component and Behaviour call back into Register, Added,
    /// ActiveChanged and EnabledChanged, which send Awake, OnEnable and OnDisable by reflection
    /// through Call unless a Build is under way. Instantiate copies a hierarchy by reflection and
    /// re-points references inside it at the copies. Step runs one frame in a fixed order: Start,
    /// physics, host input, Update, coroutines, Invoke, animators, end-of-frame coroutines,
    /// destroys, then a pending scene load.
    /// </summary>
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal int resumeFrame;
        internal float resumeTime = float.MinValue;
        internal bool endOfFrame, done;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame { }

    public static class Host
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, float due, int frame)> invokes = new List<(MonoBehaviour, string, float, int)>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<(Object obj, float due)> timedDestroys = new List<(Object, float)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static int building, orderCounter;
        internal static int activeScene = -1;
        internal static AsyncOperation pendingLoad;

        /// <summary>Every exception a script threw, and every error it logged, in order.</summary>
        public static readonly List<string> Errors = new List<string>();

        public static void AddScene(int buildIndex, Action build) => scenes[buildIndex] = build;
        public static int ActiveScene => activeScene;

        /// <summary>Live objects of the running scenes, in creation order (prefabs are not among them).</summary>
        public static IEnumerable<GameObject> Live() => objects.Where(g => !g.destroyed).ToList();

        /// <summary>Takes an object and its children out of the scene: a prefab, never found or updated.</summary>
        public static GameObject Prefab(GameObject go)
        {
            foreach (var t in go.transform.Subtree()) { t.gameObject.inScene = false; objects.Remove(t.gameObject); }
            return go;
        }

        /// <summary>Runs f with the lifecycle held back, as while a scene or prefab asset is read.</summary>
        static T Build<T>(Func<T> f)
        {
            building++;
            try { return f(); } finally { building--; }
        }

        internal static int NextOrder() => orderCounter++;

        internal static void Register(GameObject go)
        {
            go.inScene = true;
            objects.Add(go);
        }

        /// <summary>Destroys everything, even objects kept across scenes: a fresh start for a test.</summary>
        public static void Reset()
        {
            // A script's OnDisable may make a singleton anew while everything goes, so this repeats.
            for (int pass = 0; pass < 3 && objects.Count > 0; pass++)
                foreach (var g in objects.Where(g => g.transform.parent is null).ToList()) DestroyNow(g);
            objects.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear(); timedDestroys.Clear();
            pendingLoad = null; activeScene = -1; Errors.Clear();
            Time.Reset(); Input.Reset();
            Physics.contacts.Clear();
        }

        /// <summary>Loads a build index at once, outside the frame step (the start of the program).</summary>
        public static void LoadScene(int buildIndex)
        {
            foreach (var g in objects.Where(g => g.transform.parent is null && !Kept(g)).ToList()) DestroyNow(g);
            objects.RemoveAll(g => g.destroyed);
            activeScene = buildIndex;
            Build(() => { scenes[buildIndex](); return 0; });
            foreach (var g in objects.Where(g => g.transform.parent is null).ToList()) Awaken(g);
        }

        static bool Kept(GameObject g) => g.dontDestroy || (g.hideFlags & HideFlags.DontSave) == HideFlags.DontSave;

        // ---- lifecycle ----

        internal static void Added(Component c)
        {
            if (c is MonoBehaviour mb && building == 0 && c.gameObject.inScene && c.gameObject.activeInHierarchy) AwakeEnable(mb);
        }

        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            if (building > 0 || !go.inScene) return;
            bool now = go.activeInHierarchy;
            if (!wasActive && now) Awaken(go);
            else if (wasActive && !now) Disable(go);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || building > 0 || !b.gameObject.inScene || !b.gameObject.activeInHierarchy) return;
            if (b.enabled) AwakeEnable(mb);
            else if (mb.enableCalled) { mb.enableCalled = false; Call(mb, "OnDisable"); }
        }

        static void Awaken(GameObject go)
        {
            foreach (var t in go.transform.Subtree().ToList())
                foreach (var c in t.gameObject.components.ToList())
                    if (c is MonoBehaviour mb && !mb.destroyed && t.gameObject.activeInHierarchy) AwakeEnable(mb);
        }

        static void AwakeEnable(MonoBehaviour mb)
        {
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            if (mb.enabled && !mb.enableCalled && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.enableCalled = true;
                Call(mb, "OnEnable");
            }
        }

        static void Disable(GameObject go)
        {
            foreach (var t in go.transform.Subtree().ToList())
                foreach (var mb in t.gameObject.components.OfType<MonoBehaviour>().ToList())
                {
                    if (mb.enableCalled) { mb.enableCalled = false; Call(mb, "OnDisable"); }
                    StopCoroutines(mb);
                }
        }

        // ---- destroy ----

        internal static void Destroy(Object obj, float t)
        {
            if (!obj) return;
            if (t > 0) timedDestroys.Add((obj, Time.time + t));
            else if (!destroyQueue.Contains(obj)) destroyQueue.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                var tree = go.transform.Subtree().Select(t => t.gameObject).ToList();
                if (go.activeInHierarchy && go.inScene) Disable(go);
                foreach (var g in tree)
                    foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
                        if (mb.awoken) Call(mb, "OnDestroy");
                go.transform.m_Parent?.children.Remove(go.transform);
                go.transform.m_Parent = null;
                foreach (var g in tree)
                {
                    g.destroyed = true;
                    foreach (var c in g.components) c.destroyed = true;
                    objects.Remove(g);
                }
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour mb)
                {
                    if (mb.enableCalled) { mb.enableCalled = false; Call(mb, "OnDisable"); }
                    StopCoroutines(mb);
                    if (mb.awoken) Call(mb, "OnDestroy");
                }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else obj.destroyed = true;
        }

        // ---- instantiate ----

        internal static T Clone<T>(T original, Transform parent, Vector3? position, Quaternion? rotation) where T : Object
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            if (!(original is GameObject) && !(original is Component))
                return (T)(object)CloneFields(original, new Dictionary<object, object>(), original.GetType());
            var source = original as GameObject ?? ((Component)(object)original).gameObject;
            var map = new Dictionary<object, object>();
            GameObject copy = Build(() =>
            {
                var root = CloneTree(source, map);
                foreach (var pair in map.ToList())
                    if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map);
                root.name = source.name + "(Clone)";
                if (parent != null) root.transform.SetParent(parent, false);
                if (position.HasValue) root.transform.position = position.Value;
                if (rotation.HasValue) root.transform.rotation = rotation.Value;
                return root;
            });
            if (copy.activeInHierarchy && building == 0) Awaken(copy);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            var isRect = src.transform is RectTransform;
            var go = new GameObject(src.name, isRect ? new[] { typeof(RectTransform) } : Type.EmptyTypes)
            {
                tag = src.tag, m_Active = src.m_Active, hideFlags = src.hideFlags
            };
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            foreach (var c in src.components.Where(c => !(c is Transform)))
                map[c] = go.AddComponent(c.GetType());
            foreach (var child in src.transform.children.ToList())
                CloneTree(child.gameObject, map).transform.SetParent(go.transform, false);
            return go;
        }

        /// <summary>Copies the serialized fields (public or [SerializeField]), re-pointing references
        /// into the copied hierarchy at the copies, as the engine does.</summary>
        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            for (var type = src.GetType(); type != null && type != typeof(Component) && type != typeof(object); type = type.BaseType)
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || !(f.IsPublic || f.IsDefined(typeof(SerializeField)))) continue;
                    if (TryCloneValue(f.GetValue(src), map, out var v)) f.SetValue(dst, v);
                }
        }

        static bool TryCloneValue(object v, Dictionary<object, object> map, out object result)
        {
            result = v;
            // Null and value-type fields are copied as they stand, so a struct comes across whole
            // with its private fields and a null [Serializable] class field stays null; Unity's
            // serializer copies only a struct's serialized fields and fills a null serializable
            // class field with a new instance.
            if (v == null || v is string || v.GetType().IsValueType) return true;
            if (v is Object o) { if (map.TryGetValue(o, out var m)) result = m; return true; }
            if (v is Array a)
            {
                var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) if (TryCloneValue(a.GetValue(i), map, out var e)) copy.SetValue(e, i);
                result = copy;
                return true;
            }
            var type = v.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)v) list.Add(TryCloneValue(item, map, out var e) ? e : null);
                result = list;
                return true;
            }
            if (Attribute.IsDefined(type, typeof(SerializableAttribute), false) && type.Assembly != typeof(object).Assembly)
            {
                result = CloneFields(v, map, type);
                return true;
            }
            return false;
        }

        static object CloneFields(object v, Dictionary<object, object> map, Type type)
        {
            var copy = Activator.CreateInstance(type, true);
            CopyFields(v, copy, map);
            return copy;
        }

        // ---- coroutines, invoke, messages ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var co in coroutines.Where(c => c.owner == (object)owner)) co.done = true;
        }

        static void Advance(Coroutine co)
        {
            co.endOfFrame = false;
            while (!co.done)
            {
                var top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Fail(e); co.done = true; return; }
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) co.done = true;
                    continue;
                }
                switch (top.Current)
                {
                    case IEnumerator nested: co.stack.Push(nested); continue;
                    case WaitForSeconds w: co.resumeTime = Time.time + w.seconds; co.resumeFrame = Time.frameCount + 1; return;
                    case WaitForEndOfFrame _: co.endOfFrame = true; return;
                    // Any other yielded value waits one frame here, including a Coroutine returned
                    // by StartCoroutine; in Unity that makes the caller wait until the other
                    // coroutine has finished.
                    default: co.resumeTime = float.MinValue; co.resumeFrame = Time.frameCount + 1; return;
                }
            }
        }

        internal static void Invoke(MonoBehaviour owner, string method, float time) =>
            invokes.Add((owner, method, Time.time + time, Time.frameCount));

        static MethodInfo Find(Type type, string name, int parameters)
        {
            var key = (type, name, parameters);
            if (methods.TryGetValue(key, out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == parameters);
            return methods[key] = m;
        }

        /// <summary>Calls a method by name on a script, as the engine's messages do.</summary>
        internal static bool Call(object target, string name, params object[] args)
        {
            var m = Find(target.GetType(), name, args.Length);
            if (m == null) return false;
            try
            {
                var ps = m.GetParameters();
                var converted = args.Select((a, i) => a is IConvertible && ps[i].ParameterType != a.GetType() && ps[i].ParameterType.IsPrimitive
                    ? Convert.ChangeType(a, ps[i].ParameterType) : a).ToArray();
                m.Invoke(target, converted);
            }
            catch (TargetInvocationException e) { Fail(e.InnerException); }
            return true;
        }

        internal static bool Message(GameObject go, string name, object value, bool requireReceiver)
        {
            bool any = false;
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
                any |= value == null ? Call(mb, name) || Call(mb, name, new object[] { null }) : Call(mb, name, value) || Call(mb, name);
            if (!any && requireReceiver) Debug.LogError($"SendMessage {name} has no receiver!");
            return any;
        }

        internal static void Fail(Exception e)
        {
            Errors.Add(e.ToString());
            Console.Error.WriteLine(e);
        }

        // ---- the frame ----

        /// <summary>One frame of dt seconds of real time (scaled by Time.timeScale for the game). The
        /// host's input (a click, a pointer) is handled first in the update, as the event system's is;
        /// what it creates starts in the next frame.</summary>
        public static void Step(float dt, Action input = null)
        {
            Time.Advance(dt);
            RunStarts();
            // Physics steps exactly once per Step here. Unity runs physics on a fixed timestep,
            // zero or several times a frame, and sends FixedUpdate, which this loop never sends.
            Physics.Step(objects.Where(g => !g.destroyed && g.activeInHierarchy).ToList());
            try { input?.Invoke(); } catch (Exception e) { Fail(e); }
            // Only Update is sent each frame here, whereas Unity also sends LateUpdate after
            // Update, coroutines and animation.
            foreach (var mb in Scripts()) if (mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "Update");
            foreach (var co in coroutines.ToList())
                if (!co.done && !co.endOfFrame && Time.frameCount >= co.resumeFrame && Time.time >= co.resumeTime) Advance(co);
            foreach (var inv in invokes.ToList())
                if (inv.due <= Time.time && inv.frame < Time.frameCount)
                {
                    invokes.Remove(inv);
                    if (inv.owner) Call(inv.owner, inv.method);
                }
            foreach (var anim in objects.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components.OfType<Animator>()).ToList())
                if (anim.enabled && !anim.destroyed) anim.Step(Time.deltaTime);
            foreach (var co in coroutines.ToList()) if (!co.done && co.endOfFrame) Advance(co);
            coroutines.RemoveAll(c => c.done || !c.owner);
            foreach (var t in timedDestroys.Where(t => t.due <= Time.time).ToList()) { timedDestroys.Remove(t); Destroy(t.obj, 0); }
            while (destroyQueue.Count > 0)
            {
                var o = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(o);
            }
            if (pendingLoad != null)
            {
                // Progress rises by a fixed 0.3 per frame, so from 0 a load takes four Steps (0.3,
                // 0.6, 0.9, then 1); in Unity progress follows the real loading.
                pendingLoad.progress = Math.Min(1f, pendingLoad.progress + 0.3f);
                if (pendingLoad.progress >= 1f)
                {
                    int index = pendingLoad.buildIndex;
                    pendingLoad = null;
                    LoadScene(index);
                }
            }
        }

        static List<MonoBehaviour> Scripts() =>
            objects.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        static void RunStarts()
        {
            for (var pending = Pending(); pending.Count > 0; pending = Pending())
                foreach (var mb in pending)
                    if (!mb.started && !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy)
                    {
                        mb.started = true;
                        Call(mb, "Start");
                    }
        }

        static List<MonoBehaviour> Pending() => Scripts().Where(mb => !mb.started && mb.enabled).ToList();

        internal static AsyncOperation LoadAsync(int buildIndex)
        {
            if (!scenes.ContainsKey(buildIndex)) throw new ArgumentException($"Scene with build index {buildIndex} is not in the build.");
            return pendingLoad = new AsyncOperation { buildIndex = buildIndex };
        }
    }
}
