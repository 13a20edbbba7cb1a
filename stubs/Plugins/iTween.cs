// Stand-in for the iTween asset: MoveTo along a path given with Hash(...), Stop, Pause, Resume, and
// iTweenPath, whose named paths are registered when the path object is enabled.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInOutSine }
    public enum LoopType { none, loop, pingPong }

    Vector3[] path;
    float time = 1, t;
    EaseType ease;
    LoopType loop;
    string onComplete;
    GameObject onCompleteTarget;
    bool paused, backwards;

    public static Hashtable Hash(params object[] args)
    {
        var h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        var tween = target.AddComponent<iTween>();
        tween.path = (Vector3[])args["path"];
        tween.time = Convert.ToSingle(args["time"] ?? 1f);
        tween.ease = (EaseType)(args["easetype"] ?? EaseType.linear);
        tween.loop = (LoopType)(args["looptype"] ?? LoopType.none);
        tween.onComplete = (string)args["oncomplete"];
        tween.onCompleteTarget = (GameObject)args["oncompletetarget"] ?? target;
    }

    public static void Stop(GameObject target)
    {
        foreach (var tween in target.GetComponents<iTween>()) Destroy(tween);
    }

    public static void Pause(GameObject target)
    {
        foreach (var tween in target.GetComponents<iTween>()) tween.paused = true;
    }

    public static void Resume(GameObject target)
    {
        foreach (var tween in target.GetComponents<iTween>()) tween.paused = false;
    }

    void Update()
    {
        if (paused || path == null || path.Length == 0) return;
        t = Mathf.Clamp01(t + Time.deltaTime / time);
        float k = ease == EaseType.easeInOutSine ? (float)(1 - Math.Cos(Math.PI * t)) / 2 : t;
        transform.position = PointOnPath(backwards ? 1 - k : k);
        if (t < 1) return;
        t = 0;
        if (loop == LoopType.pingPong) backwards = !backwards;
        if (onComplete != null) onCompleteTarget.SendMessage(onComplete);
        if (loop == LoopType.none) Destroy(this);
    }

    /// <summary>
    /// Joins the nodes with straight segments, each taking an equal share of the time, unlike
    /// iTween, which moves along a smooth curve through the path's nodes.
    /// </summary>
    Vector3 PointOnPath(float k)
    {
        if (path.Length == 1) return path[0];
        float f = k * (path.Length - 1);
        int i = Math.Min((int)f, path.Length - 2);
        return Vector3.Lerp(path[i], path[i + 1], f - i);
    }
}

public class iTweenPath : MonoBehaviour
{
    static readonly Dictionary<string, Vector3[]> paths = new Dictionary<string, Vector3[]>();
    public string pathName = "";
    public List<Vector3> nodes = new List<Vector3>();

    void OnEnable() => paths[pathName] = nodes.ToArray();

    public static Vector3[] GetPath(string requestedName) => paths.TryGetValue(requestedName, out var p) ? p : null;
}
