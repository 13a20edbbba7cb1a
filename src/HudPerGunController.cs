/*
 * Shows the saved ammo count of gun ThisGunNo in a text field; for the default gun the text is
 * left unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class HudPerGunController : MonoBehaviour
{
    public Text _RemainingGunAmmo;
    public int ThisGunNo; 
    // Start is called before the first frame update
    void Start()
    {
        UpdateAmmoText();
    }

    public void UpdateAmmoText()
    {
        if(ThisGunNo.Equals(Constants.DefaultGun))
        {
            return;
        }

        _RemainingGunAmmo.text = UserPrefs.GunAmmoArray[ThisGunNo].ToString();
    }
}
