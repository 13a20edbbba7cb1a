/*
 * Applies a collected booster when its button is clicked. OnBtnClick, switching on
 * _CurrentBoosterType, asks a MoveBooster on this object or a parent to fly the booster to a
 * corner slot. It also starts a delayed coroutine that tops up gun ammo, adds health or grants a
 * reload booster, then refreshes the HUD. Gun ammo lives in UserPrefs.GunAmmoArray, indexed 0 for
 * pistol up to 3 for rocket, the same order used for the HUD's AllGuns.
 */
using UnityEngine;
using System.Collections;

public class BoosterManager : MonoBehaviour {

    public enum BoosterType
    {
        PistolBullets,
        SMGBullets,
        PumpBullets,
        RocketBullets,
        Health,
        QuickReload,
        Grenade
    }
    public BoosterType _CurrentBoosterType;
	// Use this for initialization
	void Start () {
       
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnBtnClick() {
        // The second MoveBoosters argument picks the corner slot: 0 for ammo, 1 for health and 2
        // for quick reload; Grenade does nothing.
        switch (_CurrentBoosterType) {
            case BoosterType.PistolBullets:
                print("Pistol Bullets");
                MoveBoosters(SingletonForScripts<References>.Instance._hud.AllGuns[0], 0);
                StartCoroutine(AddAmmo(0));
                break;
            case BoosterType.SMGBullets:
                MoveBoosters(SingletonForScripts<References>.Instance._hud.AllGuns[1], 0);
                StartCoroutine(AddAmmo(1));
                break;
            case BoosterType.PumpBullets:
                MoveBoosters(SingletonForScripts<References>.Instance._hud.AllGuns[2], 0);
                StartCoroutine(AddAmmo(2));
                break;
            case BoosterType.RocketBullets:
                MoveBoosters(SingletonForScripts<References>.Instance._hud.AllGuns[3], 0);
                StartCoroutine(AddAmmo(3));
                break;
            case BoosterType.Health:
                MoveBoosters(SingletonForScripts<References>.Instance._hud.AllGuns[3], 1);
                StartCoroutine(AddHealth(0.61f));
                break;
            case BoosterType.QuickReload:
                MoveBoosters(SingletonForScripts<References>.Instance._hud.AllGuns[3],2);
                StartCoroutine(Add_ReloadBooster(0.61f));
                break;
            case BoosterType.Grenade:

                break;
            default:
                break;
        }

        // This save runs before the delayed coroutines change anything; AddAmmo saves again once
        // the ammo has been added.
        UserPrefs.Save();
    }



    /// <summary>
    /// Adds a flat HealthBoosterAdd health after the fly-to-corner delay. No upper limit is applied
    /// here.
    /// </summary>
    IEnumerator AddHealth(float wait)
    {
        yield return new WaitForSeconds(wait);
        SingletonForScripts<References>.Instance._PlayerHealth.health += Constants.HealthBoosterAdd;
        SingletonForScripts<References>.Instance._hud.UpdatePlayerHealthBar(SingletonForScripts<References>.Instance._PlayerHealth.health);
    }
   IEnumerator Add_ReloadBooster(float wait)
    {
        yield return new WaitForSeconds(wait);
        SingletonForScripts<References>.Instance._hud.IncreaseReloadBoosters();
    }
    void MoveBoosters(GameObject obj,int val)
    {
        // Without a MoveBooster on this object or a parent, the fly animation is skipped, but the
        // reward coroutine still runs.
        if (GetComponentInParent<MoveBooster>())
        {
            GetComponentInParent<MoveBooster>().MoveBoosterToCorner(val);
        }
    }
    IEnumerator AddAmmo(int val)
    {
        yield return new WaitForSeconds(0.6f);
        // Clamps to the per-gun maximum: with 90 rounds, a boost of 20 and a cap of 100, the total
        // of 110 exceeds the cap, so ammo becomes 100.
        if (UserPrefs.GunAmmoArray[val] + Constants.PerGunBoosterAdd[val] > Constants.MaxAmmoPerGun[val]) {
            UserPrefs.GunAmmoArray[val] = Constants.MaxAmmoPerGun[val];
        }
        else {
            UserPrefs.GunAmmoArray[val] += Constants.PerGunBoosterAdd[val];
        }
        UserPrefs.Save();
        SingletonForScripts<References>.Instance._hud.UpdateAllGunsBulletsCounter();
    }
}
