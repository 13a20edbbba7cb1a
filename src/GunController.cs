/*
 * Fires, counts ammo and reloads the player's guns. Per-gun state lives in UserPrefs arrays
 * indexed by Constants.selectedGun: GunAmmoArray, CurrentAvailableBullets and CurrentClipSize. The
 * prefab, muzzle-flash and start-point lists here use the same index. A shot spawns a bullet and a
 * flash, aims it at TargetPos, lowers the counts and refreshes the HUD. Reloads go through the
 * HUD's IncreaseAmmoBullets, one call per bullet, and at Start every gun's clip is topped up the
 * same way.
 */
using System.Collections.Generic;
using UnityEngine;

public class GunController : MonoBehaviour {
    public Animator _Animator;
    public Transform TargetPos;
    public List<GameObject> BulletObject;
    public List<GameObject> MuzzleFlashes;
    public float bulletSpeed;
    public List<Transform> BulletStartPos;

    
    public void UpdateAnim()
    {
	}
    void Awake()
    {
        _Animator = GetComponent<Animator>();
    }
	void Start () 
    {
		// Must precede ReloadAllGunsAtStart, which saves and restores this value.
		Constants.selectedGun = UserPrefs.currentGun;
        ReloadAllGunsAtStart();
	}

    /// <summary>
    /// At ammo 10 or lower, the booster controller is switched to the gun's type (SMG for gun 1,
    /// pump for 2, rocket for 3, none for gun 0). This happens before the empty check, so the
    /// switch happens even when the shot is refused. A shot is refused when either the ammo or the
    /// clip count is at 0.
    /// </summary>
    public void ShootThroughGun()
    {
        // Reload booster
        if( UserPrefs.GunAmmoArray[Constants.selectedGun] <= 10)
        {
            if (Constants.selectedGun == 1)
            {
                SingletonForScripts<References>.Instance._BoosterController.currentBooster = BoosterController.AllBoosters.smgBooster;
            }
            else if (Constants.selectedGun == 2)
            {   
                SingletonForScripts<References>.Instance._BoosterController.currentBooster = BoosterController.AllBoosters.pumpBooster;
            }
            else if (Constants.selectedGun == 3)
            {   
                SingletonForScripts<References>.Instance._BoosterController.currentBooster = BoosterController.AllBoosters.rocketBooster;
            }
        }
        
        if (UserPrefs.GunAmmoArray[Constants.selectedGun] <= 0 || UserPrefs.CurrentAvailableBullets[Constants.selectedGun] <= 0)
            return;
		
	      GameObject bullet = Instantiate(BulletObject[Constants.selectedGun], BulletStartPos[Constants.selectedGun].position + transform.right * 0.3f, Quaternion.identity);
		  Instantiate(MuzzleFlashes[Constants.selectedGun], BulletStartPos[Constants.selectedGun].position, Quaternion.identity);
	      // Only bullets with MoveBullet are aimed, moved and counted; without that component the
	      // bullet and flash are spawned and no count changes.
	      if (bullet.GetComponent<MoveBullet>())
	      {
	          // The pistol lowers only its clip count, not GunAmmoArray; the SMG and rocket
	          // branches lower both, and gun 2 sets no sound or target here though its clip count
	          // still drops below.
	          if (Constants.selectedGun.Equals(0))
	          {
	              SingeltonBase<SoundManager>.Instance.PlaySounds(SingeltonBase<SoundManager>.Instance._soundDatabase.PistolShot);
	              bullet.GetComponent<MoveBullet>().target = TargetPos;
	          }
	          else if (Constants.selectedGun.Equals(1))
	          {
	              SingeltonBase<SoundManager>.Instance.PlaySounds(SingeltonBase<SoundManager>.Instance._soundDatabase.SMGShot);
	              int randNo = Random.Range(1, 101);
	              if (randNo > 75)
	              {
	                  bullet.GetComponent<MoveBullet>().target = TargetPos;
	              }
	              else if (randNo > 50)
	              {
	                  bullet.GetComponent<MoveBullet>().target = TargetPos;
	              }
	              else
	              {
	                  bullet.GetComponent<MoveBullet>().target = TargetPos;
	              }
	              if (UserPrefs.GunAmmoArray[Constants.selectedGun] > 0)
	              {
	                  UserPrefs.GunAmmoArray[Constants.selectedGun]--;
	                  UserPrefs.SaveAmmo();
	              }
	          }
	          else if (Constants.selectedGun == 2)
	          {
	              
	          }
	          else
	          {
	              bullet.GetComponent<MoveBullet>().target = TargetPos;
	              SingeltonBase<SoundManager>.Instance.PlaySounds(SingeltonBase<SoundManager>.Instance._soundDatabase.RPGShot);
	              if (UserPrefs.GunAmmoArray[Constants.selectedGun] > 0)
	              {
	                  UserPrefs.GunAmmoArray[Constants.selectedGun]--;
	                  UserPrefs.SaveAmmo();
	              }
	          }
	          bullet.GetComponent<MoveBullet>().shouldMove = true;
	          // The > 0 guards keep the saved counts from going below zero.
	          if (UserPrefs.CurrentAvailableBullets[Constants.selectedGun] > 0)
	          {
	              UserPrefs.CurrentAvailableBullets[Constants.selectedGun] -= 1;
	              UserPrefs.SaveCurrentAvailableBullets();
	          }
              SingletonForScripts<References>.Instance._hud.DecreaseAmmoBullets();
	          SingletonForScripts<References>.Instance._hud.UpdateBulletsCounter();
        }
    }

	/// <summary>
	/// Fires a five-pellet volley, each pellet with its own sound and muzzle flash. It then takes
	/// one ammo and one clip count for the whole volley, not one per pellet.
	/// </summary>
	public void PumpGunShoot()
	{
	    PumpGunShootWithVal(.7f);
	    PumpGunShootWithVal(.3f);
	    PumpGunShootWithVal(0);
	    PumpGunShootWithVal(-.3f);
	    PumpGunShootWithVal(-.7f);
	    
	    if (UserPrefs.GunAmmoArray[Constants.selectedGun] > 0)
	    {
	        UserPrefs.GunAmmoArray[Constants.selectedGun]--;
	        UserPrefs.SaveAmmo();
	    }          
	    
	    if (UserPrefs.CurrentAvailableBullets[Constants.selectedGun] > 0)
	    {
            UserPrefs.CurrentAvailableBullets[Constants.selectedGun] -= 1;
            UserPrefs.SaveCurrentAvailableBullets();
        }
        SingletonForScripts<References>.Instance._hud.DecreaseAmmoBullets();
        SingletonForScripts<References>.Instance._hud.UpdateBulletsCounter();
	}
	
	private void PumpGunShootWithVal(float pos)
	{
            SingeltonBase<SoundManager>.Instance.PlaySounds(SingeltonBase<SoundManager>.Instance._soundDatabase.ShotGunShot);
            GameObject bullet = Instantiate(BulletObject[Constants.selectedGun], BulletStartPos[Constants.selectedGun].position + transform.right * 0.3f, Quaternion.identity);
            Instantiate(MuzzleFlashes[Constants.selectedGun], BulletStartPos[Constants.selectedGun].position, Quaternion.identity);
            if (bullet.GetComponent<MoveBullet>())
            {   
                bullet.GetComponent<MoveBullet>().target = TargetPos;
                bullet.GetComponent<MoveBullet>().shouldMove = true;
                // About half the pellets lose 0 to 7 speed, since the integer maximum 8 is
                // excluded.
                if (Random.Range(0, 2).Equals(0))
                {
                    bullet.GetComponent<MoveBullet>().speed -= Random.Range(0, 8);
                }
            }
	}

	public void DisableFire()
	{
	}
	public void FireBazookaShot()
	{

	}
	/// <summary>
	/// With Variables.shouldFire false, a reload starts only when ammo exceeds the clip count and
	/// the clip is not full; e.g. ammo 20, clip 3, size 10 reloads, while ammo 3, clip 3 goes idle.
	/// While firing, the fire animation continues as long as the clip holds a bullet, and a reload
	/// starts once it is empty.
	/// </summary>
	public void ReloadGun()
	{
		if (!Variables.shouldFire)
		{
			if (UserPrefs.GunAmmoArray[Constants.selectedGun] > UserPrefs.CurrentAvailableBullets[Constants.selectedGun] && UserPrefs.CurrentAvailableBullets[Constants.selectedGun]<UserPrefs.CurrentClipSize[Constants.selectedGun])
			{
				GetComponent<PlayerAnimController>().Reload();
				ReloadingDifferentGuns();
			}
			else
			{
                GetComponent<PlayerAnimController>().Idle();
                
            }

		}
		else
		{
			if (UserPrefs.CurrentAvailableBullets[Constants.selectedGun] > 0)
			{
                GetComponent<PlayerAnimController>().Fire();
            }
			else
			{
                GetComponent<PlayerAnimController>().Reload();
                ReloadingDifferentGuns();

            }
		}
	}
	/// <summary>
	/// The SMG adds two bullets per reload call and the other guns one; an index outside 0 to 3
	/// plays nothing and adds nothing.
	/// </summary>
	private void ReloadingDifferentGuns()
	{
		switch (Constants.selectedGun)
		{
			case (0):
                SingeltonBase<SoundManager>.Instance.PlaySounds(SingeltonBase<SoundManager>.Instance._soundDatabase.PistolReload);
                QuickReload(1);
				break;
			case (1):
                SingeltonBase<SoundManager>.Instance.PlaySounds(SingeltonBase<SoundManager>.Instance._soundDatabase.SMGReload);
                QuickReload(2);
				break;
			case (2):
                SingeltonBase<SoundManager>.Instance.PlaySounds(SingeltonBase<SoundManager>.Instance._soundDatabase.ShotGunReload);
                QuickReload(1);
				break;
			case (3):
                SingeltonBase<SoundManager>.Instance.PlaySounds(SingeltonBase<SoundManager>.Instance._soundDatabase.RPGReload);
                QuickReload(1);
				break;
		}
	}
	private void QuickReload(int val)
	{
			// The condition is read again on each pass, so if IncreaseAmmoBullets updates those
			// counts, the loop stops adding once ammo runs out or the clip reaches its size.
			for (int i = 0; i < val; i++)
			{
                if (UserPrefs.GunAmmoArray[Constants.selectedGun] > 0 && UserPrefs.CurrentAvailableBullets[Constants.selectedGun] < UserPrefs.CurrentClipSize[Constants.selectedGun])
                {
                    SingletonForScripts<References>.Instance._hud.IncreaseAmmoBullets();
                }
			}
	}
    /// <summary>
    /// Fills the clip to its full size: val is the missing count, e.g. size 10 and clip 4 give 6.
    /// If ammo is below that, ammo is first raised to the clip size and saved, which always covers
    /// val.
    /// </summary>
    public void ReloadGunBooster()
    {
        int val = UserPrefs.CurrentClipSize[Constants.selectedGun] - UserPrefs.CurrentAvailableBullets[Constants.selectedGun];
        if(UserPrefs.GunAmmoArray[Constants.selectedGun] < val)
        {
            UserPrefs.GunAmmoArray[Constants.selectedGun] = UserPrefs.CurrentClipSize[Constants.selectedGun];
            UserPrefs.Save();
            SingletonForScripts<References>.Instance._hud.UpdateBulletsCounter();
        }
        for (int i = 0; i < val; i++)
        {
                SingletonForScripts<References>.Instance._hud.IncreaseAmmoBullets();
            
        }
    }
    void ReloadAllGunsAtStart()
    {
        // Hud fills the clip of Constants.selectedGun, so each gun is selected in turn.
        int selectedGun = Constants.selectedGun;
        for (int i = 0; i < Constants.TOTAL_GUNS; i++)
        {
            Constants.selectedGun = i;
            // Each gun receives the smaller of its missing bullets and its ammo, e.g. clip size
            // 12, clip 5 and ammo 3 give 3 increases.
            int val = UserPrefs.CurrentClipSize[i] - UserPrefs.CurrentAvailableBullets[i];
            if (UserPrefs.GunAmmoArray[i] >= (UserPrefs.CurrentClipSize[i] - UserPrefs.CurrentAvailableBullets[i]))
            {
                for (int j = 0; j < val; j++)
                {
                    SingletonForScripts<References>.Instance._hud.IncreaseAmmoBullets();
                }
            }
            else
            {
                for (int k = 0; k < UserPrefs.GunAmmoArray[i]; k++)
                {
                    SingletonForScripts<References>.Instance._hud.IncreaseAmmoBullets();
                }
            }
        }
        // Restores the selection that Start read from UserPrefs.currentGun, since the loop leaves
        // it on the last gun.
        Constants.selectedGun = selectedGun;
    }
}
