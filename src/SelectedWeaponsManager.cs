/*
 * Manages the second and third weapon slots in the loadout UI. Selecting a gun saves its number to
 * UserPrefs, shows that gun's sprite in the slot and reveals the slot's close button. Unequipping
 * restores the empty sprite, re-enables the equip button on that weapon's panel, hides the close
 * button and saves 0. A saved number of 0 means the slot is empty.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class SelectedWeaponsManager : MonoBehaviour {

	public List<Sprite> AllWeaponSprites;
	public Sprite UnSelectSprite;
	public Image _SecondWeaponContainer;
	public Image _ThirdWeaponContainer;
	public GameObject WeaponsParent;
	public GameObject SecondCloseButton;
	public GameObject ThirdCloseButton;
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

    /// <summary>
    /// GunNo indexes AllWeaponSprites here and the children of WeaponsParent when unequipping, so
    /// both must be ordered by gun number; the choice is saved before the UI updates.
    /// </summary>
    public void SelectSecondGun(int GunNo)
    {
        SingeltonBase<SoundManager>.Instance.PlaySounds(SingeltonBase<SoundManager>.Instance._soundDatabase.EquipSound);
        UserPrefs.secondGun = GunNo;
        UserPrefs.Save();
        _SecondWeaponContainer.sprite = AllWeaponSprites[GunNo];
        SecondCloseButton.SetActive(true);
    }
    public void SelectThirdGun(int GunNo)
    {
        SingeltonBase<SoundManager>.Instance.PlaySounds(SingeltonBase<SoundManager>.Instance._soundDatabase.EquipSound);
        UserPrefs.thirdGun = GunNo;
        UserPrefs.Save();
        _ThirdWeaponContainer.sprite = AllWeaponSprites[GunNo];
        ThirdCloseButton.SetActive(true);
    }

	public void LoadSecondGun()
	{
	}
	public void LoadThirdGun()
	{
	}
	public void LoadSpritesAtStart()
	{
	}
	
	public void UnEquipSecondGun()
	{
        // A slot already at 0 has nothing to remove, so only the error sound plays.
        if (!UserPrefs.secondGun.Equals(0) )
        {
            SingeltonBase<SoundManager>.Instance.PlaySounds(SingeltonBase<SoundManager>.Instance._soundDatabase.DeEquipSound);
            _SecondWeaponContainer.sprite = UnSelectSprite;
            // The saved gun number picks the child panel, so this must run before the slot is
            // reset to 0 below.
            WeaponsParent.transform.GetChild(UserPrefs.secondGun).GetComponent<PerWeaponController>().EnableEquipButton();
            SecondCloseButton.SetActive(false);
            UserPrefs.secondGun = 0;
            UserPrefs.Save();
        }
        else
            SingeltonBase<SoundManager>.Instance.PlaySounds(SingeltonBase<SoundManager>.Instance._soundDatabase.Error);


    }
	public void UnEquipThirdGun()
	{
        if (!UserPrefs.thirdGun.Equals(0) )
        {
            SingeltonBase<SoundManager>.Instance.PlaySounds(SingeltonBase<SoundManager>.Instance._soundDatabase.DeEquipSound);
            _ThirdWeaponContainer.sprite = UnSelectSprite;
            WeaponsParent.transform.GetChild(UserPrefs.thirdGun).GetComponent<PerWeaponController>().EnableEquipButton();
            ThirdCloseButton.SetActive(false);
            UserPrefs.thirdGun = 0;
            UserPrefs.Save();
        }
        else
            SingeltonBase<SoundManager>.Instance.PlaySounds(SingeltonBase<SoundManager>.Instance._soundDatabase.Error);

    }
}
