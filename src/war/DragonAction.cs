/*
 * Drives a dragon's attack run as a three-state machine updated each frame. Init places it at
 * height 10 on startZ and fixes a fly-away point on endZ. StartTurn sets attendAction, which
 * Update turns into a straight flight from the start point to that point. Within 100 units along z
 * of the outermost living target soldier (or of z 0 against the wall), it switches to FLY_WAY,
 * fires the attack trigger and sound, and hits each living group it reaches. AttackDone is true
 * until StartTurn and again once the pass over all groups ends.
 */
using UnityEngine;
using System;

namespace war
{
    public class DragonAction : MonoBehaviour
    {
        private const float speed = 50;
        bool isEnemy;
        String gid;
        Vector3 initPosition;
        Vector3 flyAwayPosition;

        private State state;
        Animator animator;
        Vector3 velocity;

        bool isAttackWall;
        private bool attendAction;

        enum State {
            IDLE,
            FLY,
            FLY_WAY
        };

        private GroupAction[] targets;
        private WarSceneLogic logic;

        void Start()
        {
            animator = GetComponent<Animator>();
            velocity = Vector3.zero;
        }

        public void Init(WarSceneLogic _logic, string _gid, float startZ,float endZ, bool _isEnemy)
        {
            logic = _logic;
            gid = _gid;
            isEnemy = _isEnemy;
            // An enemy dragon attacks the player's groups (selfSet), and the other way round.
            targets = isEnemy ? _logic.selfSet : _logic.enemySet;
            transform.position = initPosition = new Vector3(0, 10, startZ);
            flyAwayPosition = new Vector3(0, 10, endZ);

            state = State.IDLE;
        }
        
        public void Attack()
        {
        }

        public void StartTurn(bool _isAttackWall)
        {
            isAttackWall = _isAttackWall;
            attendAction = true;
        }

        public bool AttackDone()
        {
            return !attendAction;
        }

        void Update()
        {
            if (state == State.IDLE)
            {
                if (attendAction)
                {
                    // Each turn restarts from initPosition, so a dragon parked at the fly-away
                    // point flies the full run again.
                    transform.position = initPosition;
                    state = State.FLY;
                    animator.SetTrigger("fly");
                }
            }
            if(state == State.FLY || state == State.FLY_WAY)
            {
                velocity = Seek();
                transform.forward = velocity;
                transform.position = transform.position + velocity * Time.deltaTime;

                Vector3 dir = transform.position - flyAwayPosition;
                float sqrL = dir.sqrMagnitude;

                // The squared distance 25 means within 5 units of the fly-away point. State
                // becomes IDLE, so the FLY and FLY_WAY blocks below are skipped this frame.
                if (sqrL <= 25)
                {
                    velocity = Vector3.zero;
                    state = State.IDLE;
                    animator.SetTrigger("fly");
                }

                if (state == State.FLY)
                {
                     // When no target soldier is alive, _minZ and _maxZ set FLY_WAY themselves and
                     // return ±1000. The test then usually fails, skipping trigger and sound,
                     // while the FLY_WAY block below still runs.
                     float targetPositionZ = isEnemy ? _minZ() : _maxZ();
                    if (Math.Abs(targetPositionZ - transform.position.z) <= 100)
                    {
                        state = State.FLY_WAY;
                        animator.SetTrigger("attack");

                        logic.soundControl.PlayDragon(gid);

                    }
                }

                if (state == State.FLY_WAY)
                {
                    bool done = true;
                    for (var i = 0; i < targets.Length; i++)
                    {
                        var t = targets[i];
                        var hDirZ = transform.position.z - t.transform.position.z;
                        // Group positions are the centre of their living soldiers. For a non-enemy
                        // dragon and a group at z 50, att is true once the dragon's z drops below
                        // 65, and done stays false until its z is 45 or less. An enemy dragon uses
                        // the mirrored bounds 35 and 55.
                        var att = isEnemy ? hDirZ > -15 : hDirZ < 15;

                        if (isEnemy ? hDirZ < 5 : hDirZ > -5)
                        {
                            done = false;
                        }
                        // The group is hit every frame while in range, but its own dragonAttacked
                        // flag lets it kill soldiers only once per turn.
                        if (!t.AllDie && att)
                        {
                            t.DragonAttack();
                        }
                    }
                    if (done)
                    {
                        // Clearing attendAction makes AttackDone true, and the dragon keeps flying
                        // on to the fly-away point.
                        attendAction = false;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the lowest z among living target soldiers, or 0 against the wall. With no one
        /// alive it returns 1000 and, as a side effect, switches to FLY_WAY.
        /// </summary>
        private float _minZ()
        {
            if (isAttackWall)
            {
                return 0;
            }
            var minz = 1000f;
            var dead = true;
            for (var i = 0; i < targets.Length; i++)
            {
                var t = targets[i];
                for (var j = 0; j < t.members.Length; j++)
                {
                    var s = t.members[j];
                    if (!s.isDie && s.transform.position.z < minz)
                    {
                        minz = s.transform.position.z;
                        dead = false;
                    }
                }
            }
            if (dead)
            {
                minz = 1000;
                state = State.FLY_WAY;
            }
            return minz;
        }

        /// <summary>
        /// Mirrors _minZ: returns the highest living z, 0 against the wall, or -1000 with the same
        /// FLY_WAY switch.
        /// </summary>
        private float _maxZ()
        {
            if (isAttackWall)
            {
                return 0;
            }
            float maxZ = -1000;
            bool dead = true;
            for(var i=0;i<targets.Length;i++)
            {
                var t = targets[i];
                for(var j=0;j<t.members.Length;j++)
                {
                    var s = t.members[j];
                    if (!s.isDie && s.transform.position.z > maxZ)
                    {
                        maxZ = s.transform.position.z;
                        dead = false; 
                    }
                }
            }
            if (dead)
            {
                maxZ = -1000;
                state = State.FLY_WAY;
            }
            return maxZ;
        }

        /// <summary>
        /// Always returns full speed straight at the fly-away point with no slowing, so arrival
        /// depends on the 5-unit test in Update.
        /// </summary>
        Vector3 Seek()
        {
            Vector3 HDir = flyAwayPosition - transform.position;
            Vector3 desiredVelocity = HDir.normalized * speed;
            return desiredVelocity;
        }
    }
}
