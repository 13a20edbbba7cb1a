/*
 * When the animator leaves the attached state, it tells the Shooting component that reloading has
 * finished.
 */
using UnityEngine;

public class Reload : StateMachineBehaviour {

	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		animator.GetComponent<Shooting>().AfterReload();

	}

}
