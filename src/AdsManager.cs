/*
 * Forwards the game's ad calls to the TapdaqManager singleton and, when a rewarded video is
 * reported as shown, grants the reward already chosen in Variables._rewardedAdType. The coin
 * reward changes and saves UserPrefs directly. The other rewards call into a menu or References
 * object found at that moment, so the matching menu has to be in the scene when the video returns.
 */
using UnityEngine;

/// <summary>
/// The game's side of the ads network: banner and cross-promotion calls go to TapdaqManager, and a
/// watched rewarded video grants the reward that Variables._rewardedAdType names.
/// </summary>
public class AdsManager : SingeltonBase<AdsManager>
{
    TapdaqManager Tapdaq
    {
        get { return SingletonForScripts<TapdaqManager>.Instance; }
    }

    public void RequestForAd()
    {
        Tapdaq.LoadRewardedVideo();
    }

    public void HideBannerAd()
    {
        Tapdaq.HideBanner();
    }

    public void HideSmallCP()
    {
        Tapdaq.HideCrossPromotion();
    }

    public void ShowLargeCP()
    {
        Tapdaq.ShowCrossPromotion(true);
    }

    public void ShowAdOnLevelEnd()
    {
        Tapdaq.ShowInterstitial();
    }

    /// <summary>
    /// Without a ready ad nothing is shown and nothing is granted.
    /// </summary>
    public void ShowRewardedVideo()
    {
        if (!Tapdaq.IsRewardedAdReady())
        {
            Debug.Log("No rewarded video is ready");
            return;
        }
        // The reward is granted only when ShowRewardedVideo returns true; a false result grants
        // nothing.
        if (Tapdaq.ShowRewardedVideo())
        {
            GrantReward();
        }
    }

    void GrantReward()
    {
        // The type has to be set before ShowRewardedVideo is called. It is never cleared here, so
        // a later video grants the same reward unless the type is set again.
        switch (Variables._rewardedAdType)
        {
            case Variables.RewardedType.Coins:
                // Coins are saved at once; the on-screen counter, if an object with the Coins tag
                // exists, then reads the new total.
                UserPrefs.totalCoins += Constants.WatchVideoReward;
                UserPrefs.Save();
                if (GameObject.FindWithTag(Tags.Coins))
                {
                    GameObject.FindWithTag(Tags.Coins).GetComponent<CoinsCounter>().SetCoins();
                }
                break;
            case Variables.RewardedType.DoubleYourCoins:
                SingletonForScripts<References>.Instance.DoubleYourCoins();
                break;
            case Variables.RewardedType.Grenades:
                FindObjectOfType<GunSelectionMenu>().BoughtGrenades();
                break;
            case Variables.RewardedType.QuickReload:
                FindObjectOfType<GunSelectionMenu>().BoughtQuickReloads();
                break;
            case Variables.RewardedType.PlayerUnlocked:
                FindObjectOfType<PlayerSelectionMenu>().UnlockPlayer();
                break;
            case Variables.RewardedType.GunUnlocked:
                FindObjectOfType<GunSelectionMenu>().UnlockGun();
                break;
        }
    }
}
