/*
 * Keeps the player's progress and settings in static fields and copies them to and from
 * PlayerPrefs. The static constructor runs Load before any field is first used; callers change the
 * fields and then call Save. SaveAmmo and SaveCurrentAvailableBullets each write and flush one
 * array on its own. Numbers are stored as ints and flags as 0 or 1. Arrays are stored as
 * comma-joined strings and split back when loaded, and each array key missing from PlayerPrefs
 * falls back to a default built from Constants.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// The player's saved progress and settings. Loaded from PlayerPrefs on first use; the per-gun
/// arrays are indexed by gun number and the per-player array by player number.
/// </summary>
public static class UserPrefs
{
    public static int totalCoins;
    public static int currentLevel;
    public static int currentPlayer;
    public static int currentGun;
    public static int SelectedGun;
    public static int secondGun;
    public static int thirdGun;
    public static int grenadeBoosters;
    public static int QuickReloadBoosters;
    public static bool isSound;
    public static bool isMusic;
    public static bool isRatesUS;
    public static bool hasFacebookShared;

    public static int[] RateOfFire;
    public static int[] BulletDamage;
    public static int[] GunAmmoArray;
    public static int[] CurrentAvailableBullets;
    public static int[] CurrentClipSize;
    public static bool[] GunUnlockArray;
    public static bool[] maxall;
    public static bool[] playerUnlockArray;

    static UserPrefs()
    {
        Load();
    }

    /// <summary>
    /// Reads every value back. A fresh install starts with gun 0 and player 0 unlocked, upgrade
    /// levels at 1, full clips and the maximum ammo per gun, sound and music on.
    /// </summary>
    public static void Load()
    {
        totalCoins = PlayerPrefs.GetInt("totalCoins", 0);
        currentLevel = PlayerPrefs.GetInt("currentLevel", 0);
        currentPlayer = PlayerPrefs.GetInt("currentPlayer", 0);
        currentGun = PlayerPrefs.GetInt("currentGun", Constants.DefaultGun);
        SelectedGun = PlayerPrefs.GetInt("SelectedGun", Constants.DefaultGun);
        secondGun = PlayerPrefs.GetInt("secondGun", 0);
        thirdGun = PlayerPrefs.GetInt("thirdGun", 0);
        grenadeBoosters = PlayerPrefs.GetInt("grenadeBoosters", 0);
        QuickReloadBoosters = PlayerPrefs.GetInt("QuickReloadBoosters", 0);
        // Sound and music default to on (1); any stored value other than 1 reads as off.
        isSound = PlayerPrefs.GetInt("isSound", 1) == 1;
        isMusic = PlayerPrefs.GetInt("isMusic", 1) == 1;
        isRatesUS = PlayerPrefs.GetInt("isRatesUS", 0) == 1;
        hasFacebookShared = PlayerPrefs.GetInt("hasFacebookShared", 0) == 1;

        // Upgrade levels start at 1 for each of Constants.TOTAL_GUNS guns; with 3 guns a fresh
        // install gets {1,1,1}.
        RateOfFire = LoadInts("RateOfFire", Enumerable.Repeat(1, Constants.TOTAL_GUNS).ToArray());
        BulletDamage = LoadInts("BulletDamage", Enumerable.Repeat(1, Constants.TOTAL_GUNS).ToArray());
        GunAmmoArray = LoadInts("GunAmmoArray", Constants.MaxAmmoPerGun);
        // On a fresh install both arrays come from Constants.MaxClipSize, so every clip starts
        // full.
        CurrentAvailableBullets = LoadInts("CurrentAvailableBullets", Constants.MaxClipSize);
        CurrentClipSize = LoadInts("CurrentClipSize", Constants.MaxClipSize);
        // A gun or player is unlocked by default only when its price is 0; prices {0,500,900} give
        // {true,false,false}.
        GunUnlockArray = LoadBools("GunUnlockArray", Constants.GunPrice.Select(price => price == 0).ToArray());
        maxall = LoadBools("maxall", new bool[Constants.TOTAL_GUNS]);
        playerUnlockArray = LoadBools("playerUnlockArray", Constants.PlayerPrice.Select(price => price == 0).ToArray());
    }

    public static void Save()
    {
        PlayerPrefs.SetInt("totalCoins", totalCoins);
        PlayerPrefs.SetInt("currentLevel", currentLevel);
        PlayerPrefs.SetInt("currentPlayer", currentPlayer);
        PlayerPrefs.SetInt("currentGun", currentGun);
        PlayerPrefs.SetInt("SelectedGun", SelectedGun);
        PlayerPrefs.SetInt("secondGun", secondGun);
        PlayerPrefs.SetInt("thirdGun", thirdGun);
        PlayerPrefs.SetInt("grenadeBoosters", grenadeBoosters);
        PlayerPrefs.SetInt("QuickReloadBoosters", QuickReloadBoosters);
        PlayerPrefs.SetInt("isSound", isSound ? 1 : 0);
        PlayerPrefs.SetInt("isMusic", isMusic ? 1 : 0);
        PlayerPrefs.SetInt("isRatesUS", isRatesUS ? 1 : 0);
        PlayerPrefs.SetInt("hasFacebookShared", hasFacebookShared ? 1 : 0);
        PlayerPrefs.SetString("RateOfFire", string.Join(",", RateOfFire));
        PlayerPrefs.SetString("BulletDamage", string.Join(",", BulletDamage));
        PlayerPrefs.SetString("CurrentClipSize", string.Join(",", CurrentClipSize));
        // string.Join writes the flags as True or False, a form bool.Parse in LoadBools reads
        // back.
        PlayerPrefs.SetString("GunUnlockArray", string.Join(",", GunUnlockArray));
        PlayerPrefs.SetString("maxall", string.Join(",", maxall));
        PlayerPrefs.SetString("playerUnlockArray", string.Join(",", playerUnlockArray));
        // These calls run PlayerPrefs.Save, which flushes every key set above as well; Save has no
        // flush of its own.
        SaveAmmo();
        SaveCurrentAvailableBullets();
    }

    public static void SaveAmmo()
    {
        PlayerPrefs.SetString("GunAmmoArray", string.Join(",", GunAmmoArray));
        PlayerPrefs.Save();
    }

    public static void SaveCurrentAvailableBullets()
    {
        PlayerPrefs.SetString("CurrentAvailableBullets", string.Join(",", CurrentAvailableBullets));
        PlayerPrefs.Save();
    }

    static int[] LoadInts(string key, int[] defaults)
    {
        // The stored string decides the array's length, not TOTAL_GUNS: "3,1,2" gives {3,1,2}, and
        // any piece that is not an integer makes int.Parse throw. The defaults are cloned, so
        // edits to the loaded array leave the Constants arrays unchanged.
        return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetString(key).Split(',').Select(int.Parse).ToArray() : (int[])defaults.Clone();
    }

    static bool[] LoadBools(string key, bool[] defaults)
    {
        // The defaults array is returned itself, not a copy; each caller in Load passes a freshly
        // built array.
        return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetString(key).Split(',').Select(bool.Parse).ToArray() : defaults;
    }
}
