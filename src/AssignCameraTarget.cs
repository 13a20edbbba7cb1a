/*
 * Picks a camera destination from this menu's tag and gives it to the main camera's CameraLerp,
 * which turns lerping on. Disabling the menu turns lerping off again. Tags MainMenu,
 * PlayerSelectionMenu and GunSelectionMenu map to children 0, 1 and 2 of the CameraLerpPoints
 * object.
 */
using UnityEngine;

public class AssignCameraTarget : MonoBehaviour {

    public Transform CameraTarget;

	void Start () {
        if (tag.Equals("MainMenu")) {

            CameraTarget = GameObject.Find("CameraLerpPoints").transform.GetChild(0);
        }
        else if (tag.Equals("PlayerSelectionMenu")) {
            CameraTarget = GameObject.Find("CameraLerpPoints").transform.GetChild(1);

        }
        else if(tag.Equals("GunSelectionMenu")) {
            CameraTarget = GameObject.Find("CameraLerpPoints").transform.GetChild(2);
        }
        // With any other tag, the CameraTarget set in the Inspector is passed on unchanged.
        AssignTarget(CameraTarget);
	}
	
	
	void Update () {
	
	}
  
    void OnDisable() {
        if (GameObject.FindWithTag("MainCamera")) {
            GameObject.FindWithTag("MainCamera").GetComponent<CameraLerp>().shouldCameraLerp = false;
        }
    }

    public void AssignTarget(Transform _target) {
        CameraTarget = _target;
        Camera.main.GetComponent<CameraLerp>().targetPos = CameraTarget;
        Camera.main.GetComponent<CameraLerp>().shouldCameraLerp = true;
    }
}
