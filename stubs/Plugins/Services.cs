// Stand-ins for the outside services, never a real network: the Tapdaq ads network (no ad is ever
// loaded; only a test's own call can make a rewarded ad ready), GameAnalytics (design events go to
// the log), the leaderboard (scores go to the log) and Facebook sharing (it never succeeds).
using UnityEngine;

namespace Facebook.Unity
{
    /// <summary>Named by a using line only.</summary>
    internal static class FB { }
}

namespace reference
{
    /// <summary>Named by a using line only.</summary>
    internal static class Reference { }
}

public class TapdaqManager : SingletonForScripts<TapdaqManager>
{
    bool rewardedAdReady;

    public bool IsRewardedAdReady() => rewardedAdReady;

    /// <summary>For tests only: a rewarded ad that is ready and, once shown, watched to the end.</summary>
    public void LoadTestRewardedAd() => rewardedAdReady = true;

    /// <summary>True when a ready ad was shown and watched.</summary>
    public bool ShowRewardedVideo()
    {
        if (!rewardedAdReady) return false;
        rewardedAdReady = false;
        return true;
    }

    public void LoadRewardedVideo() => Debug.Log("Tapdaq: no ads network here, no rewarded video loaded");
    public void ShowInterstitial() => Debug.Log("Tapdaq: no ads network here, no interstitial shown");
    public void HideBanner() => Debug.Log("Tapdaq: banner hidden");
    public void ShowCrossPromotion(bool large) => Debug.Log("Tapdaq: no ads network here, no cross promotion shown");
    public void HideCrossPromotion() => Debug.Log("Tapdaq: cross promotion hidden");
}

public class TapdaqUIManager : MonoBehaviour
{
    /// <summary>No cross promotion or rate-us page is ever shown here.</summary>
    public bool isCpOrRateUsOn() => false;
}

public class GAManager : SingeltonBase<GAManager>
{
    public void LogDesignEvent(string eventName) => Debug.Log("GameAnalytics design event: " + eventName);
}

public class Leaderboard : SingletonForScripts<Leaderboard>
{
    public void PostScoreToLeaderboard(int score) => Debug.Log("Leaderboard: score " + score);
}

public class FacebookShareScore
{
    public static readonly FacebookShareScore instance = new FacebookShareScore();

    public void ShareScore() => Debug.Log("Facebook: sharing is not available here, nothing was shared");
}
