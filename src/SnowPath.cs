/*
 * Moves the object back and forth along the iTween path named SnowEffect, pausing for WaitTime
 * seconds when a pass completes. MoveSpeed is passed as the time of one pass in seconds, so a
 * larger value moves more slowly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SnowPath : MonoBehaviour
{

    public float WaitTime = 5;
    public float MoveSpeed = 10;
    // Start is called before the first frame update
    void Start()
    {
        iTween.MoveTo(gameObject, iTween.Hash(
            "path", iTweenPath.GetPath("SnowEffect"),
            "time", MoveSpeed,
            "easetype", iTween.EaseType.easeInOutSine,
            "looptype", iTween.LoopType.pingPong,
             "oncomplete", "PauseTween",
            "oncompletetarget", gameObject));
       


    }

    /// <summary>
    /// iTween calls this by name through the oncomplete setting; it hands off to the coroutine
    /// overload, which pauses, waits WaitTime, then resumes the tween.
    /// </summary>
    void PauseTween()
    {
        StartCoroutine(PauseTween(WaitTime));
    }

    IEnumerator PauseTween(float waitTime)
    {
        iTween.Pause(this.gameObject);
        yield return new WaitForSeconds(waitTime);
        iTween.Resume(this.gameObject);
    }
}
