/*
 * Spawns pickup boosters on a repeating random timer while the player lives and the level is
 * unfinished. SpawnBooster waits, picks a booster kind into currentBooster if it is none, and
 * instantiates the matching prefab. It then resets currentBooster to none and restarts itself. If
 * the player is dead or the level is complete when a timer ends, no further spawn is scheduled.
 */
using UnityEngine;
using System.Collections;

public class BoosterController : MonoBehaviour {

	// Use this for initialization
	void Start () {

        StartCoroutine(SpawnBooster());
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    IEnumerator SpawnBooster() {
        // The integer overload excludes its maximum, so the wait is a whole number of seconds from
        // 20 to 44.
        yield return new WaitForSeconds(Random.Range(20, 45));

        // A kind preset in the Inspector is used for the first spawn; after that, the reset below
        // makes every cycle pick again.
        if(currentBooster.Equals(AllBoosters.none)) {
            switch(Random.Range(0,5)) {
                case 0:
                    currentBooster = AllBoosters.smgBooster;
                    break;
                case 1:
                    currentBooster = AllBoosters.pumpBooster;
                    break;
                case 2:
                    currentBooster = AllBoosters.rocketBooster;
                    break;
                case 3:
                    currentBooster = AllBoosters.healthBooster;
                    break;
                case 4:
                    currentBooster = AllBoosters.QuickReload;
                    break;
            }
        }
        
        if (SingletonForScripts<References>.Instance.isPlayerAlive && !Variables.isLevelComplete) {
            
            switch (currentBooster) {
                case AllBoosters.smgBooster:
                    // Values 1 to 59 out of 1 to 100 pass, so the weapon booster appears 59% of
                    // the time and a health booster otherwise.
                    if (Random.Range(1, 101) < 60)
                        Instantiate(SMGBooster);
                    else
                        Instantiate(HealthBooster);
                    break;
                case AllBoosters.pumpBooster:
                    if (Random.Range(1, 101) < 60)
                        Instantiate(PumpBooster);
                    else
                        Instantiate(HealthBooster);
                    break;
                case AllBoosters.rocketBooster:
                    if (Random.Range(1, 101) < 60)
                        Instantiate(RocketBooster);
                    else
                        Instantiate(HealthBooster);
                    break;
                case AllBoosters.healthBooster:
                    Instantiate(HealthBooster);
                    break;
                case AllBoosters.QuickReload:
                    Instantiate(ReloadBooster);
                    break;
                case AllBoosters.none:
                    Instantiate(HealthBooster);
                    break;
            }
            // Clearing the choice here is what makes the next cycle pick a fresh kind.
            currentBooster = AllBoosters.none;
            StartCoroutine(SpawnBooster());
        }
    }

    public GameObject SMGBooster;
    public GameObject PumpBooster;
    public GameObject RocketBooster;
    public GameObject HealthBooster;
    public GameObject ReloadBooster;
    public enum AllBoosters {
        smgBooster,
        pumpBooster,
        rocketBooster,
        healthBooster,
        QuickReload,
        none
    }
    public AllBoosters currentBooster;
}
