/*
 * Shows one of the player's troops in a list row. InitWithData reads a Troops record, and for a
 * troop waiting in a rally also its RallyTask, then picks the task and state icons, sums the
 * soldiers, works out the total duration, wires the buttons and draws the first progress frame.
 * SetElementInfo is called separately with the map object at the troop's target; it fills the
 * title and coordinates and, for mines, the carry capacity. Those coordinates drive the location
 * link and the rally check. TimeProgress is public so it can be re-run on each tick; it reads
 * totalTime and mineCarry, which the two init methods set.
 */
using System;
using DG.Tweening;
using FairyGUI;
using manager;
using nornera.proto;
using UnityEngine;

namespace UI.main {
    public class UITroopsInfoItem : GComponent {
        public Controller typeControl;
        public Controller stateIcon;
        public GLabel taskIcon;
        public GLabel dragonIcon;
        public GLabel targetIcon;
        public GTextField targetInfoLabel;
        public GRichTextField targetXyLabel;
        public GTextField troopsLabel;
        public GButton detailButton;
        public GButton recallButton;
        public GProgressBar timePb;
        public GButton speedBtn;
        public GTextField gatherLeftTimeLabel;
        public GTextField gatherCarryLabel;
        public GGroup timeGp;
        public GButton checkButton;
        public Transition gatherTrans;
        public const string URL = "ui://cw6b9otjhyqe1w";

        public static UITroopsInfoItem CreateInstance() {
            UIManager.Inst.AddPackage(typeof(UITroopsInfoItem).Namespace);
            return (UITroopsInfoItem)UIPackage.CreateObject("main", "TroopsInfoItem");
        }

        /// <summary>
        /// Binds fields to the layout by position: controllers 0 and 1, children 2 to 6 and 9 to
        /// 17, and transition 0. Reordering children in the package layout breaks these casts.
        /// </summary>
        public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
            base.ConstructFromXML(xml);

            typeControl = GetControllerAt(0);
            stateIcon = GetControllerAt(1);
            taskIcon = (GLabel)GetChildAt(2);
            dragonIcon = (GLabel)GetChildAt(3);
            targetIcon = (GLabel)GetChildAt(4);
            targetInfoLabel = (GTextField)GetChildAt(5);
            targetXyLabel = (GRichTextField)GetChildAt(6);
            troopsLabel = (GTextField)GetChildAt(9);
            detailButton = (GButton)GetChildAt(10);
            recallButton = (GButton)GetChildAt(11);
            timePb = (GProgressBar)GetChildAt(12);
            speedBtn = (GButton)GetChildAt(13);
            gatherLeftTimeLabel = (GTextField)GetChildAt(14);
            gatherCarryLabel = (GTextField)GetChildAt(15);
            timeGp = (GGroup)GetChildAt(16);
            checkButton = (GButton)GetChildAt(17);
            gatherTrans = GetTransitionAt(0);
        }

        #region 数据与逻辑
        /// <summary>
        /// Set by InitWithData. Every button handler and TimeProgress read whatever value it holds
        /// at the moment they run.
        /// </summary>
        public Troops MyTroops;
        /// <summary>
        /// Set only when the troop is waiting in a rally and the rally task is found. While it is
        /// non-null, TimeProgress and the speed button follow the rally instead of the troop.
        /// </summary>
        public RallyTask MyRallyTask;

        /// <summary>
        /// Seconds used as the full length of the progress bar, chosen in InitWithData.
        /// </summary>
        int totalTime;
        /// <summary>
        /// Last map object passed to SetElementInfo, forwarded to the rally detail view.
        /// </summary>
        object elementInfo;
        public bool isSetElement = false;
        /// <summary>
        /// Encoded map coordinate shown in the label and used for map navigation.
        /// </summary>
        int showXy;
        bool taskIconKeepInit = false; //是否保留客户端初始化的部队行军任务图标
        /// <summary>
        /// Mine capacity. Set only when the target is a WorldMine, and otherwise kept until another
        /// mine is set.
        /// </summary>
        int mineCarry;
        /// <summary>
        /// Amount the gather counter currently shows. Each new tween starts from this value.
        /// </summary>
        int _gathered;
        Tweener _tweener;
        public void InitWithData(Troops dataTroops) {
            MyTroops = dataTroops;
            MyRallyTask = null;
            // Task id stored locally for this troop. It is used only when the local account uid
            // matches the current user's uid and the stored value is non-empty.
            string taskIconKeep = global::data.LocalData.Inst.GetTroopsInitTask(MyTroops.id);
            if (global::data.LocalData.Inst.LocalUid == global::data.Data.Inst.User.uid &&
                !string.IsNullOrEmpty(taskIconKeep)) {
                (taskIcon as UITroopsTaskIcon).InitWithTask(taskIconKeep);
                // Remembered so that SetElementInfo does not replace the kept icon with the union
                // castle build icon.
                taskIconKeepInit = true;
            } else {
                (taskIcon as UITroopsTaskIcon).InitWithTask(dataTroops.task);
                taskIconKeepInit = false;
            }
            // The controller page index equals the numeric troop state.
            stateIcon.selectedIndex = (int)dataTroops.state;
            dragonIcon.visible = dataTroops.dragonId > 0;
            if (dataTroops.dragonId > 0) {
                (dragonIcon as UIDragonIcon).InitWithGidS(
                    global::data.Data.Inst.DragonById(dataTroops.dragonId).gid);
            }
            // soldiers holds comma-separated pairs with the count at each odd index. For example,
            // "101,50,102,30" sums to 80. An odd trailing entry is ignored because of the integer
            // halving.
            if (!string.IsNullOrEmpty(dataTroops.soldiers)) {
                typeControl.SetSelectedPage("soldiers");
                int soldierCount = 0;
                string[] array = dataTroops.soldiers.Split(
                    new char[] { ',' });
                for (int i = 0; i < array.Length / 2; i++) {
                    int count = int.Parse(array[i * 2 + 1]);
                    soldierCount += count;
                }
                UIUitls.Set(troopsLabel, soldierCount);
            } else {
                // An empty soldiers string selects the "none" page, which also hides the detail
                // button in SetButtonState.
                typeControl.SetSelectedPage("none");
            }

            // The default span is the planned end minus the start. A troop staying anywhere other
            // than a dig uses its current end time instead. A waiting rally member, handled below,
            // uses the rally's planned end minus its state start.
            totalTime = dataTroops.originalEndTime - dataTroops.startTime;
            if (dataTroops.state == Troops.TroopState.STATE_STAY &&
                dataTroops.task != Troops.TroopTask.TASK_DIGG) {
                totalTime = dataTroops.endTime - dataTroops.startTime;
            }

            if (dataTroops.task == Troops.TroopTask.TASK_RALLY && dataTroops.state == Troops.TroopState.STATE_STAY) {
                RallyTask rallyTask = global::data.Data.Inst.RallyTaskById(dataTroops.rallyTaskId);
                if (rallyTask != null) {
                    MyRallyTask = rallyTask;
                    // A marching rally shows state page 0 and any other rally state shows page 1,
                    // overriding the troop's own state.
                    if (rallyTask.state == RallyTask.RallyState.STATE_MARCH) {
                        stateIcon.selectedIndex = 0;
                    } else {
                        stateIcon.selectedIndex = 1;
                    }
                    totalTime = rallyTask.originalEndTime - rallyTask.stateStartTime;
                }
            }
            // Order matters: SetButtonState reads the typeControl page chosen above, and
            // TimeProgress needs totalTime and MyRallyTask.
            SetButtonState();
            // onClick.Set replaces earlier handlers, so calling InitWithData again does not stack
            // them.
            OnButtonHandler();
            TimeProgress();

            if (MyTroops != null && MyTroops.task == Troops.TroopTask.TASK_COLLECT &&
                MyTroops.state == Troops.TroopState.STATE_STAY) {
                // A troop collecting in place loops the gather transition; a times value of -1
                // repeats it indefinitely.
                gatherTrans.Play(-1, 0, null);
            }
        }


        //所驻地块的详细信息
        public void SetElementInfo(object element) {
            // A null element is ignored and leaves isSetElement unchanged. Each branch sets the
            // target icon, showXy and the title. An element that matches no branch keeps the
            // previous icon and showXy and shows an empty title.
            if (element != null) {
                elementInfo = element;
                string titleInfo = string.Empty;
                UITroopsTargetIcon icon = targetIcon as UITroopsTargetIcon;
                if (element is WorldMine) {
                    WorldMine mine = element as WorldMine;
                    icon.InitWithTarget(MAP_TYPE.MINE, mine.resourceId);
                    // Stored for the gather counter in TimeProgress.
                    mineCarry = mine.carry;
                    showXy = mine.xy;
                    config.Resource tmpRes = config.Config.Inst.ResourceHash[mine.resourceId];
                    titleInfo = GameUtils.FormatStr("Lv.{0} {1}", mine.level, tmpRes.Name);
                } else if (element is WorldCastle) {
                    icon.InitWithTarget(MAP_TYPE.CASTLE, null);
                    WorldCastle worldCastle = (element as WorldCastle);
                    showXy = worldCastle.xy;
                    titleInfo = GameUtils.FormatStr("Lv.{0} {1}", worldCastle.level, worldCastle.name);
                } else if (element is WorldBarbarian) {
                    icon.InitWithTarget(MAP_TYPE.BARBARIAN, null);
                    WorldBarbarian worldBarbarian = (element as WorldBarbarian);
                    showXy = worldBarbarian.xy;
                    titleInfo = GameUtils.FormatStr("Lv.{0} {1}", worldBarbarian.level,
                        Locale.Text(LocaleKey.Common_barbarian));
                } else if (element is WorldTreasure) {
                    icon.InitWithTarget(MAP_TYPE.TREASURE, null);
                    WorldTreasure worldTreasure = (element as WorldTreasure);
                    showXy = worldTreasure.xy;
                    config.Treasure tmpTreasure = config.Config.Inst.TreasureHash[worldTreasure.tid];
                    titleInfo = tmpTreasure.Name;
                } else if (element is WorldMonster) {
                    WorldMonster monster = (element as WorldMonster);
                    icon.InitWithTarget(MAP_TYPE.MONSTER, monster.mid);
                    showXy = monster.xy;
                    config.Monster tmpMonster = config.Config.Inst.MonsterHash[monster.mid];
                    titleInfo = GameUtils.FormatStr("Lv.{0} {1}", monster.level, tmpMonster.Name);
                } else if (element is WorldUnionCastle) {
                    icon.InitWithTarget(MAP_TYPE.UNION_CASTLE, null);
                    WorldUnionCastle unionCastle = (element as WorldUnionCastle);
                    showXy = unionCastle.xy;
                    string key = ((int)MAP_TYPE.UNION_CASTLE).ToString();
                    titleInfo = GameUtils.FormatStr("Lv.{0} [{1}]{2}", unionCastle.level, unionCastle.unionTag,
                        config.Config.Inst.MapTypeNameHash[key].Name);
                    // A reinforcing troop at a union castle that is below the configured full
                    // health and not being destroyed shows the build icon instead. A locally kept
                    // init icon takes precedence over this.
                    if (!taskIconKeepInit && MyTroops.task == Troops.TroopTask.TASK_REINFORCE &&
                        unionCastle.unionCastleState != WorldUnionCastle.UnionCastleState.STATE_DESTROYING &&
                        WorldCommon.Inst.GetUnionCastleHealth(unionCastle) <
                        config.Config.Inst.Constants.UnionCastleHeatlh) {
                        (taskIcon as UITroopsTaskIcon).InitWithTask("build_unionCastle");
                    }
                } else if (element is WorldVortex) {
                    icon.InitWithTarget(MAP_TYPE.VORTEX, null);
                    WorldVortex worldVortex = (element as WorldVortex);
                    showXy = worldVortex.xy;
                    string key = ((int)MAP_TYPE.VORTEX).ToString();
                    titleInfo = config.Config.Inst.MapTypeNameHash[key].Name;
                } else if (element is WorldTemple) {
                    WorldTemple temple = (element as WorldTemple);
                    icon.InitWithTarget(MAP_TYPE.TEMPLE, temple.tid);
                    config.Temple cTemple = config.Config.Inst.TempleHash[temple.tid];
                    // Temples take their coordinates from config, not from the map object.
                    showXy = GameUtils.EncodeLocation(cTemple.X, cTemple.Y);
                    titleInfo = GameUtils.FormatTagAndName(temple.unionTag, cTemple.Name);
                } else if (element is WorldOccupyTroop) {
                    icon.InitWithTarget(MAP_TYPE.OCCUPY_TROOPS, null);
                    WorldOccupyTroop troop = (element as WorldOccupyTroop);
                    showXy = troop.xy;
                    titleInfo = GameUtils.FormatStr("Lv.{0} {1}", troop.level, troop.name);
                } else if (element.ToString().Equals("Blank")) {
                    icon.InitWithTarget(MAP_TYPE.BLANK, null);
                    if (MyTroops.state == Troops.TroopState.STATE_RETURN) {
                        showXy = MyTroops.xy;
                    } else {
                        showXy = MyTroops.targetXy;
                    }
                    titleInfo = Locale.Text(LocaleKey.ElementInfo_blank);
                }
                UIUitls.Set(targetInfoLabel, titleInfo);
                UIUitls.Set(targetXyLabel, "(" + GameUtils.xy2String(showXy) + ")");
                // Tells callers that the target details have been filled.
                isSetElement = true;
            }
        }

        void SetButtonState() {
            bool showCheckBtn = false;
            // && binds tighter than ||, so the check button shows for a troop waiting in a rally,
            // or for any rally-linked troop that is not returning. In that case detail and recall
            // are hidden. Otherwise detail shows only on the soldiers page, and recall shows for
            // any troop that is not returning.
            if (MyTroops.task == Troops.TroopTask.TASK_RALLY && MyTroops.state == Troops.TroopState.STATE_STAY ||
                (MyTroops.rallyTaskId > 0 && MyTroops.state != Troops.TroopState.STATE_RETURN)) {
                showCheckBtn = true;
            }
            checkButton.visible = showCheckBtn;
            if (showCheckBtn) {
                detailButton.visible = false;
                recallButton.visible = false;
            } else {
                detailButton.visible = typeControl.selectedPage.Equals("soldiers");
                recallButton.visible = !(MyTroops.state == Troops.TroopState.STATE_RETURN);
            }
        }

        void OnButtonHandler() {
            //地块详情及定位
            targetXyLabel.onClick.Set(() => {
                // Moves the map to showXy in the user's city kingdom. The value is read at click
                // time, so it follows the latest SetElementInfo.
                UICommon.Inst.GotoMap(showXy, global::data.Data.Inst.City.kingdom, false, true);
            });
            //部队详情
            detailButton.onClick.Set(() => {
                Params param = new Params();
                param.Add("heroId", MyTroops.heroId);
                param.Add("dragonId", MyTroops.dragonId);
                param.Add("soldiers", MyTroops.soldiers);
                UIManager.Inst.OpenWindow<world.TroopsDetailView>(param);
            });
            //部队召回
            recallButton.onClick.Set(() => {
                Params param = new Params();
                param.Add("troopsId", MyTroops.id);
                ControllerManager controller = GameSystem.Inst.GetManager<ControllerManager>();
                // The recall request goes through the command system, keyed by the troop id.
                controller.SendCommand(CommandType.SEND_BACK_MY_TROOPS, param);
            });
            //联盟集结详情查看
            checkButton.onClick.Set(() => {
                Params param = new Params();
                param.Add("rallyId", MyTroops.rallyTaskId);
                RallyTask rallyTask = global::data.Data.Inst.RallyTaskById(MyTroops.rallyTaskId);
                // The element is attached only when the rally targets the same tile shown here, so
                // the detail view never receives another tile's details.
                if (rallyTask != null && rallyTask.targetXy == showXy) {
                    param["elementInfo"] = elementInfo;
                }
                UIManager.Inst.OpenFull<mass.RallyDetailView>(param);
            });
            speedBtn.onClick.Set(() => {
                // Rally members open the rally speed view only while the rally is marching and its
                // state has not ended. Otherwise, marching or returning troops get the troop speed
                // view and digging troops the dig speed view, each only before endTime.
                if (MyRallyTask != null) {
                    if (MyRallyTask.state == RallyTask.RallyState.STATE_MARCH &&
                        MyRallyTask.stateEndTime > GameUtils.NowUTC()) {
                        Params messageParams = new Params();
                        messageParams.Add("queueId", MyRallyTask.troopsId);
                        UIManager.Inst.OpenFull<mass.RallyTroopsSpeedView>(messageParams);
                    }
                } else if (MyTroops != null) {
                    if (MyTroops.state == Troops.TroopState.STATE_MARCH || MyTroops.state == Troops.TroopState.STATE_RETURN) {
                        //行军中
                        if (MyTroops.endTime > GameUtils.NowUTC()) {
                            Params messageParams = new Params();
                            messageParams.Add("queueId", MyTroops.id);
                            UIManager.Inst.OpenFull<components.TroopsSpeedView>(messageParams);
                        }
                    } else if (MyTroops.task == Troops.TroopTask.TASK_DIGG && MyTroops.endTime > GameUtils.NowUTC()) {
                        Params messageParams = new Params();
                        messageParams.Add("queueId", MyTroops.id);
                        UIManager.Inst.OpenFull<warehouse.DigTreasureSpeedView>(messageParams);
                    }
                }
            });
        }

        public void TimeProgress() {
            // Rally progress takes priority. Without a rally, leftTime is the end time minus now
            // in seconds, and a leftTime of zero or less hides the timer group.
            if (MyRallyTask != null) {
                RallyTaskTimeProgress();
            } else if (MyTroops != null) {
                int leftTime = MyTroops.endTime - GameUtils.NowUTC();
                if (leftTime > 0) {
                    // Percent elapsed: a totalTime of 600 and a leftTime of 150 give 75.
                    timePb.value = 100 * (totalTime - leftTime) / (float)totalTime;
                    GTextField timeValue = timePb.GetChild("value").asTextField;
                    // The gather labels start hidden; only the collect branch shows them.
                    gatherLeftTimeLabel.visible = false;
                    gatherCarryLabel.visible = false;
                    if (MyTroops.task == Troops.TroopTask.TASK_COLLECT && MyTroops.state == Troops.TroopState.STATE_STAY) {
                        //采集中与采空
                        timeGp.visible = true;
                        speedBtn.visible = false;
                        gatherLeftTimeLabel.visible = true;
                        gatherCarryLabel.visible = true;
                        UIUitls.Set(timeValue, string.Empty);
                        UIUitls.Set(gatherLeftTimeLabel, Locale.Text(LocaleKey.TroopsInfo_gatherLeftTime,
                            GameUtils.FormatLeftTime(leftTime)));
                        if (mineCarry > 0) {
                            // This local totalTime shadows the field and uses the troop's current
                            // endTime.
                            int totalTime = MyTroops.endTime - MyTroops.startTime;
                            // The rate per second is rounded up: a carry of 1000 over 300 s gives
                            // 4. After 100 s currentCarry is 400, and it is capped at the carry.
                            int speed = Mathf.CeilToInt((mineCarry) * 1.0f / totalTime);
                            int currentCarry = Mathf.Min(mineCarry, (GameUtils.NowUTC() - MyTroops.startTime) * speed);
                            // Tweens the shown amount from its previous value to currentCarry over
                            // one second, refreshing the label on every update. The handle is kept
                            // so that Dispose can kill it.
                            _tweener = DOTween.To(() => { return _gathered; }, x => { _gathered = x; },
                                    currentCarry, 1f)
                                .OnUpdate(() => {
                                    UIUitls.Set(gatherCarryLabel,
                                        Locale.Text(LocaleKey.TroopsInfo_carry, GameUtils.FormatThousandNumber(_gathered),
                                            GameUtils.FormatThousandNumber(mineCarry)));
                                });
                        }
                    } else if (MyTroops.task == Troops.TroopTask.TASK_DIGG && MyTroops.state == Troops.TroopState.STATE_STAY) {
                        //挖掘宝藏
                        timeGp.visible = true;
                        speedBtn.visible = true;
                        UIUitls.Set(timeValue,
                            Locale.Text(LocaleKey.TroopsInfo_digLeftTime, GameUtils.FormatLeftTime(leftTime)));
                    } else if (MyTroops.state != Troops.TroopState.STATE_STAY) {
                        timeGp.visible = true;
                        speedBtn.visible = true;
                        UIUitls.Set(timeValue,
                            Locale.Text(LocaleKey.TroopsInfo_marchLeftTime, GameUtils.FormatLeftTime(leftTime)));
                    } else {
                        timeGp.visible = false;
                    }
                } else {
                    timeGp.visible = false;
                }
            }
        }

        /// <summary>
        /// Kills the running tween first, so its update callback stops writing to gatherCarryLabel
        /// once the component is disposed.
        /// </summary>
        public override void Dispose() {
            if (_tweener != null) {
                _tweener.Kill();
            }
            base.Dispose();
        }

        /// <summary>
        /// Uses the same percent formula, measured against the rally's stateEndTime. The speed-up
        /// button shows only while the rally marches; other rally states show the rally countdown.
        /// </summary>
        void RallyTaskTimeProgress() {
            int leftTime = MyRallyTask.stateEndTime - GameUtils.NowUTC();
            if (leftTime > 0) {
                timePb.value = 100 * (totalTime - leftTime) / (float)totalTime;
                GTextField timeValue = timePb.GetChild("value").asTextField;
                timeGp.visible = true;
                if (MyRallyTask.state == RallyTask.RallyState.STATE_MARCH) {
                    speedBtn.visible = true;
                    UIUitls.Set(timeValue,
                        Locale.Text(LocaleKey.TroopsInfo_marchLeftTime, GameUtils.FormatLeftTime(leftTime)));
                } else {
                    speedBtn.visible = false;
                    UIUitls.Set(timeValue,
                        Locale.Text(LocaleKey.TroopsInfo_rallyLeftTime, GameUtils.FormatLeftTime(leftTime)));
                }
            } else {
                timeGp.visible = false;
            }
        }
        #endregion
    }
}
