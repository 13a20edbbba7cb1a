/*
 * One component drives the game's modal popups. Start reacts to the object's tag: for
 * LevelComplete it shows an ad, advances and saves level progress and hides Next after the
 * episode's last level; for LevelFail it shows an ad. It then syncs the settings icons or mutes
 * the music, and pauses time for the Pause, Unlock and BuyAmmo types. UI buttons route through
 * OnButtonPress by string ID, and Escape in Update calls BackButton, which maps open popups, found
 * by tag, onto those IDs. State is shared through the static Constants, Variables and UserPrefs
 * and the manager singletons.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PopUp : MonoBehaviour
{
    /// <summary>
    /// Start reads Music, Sound and the four sprites only when this is set, and the Sound and Music
    /// buttons also read them, so any popup with those buttons must have them assigned.
    /// </summary>
    public bool isSettingPanel;
    public GameObject Music;
    public GameObject Sound;
    public Sprite MusicEnable;
    public Sprite MusicDisable;
    public Sprite SoundEnable;
    public Sprite SoundDisable;

    /// <summary>
    /// Start reads this only to decide whether to pause time; level-end behaviour is chosen by the
    /// GameObject's tag instead.
    /// </summary>
    public PopupTypes currentPopupType;
    public enum PopupTypes {Settings, Revive, LevelFail, LevelComplete, Pause, Unlock,BuyAmmo };

    // Use this for initialization
    void Start()
    {
        SingeltonBase<SoundManager>.Instance.PlaySounds(SingeltonBase<SoundManager>.Instance._soundDatabase.Popup);

        if (gameObject.CompareTag("LevelComplete"))
        {
            SingeltonBase<AdsManager>.Instance.ShowLargeCP();
            SingeltonBase<SoundManager>.Instance.PlaySounds(SingeltonBase<SoundManager>.Instance._soundDatabase.levelCompleteSound);
            // SetCurrentLevel must run before the check below because it increments selectedLevel:
            // with levelsPerEpisode 20, finishing when selectedLevel is 19 makes it 20, and Next
            // is hidden.
            SetCurrentLevel();

            // After the last level of the episode there is no next level, so the next button is hidden
            if (Constants.selectedLevel.Equals(Constants.levelsPerEpisode))
            {
                GetComponent<LevelCompleteBtns>()._NextBtn.SetActive(false);
                // The two remaining buttons are moved to fixed anchored positions to fill the gap
                // left by the hidden Next button.
                GetComponent<LevelCompleteBtns>()._HomeBtn.GetComponent<RectTransform>().anchoredPosition = new Vector3(-84f, 65.93289f, 0f);
                GetComponent<LevelCompleteBtns>()._ReloadBtn.GetComponent<RectTransform>().anchoredPosition = new Vector3(105.5f, 65.87997f, 0f);
            }
        }
        else if (gameObject.CompareTag("LevelFail"))
        {
                SingeltonBase<AdsManager>.Instance.ShowLargeCP();
                SingeltonBase<SoundManager>.Instance.PlaySounds(SingeltonBase<SoundManager>.Instance._soundDatabase.levelFailSound);
        }
        else
        {
            SingeltonBase<SoundManager>.Instance.PlaySounds(SingeltonBase<SoundManager>.Instance._soundDatabase.Popup);
        }

        // The settings panel reapplies the persisted flags to its icons and to SoundManager. Any
        // other popup calls muteMusicExceptEffectSource while music is on, and the Close, Resume,
        // Restart, Next, Home and Upgrade buttons undo this with UnMuteMusic.
        if (isSettingPanel)
        {
            if (!UserPrefs.isSound)
            {
                Sound.GetComponent<Image>().sprite = SoundDisable;
                SingeltonBase<SoundManager>.Instance.MuteSound();
            }
            else
            {
                Sound.GetComponent<Image>().sprite = SoundEnable;
                SingeltonBase<SoundManager>.Instance.UnMuteSound();
            }

            if (!UserPrefs.isMusic)
            {
                Music.GetComponent<Image>().sprite = MusicDisable;
                SingeltonBase<SoundManager>.Instance.MuteMusic();
            }
            else
            {
                Music.GetComponent<Image>().sprite = MusicEnable;
                SingeltonBase<SoundManager>.Instance.UnMuteMusic();
            }
        }
        else
        {
            if(UserPrefs.isMusic)
                SingeltonBase<SoundManager>.Instance.muteMusicExceptEffectSource();
        }

        if (gameObject.CompareTag("LevelExit"))
        {
            if(UserPrefs.isMusic)
                SingeltonBase<SoundManager>.Instance.muteMusicExceptEffectSource();
        }

        if (currentPopupType.Equals(PopupTypes.Pause))
        {
            // A timeScale of 0 freezes everything driven by scaled deltaTime while UI input still
            // works; the Resume, Restart, Home, Skip, BuyAmmo and Upgrade buttons set it back to
            // 1.
            Time.timeScale = 0;
        }
        if (currentPopupType.Equals(PopupTypes.Unlock))
        {
            Time.timeScale = 0;
        }
        if (currentPopupType.Equals(PopupTypes.BuyAmmo))
        {
            Time.timeScale = 0;
        }

    }
    private void OnEnable()
    {
    }
    /// <summary>
    /// This is reached only through Invoke by name from Home and Upgrade, so renaming it stops
    /// those calls without a compile error.
    /// </summary>
    private void LoadAd()
    {
        SingeltonBase<AdsManager>.Instance.RequestForAd();
    }
    private void OnDisable()
    {
    }
    /// <summary>
    /// Saved progress only rises. With currentLevel 7, replaying level 3 moves selectedLevel to 4,
    /// which is not above 7, so nothing is saved; finishing at 7 gives 8, which is saved.
    /// </summary>
    void SetCurrentLevel()
    {
        Constants.selectedLevel++;
        if (Constants.selectedLevel > UserPrefs.currentLevel )
        {
            UserPrefs.currentLevel = Constants.selectedLevel;
            UserPrefs.Save();
        }
    }
    public void InappPurchaseText(int Amount)
    {
    }

    /// <summary>
    /// IDs must match the strings the UI buttons pass, including case; an unknown ID only plays the
    /// click sound.
    /// </summary>
    public void OnButtonPress(string ID)
    {
        SingeltonBase<SoundManager>.Instance.PlaySounds(SingeltonBase<SoundManager>.Instance._soundDatabase.buttonClickSound);

        switch (ID)
        {
            case "Restart":
                Time.timeScale = 1;

		        SingeltonBase<AdsManager>.Instance.ShowAdOnLevelEnd();
                // Clearing these static flags keeps the reloaded scene from starting in a dead,
                // complete or failed state.
                Variables.isPlayerDead = false;
                Variables.isLevelComplete = false;
                Variables.isLevelFailed = false;
                if (UserPrefs.isMusic)
                {
                    SingeltonBase<SoundManager>.Instance.UnMuteMusic();
                }
				
                if (UserPrefs.isSound)
                {
                    SingeltonBase<SoundManager>.Instance.UnMuteSound();
                }
                // selectedLevel is replaced by the saved currentLevel before loading, whatever
                // value Start left in it.
                Constants.selectedLevel = UserPrefs.currentLevel;
                SingeltonBase<GameManager>.Instance.SelectGameplayScene(Constants.selectedLevel);

                break;


            case "Resume":
                Time.timeScale = 1;
                if (UserPrefs.isMusic)
                {
                    SingeltonBase<SoundManager>.Instance.UnMuteMusic();
                }
                if (UserPrefs.isSound)
                {
                    SingeltonBase<SoundManager>.Instance.UnMuteSound();
                }
                Destroy(gameObject);

                break;

            case "Next":
                    Variables.isPlayerDead = false;
                    Variables.isLevelComplete = false;
                    Variables.isLevelFailed = false;
		            SingeltonBase<AdsManager>.Instance.ShowAdOnLevelEnd();
                    // ShowOnHomeOptions reads this value when the home screen enables and opens
                    // the gun selection menu.
                    Variables._ShowOnHomeOptions = Variables.WhatToShowOnHome.Shop;
                    if (UserPrefs.isMusic)
                    {
                        SingeltonBase<SoundManager>.Instance.UnMuteMusic();
                    }
                    if (UserPrefs.isSound)
                    {
                        SingeltonBase<SoundManager>.Instance.UnMuteSound();
                    }
                        // This loads selectedLevel as SetCurrentLevel already advanced it in
                        // Start, so there is no increment here.
                        SingeltonBase<GameManager>.Instance.SelectGameplayScene(Constants.selectedLevel);


                break;

            case "Home":
                Variables.isPlayerDead = false;
                Variables.isLevelComplete = false;
                Variables.isLevelFailed = false;
		        Variables._ShowOnHomeOptions = Variables.WhatToShowOnHome.Shop;
		        SingeltonBase<AdsManager>.Instance.ShowAdOnLevelEnd();
                // Invoke counts scaled time, so LoadAd depends on timeScale being set to 1 a few
                // lines below in the same call; while it stays 0, the delay never elapses.
                Invoke("LoadAd",1f);
                // selectedLevel is reset to 0 because the player is leaving gameplay for the main
                // menu.
                Constants.selectedLevel = 0;
                Time.timeScale = 1;
                if (UserPrefs.isMusic)
                {
                    SingeltonBase<SoundManager>.Instance.UnMuteMusic();
                }
                if (UserPrefs.isSound)
                {
                    SingeltonBase<SoundManager>.Instance.UnMuteSound();
                }

                    SingeltonBase<GameManager>.Instance.SetGameState(GameManager.GameState.MAINMENU);
                    SingeltonBase<GameManager>.Instance.LoadLoadingScreen(Constants.MainMenu);
                break;

            case "Skip":

		        Time.timeScale = 1;
                // The tag check stops a second LevelFail popup from being created if one is
                // already open.
                if(!GameObject.FindWithTag("LevelFail"))
                {
                    Instantiate(SingeltonBase<GameManager>.Instance._menusDatabase.LevelFail);
                }
                Destroy(gameObject);
                break;

            case "HomeRevive":
                Destroy(gameObject);
                break;

            case "Sound":
                // Each toggle flips the persisted flag and saves it at once, then swaps the icon
                // and applies the mute state, so the icon and the audio always follow the saved
                // value.
                if (UserPrefs.isSound)
                {
                    UserPrefs.isSound = false;
                    UserPrefs.Save();
                    Sound.GetComponent<Image>().sprite = SoundDisable;
                    SingeltonBase<SoundManager>.Instance.MuteSound();
                }
                else if (!UserPrefs.isSound)
                {
                    UserPrefs.isSound = true;
                    UserPrefs.Save();
                    Sound.GetComponent<Image>().sprite = SoundEnable;
                    SingeltonBase<SoundManager>.Instance.UnMuteSound();
                }
                break;

            case "Music":

                if (UserPrefs.isMusic)
                {
                    UserPrefs.isMusic = false;
                    UserPrefs.Save();
                    Music.GetComponent<Image>().sprite = MusicDisable;
                    SingeltonBase<SoundManager>.Instance.MuteMusic();
                }
                else if (!UserPrefs.isMusic)
                {
                    UserPrefs.isMusic = true;
                    UserPrefs.Save();
                    Music.GetComponent<Image>().sprite = MusicEnable;
                    SingeltonBase<SoundManager>.Instance.UnMuteMusic();
                }
                break;

            case "Close":
                // The analytics event name carries this popup's tag, so the same button logs
                // differently per popup. Time.timeScale is left as it is.
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Popup:"+this.tag);
                if (UserPrefs.isMusic)
                {
                    SingeltonBase<SoundManager>.Instance.UnMuteMusic();
                }
                if (UserPrefs.isSound)
                {
                    SingeltonBase<SoundManager>.Instance.UnMuteSound();
                }
                Destroy(gameObject);
                break;

            case "Enjoying":
                Instantiate(SingeltonBase<GameManager>.Instance._menusDatabase.RateUs);
                Destroy(gameObject);
                break;

            case "EnjoyingClose":
                // This reopens the level-complete popup, whose Start runs its level logic again.
                ShowLevelCompletePopup();
                Destroy(gameObject);
                break;

            case "Revive":
                    Destroy(gameObject);
                break;

            case "UnlockOnRateUs":
                Time.timeScale = 1;
                // The store page is opened for this app's own identifier before the unlock.
                Application.OpenURL("market://details?id=" + Application.identifier);

                // The player selection menu is checked first, and at most one menu is unlocked. If
                // neither menu is open, only the store page opens and the popup closes.
                if (GameObject.FindWithTag("PlayerSelectionMenu"))
                {
                    SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayerSelectionMenu:UnlockOnRateUs");
                     UserPrefs.isRatesUS = true;
                     UserPrefs.Save();
                    FindObjectOfType<PlayerSelectionMenu>().UnlockPlayer();
                }
                else if (GameObject.FindWithTag("GunSelectionMenu"))
                {
                    SingeltonBase<GAManager>.Instance.LogDesignEvent("GunSelectionMenu:UnlockOnRateUs");
                    UserPrefs.isRatesUS = true;
                    UserPrefs.Save();
                    FindObjectOfType<GunSelectionMenu>().UnlockGun();
                }
                Destroy(gameObject);
                break;

            case "UnlockOnFbSharing":
                Time.timeScale = 1;

                FacebookShareScore.instance.ShareScore();

                Destroy(gameObject);

                break;

            case "Upgrade":
                Variables.isPlayerDead = false;
                Variables.isLevelComplete = false;
                Variables.isLevelFailed = false;
                Constants.skipMainMenu = true;
                SingeltonBase<AdsManager>.Instance.ShowAdOnLevelEnd();
                Invoke("LoadAd",1f);
                Time.timeScale = 1;

                if (UserPrefs.isMusic)
                {
                    SingeltonBase<SoundManager>.Instance.UnMuteMusic();
                }
                if (UserPrefs.isSound)
                {
                    SingeltonBase<SoundManager>.Instance.UnMuteSound();
                }

                SingeltonBase<GameManager>.Instance.SetGameState(GameManager.GameState.MAINMENU);
                SingeltonBase<GameManager>.Instance.LoadLoadingScreen(Constants.MainMenu);
                break;

            case "WatchVideo":
                // Destroy takes effect at the end of the frame, so the lines after it still run.
                // The rewarded type is set only for the player menu, and the rewarded video is
                // requested whether or not either menu is found.
                if (GameObject.FindWithTag("PlayerSelectionMenu"))
                {
                    Destroy(gameObject);
                    SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayerSelectionMenu:RewardedVideo");
                    Variables._rewardedAdType = Variables.RewardedType.PlayerUnlocked;
                }
                else if (GameObject.FindWithTag("GunSelectionMenu"))
                {
                    Destroy(gameObject);
                }
                SingeltonBase<AdsManager>.Instance.ShowRewardedVideo();

                break;

            case "Policy":
                SingeltonBase<GAManager>.Instance.LogDesignEvent("LevelSettings:PrivacyPolicy");
                Application.OpenURL("https://privacy.example/policy");
                break;

            case "BuyAmmo":
                Time.timeScale = 1;
                // Ammo is refilled through the References singleton's player controller, and the
                // popup's pause is lifted first.
                SingletonForScripts<References>.Instance._playerController.RechargeAmmo();

                Destroy(this.gameObject);
                break;

            case "DoubleCoins":
                SingeltonBase<GAManager>.Instance.LogDesignEvent("LevelComplete:Double Your Coins"+ (Constants.selectedLevel+1).ToString());
                // The reward type is stored in Variables before the rewarded video is requested.
                Variables._rewardedAdType = Variables.RewardedType.DoubleYourCoins;
                SingeltonBase<AdsManager>.Instance.ShowRewardedVideo();
                break;
        }
    }
    private void ShowLevelCompletePopup()
    {
        // The reopened popup's Start advances the level again, so it is stepped back first.
        Constants.selectedLevel--;
        // Worked through: if selectedLevel is 5, the step back makes it 4 and this logs level 5;
        // the new popup's Start then raises it to 5 again, and because the saved level is already
        // 5, nothing new is saved.
        SingeltonBase<GAManager>.Instance.LogDesignEvent("GamePlay:LevelComplete:" + (Constants.selectedLevel + 1).ToString());
        SingeltonBase<SoundManager>.Instance.PlaySounds(SingeltonBase<SoundManager>.Instance._soundDatabase.levelCompleteSound);
        Instantiate(SingeltonBase<GameManager>.Instance._menusDatabase.LevelComplete);
    }

    /// <summary>
    /// Each tag is tested on its own, so several branches can run on one press. The actions always
    /// act on this popup's own object, since Close and Resume destroy gameObject, whichever object
    /// carries the matching tag.
    /// </summary>
    public void BackButton()
    {

        if (GameObject.FindWithTag("LevelExit"))
        {
            OnButtonPress("Resume");
        }
        if (GameObject.FindWithTag("Enjoying"))
        {
            OnButtonPress("Close");
            // The Enjoying popup hands back to the level-complete popup, which
            // ShowLevelCompletePopup recreates with the level stepped back.
            ShowLevelCompletePopup();
        }
        if (GameObject.FindWithTag("LevelSettings"))
        {
            OnButtonPress("Close");
        }

        if (GameObject.FindWithTag("LockedLevelScriptCoinVideo"))
        {
            OnButtonPress("Close");
        }

        if (GameObject.FindWithTag("NoMoreAds"))
        {
            OnButtonPress("Close");
        }
        if (GameObject.FindWithTag("PlayerSelectionMenu"))
        {
            OnButtonPress("Close");
            // Backing out of player selection closes this popup and recreates the main menu.
            Instantiate(SingeltonBase<GameManager>.Instance._menusDatabase.MainMenu);
        }
        if (GameObject.FindWithTag("OutOfFuel") ||
            GameObject.FindWithTag("OutOfFood") ||
            GameObject.FindWithTag("OutOfWater") ||
            GameObject.FindWithTag("OutOfSleep"))
        {
            OnButtonPress("Close");
        }
    }
	// Update is called once per frame
	void Update () 
    {
        // On Android the back button arrives as Escape, and Update still runs at timeScale 0, so
        // back works while paused. Every PopUp in the scene polls this key.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            BackButton();
        }
	}

}
