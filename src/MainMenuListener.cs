/*
 * Holds a star bar image for each level and a coroutine that eases one bar's fill toward a given
 * limit. It steps about every 0.01 seconds, and `Awake` sets all three star values to 1.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using Facebook.Unity;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenuListener : MonoBehaviour
{
	public Image[] BrightStarsForAllLevels;
    float OneStarValue;
    float TwoStarValue;
    float ThreeStarValue;
	void Awake()
	{
        OneStarValue = 1;
        TwoStarValue = 1;
        ThreeStarValue = 1;
	}

    IEnumerator FillStarBars(float limit,int index)
    {
         while(BrightStarsForAllLevels[index].fillAmount <= limit)
        {
            // At 60 fps the lerp factor is about 0.033, so each step closes roughly 3% of the gap.
            // From 0 toward 1, the first step gives about 0.033.
            BrightStarsForAllLevels[index].fillAmount = Mathf.Lerp(BrightStarsForAllLevels[index].fillAmount,limit, Time.deltaTime * 2);
            yield return new WaitForSeconds(0.01f);
        }
    }
		
}
