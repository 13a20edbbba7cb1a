/*
 * Acts as a scene-wide singleton hub holding references to the player, HUD, wave system, camera
 * angles and booster controller, so other scripts reach them through one instance.
 * InstantiatePlayer activates the chosen character and caches its components. ShowLevelComplete
 * and ShowLevelFail each wait, then check tags so that only the first end-of-level menu is shown;
 * a later call stops without effect. Completion also grants coins, saves prefs, posts the high
 * score and logs an analytics event.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class References : SingletonForScripts<References>
{
    public GameObject Player;
    public GameObject PlayerParent;
    public PlayerController _playerController;
    public Hud _hud;
    public EnemyWaveSystem _EnemyWaveSys;
    public GameObject EnvironmentParent;
    public PlayerCameraAngles _CameraAngles;
    public PlayerHealth _PlayerHealth;
    public BoosterController _BoosterController;
    public bool isPlayerAlive = true;

    private void Awake()
    {
    }

    /// <summary>
    /// Chooses a child of EnvironmentParent from currentLevel + 1. Results of 0, 1 or 2 pick that
    /// child, and anything else falls back to child 0. Every other child is deactivated. For
    /// example, currentLevel 1 gives whichEnv 2, so only child 2 stays active.
    /// </summary>
    private void DecideEnv()
    {
        var whichEnv = 0;
        if ((UserPrefs.currentLevel + 1).Equals(0))
            whichEnv = 0;
        else if ((UserPrefs.currentLevel + 1).Equals(1))
            whichEnv = 1;
        else if ((UserPrefs.currentLevel + 1).Equals(2)) whichEnv = 2;

        for (var i = 0; i < EnvironmentParent.transform.childCount; i++)
            if (i.Equals(whichEnv))
                EnvironmentParent.transform.GetChild(i).gameObject.SetActive(true);
            else
                EnvironmentParent.transform.GetChild(i).gameObject.SetActive(false);
    }

    public void InstantiatePlayer()
    {
        // The child index is UserPrefs.currentPlayer, so PlayerParent needs at least currentPlayer
        // + 1 children, ordered by player number.
        Player = PlayerParent.transform.GetChild(UserPrefs.currentPlayer).gameObject;
        Player.SetActive(true);
        // Replaces whatever controller and health components were assigned in the inspector with
        // those on the activated child.
        _playerController = Player.GetComponent<PlayerController>();
        _PlayerHealth = Player.GetComponent<PlayerHealth>();
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public void GetAwakeRefs()
    {
    }

    public void GetRefs()
    {
    }

    public void BuyFuel()
    {
    }

    public void StopEngine()
    {
    }

    public void ResumeEngine()
    {
    }

    public void ShowLevelComplete(float wait)
    {
        // The coroutine runs on this object, so deactivating or destroying its GameObject before
        // the wait ends cancels the level-complete flow.
        StartCoroutine(LevelComplete(wait));
    }

    private IEnumerator LevelComplete(float wait)
    {
        yield return new WaitForSeconds(wait);
        // The tag check happens after the wait, so if a fail menu appeared in the meantime, no
        // completion menu or reward is given.
        if (GameObject.FindGameObjectWithTag(Tags.LevelFail) ||
            GameObject.FindGameObjectWithTag(Tags.LevelComplete))
            yield break;

        UserPrefs.totalCoins += Constants.levelCompleteReward;
        UserPrefs.Save();
        SingletonForScripts<Leaderboard>.Instance.PostScoreToLeaderboard(Variables.playerHighScore);
        SingeltonBase<GAManager>.Instance.LogDesignEvent(
            "GamePlay:LevelComplete:" + (Constants.selectedLevel + 1));
        Variables.isLevelComplete = true;
        if (!GameObject.FindGameObjectWithTag(Tags.LevelComplete))
            Instantiate(SingeltonBase<GameManager>.Instance._menusDatabase.LevelComplete);

        // Runs last, so the analytics event above still uses the previous selectedLevel value.
        Constants.selectedLevel = UserPrefs.currentLevel;
    }

    /// <summary>
    /// This is itself a coroutine, unlike ShowLevelComplete, so callers must pass it to
    /// StartCoroutine. Calling it directly does nothing.
    /// </summary>
    public IEnumerator ShowLevelFail(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        if (GameObject.FindGameObjectWithTag(Tags.LevelComplete) ||
            GameObject.FindGameObjectWithTag(Tags.LevelFail))
            yield break;

        SingeltonBase<GAManager>.Instance.LogDesignEvent("GamePlay:LevelFail:" + Constants.selectedLevel);
        SingletonForScripts<Leaderboard>.Instance.PostScoreToLeaderboard(Variables.playerHighScore);
        Variables.isLevelFailed = true;

        if (!GameObject.FindGameObjectWithTag(Tags.LevelFail))
            Instantiate(SingeltonBase<GameManager>.Instance._menusDatabase.LevelFail);
    }

    public void FindAndDestroy(string _tag)
    {
        // FindWithTag returns one active object with that tag, so each call destroys at most one
        // object.
        if (GameObject.FindWithTag(_tag))
            Destroy(GameObject.FindWithTag(_tag).gameObject);
    }

    public void FindAndDestroy(string _tag, float _time)
    {
        if (GameObject.FindWithTag(_tag))
            Destroy(GameObject.FindWithTag(_tag).gameObject, _time);
    }

    public void RestartITween(GameObject obj)
    {
        // Toggling enabled off and on makes Unity run the component's OnDisable and then OnEnable
        // handlers. It requires the object to carry an ITweenMagic component.
        obj.GetComponent<ITweenMagic>().enabled = false;
        obj.GetComponent<ITweenMagic>().enabled = true;
    }

    /// <summary>
    /// Adds a second levelCompleteReward on top of the one LevelComplete grants. For example, with
    /// a reward of 500 the player ends with 1000.
    /// </summary>
    public void DoubleYourCoins()
    {
        UserPrefs.totalCoins += Constants.levelCompleteReward;
        UserPrefs.Save();
    }
}
