/*
 * Runs one team's squad of soldiers through turn-based fighting. Members are added one by one,
 * then frozen into an array by CompleteAddMember. StartTurn finds the target group in the opposing
 * set by team id, sends living soldiers at it or at the wall, and splits the turn's required
 * deaths into ordinary deaths (MemberDie, _checkTurnDie) and dragon kills (DragonAttack).
 * AttackDone and the DieComplete checks report when those goals are met, and Reset clears per-turn
 * targeting. Each frame the group moves its transform to the centre of its living members and
 * toggles a melee effect and a health bar.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using FairyGUI;
using nornera.proto;
using UI.main;

namespace war
{
    public class GroupAction : MonoBehaviour
    {
        public WarSceneLogic logic;

        /// <summary>
        /// Compared with target ids in StartTurn and SoldierTargetSet to find this group among the
        /// opposing set.
        /// </summary>
        public BattleTeamId teamId;
        /// <summary>
        /// Only "cavalry" and "infantry" turn on the melee effect check in Update.
        /// </summary>
        public String stype;
        private HashSet<SoldierAction> _members;
        private SoldierAction[] _membersArray;

        public bool isEnemy;
        GroupAction target;
        /// <summary>
        /// Shared zero-length array returned in place of null, so callers can loop without null
        /// checks.
        /// </summary>
        SoldierAction[] emptyGroup;
        public bool beTargeted;
        bool isCrit;

        /// <summary>
        /// Soldiers that must still be alive when this turn ends; a group targeting this one also
        /// reads it in AttackDone.
        /// </summary>
        int survive;

        /// <summary>
        /// Ordinary deaths still owed this turn, lowered by MemberDie and tested by ShouldDie.
        /// </summary>
        int shouldDieNumber;
        /// <summary>
        /// Deaths still owed this turn to a dragon attack, used up by DragonAttack.
        /// </summary>
        int shouldDragonDieNumber;

        GameObject battleEffect;
        float checkEffectTime = 0;
        bool isAttackWall = false;

        bool dragonAttacked = false;
        private GameObject blood;
        private UIWarSideBlood warblood;

        void Awake()
        {
            _members = new HashSet<SoldierAction>();
            emptyGroup = new SoldierAction[0];
            // With no members yet, the group counts as all dead until AddMember runs.
            AllDie = true;
        }

        /// <summary>
        /// Stays empty until CompleteAddMember takes a snapshot of the set, so soldiers added later
        /// are seen by no loop here until it runs again.
        /// </summary>
        public SoldierAction[] members
        {
            get
            {
                if (_membersArray == null)
                {
                    return emptyGroup;
                }
                return _membersArray;
            }
        }

        public int NotDieNumber()
        {
            int t=0;
            for(int i=0;i<members.Length;i++)
            {
                if (!members[i].isDie)
                {
                    t++;
                }
            }
            return t;
        }

        /// <summary>
        /// Counts AddMember calls. The set ignores a duplicate soldier, but this count and
        /// restNumber still rise for it.
        /// </summary>
        int totalNum = 0;
        public int RestNumber
        {
            get { return restNumber; }
        }
        public int TotalNumber
        {
            get { return totalNum; }
        }

        int restNumber = 0;
        private bool _isMonster;

        public bool IsMonster
        {
            get
            {
                return _isMonster;
            }
        }

        public void AddMember(SoldierAction sa,bool isMonster)
        {
            // Each call overwrites the flag, so the last call decides it for the whole group.
            _isMonster = isMonster;
            totalNum++;
            restNumber++;
            _members.Add(sa);

            // Only non-monster groups get a health bar. It is made once, placed 6 units above the
            // group at 100, and hidden until ShowBlood.
            if (!isMonster)
            {
                if (blood == null)
                {
                    blood = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/Soldiers/warblood"));
                    blood.transform.parent = transform;
                    blood.transform.localPosition = new Vector3(0, 6, 0);
                    var panel = blood.GetComponent<UIPanel>();
                    warblood = panel.ui as UIWarSideBlood;
                    // Enemy groups show the "attack" page and the player's groups "defence", so
                    // isEnemy has to be set before the first AddMember.
                    warblood.side.selectedPage = isEnemy ? "attack" : "defence";
                    warblood.value = 100;
                    warblood.visible = false;
                }
            }
            AllDie = false;
        }

        /// <summary>
        /// Gives the health bar's root-space position, or Vector2.zero when the bar or its display
        /// object is gone.
        /// </summary>
        public Vector2 GetWarBloodPos()
        {
            if (warblood != null && warblood.displayObject != null && warblood.displayObject.cachedTransform != null)
            {
                return warblood.LocalToRoot(Vector2.zero, null);
            }
            return Vector2.zero;
        }

        public void MoveWarBloodPos(float deltaY)
        {
            if (warblood != null && warblood.displayObject != null && warblood.displayObject.cachedTransform != null)
            {
                warblood.y = deltaY;
            }
        }

        public void CompleteAddMember()
        {
            _membersArray = _members.ToArray();
        }


        /// <summary>
        /// Destroys every soldier's GameObject and the health bar and zeroes the counters,
        /// returning the group to the all-dead state it had after Awake.
        /// </summary>
        public void ClearMember()
        {
            for (int i=0;i<members.Length;i++)
            {
                var soldier = members[i];
                if (soldier != null && soldier.gameObject != null)
                {
                    Destroy(soldier.gameObject);
                }
            }
            _members.Clear();
            restNumber = 0;
            totalNum = 0;

            AllDie = true;
            _membersArray = null;

            if (blood != null)
            {
                Destroy(blood);
            }
            warblood = null;
        }

        /// <summary>
        /// True before any member is added, and again once restNumber reaches zero through
        /// MemberDie or ClearMember runs.
        /// </summary>
        public bool AllDie { 
            get; 
            private set; 
        }
        /// <summary>
        /// Always false while the battle is not running, so _checkTurnDie kills no one then.
        /// </summary>
        public bool ShouldDie
        {
            get
            {
                if (!logic.IsRun)
                {
                    return false;
                }
                return shouldDieNumber > 0;
            }
        }


        /// <summary>
        /// When attacking the wall, or when the target must keep survivors, more than half the
        /// living soldiers must finish. Otherwise one finished living soldier is enough.
        /// </summary>
        public bool AttackDone()
        {
            if (isAttackWall 
                || (target != null && target.survive > 0))
            {
                return AttackDoneHalf();
            }
            return AttackDoneAny();
        }
     
        private bool AttackDoneAll()
        {
            for (int i = 0; i < members.Length; i++)
            {
                var m = members[i];
                if (!m.isDie && !m.AttackDone())
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Integer division: with 5 living, total / 2 is 2, so 3 must be done; with 4 living, 3
        /// must be done too. A group with no living soldiers counts as done.
        /// </summary>
        private bool AttackDoneHalf()
        {
            int total = 0, done = 0;
            for (int i = 0; i < members.Length; i++)
            {
                var m = members[i];
                if(!m.isDie)
                {
                total++;
                    if (m.AttackDone())
                    {
                        done++;
                    }
                }
            }
            if (total == 0)
            {
                return true;
            }
            return done > total / 2;
        }

        /// <summary>
        /// True at the first living soldier that has finished, or when none is alive.
        /// </summary>
        private bool AttackDoneAny()
        {
            int ok = 0;
            for (int i = 0; i < members.Length; i++)
            {
                var m = members[i];
                if (!m.isDie)
                {
                    ok++;
                    if (m.AttackDone())
                    {
                        return true;
                    }
                }
            }
            return ok <= 0;
        }
      

        /// <summary>
        /// Both owed counts must be used up, unless the whole group is already dead.
        /// </summary>
        public bool DieComplete()
        {
            return (shouldDieNumber <= 0 && shouldDragonDieNumber <= 0) || AllDie;
        }

        public bool SoldierDieComplete()
        {
            return shouldDieNumber <= 0 || AllDie;
        }

        public bool DragonDieComplete()
        {
            return shouldDragonDieNumber <= 0 || AllDie;
        }


        /// <summary>
        /// Runs at most once per turn through dragonAttacked, which Reset clears. It kills living
        /// soldiers in array order until the dragon share is used up, and does nothing when that
        /// share is zero.
        /// </summary>
        public void DragonAttack()
        {
            if (shouldDragonDieNumber == 0)
            {
                return;
            }
            
            if (!dragonAttacked)
            {
                dragonAttacked = true;
                for (int i = 0; i < members.Length; i++)
                {
                    var m = members[i];
                    if (!m.isDie)
                    {
                        m.Die();
                        shouldDragonDieNumber--;
                        if (shouldDragonDieNumber == 0)
                        {
                            break;
                        }
                    }
                }
            }
        }

        public void EndTurn()
        {
            
        }

        /// <summary>
        /// Runs for each soldier death. It lowers the owed and living counts, then animates the bar
        /// to the percentage left: 7 of 20 tweens to 35.
        /// </summary>
        public void MemberDie()
        {
            shouldDieNumber--;
            restNumber--;
            AllDie = restNumber <= 0;

            if (warblood != null)
            {
                // Kills any running tween first, so quick deaths don't stack animations.
                GTween.Kill(warblood);
                warblood.TweenValue((float)Mathf.Clamp(restNumber*100.0f/totalNum, 0, 100), 0.5f);
            }

            // Once this group is wiped out, its target at once takes its own remaining owed
            // deaths, since this group lands no more hits.
            if (AllDie)
            {
                if (blood != null)
                {
                    Destroy(blood);
                }
                if (target != null)
                {
                    target._checkTurnDie();
                }
            }
        }

        /// <summary>
        /// Kills living soldiers one at a time in array order while ShouldDie reports owed deaths.
        /// The loop needs each death to lower shouldDieNumber.
        /// </summary>
        private void _checkTurnDie()
        {
            while (ShouldDie)
            {
                for (int i = 0; i < members.Length; i++)
                {
                    var m = members[i];
                    if (!m.isDie)
                    {
                        m.Die();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Clears per-turn targeting and flags before the next StartTurn. The bar snaps to
        /// trueBlood from the last StartTurn, but only when that lies from 0 to 100.
        /// </summary>
        public void Reset()
        {
            if (warblood != null && trueBlood >= 0 && trueBlood <= 100)
            {
                warblood.value = trueBlood;
            }

            beTargeted = false;
            target = null;
            isAttackWall = false;
            dragonAttacked = false;
            for (int i = 0; i < members.Length; i++)
            {
                var s = members[i];
                s.Reset();
            }
        }

        private int trueBlood = 0;
        private bool noTarget;

        /// <summary>
        /// TEAM_WALL sends every living soldier at the wall, TEAM_NONE starts no attacks, and any
        /// other id looks up that group in the opposing set. _survive and dragonPercent decide how
        /// many die this turn.
        /// </summary>
        public void StartTurn(BattleTeamId targetTeamId, bool _isCrit,
           int _survive, int dragonPercent, bool attendAction,int _trueBlood)
        {

            isCrit = _isCrit;
            survive = _survive;
            trueBlood = _trueBlood;
            if (targetTeamId == BattleTeamId.TEAM_WALL)
            {
                isAttackWall = true;
                for (int i = 0; i < members.Length; i++)
                {
                    var soldier = members[i];
                    if (!soldier.isDie)
                    {
                        soldier.StartTurn(true, true,attendAction);
                    }
                }
            }
            else if (targetTeamId != BattleTeamId.TEAM_NONE)
            {
                bool attackFirstOne = false;
                // The target is looked up only when there is none or its team id differs.
                // attackFirstOne is true only on that lookup and is passed to each soldier.
                if (target == null || targetTeamId != target.teamId)
                {
                    var targets = isEnemy ? logic.selfSet : logic.enemySet;
                    for (int i = 0; i < targets.Length; i++)
                    {
                        GroupAction go = targets[i];
                        if (go.teamId == targetTeamId)
                        {
                            target = go;
                            attackFirstOne = true;
                            break;
                        }
                    }
                }
                if (target != null)
                {
                    target.beTargeted = true;
                    target.ShowBlood(true);

                    for (int i = 0; i < members.Length; i++)
                    {
                        var soldier = members[i];
                        if (!soldier.isDie)
                        {
                            soldier.StartTurn(false, attackFirstOne, attendAction);
                        }
                    }
                }
                else
                {
                    // With no matching group, every soldier, dead or alive, is set idle.
                    for (int i = 0; i < members.Length; i++)
                    {
                        var soldier = members[i];
                        soldier.Idle();
                    }
                }
            }
            // Example: 10 living, survive 4, dragonPercent 25 gives should_die 6, a dragon share
            // of 6*25/100 = 1 by integer division, and 5 ordinary deaths. If survive is above the
            // living count, should_die is clamped to 0.
            int not_die = NotDieNumber();
            int should_die = not_die - survive;
            should_die = Mathf.Max(should_die, 0);
            // Any dragon share marks the group as targeted, so its bar is shown.
            if (dragonPercent > 0)
            {
                beTargeted = true;
            }
            shouldDragonDieNumber = should_die * dragonPercent / 100;
            shouldDieNumber = should_die - shouldDragonDieNumber;
            // Clears noTarget so SoldierTargetSet searches again this turn.
            noTarget = false;
            ShowBlood(beTargeted);
        }

        public void ShowBlood(bool isShow)
        {
            if (warblood != null)
            {
                warblood.visible = isShow;
            }
        }

        /// <summary>
        /// Holds the transform at the centre of the living members (the origin when none are left);
        /// the bar, the effect and dragon range checks read this position. While the battle runs,
        /// the melee effect is checked every 0.5 seconds; otherwise it is hidden.
        /// </summary>
        void Update()
        {
            transform.position = CenterPosition();
            if (logic.IsRun)
            {
                checkEffectTime += Time.deltaTime;
                if (checkEffectTime >= 0.5f)
                {
                    checkEffectTime = 0;
                    if (stype == "cavalry" || stype == "infantry")
                    {
                        _checkShowBattleEffect();
                    }
                }
            }
            else
            {
                BattleEffectActive = false;
            }
        }

        /// <summary>
        /// Calls SoldierUpdate on each soldier, dead or alive, in array order.
        /// </summary>
        public void GroupUpdate()
        {
            for (int i = 0; i < members.Length; i++)
            {
                var m = members[i];
                m.SoldierUpdate();
            }
        }

        public void Flee()
        {
            for (int i = 0; i < members.Length; i++)
            {
                var m = members[i];
                m.Flee();
            }
            if (blood != null)
            {
                Destroy(blood);
            }
        }

        /// <summary>
        /// Gives the current target's soldiers while it lives. Otherwise it asks
        /// logic._findNextTargetId for a new team and looks it up; if none is alive, noTarget
        /// latches and the empty array is returned until the next StartTurn.
        /// </summary>
        public SoldierAction[] SoldierTargetSet
        {
            get
            {
                if (noTarget)
                {
                    return emptyGroup;
                }
                if (target != null && !target.AllDie)
                {
                    return target.members;
                }
                var teamId = logic._findNextTargetId(this, isEnemy);
                var sets = isEnemy ? logic.selfSet : logic.enemySet;
                foreach (var set in sets)
                {
                    if (set.teamId == teamId)
                    {
                        target = set;
                        break;
                    }
                }
                if (target != null && !target.AllDie)
                {
                    return target.members;
                }
                noTarget = true;
                return emptyGroup;
            }
        }

        public void Victory(float z)
        {
            for (int i = 0; i < members.Length; i++)
            {
                var m = members[i];
                m.Victory(z);
            }
            if (blood != null)
            {
                Destroy(blood);
            }
        }



        /// <summary>
        /// The effect turns on when at least 3 living soldiers play an attack animation, and
        /// counting stops at 3.
        /// </summary>
        private void _checkShowBattleEffect()
        {

            int ok = 0;
            for (int i = 0; i < members.Length; i++)
            {
                var m = members[i];
                if (!m.isDie && m.IsAttackAnimation())
                {
                    ok++;
                    if (ok >= 3)
                    {
                        break;
                    }
                }
            }
            if (ok >= 3)
            {
                BattleEffectActive = true;
            }
            else
            {
                BattleEffectActive = false;
            }
        }

        public bool BattleEffectActive
        {
            get
            {
                return battleEffect != null && battleEffect.activeSelf;
            }
            // Only one of two engaged groups shows the effect: it is suppressed when the target
            // already shows it, and also when there is no target unless the wall is attacked. It
            // sits midway between this group and the wall or target; with neither available it is
            // switched off right after being switched on.
            private set
            {
                var isShow = value;
                if (!isAttackWall && target == null)
                {
                    isShow = false;
                }
                if (target != null && target.BattleEffectActive)
                {
                    isShow = false;
                }
                if (isShow)
                {
                    if (battleEffect == null)
                    {
                        battleEffect = GameObject.Instantiate(Resources.Load<GameObject>("Effects/hunzhan"));
                        battleEffect.transform.parent = transform;
                    }
                    if (!battleEffect.activeSelf)
                    {
                        battleEffect.SetActive(true);
                    }

                    if (isAttackWall && logic.wallAction != null)
                    {
                        battleEffect.transform.position = (this.transform.position + logic.wallAction.transform.position) / 2.0f;
                    }
                    else if (target != null)
                    {
                        battleEffect.transform.position = (this.transform.position + target.transform.position) / 2.0f;
                    }
                    else
                    {
                        battleEffect.SetActive(false);
                    }
                }
                else if (battleEffect != null && battleEffect.activeSelf)
                {
                    battleEffect.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Tilts the health bar panel to the main camera's x and y Euler angles.
        /// </summary>
        private void _adjustBloodCamera()
        {
            if (blood != null)
            {
                var t = blood.GetComponent<UIPanel>();
                if (t != null)
                {
                    Vector3 eular = Camera.main.transform.localEulerAngles;
                    t.ui.rotationX = eular.x;
                    t.ui.rotationY = eular.y;
                }
            }
        }

        /// <summary>
        /// Averages the living members' positions, giving Vector3.zero when none is alive.
        /// </summary>
        Vector3 CenterPosition()
        {
            Vector3 p = Vector3.zero;
            int total = 0;
            for (int i = 0; i < members.Length; i++)
            {
                var m = members[i];
                if (!m.isDie)
                {
                    p += m.transform.position;
                    total++;
                }
            }
            if (total > 0)
            {
                p = p / (1.0f * total);
            }
            return p;
        }

        /// <summary>
        /// Takes the first living member's velocity as the group's, or zero when none is alive.
        /// </summary>
        public Vector3 AnyVelocity()
        {
            for (int i = 0; i < members.Length; i++)
            {
                var m = members[i];
                if (!m.isDie)
                {
                    return m.velocity;
                }
            }
            return Vector3.zero;
        }

        public Vector3 AnyPosition()
        {
            for (int i = 0; i < members.Length; i++)
            {
                var m = members[i];
                if (!m.isDie)
                {
                    return m.transform.position;
                }
            }
            // Falls back to the group's transform, which Update keeps at the living centre, and so
            // at the origin once all are dead.
            return this.transform.position;
        }
    }
}
