/*
 * Animator state behaviour that, on leaving the attack state, sets the battleInterval parameter to
 * 300.
 */
using UnityEngine;

public class SoldierAttack : StateMachineBehaviour {

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
	}

	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		animator.SetFloat("battleInterval", 300);
	}
}
