/*
 * Shows and sells upgrades for the gun in Constants.selectedGun. Rate of fire and bullet damage
 * each run from 0 to totalUpgrades, and there is also a one-off MaxAll and an ammo upgrade. The
 * current level indexes Prices, whose strings are both displayed and parsed as the cost of the
 * next step. Every purchase goes through EnoughCoins, which also subtracts and saves the coins,
 * then raises the saved level and calls UpdateStats to redraw the texts, bars and buttons.
 * UpdateStats runs on enable and schedules GunUpgradeController.DecideRateOfFire a tenth of a
 * second later.
 */
using UnityEngine;
using UnityEngine.UI;

public class GunStats : MonoBehaviour
{
    //array for setting the upgrade prices
    public string[] Prices;

    [Space(5)]
    [Header("★★Array Size = Number of Total Players★★")]
    public int[] maxAllPrices;

    #region Text
    [Space(5)]
    [Header("★★Stats TextFields★★")]
    public Text RateOfFireText;
    public Text BulletDamageText;
    public Text AmmoText;
    #endregion

    #region Prices
    [Space(5)]
    [Header("★★Price TextFields★★")]
    public Text RateOfFirePrice;
    public Text BulletDamagePrice;
    public Text AmmoPrice;
    public Text maxAllPrice;
    #endregion

    #region Buttons
    [Space(5)]
    [Header("★★Stat Buttons★★")]
    public GameObject RateOfFireButton;
    public GameObject BulletDamageButton;
    public GameObject AmmoButton;
    public GameObject maxAllButton;
    #endregion

    #region progress
    [Space(5)]
    [Header("★★Progress Bars★★")]
    public Image RateOfFireProgress;
    public Image BulletDamageProgress;
    #endregion

    #region positions
    [Space(5)]
    [Header("★★Positioing incase of full upgrades★★")]
    public Vector2 RateOfFireInitialPosition;
    public Vector2 BulletDamageInitialPosition;
    public Vector2 AmmoInitialPosition;
    public Vector2 RateOfFirePosition;
    public Vector2 BulletDamagePosition;
    public Vector2 AmmoPosition;
    #endregion

    //Maximum upgrades of either speed or damage
    public int totalUpgrades = 10;

    //function can be called when open canvas
    void OnEnable()
    {
        UpdateStats();
    }

    //updates the progress bars
    public void UpdateStats()
    {
        RateOfFireText.text = UserPrefs.RateOfFire[Constants.selectedGun] + "/" + totalUpgrades.ToString();
        BulletDamageText.text = UserPrefs.BulletDamage[Constants.selectedGun] + "/" + totalUpgrades.ToString();
        AmmoText.text = string.Empty;
        // For example, level 4 of 10 fills 0.4.
        RateOfFireProgress.fillAmount = (float)UserPrefs.RateOfFire[Constants.selectedGun] / totalUpgrades;
        BulletDamageProgress.fillAmount = (float)UserPrefs.BulletDamage[Constants.selectedGun] / totalUpgrades;
        // These texts must be set before IsAllUpgraded runs, because it compares them with
        // "Upgraded".
        RateOfFirePrice.text = ReturnPriceString(UserPrefs.RateOfFire[Constants.selectedGun]);
        BulletDamagePrice.text = ReturnPriceString(UserPrefs.BulletDamage[Constants.selectedGun]);
        AmmoPrice.text = Constants.AmmoUpgradePrice.ToString();
        maxAllPrice.text = maxAllPrices[Constants.selectedGun].ToString();
        if (IsAllUpgraded())
        {
            // A fully upgraded gun hides MaxAll and leaves the other buttons' interactable state
            // as it was.
            maxAllButton.SetActive(false);
        }
        else
        {
		    maxAllButton.SetActive (true);

		    // A locked gun still shows its stats, but none of its upgrade buttons can be pressed.
		    if (!UserPrefs.GunUnlockArray [Constants.selectedGun]) 
            {
			    RateOfFireButton.GetComponent<Button> ().interactable = false;
			    BulletDamageButton.GetComponent<Button> ().interactable = false;
			    AmmoButton.GetComponent<Button> ().interactable = false;
			    maxAllButton.GetComponent<Button> ().interactable = false;
		    } 
            else 
            {
			    RateOfFireButton.GetComponent<Button> ().interactable = true;
			    BulletDamageButton.GetComponent<Button> ().interactable = true;
			    AmmoButton.GetComponent<Button> ().interactable = true;
			    maxAllButton.GetComponent<Button> ().interactable = true;
		    }
        }

		//Set the current rate of fire based on which gun is selected
		Invoke("DecideRateOfFire", 0.1f);
	}
	public void RestartTweens()
	{
		RestartITween(RateOfFireButton);
		RestartITween(BulletDamageButton);
		RestartITween(AmmoButton);
		RestartITween(maxAllButton);
	}

	void DecideRateOfFire()
	{
		FindObjectOfType<GunUpgradeController>().DecideRateOfFire();
	}

	//increase the speed of the gun
	public void UpgradeRateOfFire()
	{
		//Check The required coins to be paid.

        if (UserPrefs.RateOfFire[Constants.selectedGun] < totalUpgrades)
        {
            // EnoughCoins charges while it checks; for example, going from level 3 to 4 costs
            // int.Parse(Prices[3]).
            if (EnoughCoins(ReturnPriceInt (UserPrefs.RateOfFire [Constants.selectedGun])))
			{
				if (UserPrefs.RateOfFire [Constants.selectedGun] <= totalUpgrades-1)
				{
					UserPrefs.RateOfFire [Constants.selectedGun]++;
					UserPrefs.Save ();
					UpdateStats();
				}
			}
			else
			{
				Instantiate(SingeltonBase<GameManager>.Instance._menusDatabase.OutOfCoins);
			}
		}
	}

	//increase bullet damage
	public void UpgradeBulletDamage()
    {
        if (UserPrefs.BulletDamage[Constants.selectedGun] < totalUpgrades)
        {
            if (EnoughCoins(ReturnPriceInt (UserPrefs.BulletDamage [Constants.selectedGun])))
			{
				UserPrefs.BulletDamage [Constants.selectedGun]++;
				UserPrefs.Save ();
				UpdateStats();
			}
			else
			{
				Instantiate(SingeltonBase<GameManager>.Instance._menusDatabase.OutOfCoins);
			}
		}
	}
    #region Ammo Upgrades not added in the game currently.
    //Upgrade ammunition
    public void UpgradeAmmo()
    {
        // Ammo is capped per gun, and this check returns before any coins are taken.
        if (UserPrefs.GunAmmoArray[Constants.selectedGun] >= Constants.MaxAmmoPerGun[Constants.selectedGun])
            return;
        if (EnoughCoins(Constants.AmmoUpgradePrice))
        {
            if (UserPrefs.GunAmmoArray[Constants.selectedGun] < Constants.MaxAmmoPerGun[Constants.selectedGun])
            {
                UserPrefs.GunAmmoArray[Constants.selectedGun] += Constants.AmmoUpgradePerGun[Constants.selectedGun];
            }
            UserPrefs.Save();
            UpdateStats();
        }
        else
        {
            Instantiate(SingeltonBase<GameManager>.Instance._menusDatabase.OutOfCoins);
        }
	}
    #endregion
	public void MaxAll()
	{
        // Charges the full price whatever the current levels are and sets the maxall flag, which
        // IsAllUpgraded checks first.
        if (EnoughCoins(maxAllPrices[Constants.selectedGun]))
        {
            UserPrefs.RateOfFire[Constants.selectedGun] = totalUpgrades;
            UserPrefs.BulletDamage[Constants.selectedGun] = totalUpgrades;
            UserPrefs.maxall[Constants.selectedGun] = true;
            UserPrefs.Save();
            UpdateStats();
        }
        else
        {
            Instantiate(SingeltonBase<GameManager>.Instance._menusDatabase.OutOfCoins);
        }
	}

	int ReturnPriceInt(int index)
	{
        // int.Parse throws a FormatException when the entry is not an integer.
        return int.Parse(Prices[index]);
	}

	string ReturnPriceString(int index)
	{
        // For example, with totalUpgrades at 10, level 10 shows "Upgraded" and never indexes
        // Prices.
        if (index < totalUpgrades)
            return Prices[index];
        else
            return "Upgraded";
	}

    // Checking if all upgrades are completed.
    bool IsAllUpgraded()
    {
        if (UserPrefs.maxall[Constants.selectedGun])
            return true;
        if (RateOfFirePrice.text == "Upgraded" && BulletDamagePrice.text == "Upgraded")
            return true;
        else
            return false;
    }

    //Checking coins availability
    bool EnoughCoins(int coins)
    {
        // Not a pure check: on success the coins are subtracted, saved and animated, so callers
        // grant the upgrade only after a true result.
        if (UserPrefs.totalCoins >= coins)
        {
            UserPrefs.totalCoins -= coins;
            UserPrefs.Save();

            GameObject.FindWithTag("coins").GetComponent<CoinsCounter>().CoinsEffect(10, new Vector2(0, 0));

            return true;
        }
        else
            return false;
    }

    public void RestartITween(GameObject obj)
    {
        // Turning enabled off and then on runs the component's OnDisable and OnEnable, which
        // restarts the button's tween.
        obj.GetComponent<ITweenMagic>().enabled = false;
        obj.GetComponent<ITweenMagic>().enabled = true;
    }

}
