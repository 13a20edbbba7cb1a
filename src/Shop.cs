/*
 * Three tab buttons switch the shop between the weapon, explosives and specials panels. Each
 * handler activates its own panel and deactivates the other two, so exactly one panel is visible
 * after any press.
 */
using UnityEngine;

public class Shop : MonoBehaviour {

	public GameObject WeaponPanel;
	public GameObject ExplosivesPanel;
	public GameObject SpecialsPanel;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnWeaponBtnPress()
	{
		WeaponPanel.SetActive(true);
		ExplosivesPanel.SetActive(false);
		SpecialsPanel.SetActive(false);
	}
	public void OnExplosivesBtnPress()
	{
		ExplosivesPanel.SetActive(true);
		WeaponPanel.SetActive(false);
		SpecialsPanel.SetActive(false);
	}
	public void OnSpecialsBtnPress()
	{
		SpecialsPanel.SetActive(true);
		ExplosivesPanel.SetActive(false);
		WeaponPanel.SetActive(false);
	}
}
