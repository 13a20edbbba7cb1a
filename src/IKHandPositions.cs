/*
 * Each time it is enabled, passes its two hand-target transforms to the GunSelectionController
 * found in the scene.
 */
using UnityEngine;

public class IKHandPositions : MonoBehaviour
{
    public Transform LeftHandPos;
    public Transform RightHandPos;

    private void OnEnable()
    {
        FindObjectOfType<GunSelectionController>().leftHandOnGunPosition = LeftHandPos;
        FindObjectOfType<GunSelectionController>().rightHandOnGunPosition = RightHandPos;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
