/*
 * On start, shows either the image of the enemy unlocked by the selected level or a level-complete
 * text, chosen by that level's EnemyToBeUnlocked flag; ImageArray is indexed by level number, so
 * it needs an entry at the index of every level that unlocks one.
 */
using UnityEngine;
using UnityEngine.UI;


public class EnemyUnlockedUI : MonoBehaviour
{

    public Image ImageContainer;
    public Sprite[] ImageArray;
    public GameObject LevelCompleteText;

    // Use this for initialization
    void Start()
    {
        if (SingletonForScripts<References>.Instance._EnemyWaveSys._EnemiesPerLevel[Constants.selectedLevel].EnemyToBeUnlocked)
        {
            ImageContainer.transform.parent.gameObject.SetActive(true);
            LevelCompleteText.SetActive(false);
            ImageContainer.sprite = ImageArray[Constants.selectedLevel];
        }
        else
        {
            ImageContainer.transform.parent.gameObject.SetActive(false);
            LevelCompleteText.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
