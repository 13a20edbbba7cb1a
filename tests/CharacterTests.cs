/*
 * Drives the character-selection menu with scripted presses and checks what each one changes.
 * Browsing moves between the first two characters, unlocking the second either spends coins or
 * opens the out-of-coins popup, Play and Back or Escape leave the menu, the store opens with its
 * tabs, and a rewarded video with no ad ready grants nothing. Each test calls Launch, sometimes
 * with a lambda that sets UserPrefs, then issues Run commands and reads the menu's fields,
 * UserPrefs and tagged or named objects.
 */
using UnityEngine;
using Xunit;

public class CharacterTests : Play
{
    /// <summary>
    /// This is re-evaluated on every access rather than cached.
    /// </summary>
    PlayerSelectionMenu Menu => Find<PlayerSelectionMenu>();

    [Fact]
    public void BrowsingShowsNameHealthAndPlayOrBuy()
    {
        Launch();
        Run("press Characters");
        Assert.Equal("Uncle Ben", Menu._PlayerName.text);
        // Health is shown as a fill fraction, compared to three decimals: 0.7 for the first
        // character and 1 for the second.
        Assert.Equal(0.7f, Menu.PlayerHealth.fillAmount, 3);
        Assert.True(Menu.PlayBtn.activeSelf);
        Assert.False(Menu.BuyPanel.activeSelf);
        Assert.False(Menu.PreviousBtn.gameObject.activeSelf);
        Assert.True(Named("UncleBen").activeSelf);

        Run("press Next");
        Assert.Equal("Aunt Bertha", Menu._PlayerName.text);
        Assert.Equal(1f, Menu.PlayerHealth.fillAmount, 3);
        Assert.False(Menu.PlayBtn.activeSelf);
        Assert.True(Menu.BuyPanel.activeSelf);
        Assert.Equal("700", Menu.PlayerPrice.text);
        Assert.False(Menu.nextBtn.gameObject.activeSelf);
        Assert.True(Menu.PreviousBtn.gameObject.activeSelf);
        // The first character's model is active while it is shown, and Named returns null for it
        // once Next moves on.
        Assert.Null(Named("UncleBen"));

        Run("press Previous");
        Assert.Equal("Uncle Ben", Menu._PlayerName.text);
        Assert.False(Menu.PreviousBtn.gameObject.activeSelf);
    }

    [Fact]
    public void UnlockingWithCoinsMakesThePlayerCurrent()
    {
        Launch(() => UserPrefs.totalCoins = 1000);
        Run("press Characters", "press Next", "press Unlock");
        // 1000 coins minus the 700 price shown while browsing leaves 300, and the coins label
        // shows the same value.
        Assert.Equal(300, UserPrefs.totalCoins);
        Assert.True(UserPrefs.playerUnlockArray[1]);
        Assert.Equal(1, UserPrefs.currentPlayer);
        Assert.True(Menu.PlayBtn.activeSelf);
        Assert.Equal("300", TextOf("CoinsText"));
    }

    [Fact]
    public void UnlockingShortOfCoinsOpensOutOfCoins()
    {
        Launch(() => UserPrefs.totalCoins = 100);
        Run("press Characters", "press Next", "press Unlock");
        Assert.NotNull(Tagged(Tags.OutOfCoins));
        // When coins are short, neither the balance nor the unlock flag changes.
        Assert.Equal(100, UserPrefs.totalCoins);
        Assert.False(UserPrefs.playerUnlockArray[1]);
        Run("press Close");
        Assert.Null(Tagged(Tags.OutOfCoins));
    }

    [Fact]
    public void PlayOpensLevelSelectionAndBackOrEscapeReturnsToMainMenu()
    {
        Launch();
        Run("press Characters", "press Play");
        Assert.NotNull(Tagged(Tags.levelSelectionMenu));
        Assert.Null(Tagged(Tags.PlayerSelectionMenu));

        Run("press Home");
        Game.Wait(0.5f);
        Run("press Back", "press Characters", "press Back");
        Assert.NotNull(Tagged(Tags.MainMenu));
        // On the character menu, Escape returns to the main menu the way Back does.
        Run("press Characters", "key Escape");
        Assert.NotNull(Tagged(Tags.MainMenu));
        Assert.Null(Tagged(Tags.PlayerSelectionMenu));
    }

    [Fact]
    public void StoreOpensOnceWithItsTabs()
    {
        Launch();
        Run("press Characters", "press Store", "press Store");
        // Store is pressed twice, yet only one Store-tagged object is live.
        Assert.Single(Host.Live(), g => g.CompareTag(Tags.Store));
        var shop = Find<Shop>();
        Run("press ExplosivesTab");
        Assert.True(shop.ExplosivesPanel.activeSelf);
        Assert.False(shop.WeaponPanel.activeSelf);
        Run("press SpecialsTab");
        Assert.True(shop.SpecialsPanel.activeSelf);
        Assert.False(shop.ExplosivesPanel.activeSelf);
        Run("press Close");
        Assert.Null(Tagged(Tags.Store));
    }

    [Fact]
    public void WatchingVideoWithNoAdReadyGrantsNothing()
    {
        Launch();
        Run("press Characters", "press WatchVideo");
        Assert.Equal(0, UserPrefs.totalCoins);
        // The balance stays at its starting 0, and the log carries the no-ad message.
        Assert.Contains("No rewarded video is ready", Log.ToString());
    }
}
