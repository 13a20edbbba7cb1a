/*
 * Clears the animator's Shoot bool whenever the attached state exits.
 */
using UnityEngine;

public class Shoot : StateMachineBehaviour {

	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		animator.SetBool ("Shoot", false);

	}

}
