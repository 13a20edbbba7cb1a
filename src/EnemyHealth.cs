/*
 * Removes a killed enemy: it spawns DeathEffect at the position of the Rigidbody found in Start,
 * then destroys this object.
 */
using UnityEngine;

public class EnemyHealth : MonoBehaviour {

	public GameObject DeathEffect;
	public Rigidbody _rigidbody;
	public float health = 100.0f;
    public float DestroyTime = 3.0f;
    public float DamageBulletForce = 10.0f;

	// Use this for initialization
	void Start () {
        _rigidbody = GetComponent<Rigidbody>();
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

	public void Tell_EnemySystem_To_Spawn_NewEnemy(){
        Instantiate(DeathEffect, _rigidbody.gameObject.transform.position, Quaternion.identity);
		Destroy(gameObject);
	}
}
