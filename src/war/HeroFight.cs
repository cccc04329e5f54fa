/*
 * Loops a hero's fight animation. Start fires the first "fight" trigger, and while idle, Update
 * fires it again after more than 5 seconds, unless onlyIdle is set. HeroFightBehavior calls
 * FightDone when its animator state exits, which returns the hero to IDLE and restarts the timer.
 */
using UnityEngine;

namespace war
{
    public class HeroFight : MonoBehaviour
    {
        public bool onlyIdle;

        float timeLast = 0;
        Animator animator;

        private State state;
        enum State
        {
            IDLE,
            FIGHT
        }

        void Start()
        {
            animator = GetComponent<Animator>();

            // This works on the first call because state starts at IDLE, the enum's default value.
            Fight();
        }

        void Update()
        {
            if (!onlyIdle && animator != null && state == State.IDLE)
            {
                timeLast += Time.deltaTime;
                if (timeLast > 5)
                {
                    Fight();
                }
            }
        }

        public void FightDone()
        {
            state = State.IDLE;
        }

        public void Fight()
        {
            // Ignored while a fight plays, so repeated calls can't stack triggers, and the idle
            // timer restarts from 0.
            if (animator != null && state == State.IDLE)
            {
                timeLast = 0;
                animator.SetTrigger("fight");
                state = State.FIGHT;
            }
        }
    }

    public class HeroFightBehavior : StateMachineBehaviour
    {
        override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            var actor = animator.gameObject.GetComponent<HeroFight>();
            if (actor != null)
            {
                actor.FightDone();
            }
        } 
    }
}
