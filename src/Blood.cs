using UnityEngine;

/// <summary>
/// Holds no behaviour yet; it only serves as a component on blood objects.
/// </summary>
public class Blood : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	
	
	// Update is called once per frame
	void Update () {
	
	}
}
