/*
 * Declares an empty MonoBehaviour marked to run in edit mode too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GameGizmos : MonoBehaviour {
}
