using UnityEngine;

/// <summary>
/// Turns hand IK on 0.05 s after this animator state is entered, and off right away on exit.
/// </summary>
public class GunIk : StateMachineBehaviour {

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
		animator.GetComponent<GunSelectionController> ().ChangeIK (true,0.05f);
    }
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // This is set directly, unlike the delayed enable. A pending enable is stopped first, so a
        // state exited within 0.05 s leaves IK off.
        animator.GetComponent<GunSelectionController>().StopAllCoroutines();
        animator.GetComponent<GunSelectionController>().isIk = false;
    }

}
