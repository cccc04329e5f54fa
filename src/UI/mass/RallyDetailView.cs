/*
 * Shows one rally: its target, its initiator, the troops that joined, soldier totals and a
 * countdown. BeforeData takes the optional target element from the view params and sets up the
 * troop list. SetData looks up the rally by "rallyId", fills the labels, chooses the controller
 * page and requests the troops. AfterData requests the initiator's profile when the viewer is not
 * the initiator, and looks up the map element at the target when none was passed in. The join and
 * close handlers read the shared fields rallyTask, totalRallySoldiers and initiateUserInfo. The
 * timer closes the view once Data no longer has the rally.
 */
using FairyGUI;
using System;
using System.Collections.Generic;
using UI.castle;
using UnityEngine;
using nornera.proto;
using data;
using UI.military;
using config;

namespace UI.mass
{

    public class RallyDetailView : BaseView<UIRallyDetail>
    {

        /// <summary>
        /// Troops from the server response, sorted with the initiator first and then by start time.
        /// The list renderer reads this by index.
        /// </summary>
        private List<nornera.proto.TroopsData> rallyTroopsList;
        private nornera.proto.RallyTask rallyTask;
        /// <summary>
        /// Set only by the profile response in AfterData. It stays null when the viewer is the
        /// initiator, which makes the join handler return early.
        /// </summary>
        private nornera.proto.UserInfo initiateUserInfo;
        /// <summary>
        /// Per-key soldier sums across all troop items, rebuilt by StatictisSoldiers and shown in
        /// the army info popup.
        /// </summary>
        private Dictionary<String, int> soldierInfoDict;
        /// <summary>
        /// Sum of the items' totalNumber. The join check, the close check and the army label
        /// compare it with the rally's limits.
        /// </summary>
        private int totalRallySoldiers;
        /// <summary>
        /// Holds one of WorldCastle, WorldBarbarian, WorldUnionCastle, WorldVortex or WorldTemple,
        /// or null until one is found.
        /// </summary>
        private System.Object enemyElementInfo;

        private void HandleListItemRenderer(int index, FairyGUI.GObject item)
        {
            // An index past the list is ignored. The controller's selected page is passed so each
            // item can match the viewer's role.
            if (rallyTroopsList != null && index < rallyTroopsList.Count)
            {
                nornera.proto.TroopsData troopData = rallyTroopsList[index];
                UIRallyTroopItem rallyTroopItem = (UIRallyTroopItem)item;
                rallyTroopItem.InitWithTroops(troopData, rallyTask.id, _isSponsor(troopData.uid), UI.owner.selectedPage);
            }
        }

        protected override UIRallyDetail InitUI()
        {
            return UIRallyDetail.CreateInstance();
        }

        protected override void Handle()
        {
            RegisterButton(UI.cancelBtn, CommandType.CANCEL_RALLY, ViewParam);

            // When the server's usedTroopsNum differs from the local total, an open MassView
            // reloads so its counts agree with this screen.
            UI.closeButton.onClick.Add(() =>
            {
                if (rallyTask != null && rallyTask.usedTroopsNum != totalRallySoldiers)
                {
                    MassView view = UIManager.GetOpenedView<MassView>();
                    if (view != null)
                    {
                        view.RefreshListData();
                    }
                }
            });

            UI.joinBtn.onClick.Set(() =>
            {
                // Joining needs the initiator's profile to be loaded and the troops check on the
                // initiator's coordinates to pass.
                if (initiateUserInfo == null || !TroopsCommon.Inst.CheckTroopsQueueAndFaraway(initiateUserInfo.xy)) return;

                // A rally already at or over maxTroopsNum reports RALLY_SOLDIERS_FULL and opens
                // nothing.
                if (totalRallySoldiers >= rallyTask.maxTroopsNum)
                {
                    UIManager.ReportNetError(nornera.proto.RetCode.RALLY_SOLDIERS_FULL);
                    return;
                }

                Params viewparam = ViewParam;
                viewparam["task"] = nornera.proto.MarchTroopReq.TroopTask.TASK_RALLY;
                // Remaining capacity; a max of 50000 with 32000 joined passes 18000.
                viewparam["rallyLeftTroopsNum"] = rallyTask.maxTroopsNum - totalRallySoldiers;
                if (initiateUserInfo != null)
                {
                    viewparam["targetXy"] = initiateUserInfo.xy;
                }

                // True for every target map type except 3 and 8.
                viewparam["militaryAct"] = rallyTask.targetMapType != 3 && rallyTask.targetMapType != 8;
                viewparam["targetMapType"] = (nornera.proto.MapType)rallyTask.targetMapType;
                UIManager.OpenFull<MarchView>(viewparam);
            });

            UI.soldierStatisticBtn.onClick.Set((context) =>
            {
                // The clicked button serves as the anchor the popup is placed against.
                GObject initiator = (GObject)context.sender;

                UIArmyInfoPopup viewpopup = UIArmyInfoPopup.CreateInstance();
                viewpopup.Init(soldierInfoDict);
                Popup(viewpopup, initiator);
            });
        }

        protected override void BeforeData()
        {
            UI.backImg.icon = UIUitls.LoadJpg("mass", "img_mass_rally");

            // May be absent. AfterData then fetches the element at the rally target.
            enemyElementInfo = ViewParam.GetObject("elementInfo");

            // Created here so that StatictisSoldiers can clear and refill it.
            soldierInfoDict = new Dictionary<String, int>();
            UIUitls.SetList(UI.troopList, HandleListItemRenderer, (context) =>
            {

                // Clicking a troop row expands or collapses it.
                UIRallyTroopItem troopItem = (UIRallyTroopItem)context.data;
                troopItem.IsExtend = !troopItem.IsExtend;
            });

            // Draws the target right away when it came in the params; otherwise it is drawn after
            // the map lookup in AfterData.
            SetEnemyInfo();
        }


        private void SetEnemyInfo()
        {

            // Only the five types below are drawn; any other object gets just the red icon
            // background, and null draws nothing.
            if (enemyElementInfo != null)
            {
                UIPlayerIcon iconItem = (UIPlayerIcon)UI.enemyIcon;
                iconItem.BgColor = "red";

                if (enemyElementInfo is nornera.proto.WorldCastle)
                {
                    nornera.proto.WorldCastle worldCastleData = enemyElementInfo as nornera.proto.WorldCastle;

                    iconItem.InitWithLeader(worldCastleData.leader, worldCastleData.lockedFigure);

                    // Castles show the tag in brackets before the name, as in "[TAG]Name".
                    UIUitls.Set(UI.enemyNameLabel, GameUtils.FormatStr("[{0}]{1}", worldCastleData.tag, worldCastleData.name));
                }
                else if (enemyElementInfo is nornera.proto.WorldBarbarian)
                {
                    nornera.proto.WorldBarbarian worldCastleData = enemyElementInfo as nornera.proto.WorldBarbarian;
                    iconItem.InitWithMapType(MAP_TYPE.BARBARIAN, null);

                    UIUitls.Set(UI.enemyNameLabel, GameUtils.FormatStr("Lv.{0} {1}", worldCastleData.level, LocaleText(LocaleKey.Common_barbarian)));
                }
                else if (enemyElementInfo is nornera.proto.WorldUnionCastle)
                {
                    iconItem.InitWithMapType(MAP_TYPE.UNION_CASTLE, null);

                    // Map type names are keyed by the numeric map type written as a string.
                    String unionCastleKey = ((int)MAP_TYPE.UNION_CASTLE).ToString();

                    UIUitls.Set(UI.enemyNameLabel, config.Config.Inst.MapTypeNameHash[unionCastleKey].Name);
                }
                else if (enemyElementInfo is nornera.proto.WorldVortex)
                {
                    iconItem.InitWithMapType(MAP_TYPE.VORTEX, null);

                    String unionCastleKey = ((int)MAP_TYPE.VORTEX).ToString();

                    UIUitls.Set(UI.enemyNameLabel, config.Config.Inst.MapTypeNameHash[unionCastleKey].Name);
                }
                else if (enemyElementInfo is nornera.proto.WorldTemple)
                {
                    nornera.proto.WorldTemple worldTempleData = enemyElementInfo as nornera.proto.WorldTemple;
                    iconItem.InitWithMapType(MAP_TYPE.TEMPLE, worldTempleData.tid);

                    // Temple names come from config by tid, so tid must exist in TempleHash.
                    config.Temple templeData = config.Config.Inst.TempleHash[worldTempleData.tid];
                    UIUitls.Set(UI.enemyNameLabel, templeData.Name);
                }
            }
        }

        protected override void SetData()
        {
            int id = ViewParam.GetInt("rallyId");
            // If the rally is not in Data, nothing is drawn here, and the first timer tick closes
            // the view.
            rallyTask = Data.Inst.RallyTaskById(id);
            if (rallyTask != null)
            {
                (UI.enemyLocaltionLabel as UILocationLabel).Init(rallyTask.targetXy, rallyTask.kingdom);

                // The limit group appears only when responders have reached the player cap, shown
                // for example as "5/5".
                UI.playerLimitGp.visible = rallyTask.respondNumber >= rallyTask.maxPlayerNum;
                if (UI.playerLimitGp.visible)
                {
                    UIUitls.Set(UI.playerLimit, rallyTask.respondNumber + "/" + rallyTask.maxPlayerNum);
                }

                // The initiator sees their own icon and city location under page "mine". Everyone
                // else starts on "nojoin", which SetRallyTroops may change once the troops arrive.
                if (rallyTask.initiateUid == data.Data.Inst.User.uid)
                {
                    UIPlayerIcon iconItem = (UIPlayerIcon)UI.allyUserIcon;
                    iconItem.BgColor = "blue";
                    iconItem.InitSelf();

                    UIUitls.Set(UI.initiateUsername, data.Data.Inst.User.name);
                    (UI.allyLocaltionLabel as UILocationLabel).Init(data.Data.Inst.City.xy, data.Data.Inst.City.kingdom);
                    UI.owner.selectedPage = "mine";
                }
                else
                {
                    UI.owner.selectedPage = "nojoin";
                }

                // States other than the three cases show the marching text.
                LocaleKey stateLocaleKey = LocaleKey.Common_marching;
                switch (rallyTask.state)
                {
                    case nornera.proto.RallyTask.RallyState.STATE_MARCH:
                        stateLocaleKey = LocaleKey.Common_marching;
                        break;

                    case nornera.proto.RallyTask.RallyState.STATE_RALLY:
                        stateLocaleKey = LocaleKey.Common_rallying;
                        break;

                    case nornera.proto.RallyTask.RallyState.STATE_RALLY_WAITING:
                        stateLocaleKey = LocaleKey.Common_awaiting;
                        break;
                }
                UIUitls.Set(UI.taskStateLabel, LocaleText(stateLocaleKey));

                // Fills the countdown now instead of waiting for the first tick.
                RallyTaskTimeProgress();
                GetRallyTroops();
            }
        }

        private void GetRallyTroops()
        {
            // Asynchronous: the list stays empty until the response, and a response without troops
            // leaves it unchanged.
            if (rallyTask != null && rallyTask.id > 0)
            {
                GetRallyTroopsReq getTroopsReq = new GetRallyTroopsReq();
                getTroopsReq.rallyId = rallyTask.id;
                HandleProcess((short)MsgId.ID_GET_RALLY_TROOPS, ProtoUtils.ToArray(getTroopsReq), (byte[] pbByteArray) =>
                {
                    GetRallyTroopsResp getTroopsResp = ProtoUtils.ParseFrom<GetRallyTroopsResp>(pbByteArray);
                    if (getTroopsResp.code == RetCode.SUCCESS)
                    {
                        if (getTroopsResp.troopsDatas != null)
                        {
                            SetRallyTroops(getTroopsResp.troopsDatas);

                        }
                    }
                    else
                    {
                        ReportNetError(getTroopsResp.code);
                    }
                });
            }
        }

        public void SetRallyTroops(List<nornera.proto.TroopsData> rallyTroopsDatas)
        {
            // The response list itself is sorted in place and kept, with no copy made.
            rallyTroopsList = rallyTroopsDatas;
            rallyTroopsList.Sort((nornera.proto.TroopsData a, nornera.proto.TroopsData b) =>
            {
                // Negating the bool comparison puts the initiator (true) first, and ties go by
                // earlier startTime. An initiator who started at 200 and others at 100 and 150
                // give the order 200, 100, 150.
                int sortResult = -_isSponsor(a.uid).CompareTo(_isSponsor(b.uid));
                if (sortResult == 0)
                {
                    sortResult = a.startTime.CompareTo(b.startTime);
                }
                return sortResult;
            });

            // Only non-initiators are reassigned. While marching, the viewer gets "joined" or
            // "other". In other states the viewer gets "joined" only if their uid is present, and
            // otherwise stays on "nojoin".
            if (UI.owner.selectedPage == "nojoin")
            {
                bool inRally = false;
                foreach (nornera.proto.TroopsData troopData in rallyTroopsList)
                {
                    if (troopData.uid == Data.Inst.User.uid)
                    {
                        inRally = true;
                        break;
                    }
                }

                if (rallyTask.state == nornera.proto.RallyTask.RallyState.STATE_MARCH)
                {
                    UI.owner.selectedPage = inRally ? "joined" : "other";
                }
                else
                {
                    if (inRally)
                    {
                        UI.owner.selectedPage = "joined";
                    }
                }
            }

            // The totals below are read from the rendered list children, so numItems must be set
            // before StatictisSoldiers runs.
            UI.troopList.numItems = rallyTroopsList.Count;
            StatictisSoldiers();
        }

        private bool _isSponsor(int uid)
        {
            // Needs rallyTask to be set, which holds for the sort and renderer calls made after
            // SetData.
            return uid == rallyTask.initiateUid;
        }

        /// <summary>
        /// Totals come from the list item components, not from rallyTroopsList. An item without
        /// soldierDict adds neither its soldiers nor its totalNumber.
        /// </summary>
        private void StatictisSoldiers()
        {
            soldierInfoDict.Clear();
            totalRallySoldiers = 0;

            foreach (FairyGUI.GObject item in UI.troopList.GetChildren())
            {
                UIRallyTroopItem troopItem = item as UIRallyTroopItem;
                if (troopItem.soldierDict != null)
                {
                    foreach (KeyValuePair<string, int> i in troopItem.soldierDict)
                    {
                        if (soldierInfoDict.ContainsKey(i.Key))
                        {
                            soldierInfoDict[i.Key] += i.Value;
                        }
                        else
                        {
                            soldierInfoDict[i.Key] = i.Value;
                        }
                    }
                    totalRallySoldiers += troopItem.totalNumber;
                }
            }

            // Shown as thousand-formatted "current/max".
            UIUitls.Set(UI.armyLimit, GameUtils.FormatThousandNumber(totalRallySoldiers) + "/" + GameUtils.FormatThousandNumber(rallyTask.maxTroopsNum));
        }

        protected override void AfterData()
        {
            // Every page except "mine" needs the initiator's name, icon and location from the
            // server.
            if (UI.owner.selectedPage != "mine" && rallyTask != null)
            {
                LoadUserInfoReq getUserInfoReq = new LoadUserInfoReq();
                getUserInfoReq.searchUid = rallyTask.initiateUid;
                HandleProcess((short)MsgId.ID_LOAD_USER_INFO, ProtoUtils.ToArray(getUserInfoReq), (byte[] pbByteArray) =>
                {
                    LoadUserInfoResp loadUserInfoResp = ProtoUtils.ParseFrom<LoadUserInfoResp>(pbByteArray);
                    if (loadUserInfoResp.code == RetCode.SUCCESS)
                    {
                        initiateUserInfo = loadUserInfoResp.userInfo;
                        UIPlayerIcon iconItem = (UIPlayerIcon)UI.allyUserIcon;
                        iconItem.BgColor = "blue";
                        iconItem.InitWithUserRole(initiateUserInfo);

                        UIUitls.Set(UI.initiateUsername, initiateUserInfo.userName);
                        (UI.allyLocaltionLabel as UILocationLabel).Init(initiateUserInfo.xy, initiateUserInfo.kingdom);
                    }
                    else
                    {
                        ReportNetError(loadUserInfoResp.code);
                    }
                });
            }

            // The map lookup runs only when the params gave no target element.
            if (rallyTask != null && enemyElementInfo == null)
            {
                GetPureMapElementsReq getMapElementsReq = new GetPureMapElementsReq();
                getMapElementsReq.kingdom = data.Data.Inst.City.kingdom;
                getMapElementsReq.xys.Add(rallyTask.targetXy);

                HandleProcess((short)MsgId.ID_GET_PURE_MAP_ELEMENTS, ProtoUtils.ToArray(getMapElementsReq), (byte[] pbByteArray) =>
                {
                    GetPureMapElementsResp getMapElementsResp = ProtoUtils.ParseFrom<GetPureMapElementsResp>(pbByteArray);
                    if (getMapElementsResp.code == RetCode.SUCCESS)
                    {
                        // The categories are scanned in order, and a later match overwrites an
                        // earlier one. If several kinds share the target coordinate, the last
                        // match wins, with temples checked last.
                        if (getMapElementsResp.worldCastles != null && getMapElementsResp.worldCastles.Count > 0)
                        {
                            foreach (nornera.proto.WorldCastle worldCastleData in getMapElementsResp.worldCastles)
                            {
                                if (worldCastleData.xy == rallyTask.targetXy)
                                {
                                    enemyElementInfo = worldCastleData;
                                    break;
                                }
                            }
                        }

                        if (getMapElementsResp.worldBarbarians != null && getMapElementsResp.worldBarbarians.Count > 0)
                        {
                            foreach (nornera.proto.WorldBarbarian worldBarbarianData in getMapElementsResp.worldBarbarians)
                            {
                                if (worldBarbarianData.xy == rallyTask.targetXy)
                                {
                                    enemyElementInfo = worldBarbarianData;
                                    break;
                                }
                            }
                        }

                        if (getMapElementsResp.worldUnionCastles != null && getMapElementsResp.worldUnionCastles.Count > 0)
                        {
                            foreach (nornera.proto.WorldUnionCastle worldCastleData in getMapElementsResp.worldUnionCastles)
                            {
                                if (worldCastleData.xy == rallyTask.targetXy)
                                {
                                    enemyElementInfo = worldCastleData;
                                    break;
                                }
                            }
                        }

                        if (getMapElementsResp.worldVortexs != null && getMapElementsResp.worldVortexs.Count > 0)
                        {
                            foreach (nornera.proto.WorldVortex worldCastleData in getMapElementsResp.worldVortexs)
                            {
                                if (worldCastleData.xy == rallyTask.targetXy)
                                {
                                    enemyElementInfo = worldCastleData;
                                    break;
                                }
                            }
                        }

                        if (getMapElementsResp.worldTemples != null && getMapElementsResp.worldTemples.Count > 0)
                        {
                            foreach (nornera.proto.WorldTemple worldTempleData in getMapElementsResp.worldTemples)
                            {
                                // Temples are matched by their configured X and Y encoded with
                                // EncodeLocation, not by a coordinate on the response entry.
                                config.Temple templeData = config.Config.Inst.TempleHash[worldTempleData.tid];
                                int templeXy = GameUtils.EncodeLocation(templeData.X, templeData.Y);
                                if (templeXy == rallyTask.targetXy)
                                {
                                    enemyElementInfo = worldTempleData;
                                    break;
                                }
                            }
                        }

                        // Redraws the target now that enemyElementInfo may be set.
                        SetEnemyInfo();
                    }
                    else
                    {
                        ReportNetError(getMapElementsResp.code);
                    }
                });
            }
        }

        public override void TimeProgress()
        {
            // Each tick updates the rally countdown first and then each troop row's own timer.
            RallyTaskTimeProgress();

            FairyGUI.GObject[] itemList = UI.troopList.GetChildren();
            foreach (FairyGUI.GObject itemObj in itemList)
            {
                UIRallyTroopItem rallyTroopItem = (UIRallyTroopItem)itemObj;
                rallyTroopItem.TimeProgress();
            }
        }

        /// <summary>
        /// The countdown shows only in STATE_MARCH. Progress runs from stateStartTime to
        /// originalEndTime, and the time left runs to stateEndTime. With start 1000, original end
        /// 1600, stateEndTime 1500 and now 1300, 200 seconds are left and the bar reads 100*400/600
        /// ≈ 66.7. Once no time is left, the bar keeps its last value.
        /// </summary>
        private void RallyTaskTimeProgress()
        {
            bool needClosed = false;

            if (rallyTask != null)
            {
                if (rallyTask.state == nornera.proto.RallyTask.RallyState.STATE_MARCH
                     || rallyTask.state == nornera.proto.RallyTask.RallyState.STATE_MARCH
                     )
                {

                    UI.rallyCountDownPb.visible = true;
                    int leftTime = rallyTask.stateEndTime - GameUtils.NowUTC();
                    if (leftTime > 0)
                    {
                        int originTotalTime = rallyTask.originalEndTime - rallyTask.stateStartTime;
                        UI.rallyCountDownPb.value = 100 * (originTotalTime - leftTime) / (float)originTotalTime;

                        UI.rallyCountDownPb.GetChild("value").text = GameUtils.FormatLeftTime(leftTime);
                    }
                }
                else
                {
                    UI.rallyCountDownPb.visible = false;
                }

                // Re-reading Data on each tick detects a rally that has been removed; the view
                // then closes.
                nornera.proto.RallyTask updatedRallyTask = Data.Inst.RallyTaskById(rallyTask.id);
                if (updatedRallyTask == null)
                {
                    needClosed = true;
                }
            }

            if (needClosed || rallyTask == null)
            {
                UIManager.CloseCurrent();
            }
        }

        protected override DataType[] DataInterests()
        {
            // Only rally task changes are requested for this view.
            return new DataType[] { DataType.RALLY_TASKS };
        }
    }
}
