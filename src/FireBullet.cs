/*
 * Spawns projectiles from bulletPosition behind a shared cooldown: each firing method stores
 * Time.time plus attackSpeed in cooldown, and Update calls Fire once Time.time reaches that value.
 */
using UnityEngine;

public class FireBullet : MonoBehaviour
{
	public GameObject bulletPrefab;
	private RaycastHit hit;
	public Transform bulletPosition;
	private float cooldown;
	public float bulletspeed;
	public bool canShoot;
	public GameObject[] projectiles;
	public Transform spawnPosition;
	public GameObject Projectile;
	public GameObject GunTarget;
	public float attackSpeed = 2f;
	public float speed = 1000;
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
	    Debug.Log(canShoot);
		if (Time.time >= cooldown)
		{
			Fire();
		}
	}
	void Fire()
	{
	}

	private void FireLaserBullet()
	{
		GameObject bulletobj = Instantiate(projectiles[0], bulletPosition.position, Quaternion.identity);
		// AddForce uses the default ForceMode.Force and is called once, so speed acts as a single
		// push, not as a set velocity.
		bulletobj.GetComponent<Rigidbody>().AddForce(bulletPosition.transform.forward * speed);
		cooldown = Time.time + attackSpeed;
	}
	private void FireElectricShot()
	{
	    Debug.Log("Fire Electric Shot");
	    // With a target, the spawned effect receives it through EffectSettings; without one, the
	    // effect is still spawned untargeted, and both paths restart the cooldown.
	    if(GunTarget)
	    {
                GameObject explosion = Instantiate(Projectile, bulletPosition.position, Projectile.transform.rotation);
		        explosion.GetComponent<EffectSettings>().Target = GunTarget;
                cooldown = Time.time + attackSpeed;	    	
	    }
	    else
	    {
            Instantiate(Projectile, bulletPosition.position, Projectile.transform.rotation);
            cooldown = Time.time + attackSpeed;	    	
	    }
	}
	private void FireBazookaShot()
	{
		// Unlike the electric shot, nothing is spawned without a target, and the cooldown stays as
		// it was.
		if(GunTarget)
		{
				GameObject explosion = Instantiate(Projectile, bulletPosition.position, Projectile.transform.rotation);
				explosion.GetComponent<EffectSettings>().Target = GunTarget;
                cooldown = Time.time + attackSpeed;
		}
	}
}
