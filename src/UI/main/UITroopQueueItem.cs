/*
 * Shows one troop queue entry as a label with a title, a progress bar and a countdown, and wires
 * its view, speed-up and map-jump clicks. InitWithTroops is the entry point: it calls Init to
 * reset the row and set the handlers, stores the troop, picks the icon and title from the troop's
 * task and state, computes totalTime, then calls QueueProgress. QueueProgress reads the clock on
 * each call and either advances the bar through _countDownProcess or resets it through
 * _countDownEnd, so repeated calls keep the row current. The handlers read troopsQueue and
 * troopsRallyTask when clicked, not when they are set.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using nornera.proto;

namespace UI.main
{
    public class UITroopQueueItem : GLabel
    {
        public Controller stateControl;
        public GProgressBar timePb;
        public GTextField leftTimeLabel;
        public GGraph clickArea;
        public GButton accButton;
        public GButton viewButton;
        public const string URL = "ui://cw6b9otjyeg68q";

        /// <summary>
        /// Length of the current phase and the denominator of the progress ratio; QueueProgress
        /// draws progress only while it is above zero.
        /// </summary>
        private int totalTime;
        public Troops troopsQueue;
        /// <summary>
        /// Rally tied to a staying rally troop. InitWithTroops resets it to null and sets it only
        /// when that rally is found, and QueueProgress then times against the rally instead of the
        /// troop.
        /// </summary>
        private RallyTask troopsRallyTask;

        /// <summary>
        /// True after _countDownProcess, false after Init or _countDownEnd.
        /// </summary>
        public bool isTimeTick;

        /// <summary>
        /// True when the icon came from a stored task key rather than from the troop's task.
        /// </summary>
        public bool taskIconKeepInit;
        private object elementInfo;

        public UITroopQueueItem()
        {
        }

        /// <summary>
        /// Adds the package named after the namespace before creating item TroopQueueItem from
        /// package main, which must build as this class for the cast to succeed.
        /// </summary>
        public static UITroopQueueItem CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UITroopQueueItem).Namespace);
            return (UITroopQueueItem)UIPackage.CreateObject("main", "TroopQueueItem");
        }

        /// <summary>
        /// Base call first so the children exist; indices are display-list positions, and positions
        /// 1 to 3 hold children with no field.
        /// </summary>
        override public void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            stateControl = this.GetControllerAt(0);
            timePb = (GProgressBar)this.GetChildAt(0);
            leftTimeLabel = (GTextField)this.GetChildAt(4);
            clickArea = (GGraph)this.GetChildAt(5);
            accButton = (GButton)this.GetChildAt(6);
            viewButton = (GButton)this.GetChildAt(7);
        }

        /// <summary>
        /// Puts the row back on the stay page with an empty countdown. FairyGUI's onClick.Set
        /// replaces earlier listeners, so running Init on every reuse does not stack handlers.
        /// </summary>
        void Init()
        {
            stateControl.SetSelectedPage("stay");
            UIUitls.Set(leftTimeLabel, string.Empty);
            isTimeTick = false;

            nornera.proto.RallyTask queueRallytask;

            // Each handler drops the click when UICommon's multi-touch check returns true, and the
            // view and speed-up handlers stop propagation so the click does not bubble to parent
            // objects.
            viewButton.onClick.Set((context) =>
            {
                if (UICommon.Inst.MultiTouchCheck(context.inputEvent))
                {
                    return;
                }
                context.StopPropagation();

                Params args = new Params {
                    {"heroId",troopsQueue.heroId},
                    {"dragonId",troopsQueue.dragonId},
                    {"soldiers",troopsQueue.soldiers},
                };
                manager.UIManager.Inst.OpenWindow<UI.world.TroopsDetailView>(args);
            });

            accButton.onClick.Set((context) =>
            {
                if (UICommon.Inst.MultiTouchCheck(context.inputEvent))
                {
                    return;
                }
                context.StopPropagation();

                // The speed-up view is chosen in order: a marching rally opens the rally view
                // keyed by the rally's troopsId, a staying dig opens the dig view, and any other
                // case opens the general troop view with the troop id.
                queueRallytask = global::data.Data.Inst.RallyTaskById(troopsQueue.rallyTaskId);
                if (queueRallytask != null && queueRallytask.state == RallyTask.RallyState.STATE_MARCH)
                {
                    // This reads the rally looked up above, since troopsRallyTask is only set in
                    // the rally-stay branch of InitWithTroops; other paths leave it null.
                    manager.UIManager.Inst.OpenFull<UI.mass.RallyTroopsSpeedView>(new Params { { "queueId", queueRallytask.troopsId } });
                }
                else if (troopsQueue.state == Troops.TroopState.STATE_STAY && troopsQueue.task == Troops.TroopTask.TASK_DIGG)
                {
                    manager.UIManager.Inst.OpenFull<UI.warehouse.DigTreasureSpeedView>(new Params { { "queueId", troopsQueue.id } });
                }
                else
                {
                    manager.UIManager.Inst.OpenFull<UI.components.TroopsSpeedView>(new Params { { "queueId", troopsQueue.id } });
                }
            });

            clickArea.onClick.Set((context) =>
            {
                if (UICommon.Inst.MultiTouchCheck(context.inputEvent))
                {
                    return;
                }

                // Without world scene logic there is nothing to jump to, so the click is dropped.
                WorldSceneLogic logic = ObjectUtils.WorldSceneLogic();
                if (logic == null)
                {
                    return;
                }

                if (troopsQueue.state == Troops.TroopState.STATE_STAY)
                {
                    // For a staying troop in a marching rally, the camera jumps to the rally's
                    // troop if local data has it; otherwise the world main view creates a marching
                    // troop from the rally's troopsId and this troop's target. Any other staying
                    // troop moves the map to its target in the player's city kingdom, and marching
                    // or returning troops are followed directly.
                    if (troopsRallyTask != null)
                    {
                        if (troopsRallyTask.state == RallyTask.RallyState.STATE_MARCH)
                        {
                            Troops troops = global::data.Data.Inst.TroopsById(troopsRallyTask.troopsId);
                            if (troops != null)
                            {
                                WorldCommon.Inst.JumpToMyTroops(troops, true);
                            }
                            else
                            {
                                manager.UIManager.Inst.WorldMainView.CreateRllayMarchingTroop(troopsRallyTask.troopsId, troopsQueue.targetXy);
                            }
                        }
                        else
                        {
                            UICommon.Inst.GotoMap(troopsQueue.targetXy, global::data.Data.Inst.City.kingdom, false, true);
                        }
                    }
                    else
                    {
                        UICommon.Inst.GotoMap(troopsQueue.targetXy, global::data.Data.Inst.City.kingdom, false, true);
                    }
                }
                else if (troopsQueue.state == Troops.TroopState.STATE_MARCH || troopsQueue.state == Troops.TroopState.STATE_RETURN)
                {
                    WorldCommon.Inst.JumpToMyTroops(troopsQueue, true);
                }
            });
        }

        public void InitWithTroops(Troops troopsQueue)
        {
            // Init runs before the troop is stored; that order works because the handlers read
            // troopsQueue only when clicked.
            Init();
            this.troopsQueue = troopsQueue;
            troopsRallyTask = null;
            string taskKey = global::data.LocalData.Inst.GetTroopsInitTask(troopsQueue.id);

            // A stored task key sets the icon only when the local uid matches the current user;
            // then taskIconKeepInit is true, otherwise the icon follows the troop's task.
            if (global::data.LocalData.Inst.LocalUid == global::data.Data.Inst.User.uid && !string.IsNullOrEmpty(taskKey))
            {
                //全军覆没引导
                ((this.GetChild("icon")) as UIBuildNeedIcon).InitWithTask(taskKey);
                taskIconKeepInit = true;
            }
            else
            {
                //正常
                ((this.GetChild("icon")) as UIBuildNeedIcon).InitWithTroopsTask(troopsQueue.task);
                taskIconKeepInit = false;
            }


            if (troopsQueue != null)
            {
                if (troopsQueue.task == Troops.TroopTask.TASK_RALLY)
                {
                    //集结类
                    if (troopsQueue.state == Troops.TroopState.STATE_STAY)
                    {
                        //显示集结时间
                        RallyTask rallyTask = global::data.Data.Inst.RallyTaskById(troopsQueue.rallyTaskId);
                        // A rally not yet marching shows the wait title and a marching one shows
                        // its target; the phase length comes from the rally's state times, and the
                        // goto page needs a marching rally with a positive length.
                        if (rallyTask != null)
                        {
                            troopsRallyTask = rallyTask;
                            if (rallyTask.state != RallyTask.RallyState.STATE_MARCH)
                            {
                                title = Locale.Text(LocaleKey.Common_rallyWait);
                            }
                            else
                            {
                                title = Locale.Text(LocaleKey.Common_gotoPos, GameUtils.xy2String(rallyTask.targetXy));
                            }
                            totalTime = troopsRallyTask.stateEndTime - troopsRallyTask.stateStartTime;

                            if (totalTime > 0 && rallyTask.state == RallyTask.RallyState.STATE_MARCH)
                            {
                                stateControl.SetSelectedPage("goto");
                            }
                            QueueProgress();
                        };
                    }
                    else
                    {
                        //行军中/返回 显示集结行军中/行军返回中, 可加速
                        if (troopsQueue.state == Troops.TroopState.STATE_MARCH)
                        {
                            title = Locale.Text(LocaleKey.Common_gotoPos, GameUtils.xy2String(troopsQueue.targetXy));
                        }
                        else if (troopsQueue.state == Troops.TroopState.STATE_RETURN)
                        {
                            title = Locale.Text(LocaleKey.Common_troopsReturn);
                        }
                        totalTime = troopsQueue.originalEndTime - troopsQueue.startTime;

                        if (totalTime > 0)
                        {
                            stateControl.SetSelectedPage("goto");
                        }
                        QueueProgress();
                    }
                }
                else
                {
                    //普通
                    if (troopsQueue.state == Troops.TroopState.STATE_MARCH)
                    {
                        title = Locale.Text(LocaleKey.Common_gotoPos, GameUtils.xy2String(troopsQueue.targetXy));
                    }
                    else if (troopsQueue.state == Troops.TroopState.STATE_RETURN)
                    {
                        //返回：判定是否是战斗返回
                        if (troopsQueue.battleStartTime > 0 && GameUtils.NowUTC() - troopsQueue.battleStartTime <= 8)
                        {
                            // The battle title shows while no more than 8 have passed since
                            // battleStartTime on the NowUTC clock; QueueProgress switches to the
                            // return title after that.
                            title = Locale.Text(LocaleKey.Common_troopsBattle);
                        }
                        else
                        {
                            title = Locale.Text(LocaleKey.Common_troopsReturn);
                        }
                    }
                    else if (troopsQueue.state == Troops.TroopState.STATE_STAY)
                    {
                        if (this.troopsQueue.task == Troops.TroopTask.TASK_COLLECT)
                        {
                            title = Locale.Text(LocaleKey.Common_troopInCollect);//存在采集中
                        }
                        else if (troopsQueue.task == Troops.TroopTask.TASK_DIGG)
                        {
                            title = Locale.Text(LocaleKey.Common_troopInDigg);
                        }
                        else
                        {
                            title = Locale.Text(LocaleKey.Common_troopStay);
                        }
                    }

                    // Most states measure against originalEndTime, but a staying non-dig troop
                    // uses endTime. Example: startTime 100, endTime 160 gives totalTime 60.
                    totalTime = troopsQueue.originalEndTime - troopsQueue.startTime;
                    if (troopsQueue.state == Troops.TroopState.STATE_STAY && troopsQueue.task != Troops.TroopTask.TASK_DIGG)
                    {
                        totalTime = troopsQueue.endTime - troopsQueue.startTime;
                    }

                    // The goto page needs a positive length and CanSpeedUp, so a staying collector
                    // stays on the stay page.
                    if (totalTime > 0 && CanSpeedUp())
                    {
                        stateControl.SetSelectedPage("goto");
                    }
                    QueueProgress();
                }
            }
        }

        /// <summary>
        /// Reads troopsQueue, so it must follow InitWithTroops. For a reinforcing troop at a union
        /// castle not being destroyed and below the configured health, the icon switches to the
        /// build_unionCastle task.
        /// </summary>
        public void SetElementInfo(object element)
        {
            if (element != null && element is WorldUnionCastle)
            {
                elementInfo = element;

                WorldUnionCastle castle = element as WorldUnionCastle;
                if (troopsQueue.task == Troops.TroopTask.TASK_REINFORCE
                    && castle.unionCastleState != WorldUnionCastle.UnionCastleState.STATE_DESTROYING
                    && WorldCommon.Inst.GetUnionCastleHealth(castle, 0) < config.Config.Inst.Constants.UnionCastleHeatlh)
                {
                    ((this.GetChild("icon")) as UIBuildNeedIcon).InitWithTask("build_unionCastle");
                }
            }
        }

        /// <summary>
        /// Speed-up is allowed for every non-staying troop and for digging; only a staying troop
        /// with another task returns false.
        /// </summary>
        private bool CanSpeedUp()
        {
            if (troopsQueue.state != Troops.TroopState.STATE_STAY || troopsQueue.task == Troops.TroopTask.TASK_DIGG)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 加速时外部调用
        /// </summary>
        public void QueueProgress()
        {
            if (troopsQueue.state == Troops.TroopState.STATE_RETURN && troopsQueue.battleStartTime > 0 && GameUtils.NowUTC() - troopsQueue.battleStartTime > 8)
            {
                title = Locale.Text(LocaleKey.Common_troopsReturn);
            }

            if (totalTime > 0)
            {
                // A rally is timed by stateEndTime and picks goto or stay from the rally state;
                // otherwise the troop is timed by endTime and picks from CanSpeedUp. A left time
                // of zero or less ends the countdown.
                if (troopsRallyTask != null)
                {
                    int leftTime = troopsRallyTask.stateEndTime - GameUtils.NowUTC();
                    if (leftTime > 0)
                    {
                        stateControl.selectedPage = (troopsRallyTask.state == RallyTask.RallyState.STATE_MARCH ? "goto" : "stay");
                        _countDownProcess(leftTime);
                    }
                    else
                    {
                        _countDownEnd();
                    }
                }
                else if (troopsQueue != null)
                {
                    int leftTime = troopsQueue.endTime - GameUtils.NowUTC();
                    if (leftTime > 0)
                    {
                        stateControl.selectedPage = (CanSpeedUp() ? "goto" : "stay");
                        _countDownProcess(leftTime);
                    }
                    else
                    {
                        _countDownEnd();
                    }
                }
                else
                {
                    _countDownEnd();
                }
            }
        }

        void _countDownProcess(int leftTime)
        {
            // Progress is the elapsed share in percent: totalTime 100 and leftTime 25 give 100 *
            // 75 / 100 = 75. The float factor keeps the result fractional, and QueueProgress only
            // calls this with totalTime above zero.
            timePb.value = 100f * (totalTime - leftTime) / totalTime;
            UIUitls.Set(leftTimeLabel, GameUtils.FormatLeftTime(leftTime));
            // The bar is narrowed by 5 while counting and restored to initWidth in _countDownEnd.
            timePb.width = timePb.initWidth - 5;
            isTimeTick = true;
        }

        void _countDownEnd()
        {
            // Clears the bar and label and returns to the stay page, matching the page, label and
            // flag that Init sets.
            timePb.value = 0;
            UIUitls.Set(leftTimeLabel, string.Empty);
            stateControl.SetSelectedPage("stay");
            timePb.width = timePb.initWidth;
            isTimeTick = false;
        }

    }
}
