/*
 * Checks saved progress: the defaults of an empty data folder, shop purchases surviving a host
 * reset, the saved sound and music choices, and rewards granted by watched ads.
 */
using UnityEngine;
using Xunit;

public class ProgressTests : Play
{
    [Fact]
    public void AFreshGameStartsWithTheDefaultGunAndPlayerAndFullClips()
    {
        // No Launch is needed, because the base constructor has already loaded prefs from a fresh
        // folder.
        Assert.Equal(new[] { true, false, false, false }, UserPrefs.GunUnlockArray);
        Assert.Equal(new[] { true, false }, UserPrefs.playerUnlockArray);
        Assert.Equal(new[] { 1, 1, 1, 1 }, UserPrefs.RateOfFire);
        Assert.Equal(new[] { 1, 1, 1, 1 }, UserPrefs.BulletDamage);
        Assert.Equal(Constants.MaxClipSize, UserPrefs.CurrentClipSize);
        Assert.Equal(Constants.MaxClipSize, UserPrefs.CurrentAvailableBullets);
        Assert.Equal(Constants.MaxAmmoPerGun, UserPrefs.GunAmmoArray);
        Assert.True(UserPrefs.isSound && UserPrefs.isMusic);
    }

    [Fact]
    public void ProgressSurvivesARestart()
    {
        Launch(() => UserPrefs.totalCoins = 1100);
        Run("press Shop", "press Unlock1", "press Upgrade1");
        // No Save is called before the reset, so the shop presses must have written the purchases
        // themselves. Starting from 1100 coins, 700 to unlock gun 1 and 300 to upgrade it leave
        // 100.
        Host.Reset();
        UserPrefs.Load();
        Assert.Equal(100, UserPrefs.totalCoins);
        Assert.True(UserPrefs.GunUnlockArray[1]);
        Assert.Equal(1, UserPrefs.secondGun);
        Assert.Equal(2, UserPrefs.BulletDamage[1]);
        Assert.Equal(Constants.MaxClipSize[1] + 1, UserPrefs.CurrentClipSize[1]);
        Game.Start();
        Assert.Equal("100", TextOf("CoinsText"));
    }

    [Fact]
    public void SoundAndMusicSettingsAreHonoured()
    {
        Launch(() => UserPrefs.isSound = UserPrefs.isMusic = false);
        var sound = Find<SoundManager>();
        Assert.True(sound.MusicSource.mute);
        Assert.True(sound.EffectsSource.mute);
        Run("press Shop", "press ExplosiveTab");
        Assert.Empty(sound.EffectsSource.played);
        // Unmuting must not override a saved sound-off setting.
        sound.UnMuteSound();
        Assert.True(sound.EffectsSource.mute);
    }

    [Fact]
    public void AWatchedAdGrantsCoinsOrGrenadesOrTheGun()
    {
        Launch(() => UserPrefs.currentGun = 2);
        var ads = SingletonForScripts<TapdaqManager>.Instance;
        ads.LoadTestRewardedAd();
        Run("press Characters", "press WatchVideo");
        // The character menu's video pays WatchVideoReward coins and uses up the loaded ad.
        Assert.Equal(Constants.WatchVideoReward, UserPrefs.totalCoins);
        Assert.Equal(Constants.WatchVideoReward.ToString(), TextOf("CoinsText"));
        Assert.False(ads.IsRewardedAdReady());

        Run("press Back", "press Shop", "press ExplosiveTab");
        SingletonForScripts<TapdaqManager>.Instance.LoadTestRewardedAd();
        // One loaded ad pays once, so two presses still yield only 2 grenades.
        Run("press GrenadesVideo", "press GrenadesVideo");
        Assert.Equal(2, UserPrefs.grenadeBoosters);

        UserPrefs.totalCoins = 0;
        // With coins at zero, Unlock2 falls back to the ad offer, and the watched ad unlocks gun
        // 2.
        Run("press WeaponTab", "press Unlock2");
        SingletonForScripts<TapdaqManager>.Instance.LoadTestRewardedAd();
        Run("press WatchVideo");
        Assert.True(UserPrefs.GunUnlockArray[2]);
        Assert.True(Played("WeaponUnlocked"));
    }
}
