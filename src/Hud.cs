/*
 * Drives the in-game HUD: per-gun ammo counters, the clip of shell icons for the selected gun, the
 * enemy count, the health bar, the extra gun buttons and the quick-reload booster count. Its
 * methods share state through the static `Constants.selectedGun` index and the per-gun `UserPrefs`
 * arrays, so every per-gun list here is indexed by gun number. `Start` resets the selection to gun
 * 0, then refreshes the counters, the gun buttons and the shells. The shell display is rebuilt by
 * `ShowUpdatedBullets` in a fixed order: switch the container, hide every slot, reactivate the
 * clip-size slots, then set each slot's filled or empty image.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class Hud : MonoBehaviour
{
    public Text BulletsContainer;
    public Text RemainingEnemies;
    public Image PlayerHealthBar;
    public Button SelectedGun;
    public Image GunImageContainer;
    public Sprite[] GunSprites;
    public GameObject[] AllGuns;
    public List<GameObject> BulletsContainerShells;
    public List<Text> BulletsCounterTexts;
    public Vector2 secondGunPos;
    public Vector2 thirdGunPos;
    public Text QuickReloadRemainingText;

    void Start()
    {

        // Reset to gun 0 before any refresh, because each later per-gun call in this method reads
        // its index from `selectedGun`.
        Constants.selectedGun = 0;
        SingeltonBase<AdsManager>.Instance.HideBannerAd();
        UpdateAllGunsBulletsCounter();

        if (UserPrefs.isMusic)
        {
            SingeltonBase<SoundManager>.Instance.UnMuteMusic();
        }

        if (UserPrefs.isSound)
        {
            SingeltonBase<SoundManager>.Instance.UnMuteSound();
        }

        ShowHideAllGuns();

        ShowUpdatedBullets();
        Update_RemainingReloadBooster_Text();
    }
    public void RewindTutorial()
    {
        // Puts time back to normal speed, which undoes a pause such as the `timeScale = 0` that
        // `QuickRecharge` sets.
        Time.timeScale = 1;
    }

    void Update()
    {

    }
    public void OnPauseBtn()
    {
        SingeltonBase<SoundManager>.Instance.PlaySounds(SingeltonBase<SoundManager>.Instance._soundDatabase.buttonClickSound);
        // No pause menu is created while an object tagged "LevelExit" exists, so it cannot stack
        // over the level-end screen.
        if (!GameObject.FindGameObjectWithTag("LevelExit"))
        {
            Instantiate(SingeltonBase<GameManager>.Instance._menusDatabase.PauseMenu);
        }
    }
    public void ReloadBtn()
    {
        SingeltonBase<SoundManager>.Instance.PlaySounds(SingeltonBase<SoundManager>.Instance._soundDatabase.buttonClickSound);
    }
    public void ChangeGun()
    {
        SingletonForScripts<References>.Instance._playerController.ChangeGun();
    }
    public void UpdateSelectedGun()
    {
        SingletonForScripts<References>.Instance._playerController.UnlockGun();
    }
    public void OnBtnClick(string command)
    {
        switch (command)
        {
            case "Pause":
                SingeltonBase<SoundManager>.Instance.PlaySounds(SingeltonBase<SoundManager>.Instance._soundDatabase.buttonClickSound);
                // Same check as `OnPauseBtn`; any command other than "Pause" does nothing.
                if (!GameObject.FindGameObjectWithTag("LevelExit"))
                {
                    Instantiate(SingeltonBase<GameManager>.Instance._menusDatabase.PauseMenu);
                }
                break;
        }
    }


    public void UpdateBulletsCounter()
    {
        // Zero or negative ammo shows as "0", and in that case the shell images for the whole clip
        // are also turned off.
        if (UserPrefs.GunAmmoArray[Constants.selectedGun] <= 0)
        {
            BulletsCounterTexts[Constants.selectedGun].text = "0";
            HideAllSprites();
        }
        else
        {
            BulletsCounterTexts[Constants.selectedGun].text = UserPrefs.GunAmmoArray[Constants.selectedGun].ToString();
        }
    }

    public void UpdateAllGunsBulletsCounter()
    {
        // `BulletsCounterTexts` needs at least `TOTAL_GUNS` entries, or indexing throws.
        for (int i = 0; i < Constants.TOTAL_GUNS; i++)
        {
            if (UserPrefs.GunAmmoArray[i] <= 0)
            {
                BulletsCounterTexts[i].text = "0";
            }
            else
            {
                BulletsCounterTexts[i].text = UserPrefs.GunAmmoArray[i].ToString();
            }
        }
    }
    public void RemainingNoEnemies(int remainingEnemies, int totalEnemies)
    {
        // For example, 3 remaining of 10 shows "3/10".
        RemainingEnemies.text = remainingEnemies + "/" + totalEnemies;
    }

    public void UpdatePlayerHealthBar(float health)
    {
        // Health is read on a 0–100 scale, so 75 gives a fill of 0.75.
        PlayerHealthBar.fillAmount = health / 100f;
    }

    public void DefaultGunBtnClick()
    {
        SingletonForScripts<References>.Instance._playerController.ChooseDefaultGun();
    }

    public void SelectedGunBtnClick()
    {
        // Gated on `UserPrefs.currentGun` rather than `selectedGun`. With no ammo, the buy-ammo
        // menu opens instead, unless one tagged "BuyAmmo" already exists.
        if (UserPrefs.GunAmmoArray[UserPrefs.currentGun] > 0)
        {
            SingletonForScripts<References>.Instance._playerController.ChooseSelectedGun();
        }
        else
        {
            if (!GameObject.FindWithTag("BuyAmmo"))
            {
                /////////////////// GameAnalytics designEvent
                SingeltonBase<GAManager>.Instance.LogDesignEvent("GamePlay:BuyAmmo");
                Instantiate(SingeltonBase<GameManager>.Instance._menusDatabase.BuyAmmo);
            }
        }
    }


    public void SelectGun(string val)
    {
        // The button passes the gun index as text. A non-numeric string makes `Convert.ToInt32`
        // throw a FormatException.
        Constants.selectedGun = Convert.ToInt32(val);
        SingletonForScripts<References>.Instance.Player.GetComponent<PlayerAnimController>().Idle();
        ShowUpdatedBullets();
    }

    public void DecreaseAmmoBullets()
    {
        // The available count is used directly as the child index, so a count of 4 hides child 4,
        // the fifth shell.
        int lastAvailableBullet = UserPrefs.CurrentAvailableBullets[Constants.selectedGun];
        BulletsContainerShells[Constants.selectedGun].transform.GetChild(lastAvailableBullet).GetChild(0).GetComponent<Image>().enabled = false;
    }


    public void IncreaseAmmoBullets()
    {

        // The shell at the current count is enabled before the increment. A count of 2 shows child
        // 2, then the count becomes 3 and is saved.
        int lastAvailableBullet = UserPrefs.CurrentAvailableBullets[Constants.selectedGun];
        BulletsContainerShells[Constants.selectedGun].transform.GetChild(lastAvailableBullet).GetChild(0).GetComponent<Image>().enabled = true;
        UserPrefs.CurrentAvailableBullets[Constants.selectedGun]++;
        UserPrefs.SaveCurrentAvailableBullets();
    }

    public void UpdateBulletContainer()
    {
        // Only acts when the selected gun's container is inactive. It then activates that
        // container and deactivates every other one.
        if (!BulletsContainerShells[Constants.selectedGun].activeSelf)
        {
            for (int i = 0; i < Constants.TOTAL_GUNS; i++)
            {
                if (!(i.Equals(Constants.selectedGun)))
                {
                    BulletsContainerShells[i].SetActive(false);
                }
                else
                {
                    BulletsContainerShells[i].SetActive(true);
                }

            }
        }
    }

    public void HideAllBullets()
    {
        // Deactivates every shell slot of the selected gun, including slots beyond its clip size.
        for (int i = 0; i < BulletsContainerShells[Constants.selectedGun].transform.childCount; i++)
        {
            BulletsContainerShells[Constants.selectedGun].transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    public void ShowClipSizeBullets()
    {
        // Reactivates only the first `CurrentClipSize` slots. The container must have at least
        // that many children, or `GetChild` throws.
        for (int i = 0; i < UserPrefs.CurrentClipSize[Constants.selectedGun]; i++)
        {
            BulletsContainerShells[Constants.selectedGun].transform.GetChild(i).gameObject.SetActive(true);
        }
    }

    public void ShowAvailableBullets()
    {
        for (int i = 0; i < UserPrefs.CurrentClipSize[Constants.selectedGun]; i++)
        {
            // With a clip of 6 and 4 available, slots 0–3 show the shell image and slots 4 and 5
            // hide it.
            if (i + 1 > UserPrefs.CurrentAvailableBullets[Constants.selectedGun])
            {
                BulletsContainerShells[Constants.selectedGun].transform.GetChild(i).GetChild(0).GetComponent<Image>().enabled = false;
            }
            else
            {
                BulletsContainerShells[Constants.selectedGun].transform.GetChild(i).GetChild(0).GetComponent<Image>().enabled = true;
            }
        }
    }

    public void ShowUpdatedBullets()
    {
        UpdateBulletContainer();
        HideAllBullets();
        ShowClipSizeBullets();
        ShowAvailableBullets();
    }

    public void ChangeToDefaultGun()
    {
        // Like `UpdateBulletContainer`, the switch only happens when the selected container is
        // inactive, and here the slot refresh runs only inside that case.
        if (!BulletsContainerShells[Constants.selectedGun].activeSelf)
        {
            for (int i = 0; i < Constants.TOTAL_GUNS; i++)
            {
                if (!(i.Equals(Constants.selectedGun)))
                {
                    BulletsContainerShells[i].SetActive(false);
                }
                else
                {
                    BulletsContainerShells[i].SetActive(true);
                }
            }
            HideAllBullets();
            ShowAvailableBullets();
        }
    }

    public void HideAllSprites()
    {
        // Turns off only the inner shell image of each clip slot, leaving the slots themselves
        // active.
        for (int i = 0; i < UserPrefs.CurrentClipSize[Constants.selectedGun]; i++)
        {
            BulletsContainerShells[Constants.selectedGun].transform.GetChild(i).GetChild(0).GetComponent<Image>().enabled = false;
        }
    }

    public void ShowHideAllGuns()
    {
        for (int i = 1; i < Constants.selectedGun; i++)
        {
            AllGuns[i].SetActive(false);
        }

        // `secondGun` and `thirdGun` hold indexes into `AllGuns`, with 0 meaning none. When only
        // one extra gun is owned, it takes the second-gun position. When both are owned, each
        // takes its own slot. X always comes from `AllGuns[0]` and z is fixed at 1.
        if (UserPrefs.secondGun.Equals(0) && !UserPrefs.thirdGun.Equals(0))
        {
            AllGuns[UserPrefs.thirdGun].SetActive(true);
            AllGuns[UserPrefs.thirdGun].transform.localPosition = new Vector3(AllGuns[0].transform.localPosition.x, secondGunPos.y, 1);
        }
        else if (UserPrefs.thirdGun.Equals(0) && !UserPrefs.secondGun.Equals(0))
        {
            AllGuns[UserPrefs.secondGun].SetActive(true);
            AllGuns[UserPrefs.secondGun].transform.localPosition = new Vector3(AllGuns[0].transform.localPosition.x, secondGunPos.y, 1);
        }
        else
        {

            if (!UserPrefs.secondGun.Equals(0))
            {
                AllGuns[UserPrefs.secondGun].SetActive(true);
                AllGuns[UserPrefs.secondGun].transform.localPosition = new Vector3(AllGuns[0].transform.localPosition.x, secondGunPos.y, 1);
            }
            if (!UserPrefs.thirdGun.Equals(0))
            {
                AllGuns[UserPrefs.thirdGun].SetActive(true);
                AllGuns[UserPrefs.thirdGun].transform.localPosition = new Vector3(AllGuns[0].transform.localPosition.x, thirdGunPos.y, 1);
            }
        }
    }

    public void ThrowGrenade()
    {


    }

    public void QuickRecharge()
    {
        // With a booster left, one is spent, saved and shown. Otherwise the game is paused and the
        // gun selection menu opens on its "explosive" shop tab.
        if (UserPrefs.QuickReloadBoosters > 0)
        {
            SingletonForScripts<References>.Instance.Player.GetComponent<GunController>().ReloadGunBooster();
            UserPrefs.QuickReloadBoosters--;
            UserPrefs.Save();
            Update_RemainingReloadBooster_Text();
        }
        else
        {
            Time.timeScale = 0;
            /////////////////// GameAnalytics designEvent
            SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayerSelectionMenu:GunSelectionMenu:ExplosiveMenu");
            GameObject gunSelectionMenu = Instantiate(SingeltonBase<GameManager>.Instance._menusDatabase.GunSelectionMenu);
            gunSelectionMenu.GetComponent<GunSelectionMenu>().OnShopBtnClick("explosive");
        }
    }

    public void Update_RemainingReloadBooster_Text()
    {
        QuickReloadRemainingText.text = UserPrefs.QuickReloadBoosters.ToString();
    }

    public void IncreaseReloadBoosters()
    {
        // Saved right away so the new count persists, and the label is refreshed to match.
        UserPrefs.QuickReloadBoosters++;
        UserPrefs.Save();
        Update_RemainingReloadBooster_Text();
    }

}
