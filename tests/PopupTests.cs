/*
 * Exercises the popups reached from play and from the character menu. It covers pause with its
 * resume, escape, skip, restart and home paths, the sound and music toggles, the rate and share
 * unlock options, the policy link and the out of coins video.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PopupTests : Play
{
    [Fact]
    public void PauseFreezesTimeAndItsButtonsResumeSkipRestartOrGoHome()
    {
        Launch();
        PlayLevel(0);
        // Pressing Pause twice must still leave time frozen and exactly one level exit popup.
        Run("press Pause", "press Pause");
        Assert.Equal(0, Time.timeScale);
        Assert.Single(Host.Live(), g => g.CompareTag(Tags.LevelExit));
        Run("press Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(Tagged(Tags.LevelExit));

        // Escape over the pause popup resumes play just as Resume does.
        Run("press Pause", "key Escape");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(Tagged(Tags.LevelExit));

        // Skip ends the level as failed with time running again, and Restart then reloads the
        // gameplay scene.
        Run("press Pause", "press Skip");
        Assert.Equal(1, Time.timeScale);
        Assert.NotNull(Tagged(Tags.LevelFail));
        Run("press Restart");
        Game.Wait(0.5f);
        Assert.Equal(Constants.GamePlay, Host.ActiveScene);
        Assert.Null(Tagged(Tags.LevelFail));

        Run("press Pause", "press Home");
        Game.Wait(0.5f);
        Assert.Equal(Constants.MainMenu, Host.ActiveScene);
        Assert.Equal(0, Constants.selectedLevel);
        Assert.NotNull(Tagged(Tags.GunSelectionMenu));
    }

    [Fact]
    public void SoundAndMusicTogglesSaveSwapTheIconAndMute()
    {
        Launch();
        PlayLevel(0);
        var sound = Find<SoundManager>();
        Run("press Pause", "press Sound", "press Music");
        Assert.False(UserPrefs.isSound);
        Assert.False(UserPrefs.isMusic);
        // The sound choice must reach PlayerPrefs as 0, not just the in-memory flag.
        Assert.Equal(0, PlayerPrefs.GetInt("isSound"));
        Assert.Equal("SoundOff", Named("Sound").GetComponent<Image>().sprite.name);
        Assert.Equal("MusicOff", Named("Music").GetComponent<Image>().sprite.name);
        Assert.True(sound.EffectsSource.mute);
        Assert.True(sound.MusicSource.mute);

        Run("press Sound", "press Music");
        Assert.True(UserPrefs.isSound);
        Assert.Equal("SoundOn", Named("Sound").GetComponent<Image>().sprite.name);
        Assert.False(sound.EffectsSource.mute);
        Assert.False(sound.MusicSource.mute);
    }

    [Fact]
    public void RateUsUnlockOpensTheStoreAddressAndUnlocksTheOpenMenusItem()
    {
        Launch();
        Run("press Characters", "press Next", "press UnlockOptions", "press UnlockByRateUs");
        // Rating opens the store page built from the game name and marks the game as rated. It
        // also unlocks and selects player 1, the item open in the character menu.
        Assert.Contains("market://details?id=" + Constants.GAME_NAME, Application.openedURLs);
        Assert.True(UserPrefs.isRatesUS);
        Assert.True(UserPrefs.playerUnlockArray[1]);
        Assert.Equal(1, UserPrefs.currentPlayer);
    }

    [Fact]
    public void FacebookShareNeverSucceeds()
    {
        Launch();
        Run("press Characters", "press Next", "press UnlockOptions", "press UnlockByFb");
        // The share path never reports success, so nothing unlocks, though the popup still closes.
        Assert.False(UserPrefs.hasFacebookShared);
        Assert.False(UserPrefs.playerUnlockArray[1]);
        Assert.Null(Find<UnlockPopup>());
    }

    [Fact]
    public void PolicyOpensThePrivacyAddress()
    {
        Launch();
        PlayLevel(0);
        Run("press Pause", "press Policy");
        Assert.Contains("https://privacy.example/policy", Application.openedURLs);
    }

    [Fact]
    public void OutOfCoinsVideoInTheCharacterMenuUnlocksThePlayerWhenWatched()
    {
        Launch();
        Run("press Characters", "press Next", "press Unlock");
        // With zero coins, Unlock opens the out of coins popup. A loaded test ad then lets Watch
        // Video close it and unlock player 1.
        SingletonForScripts<TapdaqManager>.Instance.LoadTestRewardedAd();
        Run("press WatchVideo");
        Assert.Null(Tagged(Tags.OutOfCoins));
        Assert.True(UserPrefs.playerUnlockArray[1]);
    }
}
