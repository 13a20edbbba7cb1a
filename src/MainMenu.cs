using UnityEngine;
using UnityEngine.EventSystems;
/// <summary>
/// Menu shell whose Unity hooks hold no behaviour.
/// </summary>
public class MainMenu : MonoBehaviour {

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }
    // Update is called once per frame
    void Update()
    {
    }
}
