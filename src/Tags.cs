/*
 * Gathers the tag strings used with FindWithTag, FindGameObjectWithTag and collider tag checks, so
 * scripts compare against a named constant instead of a literal. Each value must exactly match a
 * tag defined in the project, including case. Unity raises an error when a search uses an
 * undefined tag.
 */
using UnityEngine;

public class Tags
{
    public const string LevelCompleteTrigger = "LevelCompleteTrigger";
    public const string LevelFailTrigger = "LevelFailTrigger";
    public const string StartPoint = "StartPoint";
    public const string EndPoint = "EndPoint";
    /// <summary>
    /// The value is lowercase "coins", the same text as Constants.INAPP_CURRENCY.
    /// </summary>
    public const string Coins = "coins";
    public const string OutOfCoins = "OutOfCoins";
    public const string OutOfFuel = "OutOfFuel";
    public const string OutOfFood = "OutOfFood";
    public const string OutOfWater = "OutOfWater";
    public const string OutOfSleep = "OutOfSleep";
    public const string PlayerSelectionParent = "PlayerSelectionParent";
    public const string Enemy = "Enemy";
    public const string Background = "Background";
    public const string EnemyBullet = "EnemyBullet";
    public const string SelectionEnemy = "SelectionEnemy";
    public const string Booster = "Booster";
    /// <summary>
    /// These two match Unity's built-in MainCamera and Player tags.
    /// </summary>
    public const string mainCamera = "MainCamera";
    public const string player = "Player";
    public const string hud = "Hud";
    public const string BuyAmmo = "BuyAmmo";
    public const string MenuBar = "MenuBar";
    public const string PlayerSelectionMenu = "PlayerSelectionMenu";
    public const string VehicleSelectionMenu = "VehicleSelectionMenu";
    public const string GunSelectionMenu = "GunSelectionMenu";
    public const string GunSelectionParent = "GunSelectionParent";
    /// <summary>
    /// The value spells "Thankyou" with a lowercase y, so the editor tag must use that exact
    /// casing.
    /// </summary>
    public const string LevelThankYou = "LevelThankyou";
    /// <summary>
    /// References checks these two tags to keep only one end-of-level menu on screen.
    /// </summary>
    public const string LevelFail = "LevelFail";
    public const string LevelComplete = "LevelComplete";
    public const string levelSelectionMenu = "LevelSelectionMenu";
    public const string MainMenu = "MainMenu";
    public const string LevelSettings = "LevelSettings";
    public const string LevelExit = "LevelExit";
    public const string RateUs = "RateUs";
    public const string Enjoying = "Enjoying";
    /// <summary>
    /// The value is "Referrer", not the constant's name, so searches with it find objects tagged
    /// Referrer.
    /// </summary>
    public const string References = "Referrer";
    public const string Revive = "Revive";
    public const string ModeSelectionMenu = "ModeSelectionMenu";
    public const string lockedLevelSkip = "LockedLevelSkip";
    public const string LockedLevelScriptCoinVideo = "LockedLevelScriptCoinVideo";
    public const string NoMoreAd = "NoMoreAds";
    public const string PurchaseSuccessful = "PurchaseSuccessful";
    public const string Store = "Store";
    public const string TutorialManager = "TutorialManager";
    public const string manager = "Manager";
    public const string LevelManager = "LevelManager";
    public const string CrossPromotionAdOverall = "CrossPromotionAdOverall";
    public const string CrossPromotionAd = "CrossPromotionAd";
    public const string GameManager = "GameManager";
}
