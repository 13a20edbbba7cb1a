/*
 * Applies the selected gun's rate-of-fire level from UserPrefs.RateOfFire. The level picks an
 * entry in that gun's list, whose AnimSpeed goes to the animator and whose BulletyDelay becomes
 * the gun's attackSpeed.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GunUpgradeController : MonoBehaviour {
    [System.Serializable]
    public class Gun
    {
        public string name;
        public float AnimSpeed;
        public float BulletyDelay;
    }
    
    public List<Gun> DefaultGun;
    public List<Gun> GreenGun;
    public List<Gun> ElectricGun;
    public List<Gun> RocketGun;
    private Animator _Animator;
    private PlayerSelectionFire _currentGun;
    void Start () 
    {
        _Animator = GetComponent<Animator>();
        _currentGun = GetComponent<GunSelectionController>().currentGun;
        // Invoke finds the method by name; the 0.1 s delay runs it after the first frame's Start
        // methods, including GunSelectionController's, which sets Constants.selectedGun.
        Invoke("DecideRateOfFire",.1f);
    }

	// Update is called once per frame
	void Update () 
    {	
    }
    public void DecideRateOfFire()
    {
        // Fetched again on each call, so it follows the gun selected now rather than the one
        // cached at Start.
        _currentGun = GetComponent<GunSelectionController>().GunParent.transform.GetChild(Constants.selectedGun).GetComponent<PlayerSelectionFire>();
        if (!_Animator)
        {
            _Animator = GetComponent<Animator>();
        }
        switch(Constants.selectedGun)
        {
        case (0):
            // Levels are 1-based: a RateOfFire of 1 reads entry 0, so each list needs as many
            // entries as the highest level.
            _Animator.SetFloat("DefaultGunSpeed", DefaultGun[UserPrefs.RateOfFire[Constants.selectedGun] - 1].AnimSpeed);
            _currentGun.attackSpeed = DefaultGun[UserPrefs.RateOfFire[Constants.selectedGun] - 1].BulletyDelay;
            break;
            case(1):
            _Animator.SetFloat("GreenGunSpeed", GreenGun[UserPrefs.RateOfFire[Constants.selectedGun] - 1].AnimSpeed);
            _currentGun.attackSpeed = GreenGun[UserPrefs.RateOfFire[Constants.selectedGun] - 1].BulletyDelay;
            break;
            case(2):
            _Animator.SetFloat("ElectricGunSpeed", ElectricGun[UserPrefs.RateOfFire[Constants.selectedGun] - 1].AnimSpeed);
            _currentGun.attackSpeed = ElectricGun[UserPrefs.RateOfFire[Constants.selectedGun] - 1].BulletyDelay;
            break;
            case(3):
            _Animator.SetFloat("RocketGunSpeed", RocketGun[UserPrefs.RateOfFire[Constants.selectedGun] - 1].AnimSpeed);
            _currentGun.attackSpeed = RocketGun[UserPrefs.RateOfFire[Constants.selectedGun] - 1].BulletyDelay;
            break;
        }
    }
    public void DecideAmmo()
    {
    }
}
