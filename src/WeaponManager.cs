/*
 * Holds inspector-edited weapon data: each weapon has a name and a list of upgrade entries, and
 * each entry has an upgrade label, a price and a damage value.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class WeaponManager : MonoBehaviour 
{
	public List<WeaponPrice> _AllWeaponStats;

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	[System.Serializable]
	public class WeaponPrice
	{
		public string WeaponName;
		public List<WeaponDamage> WeaponStats;

	}

	[System.Serializable]
	public class WeaponDamage
	{
		public string UpgradeNo;
		public int WeaponUpgradePrice;
		public float PerWeaponDamage;
	}
}
