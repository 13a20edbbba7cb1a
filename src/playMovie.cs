using UnityEngine;
using UnityEngine.SceneManagement;


public class playMovie : MonoBehaviour
{
    public GameObject FakeSplash;

    void Start()
    {
        SingeltonBase<GAManager>.Instance.LogDesignEvent("GameLaunch:Splash");
        ActivateScene();
    }

    public void ActivateScene()
    {
        // Set before loading so it is already in place when the home scene loads.
        Variables._ShowOnHomeOptions = Variables.WhatToShowOnHome.MainMenu;
        Application.LoadLevelAsync(Constants.MainMenu);
    }
}
