/*
 * Shows scene-loading progress on a canvas rendered through the main camera. On start it mutes the
 * sound manager's sound and music where the preferences have them enabled, then fills the bar from
 * the game manager's load operation every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingController : MonoBehaviour {

    public Image loadingBar;


	// Use this for initialization
	void Start () {
        GetComponent<Canvas>().worldCamera = Camera.main;
        GetComponent<Canvas>().planeDistance = 0.5f; 
	    if(UserPrefs.isSound == true)
        {
			SingeltonBase<SoundManager>.Instance.MuteSound();
           
        }
        if(UserPrefs.isMusic == true)
        {
			SingeltonBase<SoundManager>.Instance.MuteMusic();
            
        }
	}
	
	// Update is called once per frame
	void Update () {

        // The operation's progress runs from 0 to 1 and maps straight onto the bar's fill.
        loadingBar.fillAmount = SingeltonBase<GameManager>.Instance.operation.progress;

	}

}
