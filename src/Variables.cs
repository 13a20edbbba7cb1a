/// <summary>
/// Flags shared between scenes and scripts for the running session; they are not saved.
/// </summary>
public static class Variables
{
    /// <summary>
    /// The reward a watched rewarded video grants; set just before the video is shown.
    /// </summary>
    public enum RewardedType
    {
        Coins,
        DoubleYourCoins,
        Grenades,
        QuickReload,
        PlayerUnlocked,
        GunUnlocked
    }

    /// <summary>
    /// The menu ShowOnHomeOptions opens when the home scene starts.
    /// </summary>
    public enum WhatToShowOnHome
    {
        MainMenu,
        Shop,
        CharacterSelection
    }

    public static RewardedType _rewardedAdType;
    public static WhatToShowOnHome _ShowOnHomeOptions;
    public static bool shouldFire;
    public static bool isLevelComplete;
    public static bool isLevelFailed;
    public static bool isPlayerDead;
    public static bool isComingFromGameplay;
    public static bool isFacingRight;
    public static bool shouldTurnFace;
    public static int playerHighScore;
}
