/*
 * Drives a character selection screen that steps through a fixed roster by index, shows the chosen
 * model, its name and health bar, and offers either a play button or a buy panel depending on the
 * saved unlock flag. Start restores the last saved player, and the next and previous handlers move
 * the index while hiding whichever arrow would leave the roster. Every index change runs
 * DecideCurrentPlayer, which toggles the play button and buy panel and persists unlocked choices
 * in UserPrefs. Buying spends saved coins and then runs the same unlock path, and the button
 * handlers replace this menu with other menu prefabs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
 
public class PlayerSelectionMenu : MonoBehaviour
{
    public List<GameObject> playerList = new List<GameObject>();

    public int selectedPlayer;

    public Text _PlayerName;

    public Button nextBtn;

    public Button PreviousBtn;

    public GameObject PlayBtn;

    public GameObject BuyPanel;

    public GameObject PlayerSelectionParent;

    public Text PlayerPrice, TotalCoins;

    public GameObject UpdatePanel;

    public Image PlayerHealth;

    void Awake()
    {
        AdsManager.Instance.HideBannerAd();

        // The canvas needs a camera to render against, so the one tagged MainCamera is assigned
        // here.
        GetComponent<Canvas>().worldCamera = GameObject.FindWithTag("MainCamera").GetComponent<Camera>();

     }
   
    void Start()
    {
        // show menu on last unlocked player
        selectedPlayer = UserPrefs.currentPlayer;

        // Runs before the arrow and intro setup so the model, buy panel and play button already
        // match the restored index.
        DecideCurrentPlayer();
        DecidePlayerOnStart();

        DecidePlayerIntro();
    
        GameObject.FindWithTag("coins").GetComponent<CoinsCounter>().SetCoins();

    }

    void DecidePlayerIntro()
    {
        _PlayerName.text = Constants.PlayerNames[selectedPlayer];
        // Health is stored out of 100, and the float divisor keeps the division fractional: 75
        // gives a fill of 0.75.
        PlayerHealth.fillAmount = Constants.PlayerHealth[selectedPlayer] / 100f;
    }

    void OnEnable()
    {

    }

    void UpdateCoins()
    {
        GameObject.FindWithTag("coins").GetComponent<CoinsCounter>().CoinsEffect(10, new Vector2(0f, 0f));
    }

    void OnDisable()
    {
    }

    void Update()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
            onBtnClick("back");
        }
    }

    void DisableAllChilds()
    {
        for (int i = 0; i < PlayerSelectionParent.transform.childCount; i++)
        {
            PlayerSelectionParent.transform.GetChild(i).gameObject.SetActive(false);
        }

    }
 
    void DecidePlayerOnStart()
    {
        // With five players, index 4 hides next and index 0 hides previous, so the stepping
        // handlers can never leave the range of 0 to 4.
        if (selectedPlayer + 1 == Constants.TOTAL_PLAYERS)
        {
            nextBtn.gameObject.SetActive(false);
        }
        else
        {
            nextBtn.gameObject.SetActive(true);
        }
        if (selectedPlayer == 0)
        {
            PreviousBtn.gameObject.SetActive(false);
        }
        else
        {
            PreviousBtn.gameObject.SetActive(true);
        }
    }

    public void OnNextBtn()
    {
        SoundManager.Instance.PlaySounds(SoundManager.Instance._soundDatabase.buttonClickSound);

        // This has no bounds check of its own and depends on the next button being hidden at the
        // last index, because the index is used directly into the Constants arrays and the unlock
        // array.
        selectedPlayer++;

        DecideCurrentPlayer();

        if (selectedPlayer + 1 == Constants.TOTAL_PLAYERS)
        {
            nextBtn.gameObject.SetActive(false);
        }
        PreviousBtn.gameObject.SetActive(true);

        DecidePlayerIntro();
    }

    public void OnPreviousBtn()
    {
        SoundManager.Instance.PlaySounds(SoundManager.Instance._soundDatabase.buttonClickSound);

        selectedPlayer--;

        DecideCurrentPlayer();

        if (selectedPlayer == 0)
        {
            PreviousBtn.gameObject.SetActive(false);
        }

        nextBtn.gameObject.SetActive(true);

        DecidePlayerIntro();
    }

    public void RestartITween(GameObject obj)
    {
        // Turning the component off and then on makes Unity call its OnDisable and OnEnable again.
        obj.GetComponent<ITweenMagic>().enabled = false;
        obj.GetComponent<ITweenMagic>().enabled = true;
    }

    #region Buttons
   
    public void OnPlayBtn()
    {
        SpawnLevelSelectionMenu();
    }

    #endregion

  
    public void InstantiateLockedPlayerUI()
    {
        SoundManager.Instance.PlaySounds(SoundManager.Instance._soundDatabase.buttonClickSound);

    }

    public void UnlockPlayerOnCoins()
    {
        GAManager.Instance.LogDesignEvent("PlayerSelectionMenu:UnlockOnCoins");

        // The comparison uses >=, so coins exactly equal to the price are enough: 300 coins
        // against a price of 300 leaves 0.
        if (UserPrefs.totalCoins >= Constants.PlayerPrice[selectedPlayer])
        {
            // buy player with coins
            UserPrefs.totalCoins -= Constants.PlayerPrice[selectedPlayer];

            UserPrefs.Save();

            UpdateCoins();

            UnlockPlayer();

        }
        else
        {
            // When coins are short, nothing is deducted and only the out of coins menu is spawned.
            Instantiate(GameManager.Instance._menusDatabase.OutOfCoins);
        }
    }

    public void UnlockPlayer()
    {
        // This sets the flag without charging, so it serves both the coin purchase above and any
        // other caller that grants the player.
        UserPrefs.playerUnlockArray[selectedPlayer] = true;
        UserPrefs.currentPlayer = selectedPlayer;
        UserPrefs.Save();

        isPlayerUnlocked(true);
    }

    public void isPlayerUnlocked(bool val)
    {
        // The model is refreshed before the buttons, so a locked player is still shown with its
        // price on the buy panel.
        EnablePlayers();

        if (val)
        {
            //unlocked
            PlayBtn.SetActive(true);
            BuyPanel.SetActive(false);
        }
        else
        {
            //locked
            PlayBtn.SetActive(false);
            BuyPanel.SetActive(true);
            PlayerPrice.text = Constants.PlayerPrice[selectedPlayer].ToString();
        }
    }

    void ShowCurrentPlayer()
    {
        for (int i = 0; i < PlayerSelectionParent.transform.childCount; i++)
        {
            if (i == selectedPlayer)
            {
                PlayerSelectionParent.transform.GetChild(i).gameObject.SetActive(false);

            }

            PlayerSelectionParent.transform.GetChild(i).gameObject.SetActive(true);

        }
    }

    void DecideCurrentPlayer()
    {
        if (UserPrefs.playerUnlockArray[selectedPlayer])
        {
            isPlayerUnlocked(true);

            // Browsing onto an unlocked player saves it as the current one right away, while a
            // locked player leaves the saved choice unchanged.
            UserPrefs.currentPlayer = selectedPlayer;
            UserPrefs.Save();
        }
        else
        {
            isPlayerUnlocked(false);
        }
    }

    void EnablePlayers()
    {
        // This loop expects PlayerSelectionParent to have at least TOTAL_PLAYERS children, in the
        // same order as the Constants arrays. With index 2, only child 2 stays active.
        for (int i = 0; i < Constants.TOTAL_PLAYERS; i++)
        {
            if (i != selectedPlayer)
            {
                PlayerSelectionParent.transform.GetChild(i).gameObject.SetActive(false);
            }
            else
            {
                PlayerSelectionParent.transform.GetChild(i).gameObject.SetActive(true);
            }

        }
    }

    void SpawnLevelSelectionMenu()
    {
        SoundManager.Instance.PlaySounds(SoundManager.Instance._soundDatabase.buttonClickSound);

        UserPrefs.currentPlayer = selectedPlayer;
        UserPrefs.Save();

        // The destroy is deferred until the end of the frame, so the level selection prefab is
        // still spawned on the next line.
        if (GameObject.FindWithTag("PlayerSelectionMenu"))
        {
            Destroy(GameObject.FindWithTag("PlayerSelectionMenu"));
        }

        Instantiate(GameManager.Instance._menusDatabase.LevelSelection);
    }

    #region Btns

    public void onBtnClick(string command)
    {
        // The click sound plays for every command, including unknown ones, which otherwise do
        // nothing.
        SoundManager.Instance.PlaySounds(SoundManager.Instance._soundDatabase.buttonClickSound);

        switch (command)
        {
            case "back":            
                // Unity defers destruction until the end of the frame, so the main menu
                // instantiation below still runs.
                Destroy(gameObject);
                Instantiate(GameManager.Instance._menusDatabase.MainMenu);
                break;
            case "play":
                {
                    UserPrefs.currentPlayer = selectedPlayer;
                    UserPrefs.Save();

                    GAManager.Instance.LogDesignEvent("PlayerSelectionMenu:LevelSelection");
                    Instantiate(GameManager.Instance._menusDatabase.LevelSelection);
                    Destroy(gameObject);
                }
                break;
            case "WatchVideo":
                // The shared reward type is set to coins before the ad is requested.
                Variables._rewardedAdType = Variables.RewardedType.Coins;
                AdsManager.Instance.ShowRewardedVideo();
                break;
            case "Store":
                GAManager.Instance.LogDesignEvent("PlayerSelectionMenu:Store");

                // The tag check stops a second store from opening while one already exists.
                if (!GameObject.FindWithTag("Store"))
                {
                    Instantiate(GameManager.Instance._menusDatabase.Store);
                }
                break;

            case "UnlockPopup":
                GAManager.Instance.LogDesignEvent("PlayerSelectionMenu:UnlockPopup");

                Instantiate(GameManager.Instance._menusDatabase.UnlockPopup);
                break;

            default:
                break;
        }

    }
    #endregion
}
