/*
 * Covers the level complete popup and the ways out of a level's end. Each test reaches them by
 * starting level 0 and showing the popup directly through References.
 */
using UnityEngine;
using Xunit;

public class LevelEndTests : Play
{
    /// <summary>
    /// Waits a tenth of a second so the popup is up before any button is pressed.
    /// </summary>
    void Complete()
    {
        PlayLevel(0);
        Refs.ShowLevelComplete(0);
        Game.Wait(0.1f);
    }

    [Fact]
    public void DoubleCoinsPaysTheRewardAgainOnlyAfterAWatchedAd()
    {
        Launch();
        Complete();
        Run("press DoubleCoins");
        // With no rewarded ad loaded, the first press leaves coins at one reward. Only after a
        // test ad loads does the second press double it.
        Assert.Equal(Constants.levelCompleteReward, UserPrefs.totalCoins);
        SingletonForScripts<TapdaqManager>.Instance.LoadTestRewardedAd();
        Run("press DoubleCoins");
        Assert.Equal(2 * Constants.levelCompleteReward, UserPrefs.totalCoins);
        Assert.Contains("LevelComplete:Double Your Coins2", Log.ToString());
    }

    [Fact]
    public void EnjoyingOpensRateUsAndItsCloseBringsBackLevelComplete()
    {
        Launch();
        Complete();
        Run("press RateGame");
        Assert.NotNull(Tagged(Tags.RateUs));
        Assert.Null(Tagged(Tags.LevelComplete));
        Run("press NotNow");
        Assert.Null(Tagged(Tags.RateUs));
        Assert.NotNull(Tagged(Tags.LevelComplete));
        // Completing level 0 advances both the selected level and the saved level to 1.
        Assert.Equal(1, Constants.selectedLevel);
        Assert.Equal(1, UserPrefs.currentLevel);
    }

    [Fact]
    public void UpgradeGoesHomeFromALevelEnd()
    {
        Launch();
        PlayLevel(0);
        Run("press Pause", "press Skip", "press Upgrade");
        Game.Wait(0.5f);
        Assert.Equal(Constants.MainMenu, Host.ActiveScene);
        Assert.NotNull(Tagged(Tags.GunSelectionMenu));
        Assert.Null(Tagged(Tags.MainMenu));
        Assert.Equal(GameManager.GameState.MAINMENU, GameManager.Instance._gameState);
        Assert.Equal(1, Time.timeScale);
    }
}
