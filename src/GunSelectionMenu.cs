/*
 * Drives the shop menu for guns and boosters, used both from the menus and over paused gameplay.
 * Purchases go through UserPrefs: coins are checked and subtracted, the new totals are saved, the
 * coin counter is animated and the affected stat or label is refreshed. When coins are short, the
 * OutOfCoins menu opens, and for boosters the rewarded-ad type is set first. The gun choice lives
 * in Constants.selectedGun and is written to UserPrefs.currentGun when leaving to play or to level
 * selection. Tab buttons switch among three panels, and onBtnClick routes the button commands,
 * with Escape acting as back.
 */
using reference;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GunSelectionMenu : MonoBehaviour
{

    /// <summary>
    /// Found by tag in Start; its children are the gun models in the same order as
    /// Constants.selectedGun, so methods that use it need Start to have run.
    /// </summary>
    GameObject GunSelectionParent;
    GunStats _GunStats;
    public Image weaponBtn;
    public GameObject WeaponPanel;
    public Image ExplosiveBtn;
    public GameObject ExplosivePanel;
    public Image SpecialsBtn;
    public GameObject SpecialsPanel;
    public Text grenadeText;
    public Text quickReloadText;

    // Use this for initialization
    void Start()
    {
        GunSelectionParent = GameObject.FindWithTag("GunSelectionParent");
        _GunStats = FindObjectOfType<GunStats>();
        // Begins on the gun saved as current, so the stat panel and the unlock checks refer to it.
        Constants.selectedGun = UserPrefs.currentGun;

        // Fills both booster labels from the saved counts as soon as the menu starts.
        UpdateExplosiveStats();
    }

    void UpdateCoins()
    {
        // Animates the counter found by the "coins" tag; it is called after the coins have been
        // subtracted and saved.
        GameObject.FindWithTag("coins").GetComponent<CoinsCounter>().CoinsEffect(10, new Vector2(0, 0));
    }

    // Hiding the small cross promotion of Back to Main Menu
    private void OnDisable()
    {
        SingeltonBase<AdsManager>.Instance.HideSmallCP();
    }

    // Update is called once per frame
    void Update()
    {
        // Escape behaves like the back button; since back destroys this object, Update stops
        // running after that frame.
        if (Input.GetKey(KeyCode.Escape))
        {
            onBtnClick("back");
        }
    }
    void DisableAllChilds()
    {
        // Hides every child of the gun parent, however many there are.
        for (int i = 0; i < GunSelectionParent.transform.childCount; i++)
        {
            GunSelectionParent.transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    // Enabling Controls to spawn level selection
    public void OnPlayBtn()
    {
        SpawnLevelSelectionMenu();
    }

    public void InstantiateLockedPlayerUI()
    {
        SingeltonBase<SoundManager>.Instance.PlaySounds(SingeltonBase<SoundManager>.Instance._soundDatabase.buttonClickSound);
    }

    // Unlocking Players on Specific Amount of Coins
    public void UnlockPlayerOnCoins()
    {
        SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayerSelectionMenu:UnlockOnCoins");
        // The price is looked up by the selected gun index; for example, with 500 coins and a
        // price of 300, 200 coins remain and the gun is unlocked.
        if (UserPrefs.totalCoins >= Constants.GunPrice[Constants.selectedGun])
        {
            UserPrefs.totalCoins -= Constants.GunPrice[Constants.selectedGun];
            UserPrefs.Save();
            UpdateCoins();
            UnlockGun();
        }
        else
        {
            // No coins are taken when the total is short; the OutOfCoins menu is spawned instead.
            Instantiate(SingeltonBase<GameManager>.Instance._menusDatabase.OutOfCoins);
        }
    }

    // Unlocking the selected gun
    public void UnlockGun()
    {
        SingeltonBase<SoundManager>.Instance.PlaySounds(SingeltonBase<SoundManager>.Instance._soundDatabase.WeaponUnlocked);
        // Marks the gun owned and makes it current, then saves both before the fire rate is
        // recomputed for it.
        UserPrefs.GunUnlockArray[Constants.selectedGun] = true;
        UserPrefs.currentGun = Constants.selectedGun;
        UserPrefs.Save();
        // FindObjectOfType returns null when no match exists, so a GunUpgradeController must be
        // present in the scene.
        FindObjectOfType<GunUpgradeController>().DecideRateOfFire();
        isGunUnlocked(true);
    }

    // Called when a player is Unlocked.
    public void isGunUnlocked(bool val)
    {
        // Only true refreshes the panel; UpdateStats reads the saved unlock flag to enable the
        // upgrade buttons, and RestartTweens replays their tweens.
        if (val)
        {
            _GunStats.UpdateStats();
            _GunStats.RestartTweens();
        }
    }
    // Showing The player on UI which is selected
    void ShowCurrentGun()
    {
        for (int i = 0; i < GunSelectionParent.transform.childCount; i++)
        {
            if (i == Constants.selectedGun)
            {
                GunSelectionParent.transform.GetChild(i).gameObject.SetActive(false);
            }
            GunSelectionParent.transform.GetChild(i).gameObject.SetActive(true);
        }
    }

    //Decide Current Player with UnlockArrayStatus
    void DecideCurrentGun()
    {
        // Only an owned gun becomes current; a locked selection leaves UserPrefs.currentGun
        // unchanged.
        if (UserPrefs.GunUnlockArray[Constants.selectedGun])
        {
            isGunUnlocked(true);
            UserPrefs.currentGun = Constants.selectedGun;
            UserPrefs.Save();
        }
        else
        {
            isGunUnlocked(false);
        }
    }

    //Actual Selecting player on Back click.
    void EnableGuns()
    {
        // Expects the parent to hold at least Constants.TOTAL_GUNS children in gun order; only the
        // selected one stays active.
        for (int i = 0; i < Constants.TOTAL_GUNS; i++)
        {
            if (i != Constants.selectedGun)
            {
                GunSelectionParent.transform.GetChild(i).gameObject.SetActive(false);
            }
            else
            {
                GunSelectionParent.transform.GetChild(i).gameObject.SetActive(true);
            }
        }
    }

    // Called when Player Selction Menu done
    void SpawnLevelSelectionMenu()
    {
        SingeltonBase<SoundManager>.Instance.PlaySounds(SingeltonBase<SoundManager>.Instance._soundDatabase.buttonClickSound);
        // The chosen gun is saved before the menus are swapped, so level selection and gameplay
        // can read it from UserPrefs.
        UserPrefs.currentGun = Constants.selectedGun;
        UserPrefs.Save();

        // Removes the player selection menu, if one exists, before the level selection menu is
        // spawned.
        if (GameObject.FindWithTag("PlayerSelectionMenu"))
        {
            Destroy(GameObject.FindWithTag("PlayerSelectionMenu"));
        }
        Instantiate(SingeltonBase<GameManager>.Instance._menusDatabase.LevelSelection);
    }

    // Player Selection Menu Buttons onClick Event
    public void onBtnClick(string command)
    {
        SingeltonBase<SoundManager>.Instance.PlaySounds(SingeltonBase<SoundManager>.Instance._soundDatabase.buttonClickSound);
        switch (command)
        {
            case "back":
               // Unity defers Destroy to the end of the frame, so the rest of this case still
               // runs.
               Destroy(this.gameObject);
                // The gameplay scene holds the Hud and the grenade button. There this menu sits
                // over paused play, so time resumes and both booster counters show what was bought.
                if (SceneManager.GetActiveScene().buildIndex == Constants.GamePlay)
                {
                    // For explosive GunSelection Menu
                    Time.timeScale = 1;
                    FindObjectOfType<Hud>().Update_RemainingReloadBooster_Text();
                    FindObjectOfType<DragAndDropGernade>().SetGrenadeText();

                }
                else
                {

                    SingeltonBase<GAManager>.Instance.LogDesignEvent("GunSelectionMenu:MainMenu");
                    Instantiate(SingeltonBase<GameManager>.Instance._menusDatabase.MainMenu);
                    // Outside gameplay, Constants.selectedGun is reset to UserPrefs.SelectedGun
                    // after the main menu is spawned.
                    Constants.selectedGun = UserPrefs.SelectedGun;
                }
                break;
            case "LevelSelection":
                Destroy(this.gameObject);
                SingeltonBase<GAManager>.Instance.LogDesignEvent("GunSelectionMenu:LevelSelection");
                Instantiate(SingeltonBase<GameManager>.Instance._menusDatabase.LevelSelection);
                break;
            case "play":
                // Saves the gun, points Constants.selectedLevel at the saved current level and
                // asks GameManager to load it; this menu is destroyed last.
                UserPrefs.currentGun = Constants.selectedGun;
                UserPrefs.Save();
                FindObjectOfType<GunSelectionController>().DisableFire();
                SingeltonBase<GAManager>.Instance.LogDesignEvent ("GunSelectionMenu:GamePlay");
                Constants.selectedLevel = UserPrefs.currentLevel;
                Debug.Log(UserPrefs.currentLevel);
                SingeltonBase<GameManager>.Instance.SelectGameplayScene(UserPrefs.currentLevel);
                Destroy(this.gameObject);
                break;
            case "WatchVideo":
                // Records that this rewarded video is for coins before the video is requested.
                Variables._rewardedAdType = Variables.RewardedType.Coins;
                SingeltonBase<AdsManager>.Instance.ShowRewardedVideo();
                break;
            case "Store":
                SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayerSelectionMenu:Store");
				// Opens the store by activating the first child of the object tagged "Store".
				GameObject.FindWithTag ("Store").transform.GetChild (0).gameObject.SetActive (true);
                break;

			case "UnlockPopup":
				{
                SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayerSelectionMenu:UnlockPopup");
					Instantiate (SingeltonBase<GameManager>.Instance._menusDatabase.UnlockPopup);

                    break;
				}

        }
    }

    // Restats the ITween of TASKTWEEN game object
    public void RestartITween(GameObject obj)
    {
        // Turning enabled off and then on runs the component's OnDisable and OnEnable within one
        // call, which restarts its tween.
        obj.GetComponent<ITweenMagic>().enabled = false;
        obj.GetComponent<ITweenMagic>().enabled = true;
    }

    //Changing the state on ShopButtonClick
    public void OnShopBtnClick(string val)
    {
        SingeltonBase<SoundManager>.Instance.PlaySounds(SingeltonBase<SoundManager>.Instance._soundDatabase.buttonClickSound);
        // Exactly one panel is shown and its tab is tinted RGB (180, 253, 49), while the other two
        // tabs go white; an unknown value only plays the click sound.
        switch (val)
        {
            case "weapon":
                WeaponPanel.SetActive(true);
                ExplosivePanel.SetActive(false);
                SpecialsPanel.SetActive(false);
                weaponBtn.color = new Color(180f/255f, 253/255f, 49/255f);
                ExplosiveBtn.color = Color.white;
                SpecialsBtn.color = Color.white;
                break;
            case "explosive":
                ExplosivePanel.SetActive(true);
                WeaponPanel.SetActive(false);
                SpecialsPanel.SetActive(false);
                weaponBtn.color = Color.white;
                ExplosiveBtn.color = new Color(180f / 255f, 253/255f, 49/255f);
                SpecialsBtn.color = Color.white;
                break;
            case "specials":
                SpecialsPanel.SetActive(true);
                WeaponPanel.SetActive(false);
                ExplosivePanel.SetActive(false);
                weaponBtn.color = Color.white;
                ExplosiveBtn.color = Color.white;
                SpecialsBtn.color = new Color(180f / 255f, 253/255f, 49/255f);
                break;
        }
    }

    public void BuyGrenadesThroughCoins(int coins)
    {
        // For example, with 50 coins and a price of 80 nothing is spent: the error sound plays,
        // and the rewarded type is set to grenades before OutOfCoins opens.
        if (UserPrefs.totalCoins >= coins)
        {
            UserPrefs.totalCoins -= coins;
            UserPrefs.Save();
            GameObject.FindWithTag("coins").GetComponent<CoinsCounter>().CoinsEffect(10, new Vector2(0, 0));
            BoughtGrenades();
        }
        else
        {
            SingeltonBase<SoundManager>.Instance.PlaySounds(SingeltonBase<SoundManager>.Instance._soundDatabase.Error);
            Variables._rewardedAdType = Variables.RewardedType.Grenades;
            Instantiate(SingeltonBase<GameManager>.Instance._menusDatabase.OutOfCoins);
        }
    }

    /// <summary>
    /// No grenades are added here; this only sets the rewarded type and requests the video.
    /// </summary>
    public void BuyGrenadesThroughVideoAd()
    {
        Variables._rewardedAdType = Variables.RewardedType.Grenades;
        SingeltonBase<AdsManager>.Instance.ShowRewardedVideo();
    }

    public void BuyQuickReloadsThroughCoins(int coins)
    {
        if (UserPrefs.totalCoins >= coins)
        {
            UserPrefs.totalCoins -= coins;
            UserPrefs.Save();
            GameObject.FindWithTag("coins").GetComponent<CoinsCounter>().CoinsEffect(10, new Vector2(0, 0));
            BoughtQuickReloads();
        }
        else
        {
            SingeltonBase<SoundManager>.Instance.PlaySounds(SingeltonBase<SoundManager>.Instance._soundDatabase.Error);
            Variables._rewardedAdType = Variables.RewardedType.QuickReload;
            Instantiate(SingeltonBase<GameManager>.Instance._menusDatabase.OutOfCoins);
        }
    }

    public void BuyQuickReloadsThroughVideoAd()
    {
        Variables._rewardedAdType = Variables.RewardedType.QuickReload;
        SingeltonBase<AdsManager>.Instance.ShowRewardedVideo();
    }

    public void BoughtGrenades()
    {
        // Each purchase adds two boosters whatever was paid, so a count of 3 grenades becomes 5.
        UserPrefs.grenadeBoosters += 2;
        UserPrefs.Save();
        SingeltonBase<SoundManager>.Instance.PlaySounds(SingeltonBase<SoundManager>.Instance._soundDatabase.Upgrade);
        UpdateExplosiveStats();
    }

    public void BoughtQuickReloads()
    {
        UserPrefs.QuickReloadBoosters += 2;
        UserPrefs.Save();
        SingeltonBase<SoundManager>.Instance.PlaySounds(SingeltonBase<SoundManager>.Instance._soundDatabase.Upgrade);
        // UpdateExplosiveStats rewrites both booster labels, not only the quick-reload one.
        UpdateExplosiveStats();
    }

    void UpdateExplosiveStats()
    {
        // Both labels are rebuilt from the saved counts on every call.
        quickReloadText.text = "Quick Reloads : " + UserPrefs.QuickReloadBoosters.ToString();
        grenadeText.text = "Grenades : " + UserPrefs.grenadeBoosters.ToString();
    }

}
