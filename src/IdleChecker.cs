/*
 * Shows the child named "idle" and disables the Animator on child "animation" for Idle(true), and
 * does the reverse for Idle(false); a missing child is skipped.
 */
using UnityEngine;
using UI.main;


public class IdleChecker : MonoBehaviour
{
    Transform idleObject;
    Animator animator;
    // Use this for initialization
    void Awake()
    {
        idleObject = transform.Find("idle");
        var animation = transform.Find("animation");
        if (animation != null)
        {
            animator = animation.GetComponent<Animator>();
        }
    }

    public void Idle(bool idle)
    {
        if (idleObject != null)
        {
            idleObject.gameObject.SetActive(idle);
        }
        if (animator != null)
        {
            animator.enabled = !idle;
        }
    }
}
