/*
 * Drives the home scene through typed commands. It covers the splash log and the quality level
 * chosen at launch, and which menu opens on a return from play. It also checks the main menu's two
 * selection menus with the camera easing toward each view, the coin counter with its flying coins,
 * and the loading screen's bar.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HomeTests : Play
{
    [Fact]
    public void LaunchLogsTheSplashAndOpensHomeWithQualityByMemory()
    {
        Launch();
        Assert.Contains("GameLaunch:Splash", Log.ToString());
        Assert.Equal(1, Host.ActiveScene);
        Assert.NotNull(Tagged(Tags.MainMenu));
        // Machines with under 1500 MB of system memory must get the Fastest quality level, and all
        // others Fantastic.
        string expected = SystemInfo.systemMemorySize < 1500 ? "Fastest" : "Fantastic";
        Assert.Equal(expected, QualitySettings.names[QualitySettings.GetQualityLevel()]);
    }

    [Fact]
    public void HomeShowsTheMenuThatWasAskedFor()
    {
        Launch();
        PlayLevel(0);
        Run("press Pause", "press Home");
        Game.Wait(0.5f);
        Assert.Equal(1, Host.ActiveScene);
        Assert.NotNull(Tagged(Tags.GunSelectionMenu));
        Assert.Null(Tagged(Tags.MainMenu));

        // Setting the home option before reloading the main menu picks the character menu instead
        // of the gun menu that a return from play opens.
        Variables._ShowOnHomeOptions = Variables.WhatToShowOnHome.CharacterSelection;
        GameManager.Instance.LoadLoadingScreen(Constants.MainMenu);
        Game.Wait(0.5f);
        Assert.NotNull(Tagged(Tags.PlayerSelectionMenu));
        Assert.Null(Tagged(Tags.GunSelectionMenu));
    }

    [Fact]
    public void MainMenuOpensEitherSelectionAndLerpsTheCamera()
    {
        Launch();
        Run("press Characters");
        Assert.Null(Tagged(Tags.MainMenu));
        Assert.NotNull(Tagged(Tags.PlayerSelectionMenu));
        var lerp = Camera.main.GetComponent<CameraLerp>();
        Assert.Equal("CharacterView", lerp.targetPos.name);
        float before = Vector3.Distance(Camera.main.transform.position, lerp.targetPos.position);
        Game.Wait(1);
        // One second of lerping must at least halve the camera's distance to the target view.
        Assert.InRange(Vector3.Distance(Camera.main.transform.position, lerp.targetPos.position), 0, before / 2);

        Run("press Back", "press Shop");
        Assert.NotNull(Tagged(Tags.GunSelectionMenu));
        Assert.Equal("ShopView", lerp.targetPos.name);
        Assert.True(lerp.shouldCameraLerp);
    }

    [Fact]
    public void CoinsCounterShowsTheTotalAndSpendingFliesCoins()
    {
        Launch(() => UserPrefs.totalCoins = 1000);
        Assert.Equal("1000", TextOf("CoinsText"));
        Run("press Shop", "press ExplosiveTab", "press BuyGrenades");
        // Grenades cost 200 here, since 1000 coins drop to 800, and the purchase spawns ten coin
        // sprites that fly.
        Assert.Equal("800", TextOf("CoinsText"));
        var coins = Host.Live().Where(g => g.GetComponent<CoinsMovment>() != null).ToList();
        Assert.Equal(10, coins.Count);
        var start = coins[0].GetComponent<RectTransform>().anchoredPosition;
        Game.Wait(0.2f);
        Assert.NotEqual(start.x, coins[0].GetComponent<RectTransform>().anchoredPosition.x);
        Game.Wait(0.4f);
        // The coins must have moved sideways by 0.2 s and be destroyed by 0.6 s.
        Assert.DoesNotContain(Host.Live(), g => g.GetComponent<CoinsMovment>() != null);
    }

    [Fact]
    public void LoadingScreenFillsItsBarWhileTheSceneLoads()
    {
        Launch();
        Run("press Shop");
        Game.Run("press PlayGame");
        var loading = Find<LoadingController>();
        Assert.NotNull(loading);
        float first = loading.loadingBar.fillAmount;
        // The first bar fill sits between 0.1 and the async load's progress, and one frame later
        // it must have grown.
        Assert.InRange(first, 0.1f, GameManager.Instance.operation.progress);
        Host.Step(Game.FrameTime);
        Assert.True(loading.loadingBar.fillAmount > first);
        Game.Wait(0.2f);
        Assert.Equal(Constants.GamePlay, Host.ActiveScene);
        Assert.Null(Find<LoadingController>());
    }
}
