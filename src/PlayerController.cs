/*
 * Manages which gun the player holds and the saved state behind it. Start marks the player alive,
 * clears the level flags and copies currentGun into both selection values. ChangeGun, OutOfAmmo,
 * ChooseDefaultGun and ChooseSelectedGun write to UserPrefs.SelectedGun and Constants.selectedGun,
 * save, then call EnableSelectedGun. That call recomputes damage, activates the matching gun
 * child, and refreshes the animation, fire rate and HUD. RechargeAmmo charges coins through
 * EnoughCoins before adding ammo.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{
    PlayerAnimController _animController;
    public PlayerSelectionFire _currentGun;
    GunController _GunController;
    public GameObject GunsParent;
    bool FireNow;
    public GameObject TempTarget;
   
    // Start is called before the first frame update
    void Awake()
    {
       
    }
    void Start()
    {
        _animController = GetComponent<PlayerAnimController>();
        _GunController = GetComponent<GunController>();
        SingletonForScripts<References>.Instance.isPlayerAlive = true;
        Variables.isLevelComplete = false;
        Variables.isLevelFailed = false;

        // Start does not call EnableSelectedGun, so the active child of GunsParent stays as set in
        // the scene until one of the gun methods runs.
        UserPrefs.SelectedGun = UserPrefs.currentGun;
        Constants.selectedGun = UserPrefs.currentGun;
        UserPrefs.Save();

       
    }

    /// <summary>
    /// Multiplies the saved per-gun damage by 0.5, 1, 8 or 10 for guns 0 to 3; e.g. a saved damage
    /// of 4 on gun 2 gives 32. Any other gun number keeps the old value.
    /// </summary>
    public void CurrentGunDamage()
    {
       
            switch (Constants.selectedGun)
            {
                case 0:
                    Constants.CurrentGunDamage = UserPrefs.BulletDamage[Constants.selectedGun]*0.5f;
                    break;
                case 1:
                    Constants.CurrentGunDamage = UserPrefs.BulletDamage[Constants.selectedGun]*1f;
                    break;
                case 2:
                    Constants.CurrentGunDamage = UserPrefs.BulletDamage[Constants.selectedGun]*8;
                    break;
                case 3:
                    Constants.CurrentGunDamage = UserPrefs.BulletDamage[Constants.selectedGun]*10;
                    break;

                default:
                    break;
            }
        
    }

    public void Fireit(bool val)
    {
        FireNow=val;
       
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void ChangeGun()
    {
        // Toggles between the default gun and currentGun.
        if (UserPrefs.SelectedGun != Constants.DefaultGun)
        {
            UserPrefs.SelectedGun = Constants.DefaultGun;
        }
        else
        {
            UserPrefs.SelectedGun = UserPrefs.currentGun;
        }
        UserPrefs.Save();

        Constants.selectedGun = UserPrefs.SelectedGun;

        EnableSelectedGun();
    }

    public void UnlockGun()
    {
        // Increments while below TOTAL_GUNS, so the value can reach TOTAL_GUNS itself.
        if(UserPrefs.SelectedGun<Constants.TOTAL_GUNS)
        {
            UserPrefs.SelectedGun += 1;
            UserPrefs.Save();
        }
    }

    public void OutOfAmmo()
    {
        // A chained assignment keeps the saved selection and the global one equal.
        Constants.selectedGun = UserPrefs.SelectedGun = Constants.DefaultGun;
        UserPrefs.Save();
        EnableSelectedGun();
    }
    public void ChooseDefaultGun()
    {
        Constants.selectedGun = UserPrefs.SelectedGun = Constants.DefaultGun;
        UserPrefs.Save();
        EnableSelectedGun();
    }


    public void ChooseSelectedGun()
    {
        Constants.selectedGun = UserPrefs.SelectedGun = UserPrefs.currentGun;
        UserPrefs.Save();
        EnableSelectedGun();
    }
    void EnableSelectedGun()
    {
        CurrentGunDamage();

        // Child index is the gun number. The matching child becomes _currentGun, and if no index
        // matches, every child is turned off and _currentGun keeps its old value.
        for (int i = 0; i < GunsParent.transform.childCount; i++)
        {
            if (i.Equals(UserPrefs.SelectedGun))
            {
                GunsParent.transform.GetChild(i).gameObject.SetActive(true);
                _currentGun = GunsParent.transform.GetChild(i).GetComponent<PlayerSelectionFire>();
            }
            else
            {
                GunsParent.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
        // These run after the loop, so they see the newly active gun.
        GetComponent<GunSelectionController>().UpdateAnim();
        GetComponent<GunUpgradeController>().DecideRateOfFire();
        SingletonForScripts<References>.Instance._hud.UpdateBulletsCounter();
    }

    public void FireBazookaShot()
    {
        _currentGun.GetComponent<PlayerSelectionFire>().FireBazookaShot();
    }

    /// <summary>
    /// Costs AmmoUpgradePrice coins; adds 13, 10 or 5 ammo for guns 1, 2 and 3; gun 0 gets nothing
    /// but is still charged.
    /// </summary>
    public void RechargeAmmo()
    {
        // EnoughCoins already deducts the price on success, so the coins are gone before any ammo
        // is added.
        if(EnoughCoins(Constants.AmmoUpgradePrice))
        {
            // Only a successful purchase resets time scale to 1; the out-of-coins path leaves it
            // unchanged.
            Time.timeScale = 1;
            if(UserPrefs.currentGun.Equals(1))
            {
                UserPrefs.GunAmmoArray[UserPrefs.currentGun] += 13;
            }
            else if (UserPrefs.currentGun.Equals(2))
            {
                UserPrefs.GunAmmoArray[UserPrefs.currentGun] += 10;
            }
            else if (UserPrefs.currentGun.Equals(3))
            {
                UserPrefs.GunAmmoArray[UserPrefs.currentGun] += 5;
            }

            UserPrefs.Save();
            // Looks up the HUD by its Hud tag on each purchase.
            GameObject.FindWithTag("Hud").GetComponent<Hud>().SelectedGunBtnClick();
        }
        else
        {
            Instantiate(SingeltonBase<GameManager>.Instance._menusDatabase.OutOfCoins);
        }

    }

    bool EnoughCoins(int coins)
    {
        // Checks and deducts in one step; e.g. 50 coins at a price of 30 leaves 20 and returns
        // true, while 20 coins returns false and changes nothing.
        if (UserPrefs.totalCoins >= coins)
        {
            UserPrefs.totalCoins -= coins;
            UserPrefs.Save();
            return true;
        }
        else
        {
            return false;
        }
    }
}
