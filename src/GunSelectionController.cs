/*
 * Shows the selected gun on the character and drives its animation and hand placement.
 * Constants.selectedGun picks both the active child of GunParent and the single true Gun1 to Gun4
 * animator bool. Firing is passed on by toggling canShoot on the current gun's
 * PlayerSelectionFire. Hand IK to the grip transforms runs while isIk is set, which ChangeIK does
 * after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GunSelectionController : MonoBehaviour {

    public Animator _Animator;
    public Transform leftHandOnGunPosition;
    public Transform rightHandOnGunPosition;
    public bool isIk;
    public PlayerSelectionFire currentGun;
    public GameObject GunParent;
    /// <summary>
    /// Each branch clears the other three bools and sets one, so exactly one matches selectedGun,
    /// with index 0 mapping to Gun1; an index above 3 changes none.
    /// </summary>
    public void UpdateAnim()
    {
        if (Constants.selectedGun.Equals(0))
        {
            _Animator.SetBool("Gun2", false);
            _Animator.SetBool("Gun3", false);
            _Animator.SetBool("Gun4", false);
            _Animator.SetBool("Gun1", true);
        }
        else if (Constants.selectedGun.Equals(1))
        {
            _Animator.SetBool("Gun1", false);
            _Animator.SetBool("Gun3", false);
            _Animator.SetBool("Gun4", false);
            _Animator.SetBool("Gun2", true);
        }
        else if (Constants.selectedGun.Equals(2))
        {
            _Animator.SetBool("Gun1", false);
            _Animator.SetBool("Gun2", false);
            _Animator.SetBool("Gun4", false);
            _Animator.SetBool("Gun3", true);
        }
        else if (Constants.selectedGun.Equals(3))
        {
            _Animator.SetBool("Gun1", false);
            _Animator.SetBool("Gun2", false);
            _Animator.SetBool("Gun3", false);
            _Animator.SetBool("Gun4", true);
        }
    }
	private void Awake()
	{
		_Animator = GetComponent<Animator> ();
	}
    void Start()
    {
		
        Constants.selectedGun = UserPrefs.currentGun;
		// Children of GunParent must be ordered by gun index, since the index is used as the child
		// position.
		currentGun = GunParent.transform.GetChild (Constants.selectedGun).GetComponent<PlayerSelectionFire> ();
		// Only objects not tagged Player set their animator bools here.
		if (!(tag.Equals("Player")))
		{
			UpdateAnim();
		}
    }
    /// <summary>
    /// Unity calls this only for layers with IK Pass enabled. While isIk is true, both hands are
    /// pinned at full weight to their grip transforms; a null grip leaves that hand alone.
    /// </summary>
    void OnAnimatorIK(int layerIndex)
    {
        float holdWeight = 1f;
        if (isIk)
        {

            if (leftHandOnGunPosition != null)
            {
                _Animator.SetIKPosition(AvatarIKGoal.LeftHand, leftHandOnGunPosition.transform.position);
                _Animator.SetIKRotation(AvatarIKGoal.LeftHand, leftHandOnGunPosition.transform.rotation);

                _Animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, holdWeight);
                _Animator.SetIKRotationWeight(AvatarIKGoal.LeftHand, holdWeight);
            }
            if (rightHandOnGunPosition != null)
            {
                _Animator.SetIKPosition(AvatarIKGoal.RightHand, rightHandOnGunPosition.transform.position);
                _Animator.SetIKRotation(AvatarIKGoal.RightHand, rightHandOnGunPosition.transform.rotation);

                _Animator.SetIKPositionWeight(AvatarIKGoal.RightHand, holdWeight);
                _Animator.SetIKRotationWeight(AvatarIKGoal.RightHand, holdWeight);
            }
        }
    }
    public void ChangeIK(bool val, float sec)
    {
        StartCoroutine(IkChange(val, sec));
    }
    /// <summary>
    /// The wait delays the switch; StopAllCoroutines on this component cancels a pending change.
    /// </summary>
    IEnumerator IkChange(bool val, float sec)
    {
        yield return new WaitForSeconds(sec);
        isIk = val;
        yield return null;
    }
    public void SetPlayerAngle()
    {
    }
    public void ShootThroughGun()
    {
		if (currentGun)
		{
			currentGun.canShoot = true;
		}
        
    }
	public void DisableFire()
	{
		if (currentGun)
		{
			currentGun.canShoot = false;
		}
	}

	public void DecidePlayerGun()
	{
		// Only the first Constants.TOTAL_GUNS children are touched: the selected one is enabled
		// and becomes currentGun, and the rest are disabled.
		for (int i = 0; i < Constants.TOTAL_GUNS; i++) {
			if (i.Equals (Constants.selectedGun)) {
				GunParent.transform.GetChild (i).gameObject.SetActive (true);
				currentGun = GunParent.transform.GetChild (i).GetComponent<PlayerSelectionFire> ();
			} else {
				GunParent.transform.GetChild (i).gameObject.SetActive (false);
			}
		}
		
	}
    public void FireBazookaShot()
    {

    }
}
