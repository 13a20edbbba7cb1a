/*
 * Drives an unlock popup for either a player or a gun. Start shows the price from whichever
 * selection menu is open and disables the share and rate buttons once used. It then shows the ad
 * option when a rewarded ad is ready and the coin option otherwise. Buying with coins hands off to
 * that menu's own unlock method and closes the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockPopup : MonoBehaviour
{
    public GameObject _UnlockOnAd;
    public GameObject _UnlockByCoins;
    public GameObject _UnlockByFb;
    public GameObject _UnlockByRateUs;
    public Text _Text;
    public Text _price;

    // Start is called before the first frame update
    private void Start()
    {
        // The player menu is checked first, so if both menus exist the player price is shown.
        if (GameObject.FindWithTag(Tags.PlayerSelectionMenu))
            _price.text = Constants.PlayerPrice[GameObject.FindWithTag(Tags.PlayerSelectionMenu)
                .GetComponent<PlayerSelectionMenu>().selectedPlayer].ToString();
        else if (GameObject.FindWithTag(Tags.GunSelectionMenu))
            _price.text = Constants.GunPrice[Constants.selectedGun].ToString();

        // Once the player has shared or rated, those buttons stay visible but cannot be pressed.
        if (UserPrefs.hasFacebookShared) _UnlockByFb.GetComponent<Button>().interactable = false;

        if (UserPrefs.isRatesUS) _UnlockByRateUs.GetComponent<Button>().interactable = false;

        _Text.gameObject.SetActive(false);
        CheckAdAvailibility();
    }

    private void CheckAdAvailibility()
    {
        if (SingletonForScripts<TapdaqManager>.Instance.IsRewardedAdReady())
        {
            _UnlockOnAd.SetActive(true);
            _UnlockByCoins.SetActive(false);
            // The text appears only when an ad is ready and both the share and rate options are
            // already used.
            if (UserPrefs.hasFacebookShared && UserPrefs.isRatesUS) _Text.gameObject.SetActive(true);
        }
        else
        {
            _UnlockByCoins.SetActive(true);
            _UnlockOnAd.SetActive(false);
        }
    }

    private void Update()
    {
    }

    public void UnlockPlayerOnCoins()
    {
        // If neither menu is found, nothing happens and the popup stays open.
        if (GameObject.FindWithTag(Tags.PlayerSelectionMenu))
        {
            GameObject.FindWithTag(Tags.PlayerSelectionMenu).GetComponent<PlayerSelectionMenu>()
                .UnlockPlayerOnCoins();
            Destroy(gameObject);
        }
        else if (GameObject.FindWithTag(Tags.GunSelectionMenu))
        {
            GameObject.FindWithTag(Tags.GunSelectionMenu).GetComponent<GunSelectionMenu>().UnlockPlayerOnCoins();
            Destroy(gameObject);
        }
    }
}
