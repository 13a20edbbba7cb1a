/*
 * Moves a UI booster toward a chosen position and destroys it when the move finishes.
 * MoveBoosterToCorner picks the target by index, stops any iTween on the object and the pending
 * coroutine, then starts a DOTween move that calls DestroyThis on completion. Start schedules a
 * move to the return position after six seconds, in case nothing else moves it first.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class MoveBooster : MonoBehaviour
{
    public float moveTime = 1;
    public bool moveBooster=false;
    public GameObject TargetObj;
    Vector2 startPos;
    public Vector3 BulletstargetPos;
    public Vector3 HealthstargetPos;
    public Vector3 ReloadTargetPos;
    public Vector3 ReturntargetPos;
    public Vector3 targetPos;

    RectTransform m_RectTransform;
   
    // Start is called before the first frame update

    void Start()
    {
        m_RectTransform = GetComponent<RectTransform>();
        StartCoroutine(moveback());
    }

    // Update is called once per frame
    void Update()
    {
        // Only runs when moveBooster is set; Lerp clamps t to 0..1, so the default moveTime of 1
        // puts the anchored position on targetPos at once.
        if(moveBooster)
        {           
            Debug.Log(m_RectTransform.anchoredPosition);
            m_RectTransform.anchoredPosition = Vector3.Lerp(startPos, targetPos, moveTime);
        }
    }

    /// <summary>
    /// 0 picks the bullets position, 1 health, 2 return and 3 reload; any other value keeps the
    /// previous targetPos.
    /// </summary>
    public void MoveBoosterToCorner(int val)
    {
        switch(val)
        {
            case 0: targetPos = BulletstargetPos;
                break;
            case 1:
                targetPos = HealthstargetPos;
                break;
            case 2:
                targetPos = ReturntargetPos;
                break;
            case 3:
                targetPos = ReloadTargetPos;
                break;

            default:  
                break;
        }
        iTween.Stop(this.gameObject);
        // Cancels the six-second moveback timer, so a manual move is not followed by a second one.
        StopAllCoroutines();
        startPos = GetComponent<RectTransform>().anchoredPosition;

        // DOMove moves the world-space transform, not the anchored position: a 0.1 s delay, then
        // 0.8 s at linear ease.
        transform.DOMove(targetPos,0.8f).SetEase(Ease.Linear).SetDelay(0.1f).OnComplete(DestroyThis);
    }

    void DestroyThis()
    {
        Destroy(this.gameObject);
    }

    IEnumerator moveback()
    {
        yield return new WaitForSeconds(6);
        // Moves only if the object still exists after the wait.
        if(this)
        {
            MoveBoosterToCorner(2);
        }
    }
}
