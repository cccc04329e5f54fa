/*
 * Shows the alliance rally and reinforcement lists in two tabs. The rally row renderer fills each
 * row from cached user and target info and queues any misses in uidRequests and targetXyRequests.
 * After numItems is set, SetRallyTaskTab sends one batched request per queue and, on success,
 * fills the cache and patches the rows already rendered. The reinforcement tab fetches per-task
 * details and sets the list length only after the reply fills reinforceTaskDataDict. Rally or
 * reinforce data changes rebuild everything through SetData, while building changes only redo the
 * rally capacity label.
 */
using nornera.proto;
using FairyGUI;
using System.Collections.Generic;
using UI.components;
using System.Linq;
using config;
using manager;
using data;

namespace UI.mass
{
    public class MassView : BaseView<UIMass>
    {
        /// <summary>
        /// Set once RedDot4Tab has chosen the starting tab, so later refreshes keep the user's tab.
        /// </summary>
        private bool initTab;
        /// <summary>
        /// Initiator profiles by uid, filled from LOAD_USERS_INFO replies and kept across
        /// refreshes.
        /// </summary>
        Dictionary<int, UserInfo> userInfoDict;
        /// <summary>
        /// Uids met while rendering that had no cached profile; as a set, each uid is requested
        /// once per batch.
        /// </summary>
        HashSet<int> uidRequests;

        /// <summary>
        /// Target map elements keyed by encoded xy. Values are WorldCastle, WorldBarbarian,
        /// WorldUnionCastle, WorldVortex or WorldTemple objects.
        /// </summary>
        Dictionary<int, object> targetInfoDict;
        /// <summary>
        /// Pending target lookups keyed by rally id, with the target xy as the value; the values
        /// form the next request.
        /// </summary>
        Dictionary<int, int> targetXyRequests;


        /// <summary>
        /// Rallies in the city's kingdom; row index N shows entry N.
        /// </summary>
        private List<RallyTask> validRallyTaskList;
        /// <summary>
        /// Reinforce details by reinforce id, rebuilt on each visit to the assist tab.
        /// </summary>
        private Dictionary<int, ReinforceTaskData> reinforceTaskDataDict;

        private void HandleListItemRenderer(int index, GObject item)
        {
            RallyTask rallyTask = validRallyTaskList[index];

            UIRallyAttckItem rallyAttckItem = (UIRallyAttckItem)item;
            rallyAttckItem.InitWithRallyTask(rallyTask);

            int uid = rallyTask.initiateUid;
            // The player's own rallies need no profile lookup.
            if (uid != Data.Inst.User.uid)
            {
                UserInfo userInfo;
                userInfoDict.TryGetValue(uid, out userInfo);
                if (userInfo != null)
                {
                    rallyAttckItem.SetUserInfo(userInfo);
                }
                else
                {
                    uidRequests.Add(uid);
                }
            }

            object targetInfo;
            targetInfoDict.TryGetValue(rallyTask.targetXy, out targetInfo);
            if (targetInfo != null)
            {
                rallyAttckItem.SetTargetInfo(targetInfo);
            }
            else
            {
                // Because the key is the rally id, two rallies on the same xy add that xy to the
                // request twice.
                targetXyRequests[rallyTask.id] = rallyTask.targetXy;
            }
        }

        private void HandleAssistListItem(int index, GObject item)
        {
            UIAssistDefenceItem assistDefenceItem = (UIAssistDefenceItem)item;
            // Rows index Data.Inst.ReinforceTasks directly; a task without a detail entry is left
            // uninitialised.
            ReinforceTask rt = Data.Inst.ReinforceTasks[index];
            ReinforceTaskData reinforceTaskData;
            if (reinforceTaskDataDict.TryGetValue(rt.id, out reinforceTaskData))
            {
                assistDefenceItem.InitWithData(rt, reinforceTaskData);
            }
        }

        protected override UIMass InitUI()
        {
            return UIMass.CreateInstance();
        }

        protected override void Handle()
        {
            UI.tabControl.onChanged.Add(OnTabChange);
        }

        protected override void BeforeData()
        {
			UI.backRallyImg.icon = UIUitls.LoadJpg("mass", "img_mass_rally");
			UI.backAssistImg.icon = UIUitls.LoadJpg("mass", "img_mass_assist");
            SpineManager.Inst.AddSpine2UI(UI.vsHolder, "Spines/VsEffect", new UnityEngine.Vector3(86f, 86f, 86f), new UnityEngine.Vector3(35f, -35f, 1000f));
            userInfoDict = new Dictionary<int, UserInfo>();
            uidRequests = new HashSet<int>();

            targetInfoDict = new Dictionary<int, object>();
            targetXyRequests = new Dictionary<int, int>();

            reinforceTaskDataDict = new Dictionary<int, ReinforceTaskData>();

            UIUitls.SetList(UI.taskList, HandleListItemRenderer, (EventContext context) =>
            {
                UIRallyAttckItem rallyAttckItem = (UIRallyAttckItem)context.data;
                // Opens the rally detail with the rally id and the element info held by the row.
                Params param = new Params { { "rallyId", rallyAttckItem.rallyTask.id },
                    {"elementInfo",rallyAttckItem.ElementInfo}
                };
                UIManager.OpenFull<RallyDetailView>(param);
            }, false);


            UIUitls.SetList(UI.allyBattleList, HandleAssistListItem, (EventContext context) =>
            {
                UIAssistDefenceItem assistDefenceItem = (UIAssistDefenceItem)context.data;
                Params param = new Params { { "reinforceId", assistDefenceItem.reinforceTask.id },{ "reinforceTaskData",assistDefenceItem.reinforceTaskData} };
                UIManager.OpenFull<AssistDefDetailView>(param);
            }, false);

            SetRallyLimit();
        }

        protected override void SetData()
        {
            // The badges run first so the starting tab is chosen before OnTabChange reads the
            // selected page.
            RedDot4Tab();

            OnTabChange();
        }

        private void RedDot4Tab()
        {
            // Without an alliance, no badges are set and no starting tab is picked.
            if (Data.Inst.User.unionId <= 0)
            {
                return;
            }
            // Counts rallies with the same kingdom filter that SetRallyTaskTab uses.
            int beAttacke = 0;
            foreach (RallyTask rallyTask in Data.Inst.RallyTasks)
            {
                if (rallyTask.kingdom == Data.Inst.City.kingdom)
                {
                    beAttacke += 1;
                }
            }

            // The beAttackedTab badge shows the rally count and the attackTab badge shows the
            // reinforce count. The rally lambda returns the count computed in this call.
            Badge(UI.beAttackedTab.GetChild("redDotPos"), () => { return beAttacke; });
            Badge(UI.attackTab.GetChild("redDotPos"), () => { return Data.Inst.ReinforceTasks.Count; });

            if (!initTab)
            {
                //没有集结任务而有援助任务时，切到援助页
                if (beAttacke == 0 && Data.Inst.ReinforceTasks.Count > 0)
                {
                    UI.tabControl.SetSelectedPage("assist");
                }
                else
                {
                    UI.tabControl.SetSelectedPage("rally");
                }
                initTab = true;
            }
        }

        private void OnTabChange()
        {
            SetTypeTabStyle();
            if (UI.tabControl.selectedPage.Equals("rally"))
            {
                SetRallyTaskTab();
            }
            else
            {
                SetAssitDefenceTab();
            }
        }

        /// <summary>
        /// 设置打和被打的切换按钮的相应样式
        /// </summary>
        private void SetTypeTabStyle()
        {
            // The selected tab's title is drawn at size 24 and the other at 22.
            UI.attackTab.titleFontSize = UI.attackTab.selected ? 24 : 22;
            UI.beAttackedTab.titleFontSize = UI.beAttackedTab.selected ? 24 : 22;
        }

        private void SetRallyTaskTab()
        {
            validRallyTaskList = Data.Inst.RallyTasks.FindAll(rallyTask =>
                    Data.Inst.City.kingdom.Equals(rallyTask.kingdom)).ToList();
            UI.stateShow.selectedPage = validRallyTaskList.Count > 0 ? "army" : "none";
            // Rendering here runs HandleListItemRenderer, which fills uidRequests and
            // targetXyRequests just before they are checked below.
            UI.taskList.numItems = validRallyTaskList.Count;

            if (uidRequests.Count > 0)
            {
                LoadUsersInfoReq req = new LoadUsersInfoReq();
                foreach (int uid in uidRequests)
                {
                    req.searchUids.Add(uid);
                }
                // The queue is cleared before the reply arrives, so a uid whose request fails is
                // queued again when its row is next rendered without a profile.
                uidRequests.Clear();
                HandleProcess((short)MsgId.ID_LOAD_USERS_INFO, ProtoUtils.ToArray<LoadUsersInfoReq>(req), delegate (byte[] pbByteArray)
                {
                    LoadUsersInfoResp resp = ProtoUtils.ParseFrom<LoadUsersInfoResp>(pbByteArray);
                    if (resp.code == 0)
                    {
                        foreach (UserInfo userInfo in resp.userInfos)
                        {
                            userInfoDict[userInfo.uid] = userInfo;
                        }
                        // Patches rows already on screen; rows rendered later read the cache in
                        // HandleListItemRenderer.
                        SetListUserInfo();
                    }
                    else
                    {
                        ReportNetError(resp.code);
                    }
                });

            }
            if (targetXyRequests.Count > 0)
            {
                GetPureMapElementsReq req = new GetPureMapElementsReq() { kingdom = Data.Inst.City.kingdom };
                foreach (int tempxy in targetXyRequests.Values)
                {
                    req.xys.Add(tempxy);
                }
                HandleProcess((short)MsgId.ID_GET_PURE_MAP_ELEMENTS, ProtoUtils.ToArray<GetPureMapElementsReq>(req), delegate (byte[] pbByteArray)
                {

                    GetPureMapElementsResp resp = ProtoUtils.ParseFrom<GetPureMapElementsResp>(pbByteArray);
                    if (resp.code == 0)
                    {
                        if (resp.worldCastles != null && resp.worldCastles.Count > 0)
                        {
                            foreach (WorldCastle wc in resp.worldCastles)
                            {
                                targetInfoDict[wc.xy] = wc;
                            }
                        }
                        if (resp.worldBarbarians != null && resp.worldBarbarians.Count > 0)
                        {
                            foreach (WorldBarbarian wb in resp.worldBarbarians)
                            {
                                targetInfoDict[wb.xy] = wb;
                            }
                        }
                        if (resp.worldUnionCastles != null && resp.worldUnionCastles.Count > 0)
                        {
                            foreach (WorldUnionCastle wuc in resp.worldUnionCastles)
                            {
                                targetInfoDict[wuc.xy] = wuc;
                            }
                        }
                        if (resp.worldVortexs != null && resp.worldVortexs.Count > 0)
                        {
                            foreach (WorldVortex wv in resp.worldVortexs)
                            {
                                targetInfoDict[wv.xy] = wv;
                            }
                        }
                        if (resp.worldTemples != null && resp.worldTemples.Count > 0)
                        {
                            foreach (WorldTemple wt in resp.worldTemples)
                            {
                                // Temples are keyed by the coordinates configured in TempleHash,
                                // encoded with EncodeLocation, rather than by an xy on the reply.
                                Temple temple = Config.Inst.TempleHash [wt.tid];
                                int tempXY = GameUtils.EncodeLocation (temple.X, temple.Y);
                                targetInfoDict [tempXY] = wt;
                            }
                        }

                        // The target queue is cleared only on success, so a failed lookup is sent
                        // again on the next refresh.
                        targetXyRequests.Clear();
                        SetListTargetInfo();
                    }
                    else
                    {
                        ReportNetError(resp.code);
                    }
                });
            }
        }

        public void SetListUserInfo()
        {
            GObject[] items = UI.taskList.GetChildren();
            foreach (GObject i in items)
            {
                UIRallyAttckItem rallyAttckItem = (UIRallyAttckItem)i;
                // Rows that already have a profile set are skipped.
                if (rallyAttckItem.rallyTask != null && !rallyAttckItem.isSetUser)
                {
                    int uid = rallyAttckItem.rallyTask.initiateUid;
                    UserInfo userInfo;
                    userInfoDict.TryGetValue(uid, out userInfo);
                    if (userInfo != null)
                    {
                        rallyAttckItem.SetUserInfo(userInfo);
                    }

                }
            }
        }

        private void SetListTargetInfo()
        {
            GObject[] items = UI.taskList.GetChildren();
            foreach (GObject i in items)
            {
                UIRallyAttckItem rallyAttckItem = (UIRallyAttckItem)i;
                if (rallyAttckItem.rallyTask != null)
                {
                    int xy = rallyAttckItem.rallyTask.targetXy;
                    object temp;
                    targetInfoDict.TryGetValue(xy, out temp);
                    if (temp != null)
                    {
                        rallyAttckItem.SetTargetInfo(temp);
                    }

                }
            }
        }

        private void SetRallyLimit()
        {
            int level = BuildingCommon.Inst.GetBuildingMaxLevel(Config.Inst.BuildingIds.MassId);
            // Indexed by level minus one, so level 1 uses the first entry; level 0 would index -1
            // and throw.
            MassUpgrade mu = Config.Inst.MassUpgradeList[level - 1];
            UIUitls.Set(UI.armyLimit, mu.RallyCapacity);
        }

        private void SetAssitDefenceTab()
        {
            // The page is chosen from the local task count before the reply arrives.
            UI.stateShow.selectedPage = Data.Inst.ReinforceTasks.Count > 0 ? "army" : "none";
            // Cleared before the request so details from an earlier visit are not reused.
            reinforceTaskDataDict.Clear();

            GetReinforceTaskReq req = new GetReinforceTaskReq();
            HandleProcess((short)MsgId.ID_GET_REINFORCE_TASK, ProtoUtils.ToArray<GetReinforceTaskReq>(req), delegate (byte[] pbByteArray)
            {
                GetReinforceTaskResp resp = ProtoUtils.ParseFrom<GetReinforceTaskResp>(pbByteArray);
                if (resp.code == 0)
                {
                    if (resp.reinforceTaskDatas != null)
                    {
                        foreach (ReinforceTaskData reinforceTaskData in resp.reinforceTaskDatas)
                        {
                            // Add throws if the reply repeats a reinforce id.
                            reinforceTaskDataDict.Add(reinforceTaskData.reinforceId, reinforceTaskData);
                        }
                        // The list length is set only after a successful reply with details; on an
                        // error code the list is not redrawn.
                        UI.allyBattleList.numItems = Data.Inst.ReinforceTasks.Count;
                    }
                }
                else
                {
                    ReportNetError(resp.code);
                }
            });

        }

        public override void TimeProgress()
        {
            // Forwards TimeProgress to every rendered row in both lists, including the tab that is
            // not shown.
            GObject[] items = UI.taskList.GetChildren();
            foreach (GObject i in items)
            {
                UIRallyAttckItem rallyAttckItem = (UIRallyAttckItem)i;
                rallyAttckItem.TimeProgress();
            }

            GObject[] items2 = UI.allyBattleList.GetChildren();
            foreach (GObject i in items2)
            {
                UIAssistDefenceItem assistDefenceItem = (UIAssistDefenceItem)i;
                assistDefenceItem.TimeProgress();
            }
        }

        public void RefreshListData()
        {
            // Reloads only the current tab; the badges and the starting-tab choice are not redone.
            OnTabChange();
        }

        protected override DataType[] DataInterests()
        {
            return new DataType[] { DataType.RALLY_TASKS, DataType.REINFORCE_TASKS, DataType.BUILDINGS };
        }

        protected override void HandleDataChange(DataType dataType)
        {
            switch (dataType)
            {
                case DataType.BUILDINGS:
                    // Building changes can alter the rally building level, so only the capacity
                    // label is redone.
                    RegisterDataHandler(SetRallyLimit);
                    break;
                default:
                    RegisterDataHandler(SetData);
                    break;
            }
        }
    }
}
