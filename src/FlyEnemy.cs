/*
 * Moves a flying enemy between random points inside the configured limits and shoots at the
 * player. Every 1 or 2 seconds, while the player is alive and the level is not complete, Update
 * picks a new point and fires if the enemy's x lies strictly between the horizontal limits. Each
 * frame it eases toward the current point.
 */
using UnityEngine;

public class FlyEnemy : MonoBehaviour {

    private Vector3 target;
    public float TranslateSpeed = 0.4f;
    private float timer;
    private int sec;

    public float HorizontalRightLimit = 1f, VerticalUpLimit = 1f,VerticalDownLimit = 1f, HorizontalLeftLimit = 1f;
    private float HorizontalRandom, VerticalRandom;
    public GameObject BulletObj;
    private bool isAttacking;
    // Use this for initialization
    void Start () 
    {
        // Both values are overwritten by ResetTarget on the next line.
        HorizontalRandom = Random.Range(-2f, 2f);
        VerticalRandom = Random.Range(-2f, 2f);
        target = ResetTarget();
        sec = ResetSec();
    }
	
	// Update is called once per frame
	void Update () 
    {
        timer += Time.deltaTime;
        // The timer keeps counting while the player is dead or the level is complete, so no new
        // point is picked and the enemy settles on its last one.
        if (timer > sec)
        {
            if(SingletonForScripts<References>.Instance.isPlayerAlive && !Variables.isLevelComplete)
            {
                target = ResetTarget();
                sec = ResetSec();
                if(transform.position.x < HorizontalRightLimit)
                {
                    if (transform.position.x > HorizontalLeftLimit)
                    {
                        Attack();
                    }
                }
            }
        }
        // At the default TranslateSpeed, each frame covers 40% of the remaining distance, so the
        // motion slows near the point and its speed depends on frame rate.
        transform.position = Vector3.Lerp(transform.position, target, TranslateSpeed);
    }
    Vector3 ResetTarget()
    {
        HorizontalRandom = Random.Range(HorizontalLeftLimit, HorizontalRightLimit);
        VerticalRandom = Random.Range(VerticalDownLimit, VerticalUpLimit);
        return new Vector3(HorizontalRandom, VerticalRandom, 1f);
    }
    int ResetSec()
    {
        timer = 0;
        // Integer Random.Range excludes the maximum, so this returns 1 or 2; it also zeroes timer,
        // which restarts the interval for callers.
        return Random.Range(1, 3);
    }
    public void ResetNewTarget()
    {
        target = ResetTarget();
        sec = ResetSec();
    }
    void Attack()
    {
        GameObject bullet = Instantiate(BulletObj, transform.position + -transform.right * 0.3f, Quaternion.identity);
        // The player's position is copied at firing time, so the bullet heads to where the player
        // was.
        bullet.GetComponent<EnemyMoveBullet>().target = SingletonForScripts<References>.Instance.Player.transform.position;
        bullet.GetComponent<EnemyMoveBullet>().shouldMove = true;
    }
    public void Death()
    {
    }
}
