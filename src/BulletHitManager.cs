/*
 * Gives the player's bullet a damage value based on the selected gun, and can spawn a hit effect
 * just beside the bullet.
 */
using UnityEngine;

public class BulletHitManager : MonoBehaviour {

    public GameObject HitEffect;
    public float _BulletDamagePower = 5;
    bool notExploded = true;

	// Use this for initialization
	void Start () {
        // Base damage comes from UserPrefs for each gun. Pistol and SMG multiply it by 4 (a base
        // of 10 becomes 40), gun 2 adds 40, and gun 3 always deals 100.
        _BulletDamagePower = UserPrefs.BulletDamage[Constants.selectedGun];

        switch(Constants.selectedGun) {
            case 0://Pistol
                _BulletDamagePower *= 4.0f;
                break;
            case 1://SMG
                _BulletDamagePower *= 4.0f;
                break;
            case 2:
                _BulletDamagePower = _BulletDamagePower + 40.0f;
                break;
            case 3:
                _BulletDamagePower = 100.0f;
                break;
            default:
                break;
        }
    }

    public float SphereRadiusForRocketLauncher = 5.0f;

    void OnTriggerEnter(Collider obj)
    {
    }

    public void ShowHitEffect() {
        Instantiate(this.HitEffect, transform.position + transform.right * 0.1f, Quaternion.identity);
    }
}
