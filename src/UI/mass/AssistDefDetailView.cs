/*
 * Shows one reinforcement task: the attacking player, the defended target (a player, a union
 * castle or a temple), the task state and the troops already sent to help. BeforeData reads the
 * task id and task data from the view parameters. SetData looks up the live task, draws its header
 * and asks the server for the reinforcing troops. The reply flows through SetReinforceTroops,
 * which sorts the troops, sets the help state, fills the list and totals the soldiers from the
 * rendered items. From here the user can open the march screen to reinforce or to replace a temple
 * commander. TimeProgress drives the march countdown and closes the view once the task is gone
 * from Data.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using FairyGUI;
using data;
using UI.components;
using nornera.proto;
using UnityEngine.Events;

namespace UI.mass
{
    public class AssistDefDetailView : BaseView<UIAssistDetail>
    {
        /// <summary>
        /// Task id from the view parameters; used to re-read the live task from Data on SetData and
        /// on every tick.
        /// </summary>
        private int reinforceId;
        private ReinforceTask reinforceTask;
        /// <summary>
        /// Task snapshot passed in by the opener. It supplies names, map type and reinforcement
        /// limits; only the live task supplies state and times.
        /// </summary>
        private ReinforceTaskData reinforceTaskData;
        private List<TroopsData> reinforceTroopsList;
        /// <summary>
        /// Per-soldier-type totals over all rendered troop items; rebuilt by StatictisSoldiers and
        /// shown by the statistics popup.
        /// </summary>
        private Dictionary<string, int> soldierInfoDict;
        /// <summary>
        /// Sum of soldiers across the rendered troop items. It is compared with maxReinforce for
        /// the help checks and the limit label.
        /// </summary>
        private int totalReinforceSoldiers;
        /// <summary>
        /// Uid whose troops count as the target's own. It starts as the task's uid and can be
        /// replaced by a commander uid through SetReinforceTargetInfo.
        /// </summary>
        private int reinforceTargetUid;

        protected override UIAssistDetail InitUI()
        {
            return UIAssistDetail.CreateInstance();
        }

        protected override void Handle()
        {
            UI.closeButton.onClick.Add(() =>
            {
                // Asks an open MassView to reload its list only when the soldier total seen here
                // differs from the task's reinforce count.
                if (reinforceTaskData != null && reinforceTaskData.reinforce != totalReinforceSoldiers)
                {
                    var massView = UIManager.GetOpenedView<UI.mass.MassView>();
                    if (massView != null)
                    {
                        massView.RefreshListData();
                    }
                }
            });

            UI.helpButton.onClick.Set(() =>
            {
                // A max of 0 is reported as the target having no embassy, before the full check.
                if (reinforceTaskData.maxReinforce == 0)
                {
                    ReportNetError(RetCode.TARGET_NO_EMBASSY);
                    return;
                }

                if (totalReinforceSoldiers >= reinforceTaskData.maxReinforce)
                {
                    ReportNetError(RetCode.REINFORCE_SOLDIERS_FULL);
                    return;
                }

                if (!TroopsCommon.Inst.CheckTroopsQueueAndFaraway(reinforceTask.targetXy))
                {
                    return;
                }
                // leftReinforce is the room still open; for example, a max of 10000 with 7500
                // already present leaves 2500.
                var param = new Params();
                param["task"] = nornera.proto.MarchTroopReq.TroopTask.TASK_REINFORCE;
                param["targetXy"] = reinforceTask.targetXy;
                param["kingdom"] = reinforceTask.kingdom;
                param["targetMapType"] = UICommon.Inst.FormatMapType2(reinforceTaskData.targetMapType);
                param["leftReinforce"] = reinforceTaskData.maxReinforce - totalReinforceSoldiers;
                // Map type 0 is a player target and passes a built UserInfo. Type 6, a union
                // castle, is a military act unless it is the user's own union castle, which is
                // matched by kingdom and xy. Type 7, a temple, is always a military act.
                switch (reinforceTaskData.targetMapType)
                {
                    case 0:
                        var user = new UserInfo();
                        user.uid = reinforceTaskData.uid;
                        user.xy = reinforceTask.targetXy;
                        user.kingdom = reinforceTask.kingdom;
                        user.userName = reinforceTaskData.userName;
                        user.reinforce = totalReinforceSoldiers;
                        user.maxReinforce = reinforceTaskData.maxReinforce;
                        user.leader = reinforceTaskData.leader;
                        user.lockedFigure = reinforceTaskData.lockedFigure;
                        param["targetUser"] = user;
                        param["targetUid"] = reinforceTaskData.uid;
                        param["militaryAct"] = true;
                        break;
                    case 6:
                        var isSelfUnionCastle = data.Data.Inst.UnionCastle.kingdom.Equals(reinforceTask.kingdom) && data.Data.Inst.UnionCastle.xy == reinforceTask.targetXy;
                        param["militaryAct"] = !isSelfUnionCastle;
                        break;
                    case 7:
                        param["militaryAct"] = true;
                        break;
                }
                UIManager.OpenFull<UI.military.MarchView>(param);
            });

            UI.replaceTargetButton.onClick.Set(() =>
            {
                // Replacing the commander opens the march screen only when TroopsCommon allows a
                // march to the target's coordinates.
                if (TroopsCommon.Inst.CheckTroopsQueueAndFaraway(reinforceTask.targetXy))
                {
                    var param = new Params();
                    param["kingdom"] = reinforceTask.kingdom;
                    param["targetXy"] = reinforceTask.targetXy;
                    param["task"] = nornera.proto.MarchTroopReq.TroopTask.TASK_REPLACE_COMMANDER;
                    param["militaryAct"] = true;
                    param["targetMapType"] = UICommon.Inst.FormatMapType2(reinforceTaskData.targetMapType);
                    UIManager.OpenFull<UI.military.MarchView>(param);
                }
            });

            UI.soldierStatisticBtn.onClick.Set((context) =>
            {
                var sender = (GObject)context.sender;
                var popup = global::UI.castle.UIArmyInfoPopup.CreateInstance();
                popup.Init(soldierInfoDict);
                Popup(popup, sender);
            });
        }

        private void HandleListItemRenderer(int index, GObject item)
        {
            // Rows past the end of the troop list, or rendered before the list arrives, are left
            // untouched.
            if (reinforceTroopsList != null && index < reinforceTroopsList.Count)
            {
                var troopData = reinforceTroopsList[index];
                var listItem = (UIRallyTroopItem)item;
                // Each row is told whether its troops belong to the current target and which
                // targetControl page is active.
                listItem.InitWithReinforce(troopData, reinforceTask.id, _isReinforceTarget(troopData.uid), UI.targetControl.selectedPage);
            }
        }

        protected override void BeforeData()
        {
            UI.backImg.icon = UIUitls.LoadJpg("mass", "img_mass_assist");
            // Both values come from the opener's view parameters.
            reinforceId = ViewParam.GetInt("reinforceId");
            reinforceTaskData = (ReinforceTaskData)ViewParam.GetObject("reinforceTaskData");
            soldierInfoDict = new Dictionary<string, int>();
            UIUitls.SetList(UI.troopList, HandleListItemRenderer, (context) =>
            {
                var item = (UIRallyTroopItem)context.data;
                // Clicking a troop row toggles between its expanded and collapsed state.
                item.IsExtend = !item.IsExtend;
            }, false);
        }

        protected override void SetData()
        {
            reinforceTask = data.Data.Inst.ReinforceTaskById(reinforceId);
            // Only the task header is drawn and the troops requested when both the live task and
            // the passed snapshot exist. Otherwise the next tick closes the view.
            if (reinforceTask != null && reinforceTaskData != null)
            {
                SetReinforceTaskInfo();
                var req = new GetReinforceTroopsReq() { reinforceId = reinforceId };
                HandleProcess(MsgId.ID_GET_REINFORCE_TROOPS, ProtoUtils.ToArray(req), (pbByteArray) =>
                {
                    var resp = ProtoUtils.ParseFrom<GetReinforceTroopsResp>(pbByteArray);
                    if (resp.code == RetCode.SUCCESS)
                    {
                        if (resp.troopsDatas != null)
                        {
                            // A successful reply without troop data leaves the list as it was.
                            SetReinforceTroops(resp.troopsDatas);
                        }
                    }
                    else
                    {
                        ReportNetError(resp.code);
                    }
                });
            }
        }

        private void SetReinforceTaskInfo()
        {
            var enemyIcon = UI.enemyIcon as UIPlayerIcon;
            enemyIcon.BgColor = "red";
            enemyIcon.InitWithLeader(reinforceTaskData.initiateLeader, reinforceTaskData.initiateLockedFigure);
            UIUitls.Set(UI.enemyNameLabel, GameUtils.FormatTagAndName(reinforceTaskData.initiateTag, reinforceTaskData.initiateName));
            var enemyLocal = UI.enemyLocaltionLabel as UILocationLabel;
            enemyLocal.Init(reinforceTaskData.initiateXy, reinforceTask.kingdom);

            var userIcon = UI.allyUserIcon as UIPlayerIcon;
            userIcon.BgColor = "blue";
            // Player targets show their leader and name. Union castles show the castle icon and
            // the configured name for map type 6. Temples are found by matching encoded
            // coordinates.
            if (reinforceTaskData.targetMapType == 0) { //玩家target
                userIcon.InitWithLeader(reinforceTaskData.leader, reinforceTaskData.lockedFigure);
                UIUitls.Set(UI.allyUserName, reinforceTaskData.userName);
            } else if (reinforceTaskData.targetMapType == 6) {//联盟城堡target
                var mapTypeKey = reinforceTaskData.targetMapType.ToString();//6
                userIcon.InitWithMapType(MAP_TYPE.UNION_CASTLE, null);
                UIUitls.Set(UI.allyUserName, config.Config.Inst.MapTypeNameHash[mapTypeKey].Name);
            } else if (reinforceTaskData.targetMapType == 7) { // 神殿target
                // If no temple matches, the id stays empty and the ally name label is not set.
                var id = string.Empty;
                foreach (var temple in config.Config.Inst.TempleHash.Values())
                {
                    var tx = GameUtils.EncodeLocation(temple.X, temple.Y);
                    if (reinforceTask.targetXy == tx)
                    {
                        UIUitls.Set(UI.allyUserName, temple.Name);
                        id = temple.Id;
                        break;
                    }
                }
                userIcon.InitWithMapType(MAP_TYPE.TEMPLE, id);
            }
            var allLocal = UI.allyLocaltionLabel as UILocationLabel;
            allLocal.Init(reinforceTask.targetXy, reinforceTask.kingdom);

            // Any state not listed below keeps the marching text.
            var taskState = LocaleKey.Common_marching;
            switch (reinforceTask.state)
            {
                case ReinforceTask.RallyState.STATE_MARCH:
                    taskState = LocaleKey.Common_marching; //"行军"；
                    break;
                case ReinforceTask.RallyState.STATE_RALLY:
                    taskState = LocaleKey.Common_rallying; //"集结中"; // 待行军
                    break;
                case ReinforceTask.RallyState.STATE_RALLY_WAITING:
                    taskState = LocaleKey.Common_awaiting; // 待机
                    break;
            }
            UIUitls.Set(UI.taskStateLabel, LocaleText(taskState));
            // The target uid is reset from the task data each time the header is drawn, which
            // drops any commander uid set earlier.
            reinforceTargetUid = reinforceTaskData.uid;
            SetTargetControl();
        }

        public void SetReinforceTroops(List<TroopsData> reinforceTroopsDatas)
        {
            // The passed list is stored and sorted in place.
            reinforceTroopsList = reinforceTroopsDatas;
            reinforceTroopsList.Sort((a, b) =>
            {
                // Negating the bool comparison puts the target's own troops first. Ties are
                // ordered by earliest startTime.
                var ret = -(_isReinforceTarget(a.uid).CompareTo(_isReinforceTarget(b.uid)));

                if (ret == 0)
                {
                    ret = a.startTime.CompareTo(b.startTime);
                }
                return ret;
            });
            // The help state is set again now that the list exists, so it can tell whether the
            // user has already helped.
            SetTargetControl();
            UI.troopList.numItems = reinforceTroopsList.Count;
            // Must follow numItems, because the totals are read from the rendered items and not
            // from the data list.
            StatictisSoldiers();

            UI.armyControl.selectedPage = reinforceTroopsList.Count > 0 ? "reinforce" : "none";
        }

        private void SetTargetControl()
        {
            // The user's own target shows "mine". Every other target starts at "noHelp" and may
            // change below.
            if (reinforceTargetUid == data.Data.Inst.User.uid)
            {
                UI.targetControl.SetSelectedPage("mine");
            }
            else
            {
                UI.targetControl.SetSelectedPage("noHelp");
                // A temple with no owning uid offers the replace-commander button instead of help
                // states.
                if (reinforceTargetUid == 0 && reinforceTaskData.targetMapType == 7)
                {
                    UI.replaceTargetButton.visible = true;
                }
                else
                {
                    UI.replaceTargetButton.visible = false;
                    if (reinforceTroopsList != null)
                    {
                        var helped = false;
                        foreach (var reinforce in reinforceTroopsList)
                        {
                            if (reinforce.uid == data.Data.Inst.User.uid)
                            {
                                helped = true;
                                break;
                            }
                        }
                        // At state 0 the page becomes "help" or "helped". In any other state it
                        // only moves to "helped" if the user's troops are present, and otherwise
                        // stays "noHelp".
                        if (reinforceTask.state == 0)
                        {
                            UI.targetControl.selectedPage = helped ? "helped" : "help";
                        }
                        else
                        {
                            if (helped)
                            {
                                UI.targetControl.selectedPage = "helped";
                            }
                        }
                    }
                }

            }
        }

        private void StatictisSoldiers()
        {
            soldierInfoDict.Clear();
            totalReinforceSoldiers = 0;
            // Merges soldier counts over all rendered items. For example, {a:100} and {a:50, b:20}
            // give {a:150, b:20}. Items without a soldierDict add nothing to the total either.
            foreach (var reinforce in UI.troopList.GetChildren())
            {
                var item = reinforce as UIRallyTroopItem;
                if (item.soldierDict != null)
                {
                    foreach (var info in item.soldierDict)
                    {
                        if (soldierInfoDict.ContainsKey(info.Key))
                        {
                            soldierInfoDict[info.Key] += info.Value;
                        }
                        else
                        {
                            soldierInfoDict[info.Key] = info.Value;
                        }
                    }
                    totalReinforceSoldiers += item.totalNumber;
                }
            }
            UIUitls.Set(UI.armyLimit, GameUtils.FormatThousandNumber(totalReinforceSoldiers) + "/" + GameUtils.FormatThousandNumber(reinforceTaskData.maxReinforce));
        }

        private bool _isReinforceTarget(int troopsDataUid)
        {
            return troopsDataUid == reinforceTargetUid;
        }

        /// <summary>
        /// Called from outside with the target's current details. A union castle or temple response
        /// replaces the target uid with its commander, then re-sorts and redraws the list. Any
        /// other type is ignored.
        /// </summary>
        public void SetReinforceTargetInfo(object targetInfo)
        {
            if (targetInfo is UnionCastleInfo)
            {
                var castleInfo = targetInfo as UnionCastleInfo;
                reinforceTargetUid = castleInfo.commanderUid;
                SetReinforceTroops(reinforceTroopsList);
            }
            else if (targetInfo is TempleTroopsResp)
            {
                var temple = targetInfo as TempleTroopsResp;
                reinforceTargetUid = temple.commanderUid;
                SetReinforceTroops(reinforceTroopsList);
            }
        }

        public override void TimeProgress()
        {
            // Updates the task countdown first, then lets every troop row advance its own timer.
            ReinforceTaskTimeProgress();
            var reinforces = UI.troopList.GetChildren();
            foreach (var obj in reinforces)
            {
                var item = (UIRallyTroopItem)obj;
                item.TimeProgress();
            }
        }

        private void ReinforceTaskTimeProgress()
        {
            bool closeOpenedView = false;
            if (reinforceTask != null)
            {
                // The bar is shown at state 0 and while marching. Progress is the elapsed share of
                // the full march. For example, a total of 600 with 150 left gives (600 - 150) *
                // 100 / 600 = 75.
                if (reinforceTask.state == 0 || reinforceTask.state == ReinforceTask.RallyState.STATE_MARCH)
                {
                    UI.rallyCountDownPb.visible = true;
                    var duration = reinforceTask.stateEndTime - GameUtils.NowUTC();
                    if (duration > 0)
                    {
                        var totalMarchTime = reinforceTask.originalEndTime - reinforceTask.stateStartTime;
                        UI.rallyCountDownPb.value = (float)(100 * (totalMarchTime - duration)) / totalMarchTime;
                        UI.rallyCountDownPb.GetChild("value").text = GameUtils.FormatLeftTime(duration);
                    }
                }
                else
                {
                    UI.rallyCountDownPb.visible = false;
                }
                // A task that is no longer in Data has ended, so the view closes.
                var t = data.Data.Inst.ReinforceTaskById(reinforceTask.id);
                if (t == null)
                {
                    closeOpenedView = true;
                }
            }
            if (closeOpenedView || reinforceTask == null)
            {
                UIManager.CloseCurrent();
            }
        }

        protected override DataType[] DataInterests()
        {
            // Only reinforce task changes reach this view; they go to the base handling.
            return new DataType[] { DataType.REINFORCE_TASKS };
        }
    }
}
