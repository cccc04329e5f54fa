/*
 * Unless onlyIdle is set, fires the animator's "show" trigger after more than five seconds in
 * IDLE, counted only while the animator is active with speed above zero. ShowBehavior calls
 * ShowDone on state exit to return to IDLE. Because Show resets timeLast, the countdown restarts
 * after each show, and Show is ignored while already in SHOW.
 */
using UnityEngine;

public class ModelShow : MonoBehaviour
{
    public bool onlyIdle = false;

    float timeLast;
    Animator animator;

    enum State
    {
        SHOW,
        IDLE,
    }

    State state;
    // Use this for initialization
    void Start()
    {
        animator = GetComponent<Animator>();
        timeLast = 0f;
        state = State.IDLE;
    }

    // Update is called once per frame
    void Update()
    {
        if (!onlyIdle)
        {
            if (animator != null && animator.isActiveAndEnabled && animator.speed > 0)
            {
                if (state == State.IDLE)
                {
                    timeLast += Time.deltaTime;
                    if (timeLast > 5f)
                    {
                        Show();
                    }
                }
            }
        }
    }

    public void ShowDone()
    {
        state = State.IDLE;
    }

    public void Show()
    {
        if (animator != null
            && state == State.IDLE)
        {
            timeLast = 0;
            animator.SetTrigger("show");
            state = State.SHOW;
        }
    }

}
