using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the home, reload and next button objects; it has no behaviour.
/// </summary>
public class LevelCompleteBtns : MonoBehaviour
{
    public GameObject _HomeBtn;
    public GameObject _ReloadBtn;
    public GameObject _NextBtn;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


}
