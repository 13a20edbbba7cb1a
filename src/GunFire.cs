using UnityEngine;

public class GunFire : MonoBehaviour {

	// Use this for initialization
	void Start () 
    {
		
	}
	
	// Update is called once per frame
	void Update () 
    {
		
	}

    public void Shoot()
    {
    }
}
