using UnityEngine;
using System.Collections.Generic;
[CreateAssetMenu]
public class Vehicles : ScriptableObject {

	/// <summary>
	/// Vehicle prefabs kept as an asset created from the Create menu.
	/// </summary>
	public List<GameObject> VehiclesList;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
