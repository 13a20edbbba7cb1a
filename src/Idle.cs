/*
 * Calls Idle on the animator's PlayerAnimController whenever this state is entered.
 */
using UnityEngine;

public class Idle : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.GetComponent<PlayerAnimController>().Idle();
    }
}
