/*
 * When PlayerDamage is called, it shakes the main camera, takes damagePower from the player's
 * health through References, sets the shared blood amount and plays the parent animal's attack
 * sound.
 */
using UnityEngine;

public class AnimalDamage : MonoBehaviour
{
    public float damagePower = 25f;
    public float BloodDamageAmount = 0.5f;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void PlayerDamage()
    {
        Camera.main.GetComponent<CameraShaker>().shakecamera();
        SingletonForScripts<References>.Instance._PlayerHealth.ReduceHealth(damagePower);
		BleedBehavior.BloodAmount = BloodDamageAmount;
        GetComponentInParent<AudioSource>().PlayOneShot(GetComponentInParent<AnimalController>()._AttackSound);
    }
}
