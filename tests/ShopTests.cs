/*
 * Tests the gun shop through pressed buttons and saved prefs. Each test seeds coins or unlocks in
 * the Launch callback, which the base saves and reloads before the game starts. The tests then
 * check tabs, unlocking, equipping and slot restore, and stat and ammo purchases with their price
 * steps. They also cover explosives bought by coins or ad, the play and levels buttons, the shop
 * over paused play, and the unlock popup.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : Play
{
    /// <summary>
    /// The menu is looked up anew on each use, so it reads null once the menu is gone.
    /// </summary>
    GunSelectionMenu Menu => Find<GunSelectionMenu>();

    [Fact]
    public void TabsSwitchPanelsAndButtonColours()
    {
        Launch();
        Run("press Shop", "press ExplosiveTab");
        Assert.True(Menu.ExplosivePanel.activeSelf);
        Assert.False(Menu.WeaponPanel.activeSelf);
        Assert.False(Menu.SpecialsPanel.activeSelf);
        // The open tab's button is tinted to a red value of 180/255 and the others reset to 1,
        // compared to three decimals.
        Assert.Equal(1, Menu.weaponBtn.color.r);
        Assert.Equal(180f / 255f, Menu.ExplosiveBtn.color.r, 3);
        Run("press SpecialsTab");
        Assert.True(Menu.SpecialsPanel.activeSelf);
        Assert.False(Menu.ExplosivePanel.activeSelf);
        Assert.Equal(180f / 255f, Menu.SpecialsBtn.color.r, 3);
        Run("press WeaponTab");
        Assert.True(Menu.WeaponPanel.activeSelf);
        Assert.Equal(1, Menu.SpecialsBtn.color.r);
    }

    [Fact]
    public void UnlockingAGunWithCoinsEquipsItInAFreeSlot()
    {
        Launch(() => UserPrefs.totalCoins = 1000);
        Run("press Shop");
        Assert.True(Named("Locked1").activeSelf);
        Run("press Unlock1");
        // Gun 1 costs 700, so 1000 coins leave 300. With only the default gun equipped, it lands
        // in the second slot and its Equip button disappears.
        Assert.Equal(300, UserPrefs.totalCoins);
        Assert.True(UserPrefs.GunUnlockArray[1]);
        Assert.True(Named("Unlocked1").activeSelf);
        Assert.Equal(1, UserPrefs.secondGun);
        Assert.True(Named("Equipped1").activeSelf);
        Assert.Null(Named("Equip1"));
    }

    [Fact]
    public void UpgradingDamageTakesTheWeaponPriceAndGrowsTheClip()
    {
        Launch(() => UserPrefs.totalCoins = 1000);
        Run("press Shop");
        // The first damage upgrade costs 150 and the next 200. Damage 2 also adds one round to
        // both the clip size and the bullets held, and fills the bar to 0.2.
        Assert.Equal("150", TextOf("UpgradePrice0"));
        Run("press Upgrade0");
        Assert.Equal(850, UserPrefs.totalCoins);
        Assert.Equal(2, UserPrefs.BulletDamage[0]);
        Assert.Equal(Constants.MaxClipSize[0] + 1, UserPrefs.CurrentClipSize[0]);
        Assert.Equal(Constants.MaxClipSize[0] + 1, UserPrefs.CurrentAvailableBullets[0]);
        Assert.Equal(0.2f, Named("UpgradeBar0").GetComponent<Image>().fillAmount, 3);
        Assert.Equal("200", TextOf("UpgradePrice0"));
    }

    [Fact]
    public void BuyingAmmoAddsAStepAndStopsAtTheCap()
    {
        Launch(() =>
        {
            UserPrefs.totalCoins = 1000;
            UserPrefs.GunUnlockArray[1] = true;
            // At 480 rounds, one purchase of 150 coins raises gun 1 to 501 and turns its price
            // label to Max Upgraded. A further press plays the error clip and takes no coins.
            UserPrefs.GunAmmoArray[1] = 480;
        });
        Run("press Shop");
        Assert.Equal("150", TextOf("AmmoPrice1"));
        Run("press BuyAmmo1");
        Assert.Equal(850, UserPrefs.totalCoins);
        Assert.Equal(501, UserPrefs.GunAmmoArray[1]);
        Assert.Equal("Max Upgraded", TextOf("AmmoPrice1"));
        Run("press BuyAmmo1");
        Assert.Equal(850, UserPrefs.totalCoins);
        Assert.True(Played("Error"));
    }

    [Fact]
    public void ShortOfCoinsOrFullyUpgradedTheShopRefuses()
    {
        Launch(() =>
        {
            UserPrefs.totalCoins = 100;
            // With damage at MaxGunUpgrade, the label shows Max Upgraded and a press only plays
            // the error clip, without the out of coins popup.
            UserPrefs.BulletDamage[0] = Constants.MaxGunUpgrade;
        });
        Run("press Shop");
        Assert.Equal("Max Upgraded", TextOf("UpgradePrice0"));
        Run("press Upgrade0");
        Assert.True(Played("Error"));
        Assert.Null(Tagged(Tags.OutOfCoins));
        // 100 coins cannot pay for gun 2, so the out of coins popup opens with the rewarded type
        // set to GunUnlocked for a later ad.
        Run("press Unlock2");
        Assert.NotNull(Tagged(Tags.OutOfCoins));
        Assert.Equal(100, UserPrefs.totalCoins);
        Assert.False(UserPrefs.GunUnlockArray[2]);
        Assert.Equal(Variables.RewardedType.GunUnlocked, Variables._rewardedAdType);
    }

    [Fact]
    public void EquippingFillsTheSecondThenThirdSlotAndIsRestoredAtStart()
    {
        Launch(() => UserPrefs.GunUnlockArray[1] = UserPrefs.GunUnlockArray[2] = UserPrefs.GunUnlockArray[3] = true);
        // Gun 1 fills the second slot and gun 2 the third. With both full, gun 3's Equip button
        // stays and neither slot changes.
        Run("press Shop", "press Equip1", "press Equip2", "press Equip3");
        var slots = Find<SelectedWeaponsManager>();
        Assert.Equal(1, UserPrefs.secondGun);
        Assert.Equal(2, UserPrefs.thirdGun);
        Assert.Equal("RayGreen", slots._SecondWeaponContainer.sprite.name);
        Assert.Equal("Electro", slots._ThirdWeaponContainer.sprite.name);
        Assert.True(slots.ThirdCloseButton.activeSelf);
        Assert.True(Named("Equip3").activeSelf);

        // Closing the second slot resets secondGun to 0 and shows the empty sprite and gun 1's
        // Equip button again.
        Run("press SecondClose");
        Assert.Equal(0, UserPrefs.secondGun);
        Assert.Equal("EmptySlot", slots._SecondWeaponContainer.sprite.name);
        Assert.False(slots.SecondCloseButton.activeSelf);
        Assert.True(Named("Equip1").activeSelf);

        // Reopening the shop rebuilds both slots from the saved prefs.
        Run("press Back", "press Shop");
        Assert.True(Named("Equipped2").activeSelf);
        Assert.Equal("Electro", Find<SelectedWeaponsManager>()._ThirdWeaponContainer.sprite.name);
    }

    [Fact]
    public void GunStatsUpgradesAndTheDisplayGunsRateOfFireFollows()
    {
        Launch(() => UserPrefs.totalCoins = 5000);
        // Rate of fire costs 200 at level 1 (5000 coins to 4800) and 300 at level 2, and the label
        // shows the level out of 10.
        Run("press Shop", "press UpgradeRateOfFire");
        Assert.Equal(4800, UserPrefs.totalCoins);
        Assert.Equal(2, UserPrefs.RateOfFire[0]);
        Assert.Equal("2/10", TextOf("RateOfFire"));
        Assert.Equal("300", TextOf("RateOfFirePrice"));
        Game.Wait(0.2f);
        var display = Named("DisplayCharacter");
        var gun = display.GetComponent<GunSelectionController>().GunParent.transform.GetChild(0).GetComponent<PlayerSelectionFire>();
        // After a short wait, the display gun's attack speed must equal the bullet delay of entry
        // 1 in the default gun list.
        Assert.Equal(display.GetComponent<GunUpgradeController>().DefaultGun[1].BulletyDelay, gun.attackSpeed);

        Run("press UpgradeDamage");
        Assert.Equal(2, UserPrefs.BulletDamage[0]);
        Run("press MaxAll");
        // Taking the damage upgrade as 200 leaves 4600. MaxAll then takes 1500 more, marks gun 0
        // as maxed, labels both stats Upgraded and removes its own button.
        Assert.Equal(4600 - 1500, UserPrefs.totalCoins);
        Assert.True(UserPrefs.maxall[0]);
        Assert.Equal("Upgraded", TextOf("RateOfFirePrice"));
        Assert.Equal("Upgraded", TextOf("DamagePrice"));
        Assert.Null(Named("MaxAll"));
    }

    [Fact]
    public void GunStatsOfALockedGunCannotBePressed()
    {
        Launch(() => UserPrefs.currentGun = 2);
        Run("press Shop");
        // Gun 2 is locked, so Game.Run answers these presses with its cannot-be-pressed message
        // instead of acting.
        Assert.Equal("UpgradeRateOfFire cannot be pressed now\n", Run("press UpgradeRateOfFire"));
        Assert.Equal("MaxAll cannot be pressed now\n", Run("press MaxAll"));
    }

    [Fact]
    public void ExplosivesAreBoughtWithCoinsOrAWatchedAd()
    {
        Launch(() => UserPrefs.totalCoins = 300);
        Run("press Shop", "press ExplosiveTab", "press BuyGrenades");
        // Grenades take 200 of the 300 coins. The 100 left cannot buy quick reloads, so out of
        // coins opens with QuickReload as the rewarded type.
        Assert.Equal(2, UserPrefs.grenadeBoosters);
        Assert.Equal("Grenades : 2", Menu.grenadeText.text);
        Run("press BuyQuickReloads");
        Assert.Equal(0, UserPrefs.QuickReloadBoosters);
        Assert.NotNull(Tagged(Tags.OutOfCoins));
        Assert.Equal(Variables.RewardedType.QuickReload, Variables._rewardedAdType);
        // Before an ad is loaded the video button grants nothing, and after one loads it grants 2
        // quick reloads.
        Run("press Close", "press QuickReloadsVideo");
        Assert.Equal(0, UserPrefs.QuickReloadBoosters);

        SingletonForScripts<TapdaqManager>.Instance.LoadTestRewardedAd();
        Run("press QuickReloadsVideo");
        Assert.Equal(2, UserPrefs.QuickReloadBoosters);
        Assert.Equal("Quick Reloads : 2", Menu.quickReloadText.text);
    }

    [Fact]
    public void PlaySavesTheGunAndLoadsTheSavedLevel()
    {
        Launch(() =>
        {
            UserPrefs.currentLevel = 3;
            UserPrefs.GunUnlockArray[1] = true;
            UserPrefs.currentGun = 1;
        });
        Run("press Shop", "press PlayGame");
        Game.Wait(0.3f);
        Assert.Equal(Constants.GamePlay, Host.ActiveScene);
        // Play carries saved level 3 into selectedLevel, and that level starts with 4 enemies
        // remaining.
        Assert.Equal(3, Constants.selectedLevel);
        Assert.Equal(1, UserPrefs.currentGun);
        Assert.Equal("4/4", TextOf("RemainingEnemies"));
    }

    [Fact]
    public void LevelsOpensLevelSelectionAndBackOrEscapeReturnsToMainMenu()
    {
        Launch();
        Run("press Shop", "press Levels");
        Assert.NotNull(Tagged(Tags.levelSelectionMenu));
        Assert.Null(Tagged(Tags.GunSelectionMenu));
        // Home from level selection returns to the home scene, where Back must show the main menu.
        Run("press Home");
        Game.Wait(0.5f);
        Run("press Back");
        Assert.NotNull(Tagged(Tags.MainMenu));
        Run("press Shop", "key Escape");
        Assert.NotNull(Tagged(Tags.MainMenu));
        Assert.Null(Tagged(Tags.GunSelectionMenu));
    }

    [Fact]
    public void BackOverPausedPlayResumesAndRefreshesTheCounters()
    {
        Launch(() => UserPrefs.totalCoins = 500);
        PlayLevel(0);
        // Touching the grenade button with none left pauses play and opens the shop on its
        // explosives panel.
        Run("down Grenade 100 100");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Menu.ExplosivePanel.activeSelf);
        // Back closes the shop over play, resumes time and refreshes the counters: 2 grenades, and
        // 500 less 200 leaves 300 coins.
        Run("press BuyGrenades", "press Back");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(Menu);
        Assert.Equal("2", TextOf("GrenadeCount"));
        Assert.Equal("300", TextOf("CoinsText"));
    }

    [Fact]
    public void UnlockPopupPricesTheOpenMenusItemAndUnlocksByCoins()
    {
        Launch(() => UserPrefs.totalCoins = 1000);
        Run("press Characters", "press Next", "press UnlockOptions");
        var popup = Find<UnlockPopup>();
        // Player 1, the item open in the character menu, is priced at 700, so with 1000 coins the
        // coin option shows and the ad option hides.
        Assert.Equal("700", popup._price.text);
        Assert.True(popup._UnlockByCoins.activeSelf);
        Assert.False(popup._UnlockOnAd.activeSelf);
        Assert.True(popup._UnlockByFb.GetComponent<Button>().interactable);
        Run("press UnlockByCoins");
        Assert.True(UserPrefs.playerUnlockArray[1]);
        Assert.Equal(300, UserPrefs.totalCoins);
        Assert.Null(Find<UnlockPopup>());
    }

    [Fact]
    public void UnlockPopupGreysUsedShareAndRateOptions()
    {
        Launch(() => UserPrefs.hasFacebookShared = UserPrefs.isRatesUS = true);
        Run("press Shop", "press UnlockOptions");
        var popup = Find<UnlockPopup>();
        // Opened from the shop, the popup prices the gun at selectedGun, which the base
        // constructor sets to 0. An earlier share and rating grey out both buttons and hide the
        // text.
        Assert.Equal(Constants.GunPrice[Constants.selectedGun].ToString(), popup._price.text);
        Assert.False(popup._UnlockByFb.GetComponent<Button>().interactable);
        Assert.False(popup._UnlockByRateUs.GetComponent<Button>().interactable);
        Assert.False(popup._Text.gameObject.activeSelf);
    }
}
