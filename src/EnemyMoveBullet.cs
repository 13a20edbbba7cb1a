/*
 * Flies an enemy bullet toward target at speed units per second while shouldMove is set, turning
 * to face the target each frame.
 */
using UnityEngine;

public class EnemyMoveBullet : MonoBehaviour {

	// Use this for initialization
	void Start () 
    {
	
    }
    
    public Vector3 target;
    public bool hasReachedTarget = false;
    public bool shouldMove = false;
    float step = 1.0f;
    public float speed = 2.0f;
    Vector3 moveDir;

	// Update is called once per frame
	void Update () {
        if (shouldMove && !hasReachedTarget) {
            
            // Within 0.001 units it marks arrival, has each child's EnemyBulletHitManager show its
            // hit effect, and destroys itself. Destroy takes effect only after the frame, so the
            // move below still runs once.
            if (Vector3.Distance(transform.position, target) < 0.001f) {
                if (!hasReachedTarget) {
                    hasReachedTarget = true;
                    ShowHitEffect();
                }
                shouldMove = false;
                if (this) {
                    Destroy(gameObject);
                }
            }

            step = speed * Time.deltaTime;
            transform.position = Vector3.MoveTowards(transform.position, target, step);

            transform.LookAt(target);
        }
	}

    void ShowHitEffect() {
        for(int i = 0; i< transform.childCount; i++) {
            transform.GetChild(i).GetComponent<EnemyBulletHitManager>().ShowHitEffect();
        }
    }
}
