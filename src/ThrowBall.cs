/*
 * Forwards ThrowGrenade to FireRaycast on the first DragAndDropGernade found in the scene.
 */
using UnityEngine;

public class ThrowBall : MonoBehaviour
{
    public void ThrowGrenade()
    {
        FindObjectOfType<DragAndDropGernade>().FireRaycast();
    }
}
