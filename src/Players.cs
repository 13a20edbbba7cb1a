using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu]
public class Players : ScriptableObject {

	/// <summary>
	/// Player prefabs kept as an asset created from the Create menu.
	/// </summary>
	public List<GameObject> PlayerList;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
