/*
 * Moves an enemy toward the player's current position each frame until it enters a LeftSide or
 * RightSide trigger. A shooter then stops, its Rigidbody becomes kinematic and it is allowed to
 * fire, including the bike fire animation if it has one.
 */
using UnityEngine;

public class EnemyMovement : MonoBehaviour {

	// Use this for initialization
	void Start () {
        if (GameObject.FindWithTag("Player")) {
            target = GameObject.FindWithTag("Player").transform;
        }
        //increase speed levelwise
        speed += (UserPrefs.currentLevel + 1) * 0.0035f ;
    }

	// Update is called once per frame
	void Update () 
    {
        if (isEnemyMoving)
        {
            // The level scaling from Start applies here: at currentLevel 9, a speed of 2 gains 10
            // × 0.0035 = 0.035, giving 2.035 units per second.
            float step = speed * Time.deltaTime;

            // The target's position is read every frame, so the enemy tracks the player as the
            // player moves.
            if (target) {
                transform.position = Vector3.MoveTowards(transform.position, target.position, step);
            }

        }
       
	}

    public bool isSpawnedFromRightSide;
    public Transform target;
    public bool hasReachedTarget = false;
    public bool isEnemyMoving = true;
    public float speed = 2.0f;
    void OnTriggerEnter(Collider obj)
    {
        // hasReachedTarget means only the first side trigger counts; both sides are handled the
        // same way.
        if (!hasReachedTarget) {
            if (obj.CompareTag("RightSide")) {
                if (GetComponent<EnemyFire>()) {
                    // A kinematic Rigidbody is no longer moved by forces or collisions, so the
                    // stopped enemy stays where it is.
                    GetComponent<Rigidbody>().isKinematic = true;
                    hasReachedTarget = true;
                    isEnemyMoving = false;
                    GetComponent<EnemyFire>().canShoot = true;
                    if (GetComponent<EnemyFire>()._BikeFire) {
                        GetComponent<EnemyFire>()._BikeFire.StartFiring();
                    }
                }
                else if (GetComponent<AnimalController>()) {
                }

            }
            else if (obj.CompareTag("LeftSide")) {
                if (GetComponent<EnemyFire>()) {
                    GetComponent<Rigidbody>().isKinematic = true;
                    isEnemyMoving = false;
                    hasReachedTarget = true;
                    GetComponent<EnemyFire>().canShoot = true;
                    if (GetComponent<EnemyFire>()._BikeFire) {
                        GetComponent<EnemyFire>()._BikeFire.StartFiring();
                    }
                }
                else if (GetComponent<AnimalController>()) {
                }
            }
        }
    }
    public void TellWaveSystem_That_OnePositionIsFree()
    {
    }
}
