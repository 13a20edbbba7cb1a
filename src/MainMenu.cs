using UnityEngine;
using UnityEngine.EventSystems;
/// <summary>
/// The hub both selection menus return to; its buttons open one of them.
/// </summary>
public class MainMenu : MonoBehaviour {

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }
    // Update is called once per frame
    void Update()
    {
    }

    // Main Menu Buttons onClick Event
    public void onBtnClick(string command)
    {
        SingeltonBase<SoundManager>.Instance.PlaySounds(SingeltonBase<SoundManager>.Instance._soundDatabase.buttonClickSound);
        switch (command)
        {
            case "PlayerSelectionMenu":
                Instantiate(SingeltonBase<GameManager>.Instance._menusDatabase.PlayerSelectionMenu);
                break;
            case "GunSelectionMenu":
                Instantiate(SingeltonBase<GameManager>.Instance._menusDatabase.GunSelectionMenu);
                break;
        }
        Destroy(gameObject);
    }
}
