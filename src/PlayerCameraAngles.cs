using UnityEngine;

/// <summary>
/// Sets the far camera as the player's camera target at start; the side cameras are not used here.
/// </summary>
public class PlayerCameraAngles : MonoBehaviour
{
    public Transform LeftSideCamera;
    public Transform RightSideCamera;
    public Transform FarCamera;
    // Start is called before the first frame update
    void Start()
    {
        SingletonForScripts<References>.Instance.Player.GetComponent<AssignCameraTarget>().CameraTarget = FarCamera;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
