/*
 * When the home screen enables, it opens the menu selected by the static
 * Variables._ShowOnHomeOptions, which PopUp's Next and Home buttons set to Shop. It forces Shop
 * while Constants.skipMainMenu is set. Each menu is created only if no object with that menu's tag
 * exists, and the choice is logged as an analytics event.
 */
using UnityEngine;

public class ShowOnHomeOptions : MonoBehaviour{

	// Use this for initialization
	void Start ()
    {
		
	}
    private void OnEnable()
    {
        // Upgrade on a level-end popup skips the main menu and opens the gun shop.
        if (Constants.skipMainMenu)
            Variables._ShowOnHomeOptions = Variables.WhatToShowOnHome.Shop;
        // skipMainMenu is not reset here, so Shop is chosen on every enable while it stays true.
        switch (Variables._ShowOnHomeOptions)
        {
            case Variables.WhatToShowOnHome.MainMenu:
                // Each tag check keeps a re-enable from creating a second copy of a menu that is
                // already open.
                if (!GameObject.FindWithTag("MainMenu"))
                {
                    Instantiate(SingeltonBase<GameManager>.Instance._menusDatabase.MainMenu);
                }
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Plugins:MainMenu");
                break;
            case Variables.WhatToShowOnHome.Shop:
                if (!GameObject.FindWithTag("GunSelectionMenu"))
                {
                    Instantiate(SingeltonBase<GameManager>.Instance._menusDatabase.GunSelectionMenu);
                }
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Plugins:GunSelectionMenu");
                break;
            case Variables.WhatToShowOnHome.CharacterSelection:
                if (!GameObject.FindWithTag("PlayerSelectionMenu"))
                {
                    Instantiate(SingeltonBase<GameManager>.Instance._menusDatabase.PlayerSelectionMenu);
                }
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Plugins:PlayerSelectionMenu");
                break;
            default:
                break;
        }
    }
	// Update is called once per frame
	void Update () 
    {
		
	}
}
