/*
 * Holds the player's health and applies damage. ReduceHealth acts only while the References
 * singleton reports the player alive. It subtracts damage and switches the current booster to the
 * health booster below 20 health, then sets the bleed amount and updates the HUD bar. At zero it
 * clamps health, raises the static death event, stops firing, plays the death animation and marks
 * the player dead. It then starts the level-fail coroutine.
 */
using UnityEngine;

public class PlayerHealth : MonoBehaviour
{
    public float health = 100;
    public float BloodDamageAmount = 0.5f;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {       
    }

    public delegate void OnPlayerDeathDelegate();
    /// <summary>
    /// A static event, so listeners subscribe without a reference to this instance.
    /// </summary>
    public static event OnPlayerDeathDelegate PlayerDeathCall;

    public void ReduceHealth(float damage)
    {
        if(SingletonForScripts<References>.Instance.isPlayerAlive)
        {
            if (health > 0)
            {
                health = health - damage;

                // The threshold is read through References._PlayerHealth rather than this
                // instance's field.
                if(SingletonForScripts<References>.Instance._PlayerHealth.health< 20)
                {
                    SingletonForScripts<References>.Instance._BoosterController.currentBooster = BoosterController.AllBoosters.healthBooster;
                }
               

                // Both the damage path and the death path set the same bleed amount.
                BleedBehavior.BloodAmount = BloodDamageAmount;


                SingletonForScripts<References>.Instance._hud.UpdatePlayerHealthBar(health);
            }
            if (health <= 0)
            {
                health = 0;
                BleedBehavior.BloodAmount = BloodDamageAmount;

                PlayerDeathCall();
                
                Variables.shouldFire = false;
                SingletonForScripts<References>.Instance._hud.UpdatePlayerHealthBar(0);
                GetComponent<PlayerAnimController>().PlayerDeath();

                // Once this is false, the alive check at the top makes further calls do nothing,
                // so the death steps run once.
                SingletonForScripts<References>.Instance.isPlayerAlive = false;

                StartCoroutine(SingletonForScripts<References>.Instance.ShowLevelFail(4));
            }
        }
    }
}
