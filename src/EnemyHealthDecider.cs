/*
 * Sets an enemy's starting health from a per-level table filled in the Inspector, choosing the
 * easy, medium or hard column by difficulty.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyHealthDecider : MonoBehaviour
{

    [System.Serializable]
    public class EnemyHealths
    {
        public string LevelNumber;
        [Range(0, 500)]
        public int EasyEnemyHealth;
        [Range(0, 500)]
        public int MediumEnemyHealth;
        [Range(0, 500)]
        public int HardEnemyHealth;
    }

    public List<EnemyHealths> HealthPerLevel;
    // Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void DecideEnemyHealth(int difficulty)
    {
        switch(difficulty) {
            case 0:
                // Constants.selectedLevel is used as a list index and is not matched against
                // LevelNumber: selectedLevel 2 with difficulty 1 reads
                // HealthPerLevel[2].MediumEnemyHealth. Any other difficulty leaves health
                // unchanged.
                GetComponent<EnemyHealth>().health = HealthPerLevel[Constants.selectedLevel].EasyEnemyHealth;
                break;
            case 1:
                GetComponent<EnemyHealth>().health = HealthPerLevel[Constants.selectedLevel].MediumEnemyHealth;
                break;
            case 2:
                GetComponent<EnemyHealth>().health = HealthPerLevel[Constants.selectedLevel].HardEnemyHealth;
                break;
            default:
                break;
        }
    }
}
