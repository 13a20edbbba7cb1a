using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Holds the menu prefabs and loads scenes behind the loading screen.
/// </summary>
public class GameManager : SingeltonBase<GameManager>
{
    public enum GameState
    {
        MAINMENU,
        GAMEPLAY
    }

    public MenusDatabase _menusDatabase;
    public GameState _gameState;
    /// <summary>
    /// The scene load in progress; LoadingController fills its bar from it.
    /// </summary>
    public AsyncOperation operation;

    public void SetGameState(GameState state)
    {
        _gameState = state;
    }

    public void SelectGameplayScene(int level)
    {
        Constants.selectedLevel = level;
        SetGameState(GameState.GAMEPLAY);
        LoadLoadingScreen(Constants.GamePlay);
    }

    /// <summary>
    /// Shows the loading screen and loads the scene behind it; the new scene replaces both.
    /// </summary>
    public void LoadLoadingScreen(int buildIndex)
    {
        operation = SceneManager.LoadSceneAsync(buildIndex);
        Instantiate(_menusDatabase.LoadingScreen);
    }
}

/// <summary>
/// The menu and popup prefabs the scripts instantiate.
/// </summary>
[CreateAssetMenu(fileName = "MenusDatabase", menuName = "HelpMe!/MenusDatabase")]
public class MenusDatabase : ScriptableObject
{
    public GameObject MainMenu;
    public GameObject PlayerSelectionMenu;
    public GameObject GunSelectionMenu;
    public GameObject LevelSelection;
    public GameObject Store;
    public GameObject UnlockPopup;
    public GameObject OutOfCoins;
    public GameObject RateUs;
    public GameObject PauseMenu;
    public GameObject LevelComplete;
    public GameObject LevelFail;
    public GameObject BuyAmmo;
    public GameObject LoadingScreen;
}
