/*
 * Makes a ranged enemy shoot once canShoot is set, and stops it when the player dies or its own
 * health runs out. Fire spawns a bullet at bulletPosition, pushes it with force and gives its
 * HitEffect a random damage based on difficulty. The cooldown field holds the next time a shot is
 * allowed. PlayerFire and the electric and bazooka helpers fire according to the selected gun and
 * spend ammo from UserPrefs.
 */
using UnityEngine;

public class EnemyFire : MonoBehaviour {

#region Variables
    public enum EnemyType
    {
        Easy, Medium, Hard
    }

    public EnemyType _currentEnemyType;
	public GameObject bulletPrefab;
	public Transform bulletPosition;
	/// <summary>
	/// Holds the Time.time at which the next timed shot is allowed; because it starts at 0, the
	/// first shot can go out at once.
	/// </summary>
	private float cooldown;

	public float bulletspeed;
    public float attackSpeed = 2f;
    public float speed = 1000f;
	EnemyHealth _EnemyHealth;

    public GameObject Projectile;
    public GameObject GunTarget;
    bool startBikeFire = false;
    public BikeFire _BikeFire;
    public bool canShoot = false;
#endregion

    #region InBuiltMethods
    void Start () {
        _EnemyHealth = GetComponent<EnemyHealth>();
        startBikeFire = false;
	}

    void OnEnable() {
        PlayerHealth.PlayerDeathCall += OnPlayerDeath;
    }

    void OnDisable() {
        PlayerHealth.PlayerDeathCall -= OnPlayerDeath;
    }

    void OnPlayerDeath() {
        
        if (_BikeFire) {
            _BikeFire.PlayerDeath();
            GetComponentsInChildren<WheelRotation>();
        }
    }
	// Update is called once per frame
	void Update () {
        // canShoot is only ever cleared here; this script never sets it back to true.
        if(!SingletonForScripts<References>.Instance.isPlayerAlive || _EnemyHealth.health <= 0 ) {
            canShoot = false;
        }
        // Bike enemies, recognised by name, fire every frame while BikeFire.startBikeFire is on
        // and ignore the cooldown. All other enemies wait until Time.time reaches cooldown.
        if(name.Contains("Bike") && canShoot) {
            if (_BikeFire.startBikeFire) {
                Fire();
            }
        }
        else {
            if (Time.time >= cooldown && canShoot) {
                Fire();
            }
        }
	}
#endregion

	void Fire()
    {
        var Bullet = Instantiate(
          bulletPrefab,
          bulletPosition.position, bulletPosition.rotation);

        // The direction comes from this enemy's negative forward axis, not from bulletPosition.
        Bullet.GetComponent<Rigidbody>().AddForce(-transform.forward * bulletspeed);

        if (_currentEnemyType.Equals(EnemyType.Easy)) {
            // The integer Random.Range excludes its maximum, so Easy deals 1 or 2, Medium 2 or 3,
            // and Hard 3 or 4.
            Bullet.GetComponent<HitEffect>().damagePower = Random.Range(1, 3);
        }
        else if(_currentEnemyType.Equals(EnemyType.Medium)) {
            Bullet.GetComponent<HitEffect>().damagePower = Random.Range(2, 4);
        }
        else if (_currentEnemyType.Equals(EnemyType.Hard)) {
            Bullet.GetComponent<HitEffect>().damagePower = Random.Range(3, 5);
        }

        // With attackSpeed 2 and a shot at 10 s, the next timed shot is allowed at 12 s.
        cooldown = Time.time + attackSpeed;
	}

    /// <summary>
    /// Gun 0 has unlimited shots. Guns 1 to 3 each spend one round from UserPrefs.GunAmmoArray and
    /// save it before firing, or call OutOfAmmo when empty.
    /// </summary>
    void PlayerFire() {
        if (Constants.selectedGun.Equals(0)) {
            var Bullet = Instantiate(
              bulletPrefab,
              bulletPosition.position, Quaternion.identity);

            Bullet.GetComponent<Rigidbody>().AddForce(-transform.right * bulletspeed);
            cooldown = Time.time + attackSpeed;
        }
        else if (Constants.selectedGun.Equals(1)) {
            if (UserPrefs.GunAmmoArray[1] > 0) {
                UserPrefs.GunAmmoArray[1]--;
                UserPrefs.SaveAmmo();
                var Bullet1 = Instantiate(
                     bulletPrefab,
                     bulletPosition.position, Quaternion.identity);

                Bullet1.GetComponent<Rigidbody>().AddForce(-transform.right * bulletspeed);
                cooldown = Time.time + attackSpeed;
            }
            else {
                SingletonForScripts<References>.Instance._playerController.OutOfAmmo();
            }
        }
        else if (Constants.selectedGun.Equals(2)) {
            if (UserPrefs.GunAmmoArray[2] > 0) {
                UserPrefs.GunAmmoArray[2]--;
                UserPrefs.SaveAmmo();
                FireElectricShot();
            }
            else {
                SingletonForScripts<References>.Instance._playerController.OutOfAmmo();
            }
        }
        else if (Constants.selectedGun.Equals(3)) {
            if (UserPrefs.GunAmmoArray[3] > 0) {
                UserPrefs.GunAmmoArray[3]--;
                UserPrefs.SaveAmmo();
                FireBazookaShot();
            }
            else {
                SingletonForScripts<References>.Instance._playerController.OutOfAmmo();
            }
        }

    }

    void FireElectricShot() {
        Debug.Log("Fire Electric Shot");
        // With a GunTarget, the projectile's EffectSettings receives it as its target; without
        // one, an untargeted projectile is still spawned.
        if (GunTarget) {
            var Bullet = Instantiate(
                 Projectile,
                 bulletPosition.position, this.Projectile.transform.rotation);
            Bullet.GetComponent<EffectSettings>().Target = GunTarget;
            cooldown = Time.time + attackSpeed;
        }
        else
        {
            Instantiate(
                 Projectile,
                 bulletPosition.position, this.Projectile.transform.rotation);

            cooldown = Time.time + attackSpeed;
        }
    }

    void FireBazookaShot()
    {
        // Unlike the electric shot, nothing is spawned when there is no GunTarget.
        if (GunTarget) {
            var Bullet = Instantiate(
             Projectile,
             bulletPosition.position, this.Projectile.transform.rotation);
            Bullet.GetComponent<EffectSettings>().Target = GunTarget;
            cooldown = Time.time + attackSpeed;
        }
    }

}
