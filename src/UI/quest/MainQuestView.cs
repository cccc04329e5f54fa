/*
 * Drives a quest screen with three tabs: lord quests, which are task categories with a reward
 * preview, and two sets of timed quests, "interior" and "union". BeforeData picks the opening tab
 * from the "tab" view parameter, and the tab buttons wired in Handle switch pages and reload that
 * tab's data. On the lord path, RefreshLordTaskData reads the category-to-task dictionary from
 * QuestCommon, settles the selection held in the static lordSelectIndex/selectCate pair, and fills
 * the reward lists through InitRewardList(string). On the timed path, RefreshCdList loads
 * cdQuestIdList, InitCdQuestList renders it, and InitRewardList(TimeTask) shows the selected
 * task's rewards. TimeProgress ticks countdowns and tab badges, and data-change notifications
 * re-run the matching refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using data;
using FairyGUI;
using UI.components;
using UnityEngine;
using UnityEngine.Purchasing;

namespace UI.quest
{
    /// <summary>
    /// PageState switches between "LordQuest", "CDQuest", "JoinGuild" and "Finish"; SelectState
    /// marks the highlighted tab as "LordQuest", "admin" or "union".
    /// </summary>
    public class MainQuestView : BaseView<UIMainQuest>
    {
        public MainQuestView() 
        {
            
        }

        /// <summary>
        /// Stays true until the first lord refresh has scrolled the category list to the top; later
        /// refreshes keep the scroll position.
        /// </summary>
        private bool first = true;
        
        /// <summary>
        /// Static, so the selection outlives this instance; it is written through ClearSelectFlag
        /// and reset in BeforeData each time the view opens.
        /// </summary>
        public static int lordSelectIndex = 0;
        public static string selectCate;
        
        /// <summary>
        /// Names the timed quest set on screen, "interior" or "union"; the refresh button and
        /// RefreshCdListData both read it.
        /// </summary>
        private string cdTaskType;
        /// <summary>
        /// One record per timed type, so each tab decides separately whether to replay the list
        /// entrance animation.
        /// </summary>
        private AnimateRecord _adminCdAnimation = new AnimateRecord();
        private AnimateRecord _unionCdAnimation = new AnimateRecord();


        /// <summary>
        /// A detail popup held back until the advanced reward list stops scrolling; ViewAll sets it
        /// and the onScrollEnd handler in Handle runs it.
        /// </summary>
        private System.Action popDelegate = null;
        private bool aniDelay = false;

        private List<nornera.proto.TimeTask> cdQuestIdList;

        /// <summary>
        /// Parallel lists: lordTaskcateList[i] is a category key and lordTaskList[i] holds its
        /// tasks, whose entries may be config.Task or nornera.proto.Task.
        /// </summary>
        private List<string> lordTaskcateList;
        private List<List<object>> lordTaskList;

        /// <summary>
        /// 0 opens the lord tab, 1 the interior tab, and any other value the union tab.
        /// </summary>
        private int _initTab = 0;

        protected override UIMainQuest InitUI()
        {
            return UIMainQuest.CreateInstance();
        }

        public override BackgroundOption Background()
        {
            return BackgroundOption.DIAMOND;
        }

        protected override void BeforeData()
        {
            MusicUtils.SetButtonSound(UI.lordQuestButton, "click_tab");
            MusicUtils.SetButtonSound(UI.adminQuestButton, "click_tab");
            MusicUtils.SetButtonSound(UI.guildQuestButton, "click_tab");
            
            UI.LordQuestList.scrollItemToViewOnClick = false;
            // Resets the statics left over from an earlier view so selection starts at the first
            // entry of the completed category.
            lordSelectIndex = 0;
            selectCate = "completeCategory";

            // Each row receives one whole category together with all of its tasks.
            UIUitls.SetList(UI.LordQuestList, (index, obj) =>
            {
                var item = obj as UILordQuestItem;
                item.InitData(lordTaskcateList[index], lordTaskList[index]);
            });

            cdTaskType = "interior";


            // Without a ViewParam, _initTab stays 0 and the lord tab loads.
            if (ViewParam != null)
            {
                _initTab = ViewParam.GetInt("tab");
            }

            if (_initTab == 0)
            {
                // For tab 0 only the data loads; PageState and SelectState keep whatever pages
                // they already hold.
                RefreshLordTaskData();
            }
            else if (_initTab == 1)
            {
                cdTaskType = "interior";
                SetPage("CDQuest");
                InitCdHandle("interior");
                UI.SelectState.SetSelectedPage("admin");
            }
            else
            {
                cdTaskType = "union";
                SetPage("CDQuest");
                InitCdHandle("union");
                UI.SelectState.SetSelectedPage("union");
            }
            
            // Runs after SelectState is set so the opening tab gets the larger title.
            _tabTitleFontSize();
        }

        protected override void SetData()
        {
        }

        /// <summary>
        /// Keeps the main page controller and the specaiPosItem sub-component on the same page
        /// name.
        /// </summary>
        private void SetPage(string name)
        {
            UI.PageState.SetSelectedPage(name);
            UI.specaiPosItem.PageState.SetSelectedPage(name);
        }


        /// <summary>
        /// If a "completeCategory" exists, selection moves to it, keeping lordSelectIndex only when
        /// that category was already selected and using 0 otherwise. Failing that, if the first
        /// category has tasks, "recommendCategory" index 0 is chosen; if not, the reward list is
        /// emptied. The index is then clamped to the category's last task, so index 3 in a category
        /// of 2 tasks becomes 1.
        /// </summary>
        private void RefreshLordTaskData()
        {
            var lordTasks = QuestCommon.Inst.GetDicLordTask();
            lordTaskcateList = lordTasks.Keys.ToList();
            lordTaskList = lordTasks.Values.ToList();
            
            if (lordTaskcateList.Any(x => x == "completeCategory"))
            {
                if (selectCate != "completeCategory")
                {
                    lordSelectIndex = 0;
                }

                ClearSelectFlag("completeCategory", lordSelectIndex, false);
            }
            else if (lordTaskList.Count > 0 && lordTaskList[0].Count > 0)
            {
                ClearSelectFlag("recommendCategory", 0, false);
            }
            else
            {
                UI.rewardList.numItems = 0;
            }

            // When selectCate is not among the current keys, the reward lists keep their previous
            // contents.
            var indexx = lordTaskcateList.IndexOf(selectCate);
            if (indexx != -1)
            {
                if (lordSelectIndex > lordTaskList[indexx].Count - 1)
                {
                    lordSelectIndex = lordTaskList[indexx].Count - 1;
                }

                // Proto tasks are turned into their config entry by looking up tid in TaskHash.
                var newTask = lordTaskList[indexx][lordSelectIndex] as config.Task;
                if (newTask == null)
                {
                    var task = lordTaskList[indexx][lordSelectIndex] as nornera.proto.Task;
                    if (task != null)
                    {
                        newTask = config.Config.Inst.TaskHash[task.tid];
                    }
                }

                RefreshLordAwardData(newTask.Id);
            }


            UI.LordQuestList.numItems = lordTaskcateList.Count;

            // Only the first lord refresh after opening scrolls to the top.
            if (first)
            {
                UI.LordQuestList.scrollPane.ScrollTop();
                first = false;
            }

            UITip();
        }

        /// <summary>
        /// onClick.Set replaces any earlier handler, so reused rows do not pile up popups; the info
        /// popup is anchored on the clicked object.
        /// </summary>
        private void ThingPop(string tid, GObject obj)
        {
            obj.onClick.Set(() =>
            {
                var info = UIThingInfoPop.CreateInstance();
                info.InitWithTid(tid, true);
                PopupV(info, obj);
            });
        }

        /// <summary>
        /// Switches LordQuestList to virtual mode, where only visible rows exist and are recycled
        /// as the list scrolls.
        /// </summary>
        private void InitLordQuestList()
        {
            UI.LordQuestList.itemRenderer = ((index, obj) =>
            {
                var item = obj as UILordQuestItem;
                item.InitData(lordTaskcateList[index], lordTaskList[index]);
            });
            UI.LordQuestList.SetVirtual();
            UI.LordQuestList.numItems = lordTaskcateList.Count;
        }

        /// <summary>
        /// Sets the tab badges. The lord tab is marked while a completed category exists. For timed
        /// tasks, a started task whose endTime has passed counts as finished, and one with
        /// startTime 0 counts as free.
        /// </summary>
        private void UITip()
        {
            //lordTask
            var hasTask = LordTaskTip();
            if (hasTask)
            {
                UI.lordQuestButton.dotTipControl.SetSelectedPage("mark");
            }
            else
            {
                UI.lordQuestButton.dotTipControl.SetSelectedPage("hide");
            }


            int _freeInterior = 0;
            int _freeUnion = 0;
            bool _finishNeedOpenInterior = false;
            bool _finishNeedOpenUnion = false;
            var now = GameUtils.NowUTC();
            foreach (var item in data.Data.Inst.TimeTasks)
            {
                if (item.type == "interior")
                {
                    // With startTime 100, endTime 500 and now 600, the task counts as finished. A
                    // started task whose endTime is not yet past counts as neither finished nor
                    // free.
                    if (item.startTime > 0 && item.endTime < now)
                    {
                        _finishNeedOpenInterior = true;
                    }else if (item.startTime == 0 )
                    {
                        _freeInterior++;
                    }
                }

                if (item.type == "union")
                {
                    // Union tasks count only while the user belongs to a union (unionId above 0).
                    if (data.Data.Inst.User.unionId > 0)
                    {
                        if (item.startTime > 0 && item.endTime < now)
                        {
                            _finishNeedOpenUnion = true;
                        }else if (item.startTime == 0  )
                        {
                            _freeUnion++;
                        }
                    }
                }
            }

            SetTabTip(UI.adminQuestButton, _freeInterior, _finishNeedOpenInterior);
            SetTabTip(UI.guildQuestButton, _freeUnion, _finishNeedOpenUnion);
        }

        /// <summary>
        /// A finished task outranks the free count, so free 3 with finish true shows the mark
        /// rather than "3".
        /// </summary>
        void SetTabTip(UITabTitle tabTitle, int free, bool finish)
        {
            if (finish)
            {
                tabTitle.dotTipControl.SetSelectedPage("mark");
            }
            else if (free > 0)
            {
                tabTitle.dotTipControl.SetSelectedPage("number");
                tabTitle.numberTip.title = free.ToString();
            }
            else
            {
                tabTitle.dotTipControl.SetSelectedPage("hide");
            }
        }

        public void RefreshLordAwardData(string tid)
        {
            InitRewardList(tid);
        }

        /// <summary>
        /// When the task has Power above 0, slot 0 shows power and each later slot reads awardList
        /// at position index - powerCount. Resource awards stay in this list, soldier awards are
        /// left out of both lists, and everything else goes to the advanced list. For example, 5
        /// awards made of 2 resources, 1 soldier and 2 others, plus power, give 5 - 2 + 1 - 1 = 3
        /// slots.
        /// </summary>
        private void InitRewardList(string tid)
        {
            // An empty tid, or a tid with no award entry, returns early and leaves both reward
            // lists as they were.
            if (String.IsNullOrEmpty(tid))
                return;
            if (!config.Config.Inst.TaskAwardHashList.Contains(tid))
                return;
            var awardList = config.Config.Inst.TaskAwardHashList[tid].Array;

            var powerCount = 0;
            if (config.Config.Inst.TaskHash[tid].Power > 0)
            {
                powerCount = 1;
            }
            

            UI.rewardList.itemRenderer = ((index, obj) =>
            {
                UIRewardItem item = obj as UIRewardItem;
                //体力奖励特殊处理
                if (powerCount != 0)
                {
                    if (index == 0)
                    {
                        item.iconState.SetSelectedPage("power");
                        UIUitls.Set(item.valueTxt,
                            GameUtils.FormatNumber(config.Config.Inst.TaskHash[tid].Power));
                        item.thingId = config.Config.Inst.Constants.PowerId;

                        // The power slot opens the Task_power popup instead of thing info and
                        // returns before the thing rendering below.
                        obj.onClick.Set(() =>
                        {
                            Popup(PopupKey.Task_power, item);
                        });
                        return;
                    }
                }


                
                item.iconState.SetSelectedPage("thing");
                (item.rewardIcon as UIResourceIcon).InitWithRid(awardList[index - powerCount].ThingId);

                int num = 0;
                // Experience is shown after OtherBuff.LordExp adjusts the configured number; other
                // things show Number unchanged.
                if (awardList[index-powerCount].ThingId == config.Config.Inst.ResourceIds.ExpId)
                {
                    num = buff.OtherBuff.Inst.LordExp(awardList[index - powerCount].Number);
                }
                else
                {
                    num = awardList[index - powerCount].Number;
                }
                
                UIUitls.Set(item.valueTxt,
                    GameUtils.FormatNumber(num));
                
                ThingPop(awardList[index - powerCount].ThingId, item);
                item.thingId = awardList[index - powerCount].ThingId;
            });
            
            var specialcount = 0;
            var advAwardList = new List<AdvRewardData>();
            for (int i = 0; i < awardList.Count; i++)
            {
                if (config.Config.Inst.ResourceHash.Contains(awardList[i].ThingId))
                    continue;

                if (config.Config.Inst.SoldierHash.Contains(awardList[i].ThingId))
                {
                    specialcount++;
                    continue;
                }

                AdvRewardData data = new AdvRewardData();
                data.typeId = awardList[i].ThingId;
                data.count = awardList[i].Number;

                advAwardList.Add(data);
            }

            UI.rewardList.numItems = awardList.Count - advAwardList.Count + powerCount - specialcount;
            UI.rewardList.ResizeToFit(UI.rewardList.numItems);
            RefreshAdvReawardList(advAwardList);
        }
        
        /// <summary>
        /// A null or empty list clears the advanced rewards.
        /// </summary>
        private void RefreshAdvReawardList(List<AdvRewardData> adList)
        {
            if (adList == null || adList.Count == 0)
            {
                UI.advRewardList.numItems = 0;
                return;
            }

            UI.advRewardList.itemRenderer = ((index, obj) =>
            {
                UIAdvRewardItem item = obj as UIAdvRewardItem;
                UI.components.UICommonReward itemIcon = item.reward as UI.components.UICommonReward;
                itemIcon.SetTitleStyle(TITLE_STYLE.STYLE_WHITE, 22);
                itemIcon.SetTitleOffsetY(-14);
                itemIcon.InitWithData(adList[index].typeId, adList[index].count, false, new ThingStyle(STYLE.BORDER_BOTTOM, STYLE.NO_BORDER_BOTTOM));
                itemIcon.SetTitleScale(1.1111112f);
            });
            
            UI.advRewardList.numItems = adList.Count;
            // Dragging is turned on only with more than two items.
            UI.advRewardList.scrollPane.touchEffect = adList.Count > 2;
        }

        /// <summary>
        /// Returns true when the item lies within the visible strip, allowing 2 pixels of slack on
        /// each side. Otherwise it stores a deferred popup and returns false. For example, with
        /// scrollingPosX 0, viewWidth 300, item x 250 and width 100, the right edge is 350 and the
        /// limit is 302, so the popup waits for a scroll to end.
        /// </summary>
        private bool ViewAll( GObject obj)
        {
            var scrollingPosX = UI.advRewardList.scrollPane.scrollingPosX;
            if (scrollingPosX - 2 > obj.x || scrollingPosX + 2 + UI.advRewardList.scrollPane.viewWidth < obj.x + obj.width)
            {
                aniDelay = true;
                popDelegate = () =>
                {
                    UIAdvRewardItem item = obj as UIAdvRewardItem;
                    UI.components.UICommonReward itemIcon = item.reward as UI.components.UICommonReward;
                    var info = UIThingInfoPop.CreateInstance();
                    info.InitWithTid(itemIcon.CommonId, true);
                    UIManager.PopupV(info, itemIcon.GetChild("icon"));
                };
                return false;
            }

            return true;
        }

        /// <summary>
        /// QuestCommon returns the thing ids and fills valueList with their counts by ref; the two
        /// lists are read together by index.
        /// </summary>
        private void InitRewardList(nornera.proto.TimeTask task)
        {
            List<int> valueList = new List<int>();
            var tempList = QuestCommon.Inst.GetReWardListById(ref valueList, task);
            UI.rewardList.itemRenderer = ((index, obj) =>
            {
                UIRewardItem item = obj as UIRewardItem;
                item.iconState.SetSelectedPage("thing");
                (item.rewardIcon as UIResourceIcon).InitWithRid(tempList[index]);
                UIUitls.Set(item.valueTxt, GameUtils.FormatNumber(valueList[index]));
                ThingPop(tempList[index], item);
            });
            UI.rewardList.numItems = valueList.Count;
            UI.rewardList.ResizeToFit(valueList.Count);
            
            // A non-empty thingId becomes a single advanced reward with count 1; otherwise the
            // advanced list is cleared.
            if(task != null && task.thingId != string.Empty){
                List<AdvRewardData> adRewardList = new List<AdvRewardData> {
                    new AdvRewardData(task.thingId, 1)
                };
                RefreshAdvReawardList(adRewardList);
            }
            else{
                RefreshAdvReawardList(null);
            }
            
            // If either list is empty, the count is zeroed even though ResizeToFit has already
            // run.
            if (valueList.Count == 0 || tempList.Count == 0)
            {
                UI.rewardList.numItems = 0;
            }
        }

        /// <summary>
        /// Returns the base task count for the type plus the VIP level's bonus for the matching
        /// buff id. With origin 5, Buffs "a,b", BuffValues "2,3" and buffId "b", the result is 8.
        /// When the two lists differ in length no bonus applies, and a non-numeric value makes
        /// int.Parse throw.
        /// </summary>
        private int _maxCdTask(string type)
        {
            var buffId = config.Config.Inst.BuffIds.InteriorTaskNumberId;
            var origin = config.Config.Inst.Constants.InteriorTaskOriginNumber;
            if (type == "union")
            {
                buffId = config.Config.Inst.BuffIds.UnionTaskNumberId;
                origin = config.Config.Inst.Constants.UnionTaskOriginNumber;
            }
        
        
            if (data.Data.Inst.User.vipLevel > 0)
            {
                var vipInfo = config.Config.Inst.UserVipLevelList;
                var vip = vipInfo[data.Data.Inst.User.vipLevel];
                string[] buffs = vip.Buffs.Split(',');
                string[] values = vip.BuffValues.Split(',');
                if (buffs.Length == values.Length)
                {
                    for (int i = 0; i < buffs.Length; i++)
                    {
                        if (buffs[i] == buffId)
                        {
                            origin = origin + int.Parse(values[i]);
                            break;
                        }
                    }
                }
            }

            return origin;
        }

        private void InitCdQuestList(string type)
        {
            // Computed once per rebuild and captured for every row, so rows rendered later still
            // get this value.
            var doingTask = QuestCommon.Inst.IsDoingTask(type);
            cdTaskType = type;

            UI.cdQuestList.itemRenderer = ((index, obj) =>
            {
                var item = obj as UICDQuestItem;
                item.InitData(cdQuestIdList[index], type, doingTask);
                // Set replaces the row's handler on each render; clicking selects only this row
                // and shows its rewards.
                item.onClick.Set((EventContext context) =>
                {
                    UI.cdQuestList.ClearSelection();
                    item.selected = true;
                    InitRewardList(item._task);
                });
            });
            
            // The entrance animation plays on the type's first show, when the count has grown, or
            // when the list is at its maximum. For example, 3 tasks going to 4 animates, while 4
            // going to 3 below the maximum only sets the count.
            var init_animation = false;
            var max = _maxCdTask(type);
            if (type.Equals("union"))
            {
                init_animation = (!_unionCdAnimation.initAnimation) ||
                     _unionCdAnimation.oldCdTaskCount < cdQuestIdList.Count || cdQuestIdList.Count == max;
                _unionCdAnimation.initAnimation = true;
                _unionCdAnimation.oldCdTaskCount = cdQuestIdList.Count;
            }else if(type.Equals("interior")){
                init_animation = (!_adminCdAnimation.initAnimation) ||
                     _adminCdAnimation.oldCdTaskCount < cdQuestIdList.Count || cdQuestIdList.Count == max;
                         _adminCdAnimation.initAnimation = true;
                         _adminCdAnimation.oldCdTaskCount = cdQuestIdList.Count;
            }
            
            
            if (init_animation)
            {
                ListTweenAnimation.Inst.DoListAnimation(UI.cdQuestList, cdQuestIdList.Count);
            }
            else
            {
                ListTweenAnimation.Inst.SetListNumItems(UI.cdQuestList, cdQuestIdList.Count);
            }
        }

        private bool LordTaskTip()
        {
            if (lordTaskcateList == null)
            {
                return false;
            }

            return lordTaskcateList.Contains("completeCategory");
        }

        /// <summary>
        /// The row selection is written here; RefreshLordTaskData passes refresh false because it
        /// sets numItems itself afterwards.
        /// </summary>
        public void ClearSelectFlag(string cid, int index, bool refresh = true)
        {
            lordSelectIndex = index;
            selectCate = cid;
            if (refresh)
            {
                UI.LordQuestList.RefreshVirtualList();
            }
        }

        /// <summary>
        /// Runs when TIME_TASKS changes: it scrolls to the top, rebuilds the current type and
        /// recomputes the badges.
        /// </summary>
        public void RefreshCdListData()
        {
            UI.cdQuestList.scrollPane.ScrollTop();
            RefreshCdList(cdTaskType);
            UITip();
        }

        /// <summary>
        /// Does nothing while the lord page is shown. Union without a union shows "JoinGuild", and
        /// an empty task list shows "Finish". Otherwise the first task is selected and its rewards
        /// are shown.
        /// </summary>
        public void RefreshCdList(string type)
        {
            if (UI.PageState.selectedPage == "LordQuest")
                return;
            if (type == "union"&& data.Data.Inst.User.unionId == 0)
            {
                SetPage("JoinGuild");
                return;
            }

            SetPage("CDQuest");
            cdQuestIdList = cdQuestIdList = QuestCommon.Inst.GetQuestIds(type);
            if (cdQuestIdList.Count == 0)
            {
                SetPage("Finish");
                return;
            }

            InitCdQuestList(type);
            if (UI.cdQuestList.numItems > 0 && cdQuestIdList.Count > 0)
            {
                UI.cdQuestList.ClearSelection();
                UI.cdQuestList.selectedIndex = 0;
                InitRewardList(cdQuestIdList[0]);
            }
        }

        /// <summary>
        /// Ticks the refresh countdown, then the rows whose timeDown is set, then the badges, so
        /// finished tasks are picked up as time passes.
        /// </summary>
        public override void TimeProgress()
        {
            CheckLeftTime();
            for (int i = 0; i < UI.cdQuestList.numItems; i++)
            {
                var temp = UI.cdQuestList.GetChildAt(i) as UICDQuestItem;
                if (temp.timeDown)
                {
                    temp.TimeLeft();
                }
            }

            UITip();
        }

        /// <summary>
        /// Remaining time is refreshTime + TimeTaskCoolDown - now; with 1000, 3600 and 4000 that
        /// gives 600. At zero or below, REFRESH_TIME_TASK is sent on every tick until refreshTime
        /// moves on.
        /// </summary>
        private void CheckLeftTime()
        {
            var taskRefresh = data.Data.Inst.TaskRefreshLog;
            UIUitls.Set(UI.freshTimeTxt,
                GameUtils.FormatLeftTime(taskRefresh.refreshTime + config.Config.Inst.Constants.TimeTaskCoolDown -
                                         GameUtils.NowUTC()));
            var leftTime = taskRefresh.refreshTime + config.Config.Inst.Constants.TimeTaskCoolDown -
                       GameUtils.NowUTC();
            if (leftTime <= 0)
            {
                SendCommand(CommandType.REFRESH_TIME_TASK);
            }
        }

        /// <summary>
        /// Clears the old row selection before the list for the new type loads.
        /// </summary>
        private void InitCdHandle(string cdType)
        {
            cdTaskType = cdType;
            UI.cdQuestList.ClearSelection();
            RefreshCdList(cdType);
        }

        /// <summary>
        /// Every tab click resizes titles before switching page and loading data.
        /// </summary>
        protected override void Handle()
        {
            UI.lordQuestButton.onClick.Set(() =>
            {
                _tabTitleFontSize();
                SetPage("LordQuest");
                RefreshLordTaskData();
            });
            UI.adminQuestButton.onClick.Set(() =>
            {
                _tabTitleFontSize();
                SetPage("CDQuest");
                InitCdHandle("interior");
            });
            UI.guildQuestButton.onClick.Set(() =>
            {
                _tabTitleFontSize();
                SetPage("CDQuest");
                InitCdHandle("union");
            });
            UI.specaiPosItem.infoButton.onClick.Set(()=>
            {
                Popup(PopupKey.MainQuest_quality, UI.specaiPosItem.infoButton);
            });
            
            UI.refresnButton.onClick.Set(() =>
            {
                // Any type other than "interior" uses the union refresh goods.
                if (cdTaskType == "interior")
                {
                    var goodsId = config.Config.Inst.GoodsIds.RefreshInteriorTaskGoodsId;
                    QuestCommon.Inst.UseGoodsByGid(goodsId);
                }
                else
                {
                    var goodsId = config.Config.Inst.GoodsIds.RefreshUnionTaskGoodsId;
                    QuestCommon.Inst.UseGoodsByGid(goodsId);
                }
            });

            // AddCapture runs before the list's own item handling; a partly hidden item skips the
            // immediate popup and waits for ViewAll's deferred one.
            UI.advRewardList.onClickItem.AddCapture((EventContext context) =>
            {
                var icon = context.data as UIAdvRewardItem;
                if (!ViewAll(icon))
                {
                    return;
                }
                var info = UIThingInfoPop.CreateInstance();
                var reward = icon.reward as UICommonReward;
                info.InitWithTid(reward.CommonId, true);
                UIManager.PopupV(info, icon);

            });

            UI.advRewardList.scrollPane.onScrollEnd.Set(() =>
            {
                // aniDelay is cleared before the call, so each deferred popup shows at most once.
                if (aniDelay && popDelegate != null)
                {
                    aniDelay = false;
                    popDelegate();
                }
            });
        }
        
        /// <summary>
        /// The selected tab gets a 24-point title and the others 22.
        /// </summary>
        private void _tabTitleFontSize()
        {
            UI.lordQuestButton.titleFontSize = UI.SelectState.selectedPage.Equals("LordQuest")?24:22;
            UI.adminQuestButton.titleFontSize = UI.SelectState.selectedPage.Equals("admin")?24:22;
            UI.guildQuestButton.titleFontSize = UI.SelectState.selectedPage.Equals("union")?24:22;
        }

        /// <summary>
        /// Only these two data types reach HandleDataChange.
        /// </summary>
        protected override DataType[] DataInterests()
        {
            return new DataType[] { DataType.TIME_TASKS, DataType.TASKS  };
        }

        /// <summary>
        /// TIME_TASKS rebuilds the timed list and TASKS the lord list, each passed through
        /// RegisterDataHandler instead of being called directly.
        /// </summary>
        protected override void HandleDataChange(DataType dataType)
        {
            switch (dataType)
            {
                case DataType.TIME_TASKS:
                    RegisterDataHandler(RefreshCdListData);
                    break;
                case DataType.TASKS:
                    RegisterDataHandler(RefreshLordTaskData);
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Pairs a task id with its claimed flag.
    /// </summary>
    internal class TempTaskData
    {
        public string tid;
        public bool claimed;

        public TempTaskData(string tid, bool claimed)
        {
            this.tid = tid;
            this.claimed = claimed;
        }
    }
    

    public class TaskIdComparer : System.Collections.Generic.IComparer<nornera.proto.Task>
    {
        /// <summary>
        /// Returns 0 for tasks with the same tid and -1 for any other pair.
        /// </summary>
        public int Compare(nornera.proto.Task x, nornera.proto.Task y)
        {
            if (x.tid == y.tid)
            {
                return 0;
            }

            return -1;
        }
    }
}
