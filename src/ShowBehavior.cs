/*
 * On leaving a state that carries this behaviour, tells the ModelShow on the same object, if any,
 * that its show is finished.
 */
using UnityEngine;

public class ShowBehavior : StateMachineBehaviour {

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        var show = animator.gameObject.GetComponent<ModelShow>();
        if (show != null)
        {
           show.ShowDone();
        }
    }
}
