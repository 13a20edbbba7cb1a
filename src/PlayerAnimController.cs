/*
 * Switches the player's Animator between idle, shoot, reload and death. Idle, Fire and Reload each
 * set their own bool and clear the other two. Each also writes Constants.selectedGun into all
 * three float parameters, so whichever state plays uses the current gun's value. PlayerDeath also
 * removes the tag and disables the BoxCollider.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerAnimController : MonoBehaviour
{
    Animator anim;


    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
      
    }

    public void Idle()
    {
        // All three floats are written on every call, so a gun change between calls cannot leave
        // one state on the old gun.
        anim.SetFloat("IdleVal", Constants.selectedGun);
        anim.SetBool("Idle", true);

        anim.SetBool("Shoot", false);
        anim.SetBool("Reload", false);
        anim.SetFloat("ReloadVal", Constants.selectedGun);
        anim.SetFloat("ShootVal", Constants.selectedGun);
    }

    public void Fire()
    {
        anim.SetFloat("ShootVal", Constants.selectedGun);
        anim.SetBool("Shoot", true);

        anim.SetFloat("IdleVal", Constants.selectedGun);
        anim.SetFloat("ReloadVal", Constants.selectedGun);

        anim.SetBool("Reload", false);
        anim.SetBool("Idle", false);
    }

    public void PlayerDeath()
    {
        // Clearing the tag stops HitEffect, which tests for the Player tag, from damaging the dead
        // player.
        tag = "Untagged";
        GetComponent<BoxCollider>().enabled = false;

        anim.SetBool("Shoot", false);
        anim.SetBool("Reload", false);
        anim.SetBool("Idle", false);

        anim.SetBool("Death", true);
    }

    public void Reload()
    {
        anim.SetFloat("ReloadVal", Constants.selectedGun);
        anim.SetBool("Reload", true);

        anim.SetBool("Shoot", false);
        anim.SetBool("Idle", false);

        anim.SetFloat("IdleVal", Constants.selectedGun);
        anim.SetFloat("ShootVal", Constants.selectedGun);
    }
}
