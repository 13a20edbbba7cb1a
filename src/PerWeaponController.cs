/*
 * Drives one weapon's card in a gun-selection menu, reading and writing the persisted UserPrefs
 * arrays at index ThisGunNum. OnEnable finds the parent WeaponManager and SelectedWeaponsManager,
 * then refreshes the panels and labels; Unity runs OnEnable before Start, so both managers are set
 * before EquipAtStart uses them. Unlocking, upgrading and buying ammo all pay through EnoughCoins,
 * and a shortfall opens the out-of-coins menu with a rewarded-ad type set. Equipping fills the
 * second or third gun slot, and a slot value of 0 counts as free.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PerWeaponController : MonoBehaviour {

	/// <summary>
	/// Index into every per-gun array in UserPrefs and Constants and into the weapon stats, so it
	/// must be in range for all of them.
	/// </summary>
	public int ThisGunNum;

	public GameObject LockedPanel;
	public GameObject UnLockedPanel;

	public Image UpgradeFillbar;
	public Text UpgradePrice;
	public Text AmmoPrice;
	WeaponManager _WeaponManager;
	SelectedWeaponsManager _SelectedWeapons;

	public GameObject EquipBtn;
	public GameObject EquipedBtn;
	// Use this for initialization
	void Start ()
	{
		EquipAtStart ();

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnBtnPress(string val){
		switch (val) {
		case "BuyAmmo":
			break;
		case "BuyWeapon":
			break;

		}
	}	
	public void BuyWeapon(int GunNum){

		switch (GunNum) {
		case 0:
			break;
		case 1:
			break;
		case 2:
			break;
		case 3:
			break;

		}
	
	}
	
	/// <summary>
	/// Shows exactly one of the two panels to match the saved unlock flag and returns that flag, so
	/// callers get the check and the panel toggle in one call.
	/// </summary>
	public bool IsThisGunUnlocked(){


		if (UserPrefs.GunUnlockArray [ThisGunNum]) {
			UnLockedPanel.SetActive (true);
			LockedPanel.SetActive (false);
			return true;
		} else {
			UnLockedPanel.SetActive (false);
			LockedPanel.SetActive (true);
			return false;
		}

	}
	public void UpdateFillbar(){
		
		// MaxGunUpgrade levels fill the bar, e.g. damage 4 of 10 gives a fill of 0.4.
		UpgradeFillbar.fillAmount = (float)UserPrefs.BulletDamage [ThisGunNum] / Constants.MaxGunUpgrade;
	}
	/// <summary>
	/// The price is read from the stats entry at the current damage level, which is the cost of the
	/// next level; at damage 3 it shows WeaponStats[3]. At MaxGunUpgrade the label shows "Max
	/// Upgraded" and no stats entry is read.
	/// </summary>
	public void UpdateGunUpgradePrice(){

		if (!_WeaponManager) {
			Debug.Log ("Weapon Manager not found");
		}

		if (!UserPrefs.BulletDamage [ThisGunNum].Equals (Constants.MaxGunUpgrade)) {
			UpgradePrice.text = _WeaponManager._AllWeaponStats [ThisGunNum].WeaponStats [UserPrefs.BulletDamage [ThisGunNum]].WeaponUpgradePrice.ToString ();
		} else {
			UpgradePrice.text = "Max Upgraded";

		}

	}
	/// <summary>
	/// Ammo is offered while stored ammo is below this gun's cap, at a flat per-gun price that does
	/// not rise with purchases.
	/// </summary>
	public void UpdateAmmoPrice(){

		if (UserPrefs.GunAmmoArray [ThisGunNum] < Constants.MaxAmmoPerGun[ThisGunNum]) {
			AmmoPrice.text = Constants.AmmoUpgradePriceList [ThisGunNum].ToString ();
		} else {
			AmmoPrice.text = "Max Upgraded";

		}
	}


	/// <summary>
	/// Returns at once when both slots hold a gun. Otherwise the second slot is tried before the
	/// third, and each check against the other slot keeps one gun from filling both.
	/// </summary>
	public void OnEquipBtnClick(){
		if(UserPrefs.secondGun != 0 && UserPrefs.thirdGun != 0)
			return;
        SingeltonBase<SoundManager>.Instance.PlaySounds(SingeltonBase<SoundManager>.Instance._soundDatabase.EquipSound);
        if (UserPrefs.secondGun == 0 && UserPrefs.thirdGun != ThisGunNum){
		
			_SelectedWeapons.SelectSecondGun(ThisGunNum);
			DisableEquipButton ();

			return;
		}

		if (UserPrefs.thirdGun == 0 && UserPrefs.secondGun != ThisGunNum){

			_SelectedWeapons.SelectThirdGun(ThisGunNum);
			DisableEquipButton ();

			return;

		}


	
	}

	/// <summary>
	/// The default gun is skipped; otherwise a saved slot holding this gun is selected again and
	/// the buttons show it as equipped.
	/// </summary>
	public void  EquipAtStart(){
		if (ThisGunNum.Equals (Constants.DefaultGun)) {

			return;
		}

		if (UserPrefs.secondGun.Equals (ThisGunNum)) {

			_SelectedWeapons.SelectSecondGun(ThisGunNum);
			DisableEquipButton ();
		}

		else if (UserPrefs.thirdGun.Equals (ThisGunNum)) {

			_SelectedWeapons.SelectThirdGun(ThisGunNum);
			DisableEquipButton ();
		}
	}
	
	public void UpgradeGun(){


		if (!UserPrefs.BulletDamage [ThisGunNum].Equals (Constants.MaxGunUpgrade)) {

			if (EnoughCoins (_WeaponManager._AllWeaponStats [ThisGunNum].WeaponStats [UserPrefs.BulletDamage [ThisGunNum]].WeaponUpgradePrice)) {

				SingeltonBase<SoundManager>.Instance.PlaySounds (SingeltonBase<SoundManager>.Instance._soundDatabase.Upgrade);

				// Damage level, clip size and available bullets each rise by one per upgrade; the
				// coins were already deducted and saved by EnoughCoins.
				UserPrefs.BulletDamage [ThisGunNum]++;
                UserPrefs.CurrentClipSize[ThisGunNum]++;
                UserPrefs.CurrentAvailableBullets[ThisGunNum]++;

				UserPrefs.Save ();
				UpdateGunUpgradePrice ();
				UpdateFillbar ();
			} else {
                SingeltonBase<GAManager>.Instance.LogDesignEvent("GunSelectionMenu:RewardedVideo");
                Variables._rewardedAdType = Variables.RewardedType.GunUnlocked;
                Instantiate (SingeltonBase<GameManager>.Instance._menusDatabase.OutOfCoins);
			}
		} else {
			//ERROR SOUND PLAY
			SingeltonBase<SoundManager>.Instance.PlaySounds(SingeltonBase<SoundManager>.Instance._soundDatabase.Error);

		}
	}

	public void BuyAmmo(){
		
		if (UserPrefs.GunAmmoArray [ThisGunNum] < Constants.MaxAmmoPerGun[ThisGunNum]) {

			if (EnoughCoins (Constants.AmmoUpgradePriceList [ThisGunNum])) {
				
				SingeltonBase<SoundManager>.Instance.PlaySounds (SingeltonBase<SoundManager>.Instance._soundDatabase.Upgrade);

				// Only the amount before adding is checked, so with a cap of 100, an amount of 90
				// and a step of 30, the total becomes 120.
				UserPrefs.GunAmmoArray [ThisGunNum] += Constants.AmmoUpgradePerGun [ThisGunNum];
				UpdateAmmoPrice ();
				UserPrefs.Save ();
			}
			else{
				SingeltonBase<SoundManager>.Instance.PlaySounds(SingeltonBase<SoundManager>.Instance._soundDatabase.Error);
                SingeltonBase<GAManager>.Instance.LogDesignEvent("GunSelectionMenu:RewardedVideo");
                Variables._rewardedAdType = Variables.RewardedType.GunUnlocked;
                Instantiate (SingeltonBase<GameManager>.Instance._menusDatabase.OutOfCoins);
			}

		} else {
			//ERROR SOUND PLAY
			SingeltonBase<SoundManager>.Instance.PlaySounds(SingeltonBase<SoundManager>.Instance._soundDatabase.Error);

		}

		
	}

	/// <summary>
	/// The coins are deducted and saved during the check, so a true result means the purchase is
	/// already paid; on false the coins are left as they were.
	/// </summary>
	bool EnoughCoins(int coins){

		if(UserPrefs.totalCoins >= coins){
            UserPrefs.totalCoins -= coins;
            UserPrefs.Save();
            // Needs an object tagged "coins" that carries a CoinsCounter.
            GameObject.FindWithTag("coins").GetComponent<CoinsCounter>().CoinsEffect(10, new Vector2(0, 0));
            return true;
		}
		else
			return false;
	}

	public void UpdateStats(){
		if (IsThisGunUnlocked ()) {
			UpdateFillbar ();
			UpdateGunUpgradePrice ();
			UpdateAmmoPrice ();
		}

	}
	void OnEnable(){
		_WeaponManager = GetComponentInParent<WeaponManager>();
		// Both managers are looked up again on each enable, before UpdateStats, because the price
		// and equip methods use them.
		_SelectedWeapons = GetComponentInParent<SelectedWeaponsManager> ();
		UpdateStats();

	}
	public void UnlockGun(){


		if (EnoughCoins(Constants.GunPrice[ThisGunNum])) {
			SingeltonBase<SoundManager>.Instance.PlaySounds (SingeltonBase<SoundManager>.Instance._soundDatabase.Upgrade);

			UserPrefs.GunUnlockArray [ThisGunNum] = true;
			UserPrefs.Save ();
			UpdateStats ();
            // Equips the newly unlocked gun into a free slot straight away; with both slots taken
            // it stays unequipped.
            OnEquipBtnClick();

		} else {
			SingeltonBase<SoundManager>.Instance.PlaySounds(SingeltonBase<SoundManager>.Instance._soundDatabase.Error);
            SingeltonBase<GAManager>.Instance.LogDesignEvent ("GunSelectionMenu:RewardedVideo");
            Variables._rewardedAdType = Variables.RewardedType.GunUnlocked;
            Instantiate (SingeltonBase<GameManager>.Instance._menusDatabase.OutOfCoins);
		}
	}

	/// <summary>
	/// The two buttons are always set opposite, so exactly one of them shows.
	/// </summary>
	public void DisableEquipButton(){
	
		EquipedBtn.SetActive (true);
		EquipBtn.SetActive (false);

	}
	public void EnableEquipButton(){
	
		EquipBtn.SetActive (true);
		EquipedBtn.SetActive (false);

	}


	/// <summary>
	/// The second slot is checked before the third; the sound plays even if neither slot holds this
	/// gun.
	/// </summary>
	public void UnEquipBtnClick(){
        SingeltonBase<SoundManager>.Instance.PlaySounds(SingeltonBase<SoundManager>.Instance._soundDatabase.DeEquipSound);
        if (UserPrefs.secondGun.Equals(ThisGunNum)){
			_SelectedWeapons.UnEquipSecondGun();
		}

		else if (UserPrefs.thirdGun.Equals(ThisGunNum)) {
			_SelectedWeapons.UnEquipThirdGun();
		}
	}
}
