/*
 * Fires a gun for either the player or an enemy, decided in Start by whether the root object is
 * tagged Player. Update fires whenever canShoot is set and the cooldown has passed; the player
 * path also needs References to report the player alive. Both paths branch on the global
 * Constants.selectedGun. Guns 0 and 1 push a Rigidbody bullet along the negative local x axis, gun
 * 2 spawns an electric projectile aimed at GunTarget, and gun 3 a bazooka projectile. On the
 * player path, guns 1 and 2 spend saved ammo and switch to the default gun when empty; gun 3 fires
 * only through the public FireBazookaShot.
 */
using UnityEngine;

public class PlayerSelectionFire : MonoBehaviour
{
    // 0 = Main Gun  , 1 = Pellet Shotgun,  2 = Electric Shotgun , 3 = Rocket Launcher
    // Start is called before the first frame update
    public GameObject bulletPrefab;
    RaycastHit hit;
    public Transform bulletPosition;
    /// <summary>
    /// Time.time after which the next shot may fire. Each shot sets it to now plus attackSpeed,
    /// e.g. a shot at 10 s with attackSpeed 2 allows the next at 12 s. It starts at 0, so the first
    /// shot is immediate.
    /// </summary>
    float cooldown;
    public float bulletspeed;
    /// <summary>
    /// speed is used only by FireLaserBullet; the Rigidbody bullets use bulletspeed.
    /// </summary>
    public float attackSpeed = 2, speed = 1000;
    public bool canShoot;
    public GameObject[] projectiles;
    public Transform spawnPosition;

    public bool isPlayer;  // to confirm if its players gun or enemy gun
    public GameObject Projectile;
    public GameObject GunTarget;

    void Start()
    {
        // Every instance clears this global flag when it starts.
        Variables.isComingFromGameplay = false;
        if (transform.root.tag.Equals("Player"))
        {
            isPlayer = true;
        }
        else
        {
            isPlayer = false;
        }
    }

    void Update()
    {
        if (Time.time >= cooldown && canShoot)
        {
            if (isPlayer)
            {
                if (SingletonForScripts<References>.Instance.isPlayerAlive)
                {
                    PlayerFire();
                }
            }
            else
            {
                Fire();
            }
        }
    }

    void Fire()
    {
        // Enemy guns also branch on the player's global selection, so an enemy fires in the style
        // of whichever gun the player has selected.
        if (Constants.selectedGun.Equals(0))
        {
            var bullet = Instantiate(bulletPrefab, bulletPosition.position, bulletPosition.rotation);
            // A single AddForce call along the gun's negative local x axis launches the bullet.
            bullet.GetComponent<Rigidbody>().AddForce(-transform.right * bulletspeed);
            cooldown = Time.time + attackSpeed;
        }
        else if (Constants.selectedGun.Equals(1))
        {
            var bullet = Instantiate(bulletPrefab, bulletPosition.position, bulletPosition.rotation);
            bullet.GetComponent<Rigidbody>().AddForce(-transform.right * bulletspeed);
            cooldown = Time.time + attackSpeed;
        }
        else if (Constants.selectedGun.Equals(2))
        {
            FireselectionElectricShot();
        }
        else if (Constants.selectedGun.Equals(3))
        {
            FireselectionbazookaShot();
        }
    }
    
    void PlayerFire()
    {
        if (Constants.selectedGun.Equals(0))
        {
            // Player bullets spawn with identity rotation, unlike enemy bullets, which copy the
            // muzzle rotation.
            var bullet = Instantiate(bulletPrefab, bulletPosition.position, Quaternion.identity);
            bullet.GetComponent<Rigidbody>().AddForce(-transform.right * bulletspeed);
            cooldown = Time.time + attackSpeed;
            // Gun 0 spends no ammo; it only refreshes the HUD counter.
            SingletonForScripts<References>.Instance._hud.UpdateBulletsCounter();
        }
        else if (Constants.selectedGun.Equals(1))
        {
            // Ammo is checked before it is spent, and SaveAmmo persists the count after every
            // shot.
            if(UserPrefs.GunAmmoArray[1]>0)
            {
                UserPrefs.GunAmmoArray[1] -= 1;
                UserPrefs.SaveAmmo();
                var bullet = Instantiate(bulletPrefab, bulletPosition.position, Quaternion.identity);
                bullet.GetComponent<Rigidbody>().AddForce(-transform.right * bulletspeed);
                cooldown = Time.time + attackSpeed;
            }
            else
            {
                // OutOfAmmo switches Constants.selectedGun to the default gun, so the next
                // eligible frame takes the gun 0 branch. No cooldown is set on this path.
                SingletonForScripts<References>.Instance._playerController.OutOfAmmo();
            }
            SingletonForScripts<References>.Instance._hud.UpdateBulletsCounter();
        }
        else if (Constants.selectedGun.Equals(2))
        {
            if (UserPrefs.GunAmmoArray[2] > 0)
            {
                // Cooldown and ammo are spent before FireElectricShot, which spawns nothing when
                // GunTarget is unset.
                cooldown = Time.time + attackSpeed;
                UserPrefs.GunAmmoArray[2] -= 1;
                UserPrefs.SaveAmmo();
                FireElectricShot();
            }
            else
            {
                SingletonForScripts<References>.Instance._playerController.OutOfAmmo();
            }
            SingletonForScripts<References>.Instance._hud.UpdateBulletsCounter();
        }
    }
    void FireLaserBullet()
    {
        var laserBullet = Instantiate(projectiles[0], bulletPosition.position, Quaternion.identity);

        laserBullet.GetComponent<Rigidbody>().AddForce(bulletPosition.transform.forward * speed);
        cooldown = Time.time + attackSpeed;
       
    }


    void FireElectricShot()
    {
        Debug.Log("Fire Electric Shot");
        if (GunTarget)
        {
            var electricshot = Instantiate(Projectile, bulletPosition.position, Projectile.transform.rotation);
            // The spawned projectile receives GunTarget through its EffectSettings component.
            electricshot.GetComponent<EffectSettings>().Target = GunTarget;
        }
        
    }

    public void FireBazookaShot()
    {
        Debug.Log("Target");
        Debug.Log("Target1");
        // Reached from PlayerController.FireBazookaShot, not from Update's player path.
        if (UserPrefs.GunAmmoArray[3] > 0)
        {
            Debug.Log("Fire Bazooka Shot");
            cooldown = Time.time + attackSpeed;
            UserPrefs.GunAmmoArray[3] -= 1;
            UserPrefs.SaveAmmo();
            var bazookashot = Instantiate(Projectile, bulletPosition.position, Projectile.transform.rotation);
            if (!GunTarget)
            {
                // Without a set target, the shot falls back to PlayerController's TempTarget, and
                // that fallback is stored in GunTarget for later shots.
                GunTarget = SingletonForScripts<References>.Instance._playerController.TempTarget;
            }
            bazookashot.GetComponent<EffectSettings>().Target = GunTarget;
        }
        else
        {
            SingletonForScripts<References>.Instance._playerController.OutOfAmmo();
        }
        SingletonForScripts<References>.Instance._hud.UpdateBulletsCounter();
    }

 
    void FireselectionElectricShot()
    {
        Debug.Log("Fire Electric Shot");
        if (GunTarget)
        {
            var electricshot = Instantiate(Projectile, bulletPosition.position, Projectile.transform.rotation);
            electricshot.GetComponent<EffectSettings>().Target = GunTarget;
            // These enemy-side variants set the cooldown only when a projectile spawns, so without
            // a target they try again every frame.
            cooldown = Time.time + attackSpeed;
        }
    }

    void FireselectionbazookaShot()
    {
        if (GunTarget)
        {
            var bazookashot = Instantiate(Projectile, bulletPosition.position, Projectile.transform.rotation);
            bazookashot.GetComponent<EffectSettings>().Target = GunTarget;

            cooldown = Time.time + attackSpeed;
        }
    }
}
