/*
 * Holds game-wide settings and balance tables as static members, so any script reads or changes
 * them without an instance. The gun tables each hold four entries, one per gun number from 0 to
 * TOTAL_GUNS − 1. The player tables hold two entries, matching TOTAL_PLAYERS. Several statics,
 * such as selectedLevel and selectedGun, are mutable and act as shared state between menus and
 * gameplay.
 */
using UnityEngine;

public class Constants
{
    public const string GAME_NAME = "com.solmezo.swamp.shooter.game.tribe";
    public const string FACEBOOK_LINK = "https://www.facebook.com/ExampleStudioPage/";
    public const string TWITTER_LINK = "https://twitter.com/ExampleStudioPage";
    public const string AMAZON_RATEUS_LINK = "amzn://apps/android?p=com.solmezo.swamp.shooter.game.tribe";
    public const string ANDROID_RATEUS_LINK = "market://details?id=com.solmezo.swamp.shooter.game.tribe";
    public const int AmmoUpgradePrice = 50;
    public const int HealthBoosterAdd = 20;
    public static int levelsPerEpisode = 10;
    public static string INAPP_CURRENCY = "coins";
    /// <summary>
    /// Zero-based. References logs it as selectedLevel + 1 on completion, then overwrites it with
    /// UserPrefs.currentLevel.
    /// </summary>
    public static int selectedLevel;

    public static int MainMenu = 1,
        GamePlay = 2,
        GamePlay2 = 2;

    /// <summary>
    /// Granted by References when a level completes, and granted once more by DoubleYourCoins.
    /// </summary>
    public static int levelCompleteReward = 500;
    public static int rateUsCountLimit = 3;
    public static int LevelUnlockPrice = 1500;
    public static int WatchVideoReward = 1500;

    public static string iOS7AppStoreURLFormat = "itms-apps://itunes.apple.com/app/idAPP_STORE_ID?at=AFFILIATE_TOKEN";

    public static string iOSAppStoreURLFormat =
        "itms-apps://ax.itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?type=Purple+Software&id=APP_STORE_ID";

    public static bool skipMainMenu;
    public static int TOTAL_PLAYERS = 2;

    /// <summary>
    /// PlayerNames, PlayerPrice and PlayerHealth are parallel, so index i in each describes the
    /// same player. For example, player 1 costs 700 coins and has 100 health.
    /// </summary>
    public static string[] PlayerNames =
    {
        "Uncle Ben", "Aunt Bertha"
    };

    public static int[] PlayerPrice =
    {
        0, 700
    };

    public static float[] PlayerHealth =
    {
        70, 100
    };

    public static int TOTAL_GUNS = 4;
    public static int selectedGun;
    public static int DefaultGun = 0;
    public static int MaxGunUpgrade = 10;
    public static float CurrentGunDamage = 1;

    /// <summary>
    /// All gun arrays below are parallel by gun index. For example, gun 2 costs 2000, unlocks at
    /// level 8, holds 18 per clip and caps at 50 ammo.
    /// </summary>
    public static string[] GunNames =
    {
        "Bolt", "RayGreen", "Electro", "Havoc"
    };

    public static int[] GunPrice =
    {
        0, 700, 2000, 4000
    };

    public static int[] MaxClipSize =
    {
        17, 21, 18, 12,
    };

    public static int[] MaxAmmoPerGun =
    {
        1000, 500, 50, 20
    };

    public static int[] GunUnlockLevel =
    {
        1, 5, 8, 9
    };

    public static int[] AmmoUpgradePerGun =
    {
        7, 21, 18, 2
    };

    public static int[] AmmoUpgradePriceList =
    {
        100, 150, 200, 250
    };

    public static int[] PerGunBoosterAdd =
    {
        0, 30, 10, 2
    };
}
