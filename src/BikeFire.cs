/*
 * Drives a bike rider's animator: the Shoot bool starts and stops the fire animation, and Update
 * feeds FireAnimSpeed into GunSpeed every frame. EnemyFire reads startBikeFire to decide whether
 * the bike may shoot.
 */
using UnityEngine;

public class BikeFire : MonoBehaviour {
    public Animator _Anim;
    public float FireAnimSpeed = 1.0f;
    public bool startBikeFire;
    
    void Start () {
        startBikeFire = false;
	}
    public void SetFireVal() {
        startBikeFire = true;
    }

    public void StopFireVal() {
        startBikeFire = false;
    }
	
    
	// Update is called once per frame
	void Update () {
        _Anim.SetFloat("GunSpeed", FireAnimSpeed);
	}

    public void PlayerDeath() {
        _Anim.SetBool("Shoot", false);
    }
    public void EnemyDeath() {
        _Anim.SetTrigger("Death");
        // Unparenting keeps this object alive for its 3-second delay even if the old parent is
        // destroyed first.
        transform.parent = null;
        Destroy(gameObject, 3f);
    }
    public void StartFiring() {
        _Anim.SetBool("Shoot", true);
    }
}
