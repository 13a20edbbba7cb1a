/*
 * Aims the current gun at enemies inside this trigger, and points it back at the player's
 * TempTarget when an enemy leaves.
 */
using UnityEngine;

public class DetectionTrigger : MonoBehaviour {

	// Use this for initialization
	void Start () {

   	}
	
	// Update is called once per frame
	void Update () {
     }
    /// <summary>
    /// This runs every physics step for each enemy inside, so with several enemies the last one
    /// processed wins. Shooters are aimed at their bulletPosition, others at the object itself.
    /// </summary>
    void OnTriggerStay(Collider obj) {
        if (obj.CompareTag("Enemy")) {
            if(obj.GetComponent<EnemyFire>())
            {
                SingletonForScripts<References>.Instance._playerController._currentGun.GunTarget = obj.GetComponent<EnemyFire>().bulletPosition.gameObject;
            }
            else
            {
                SingletonForScripts<References>.Instance._playerController._currentGun.GunTarget = obj.gameObject;
            }
        }
    }
    void OnTriggerExit(Collider obj) {
        if (obj.CompareTag("Enemy")) {
            SingletonForScripts<References>.Instance._playerController._currentGun.GunTarget = SingletonForScripts<References>.Instance._playerController.TempTarget;
        }
    }
}
