/*
 * Drives the floating label shown over one city building: it works out a state for the building
 * from game data, picks the name, progress bar and status icon pages to show, and turns taps into
 * server commands, menus or feature windows. SetData splits on the "bid" view parameter: without
 * it the building is NORMAL, looked up by buildingId and handled by InitNormal and
 * _checkBuildingState; with it the building is STATIC and handled by InitStatic and _checkLock.
 * TimeProgress updates countdowns and calls SetData again when a timer crosses a threshold.
 * HitHandle acts on the buildingState, isHelp, isFree and menuData left by the last SetData, so it
 * relies on that call having run first.
 */
using UnityEngine;
using FairyGUI;
using nornera.proto;
using data;
using config;
using System.Collections.Generic;
using System;
using DG.Tweening;
using UI.main;
using UI.market;
using UI.activity;
using UI.union;
using UI.summon;

namespace UI.building
{
    /// <summary>
    /// World-space label for one building, with NORMAL and STATIC buildings kept apart through the
    /// buildingType field.
    /// </summary>
    public class BuildingInfoWorldView : BaseViewWorld<UIBuildingInfoWorld>
    {
        /// <summary>
        /// Set by SetData; TimeProgress and HitHandle branch on it, so it must match how the label
        /// was last built.
        /// </summary>
        private BuildingType buildingType = BuildingType.NORMAL;

        /// <summary>
        /// Length of the current queue or upgrade in seconds, taken as originalEndTime minus
        /// stateStartTime; TimeProgress divides by it only when it is above zero.
        /// </summary>
        private int totalTime = 0;
        /// <summary>
        /// UTC second at which the current queue or upgrade ends; compared with GameUtils.NowUTC()
        /// to get the time left.
        /// </summary>
        private int stateEndTime = 0;
        /// <summary>
        /// Castle level that _checkLock read for this static building; HitHandle passes it to the
        /// locked-building tip.
        /// </summary>
        private int unlockLevel = 0;

        /// <summary>
        /// Building type id; stays empty for NORMAL buildings until InitNormal or DataInterests
        /// copies it from the building data.
        /// </summary>
        public string bid;

        public int buildingId { get; private set; }
        public BuildingState buildingState { get; private set; }
        /// <summary>
        /// Id of the queued entry (recruit, heal, armor or technology), used to look that entry up
        /// for icons and union help; 0 while the building itself is upgrading.
        /// </summary>
        public int queueId { get; private set; }
        public GameObject BuildingObject { get; set; }

        /// <summary>
        /// True when a queue or upgrade can still be offered for union help; it is never true at
        /// the same time as isFree.
        /// </summary>
        private bool isHelp = false;
        /// <summary>
        /// True when an upgrade's remaining time is within the free-finish allowance, so a tap
        /// completes it at once.
        /// </summary>
        private bool isFree = false;

        /// <summary>
        /// Menu ids for this building from MainCommon; a list with exactly one entry makes a tap
        /// run that entry straight away instead of opening the menu.
        /// </summary>
        List<string> menuData;

        /// <summary>
        /// Looping spinner added to the status icon while a resource building has output to
        /// collect; null when none is shown.
        /// </summary>
        GProgressBar progress;

        /// <summary>
        /// The barbarian goods entry whose opening countdown the Relic label is showing; only read
        /// while buildingState is TIMETICK.
        /// </summary>
        nornera.proto.BarbarianGoods openingBarbarian;

        private float _buildingHeight;

        /// <summary>
        /// Height of the building in the scene; setting it rescales the label at once through
        /// ResetScale.
        /// </summary>
        public float BuildingHeight
        {
            private get
            {
                return _buildingHeight;
            }
            set
            {
                _buildingHeight = value;
                ResetScale();
            }
        }

        /// <summary>
        /// Name of the linked scene object, used to hide that object's menu; empty when no object
        /// is linked.
        /// </summary>
        private string GoName
        {
            get
            {
                if (BuildingObject == null)
                {
                    return string.Empty;
                }
                return BuildingObject.name;
            }
        }

        protected override UIBuildingInfoWorld InitUI()
        {
            return UIBuildingInfoWorld.CreateInstance();
        }

        /// <summary>
        /// When the label is tapped the city scene is told first; for the market, a pending tip is
        /// then marked as seen in LocalCache and InitStatic rebuilds the label so the tip goes
        /// away.
        /// </summary>
        protected override void Handle()
        {
            UI.onClick.Set(() =>
                {
                    ObjectUtils.CitySceneLogic().TapOnInfoWorld(this);
                    if(bid == Config.Inst.BuildingIds.MarketId)
                    {
                        if(_marketExchangable() || _norMarketReresh() ||_advMarketFreeFresh())
                        {
                            LocalCache.Inst.MarkBuildingTipShow(bid);
                            InitStatic();
                        }
                    }
                });
        }

        /// <summary>
        /// Called on the union enter or leave notification. Only a NORMAL building whose data is in
        /// STATE_UPGRADING is rebuilt, because the help state (isHelp) depends on whether the user
        /// belongs to a union.
        /// </summary>
        private void _checkUnionEnterOrExist(Params param)
        {
            if(string.IsNullOrEmpty(bid))
            {
                return;
            }
            var building = Data.Inst.BuildingById(buildingId);
            if(buildingType == BuildingType.NORMAL && building != null && building.state == nornera.proto.Building.BuildingState.STATE_UPGRADING)
            {
                InitNormal();
            }
        }

        /// <summary>
        /// Subscribes to union membership changes; Dispose removes the same observer.
        /// </summary>
        protected override void BeforeData()
        {
            UI.name = "BuildingInfoWorld";
            GameNotification.Inst.AddObserver(NotificationType.UNION_ENTER_OR_EXIST, _checkUnionEnterOrExist);

        }

        /// <summary>
        /// Entry point for building or rebuilding the label; a non-empty "bid" parameter marks a
        /// static building. TimeProgress, HitHandle and _checkUnionEnterOrExist call this again to
        /// refresh.
        /// </summary>
        protected override void SetData()
        {
            bid = ViewParam.GetString("bid");

            if (string.IsNullOrEmpty(bid))
            {
                buildingType = BuildingType.NORMAL;
                InitNormal();
            }
            else
            {
                buildingType = BuildingType.STATIC;
                InitStatic();
            }
        }
            
        /// <summary>
        /// Adds the spinner only if none exists, so repeated refreshes never stack several copies.
        /// The value tweens from 0 to 100 in 20 and restarts forever, and fillClockwise flips on
        /// each loop, so the bar alternately fills and empties.
        /// </summary>
        void _addProgress()
        {
            if(progress == null)
            {
                progress = UIPackage.CreateObject("building", "StatusProgress") as GProgressBar;
                GImage bar = progress.GetChild("bar") as GImage;
                progress.value = 0;
                progress.DoTweenValue(100, 20).SetLoops(-1, LoopType.Restart).OnStepComplete(()=>
                        {
                            bar.fillClockwise = !bar.fillClockwise;
                        });
                // Index 1 places the spinner as the second child of the status icon.
                UI.statusIcon.AddChildAt(progress, 1); 
            }
        }

        /// <summary>
        /// Disposing also ends the spinner's display; the field is cleared so _addProgress can
        /// create a new one later.
        /// </summary>
        void _removeProgress()
        {
            if(progress != null)
            {
                progress.Dispose();
                progress = null;
            }
        }

        /// <summary>
        /// Builds a NORMAL building's label. The state comes from _checkBuildingState. The display
        /// priority is collectable, then free, then help, then a building-specific tip. The free
        /// and help branches return before menuData is recomputed, so menuData keeps the value from
        /// an earlier call in those cases.
        /// </summary>
        void InitNormal()
        {
            // Resetting to NONE first makes the check below always run _checkBuildingState when
            // the building exists; if the building is missing the state stays NONE.
            buildingState = BuildingState.NONE;

            buildingId = ViewParam.GetInt("buildingId");

            var upgradeIcon = UI.upgradeIcon as UIUpgradeIcon;

            nornera.proto.Building b = Data.Inst.BuildingById(buildingId);
            if (b != null)
            {
                bid = b.bid;
                // Throws if the building's bid is not in BuildingHash, so every building in the
                // data needs a config entry.
                var config = Config.Inst.BuildingHash [bid];
                UI.buildingName.Set(config.Name);

                if (buildingState == BuildingState.NONE)
                {
                    _checkBuildingState(b);
                }
            }

            // The page name is the lowered bool text: "true" shows the progress bar for QUEUE or
            // UPGRADING, "false" hides it.
            UI.progressing.selectedPage = (buildingState == BuildingState.QUEUE || buildingState == BuildingState.UPGRADING).ToString().ToLower();
            if(buildingState == BuildingState.UPGRADING)
            {
                upgradeIcon.InitWithUpgrades("upgrade");
            }
            else if (buildingState == BuildingState.QUEUE)
            {
                if(bid == Config.Inst.BuildingIds.AcademyId)
                {
                    var tech = Data.Inst.TechnologyById(queueId);
                    upgradeIcon.InitWithTech(tech.tid);
                }
                else if(bid == Config.Inst.BuildingIds.BarracksId)
                {
                    var soldierRecruit = Data.Inst.SoldierRecruitById(queueId);
                    upgradeIcon.InitWithSoldier(soldierRecruit.sid);
                }
                else if(bid == Config.Inst.BuildingIds.BlacksmithId)
                {
                    var armor = Data.Inst.ArmorById(queueId);
                    upgradeIcon.InitWithArmor(armor.aid);
                }
                else if(bid == Config.Inst.BuildingIds.HospitalId)
                {
                    upgradeIcon.InitWithUpgrades("heal");
                }
            }
            // A collectable building hides its scene menu and shows a tip icon for the thing to
            // collect. Resource buildings also get the spinner. Barracks and hospital hide their
            // NPC guide hint.
            if(buildingState == BuildingState.COLLECTABLE)
            {
                ObjectUtils.CitySceneLogic().HideMenu(GoName);
                UI.status.selectedPage = "tips";
                if(bid == Config.Inst.BuildingIds.ResourceFoodId)
                {
                    UI.statusIcon.InitWithResource(Config.Inst.ResourceIds.FoodId);
                    _addProgress();
                }
                else if(bid == Config.Inst.BuildingIds.ResourceIronId)
                {
                    UI.statusIcon.InitWithResource(Config.Inst.ResourceIds.IronId);
                    _addProgress();
                }
                else if(bid == Config.Inst.BuildingIds.ResourceRockId)
                {
                    UI.statusIcon.InitWithResource(Config.Inst.ResourceIds.RockId);
                    _addProgress();
                }
                else if(bid == Config.Inst.BuildingIds.ResourceWoodId)
                {
                    UI.statusIcon.InitWithResource(Config.Inst.ResourceIds.WoodId);
                    _addProgress();
                }
                else if(bid == Config.Inst.BuildingIds.ResourceCrystalId)
                {
                    UI.statusIcon.InitWithResource(Config.Inst.ResourceIds.CrystalId);
                    _addProgress();
                }
                else if(bid == Config.Inst.BuildingIds.BarracksId)
                {
                    // queueId was set by _checkBuildingState when it picked COLLECTABLE for the
                    // barracks, so the finished recruit can be found here.
                    var soldierRecruit = Data.Inst.SoldierRecruitById(queueId);
                    UI.statusIcon.InitWithSoldier(soldierRecruit.sid);
                    if(UIManager.MainView != null)
                    {
                        UIManager.MainView.CheckNpcGuiderVisiable(false, Config.Inst.NPCTipIds.GetSoldierId);
                    }
                }
                else if(bid == Config.Inst.BuildingIds.BlacksmithId)
                {
                    var armor = Data.Inst.ArmorById(queueId);
                    UI.statusIcon.InitWithArmor(armor.aid);
                }
                else if(bid == Config.Inst.BuildingIds.HospitalId)
                {
                    UI.statusIcon.InitWithStatus("healcollectable");
                    if(UIManager.MainView != null)
                    {
                        UIManager.MainView.CheckNpcGuiderVisiable(false, Config.Inst.NPCTipIds.GetWoundedSoldierId);
                    }
                }
            }
            else if (isFree)
            {
                ObjectUtils.CitySceneLogic().HideMenu(GoName);
                UI.status.selectedPage = "tips";
                UI.statusIcon.InitWithStatus("free");
                _removeProgress();
                return;
            }
            else if (isHelp)
            {
                ObjectUtils.CitySceneLogic().HideMenu(GoName);
                UI.status.selectedPage = "tips";
                UI.statusIcon.InitWithStatus("help");
                _removeProgress();
                return;
            }
            else
            {
                // Tip shown when nothing else applies; it stays "none" unless one of the building
                // checks below finds something to show.
                string statusPage = "none";
                if(bid == Config.Inst.BuildingIds.EmbassyId)
                {
                    // The embassy shows a garrison tip when any troop reinforcing the player is
                    // staying.
                    bool exist = Data.Inst.TargetTroopss.Exists(targetTroops => targetTroops.task.Equals(TargetTroops.TroopTask.TASK_REINFORCE) && targetTroops.state.Equals(TargetTroops.TroopState.STATE_STAY));
                    if (exist)
                    {
                        statusPage = "tips";
                        UI.statusIcon.InitWithStatus("garrison");
                    }
                }
                else if(bid == Config.Inst.BuildingIds.BlacksmithId && buildingState == BuildingState.IDLE)
                {
                    bool show = false;
                    foreach(nornera.proto.Armor a in Data.Inst.Armors)
                    {
                        if(BlacksmithCommon.Inst.ArmorIsCanUpgrade(a.aid))
                        {
                            show = true;
                            break;
                        }
                    }
                    if(show)
                    {
                        statusPage = "tips";
                        UI.statusIcon.InitWithStatus("forgable");
                    }
                }
                else if(bid == Config.Inst.BuildingIds.PrisonId)
                {
                    // The prison shows a tip when it holds prisoners; "killable" wins over
                    // "prisoner" if any prisoner can be killed.
                    if(Data.Inst.Prisoners.Count > 0)
                    {
                        statusPage = "tips";
                        if(Data.Inst.Prisoners.Exists(prisoner => prisoner.prisonerState == nornera.proto.Prisoner.PrisonerState.PRISONER_STATE_COULD_KILL))
                        {
                            UI.statusIcon.InitWithStatus("killable");
                        }
                        else
                        {
                            UI.statusIcon.InitWithStatus("prisoner");
                        }
                    }
                }
                else if(bid == Config.Inst.BuildingIds.WarehouseId)
                {
                    // The warehouse checks the first warehouse building only. Its level picks a
                    // WarehouseUpgradeList row at index level minus 1; for example, level 3 reads
                    // row 2. A fuse tip is shown when there is a free treasure slot and some
                    // fragment count reaches its treasure's FragmentNumber.
                    var buildings = Data.Inst.GetBuildingsByBid(Config.Inst.BuildingIds.WarehouseId);
                    if (buildings.Count > 0 && buildings [0].level > 0)
                    {
                        var treasureNum = Data.Inst.Treasures.Count;
                        var upgrade = Config.Inst.WarehouseUpgradeList [buildings [0].level - 1];
                        if (upgrade.TreasureQueueNum > treasureNum)
                        {
                            foreach (var tmp in Data.Inst.TreasureFragments)
                            {
                                var treasure = Config.Inst.TreasureHash [tmp.tid];
                                if (tmp.number >= treasure.FragmentNumber)
                                {
                                    statusPage = "tips";
                                    UI.statusIcon.InitWithStatus("treasurefuseable");
                                    break;
                                }
                            }
                        }
                    }
                }
                UI.status.selectedPage = statusPage;
            }
                
            // Menu entries depend on the state just computed, so this has to run after the state
            // checks.
            menuData = MainCommon.Inst.CheckNormalMenu(buildingId, buildingState);
        }

        /// <summary>
        /// The online reward building may be locked but never shows the lock page or the
        /// locked-building tip.
        /// </summary>
        bool lockButNoLockIcon(string id)
        {
            return id == Config.Inst.BuildingIds.OnlineRewardId;
        }

        /// <summary>
        /// The dragon cave shows no lock page when locked, but HitHandle still gives the
        /// locked-building tip.
        /// </summary>
        bool lockButNoLockIconButTip(string id)
        {
            return id == Config.Inst.BuildingIds.DragonCaveId;
        }

        /// <summary>
        /// Builds a STATIC building's label from its "bid" parameter. It starts from IDLE, lets
        /// _checkLock set LOCK or a timer state, and then picks a tip per building. Some branches
        /// change buildingState again (online reward, relic), and TimeProgress reads that value.
        /// </summary>
        void InitStatic()
        {
            buildingState = BuildingState.IDLE;

            bid = ViewParam.GetString("bid");

            // Throws if the bid has no StaticBuildingHash entry.
            var config = Config.Inst.StaticBuildingHash[bid];
            UI.buildingName.Set(config.Name);

            _checkLock();

            // Static buildings never show the progress bar.
            UI.progressing.selectedPage = "false";

            if (buildingState == BuildingState.LOCK)
            {
                if(!lockButNoLockIcon(bid) && !lockButNoLockIconButTip(bid))
                {
                    UI.status.selectedPage = "lock";
                }
            }
            else
            {
                string statusPage = "none";
                // The evil cave shows a tip when the free-attack record is from another UTC day or
                // fewer free attacks than EvilDragonFreeTimes were used. The icon is centred
                // vertically on the lock icon: with lockIcon y 10, height 40 and statusIcon height
                // 20, y becomes 10 + 20 - 10 = 20.
                if (bid == Config.Inst.BuildingIds.EvilCaveId)
                {
                    if (Data.Inst.EvilDragonLog.freeAttackDay != GameUtils.TodayUTC() || Data.Inst.EvilDragonLog.freeAttackTimes < Config.Inst.Constants.EvilDragonFreeTimes)
                    {
                        statusPage = "tips";
                        UI.statusIcon.y = UI.lockIcon.y + UI.lockIcon.height / 2 - UI.statusIcon.height / 2;
                        UI.statusIcon.InitWithStatus("evilDragonShow");
                    }
                }
                else if (bid == Config.Inst.BuildingIds.SummonId)
                {
                    if (Data.Inst.HeroCallLog.normalCallDay.Equals(GameUtils.TodayUTC()))
                    {
                        if (Data.Inst.HeroCallLog.normalCallTimes < Config.Inst.Constants.NormalCallTimes)
                        {
                            int coolDown = Data.Inst.HeroCallLog.coolDownStartTime + Config.Inst.Constants.NormalCallCoolDown - GameUtils.NowUTC();
                            if (coolDown < 0)
                            {
                                statusPage = "tips";
                                UI.statusIcon.InitWithStatus("recruitable");
                            }
                        }
                    }
                    else
                    {
                        statusPage = "tips";
                        UI.statusIcon.InitWithStatus("recruitable");
                    }
                }
                else if (bid == Config.Inst.BuildingIds.OnlineRewardId)
                {
                    // A receive time of 0 means the reward is locked, and _checkLock has already
                    // marked it so this block is not reached. A future time starts a countdown
                    // that TimeProgress shows; a past time makes the reward collectable.
                    if (Data.Inst.UserPersonalData.onlineReceiveTime > 0)
                    {
                        int leftTime = Data.Inst.UserPersonalData.onlineReceiveTime - GameUtils.NowUTC();
                        if (leftTime > 0)
                        {
                            buildingState = BuildingState.TIMETICK;
                            statusPage = "timeTick";
                        }
                        else
                        {
                            buildingState = BuildingState.COLLECTABLE;
                            statusPage = "tips";
                            UI.statusIcon.InitWithStatus("reward");
                        }
                    }
                }
                else if (bid == Config.Inst.BuildingIds.GovernCenterId)
                {
                    bool signed = GameUtils.TodayUTC().Equals(Data.Inst.UserPersonalData.signDay);
                    if (!signed)
                    {
                        statusPage = "tips";
                        UI.statusIcon.InitWithStatus("sign");
                    }
                    else if (Data.Inst.UserPersonalData.wheelFreePlayed || !GameUtils.TodayUTC().Equals(Data.Inst.UserPersonalData.wheelRefreshDay))
                    {
                        statusPage = "tips";
                        UI.statusIcon.InitWithStatus("freeLuckyWheel");
                    }
                    else if (Data.Inst.UserPersonalData.monthCardLeftDays > 0 && !GameUtils.TodayUTC().Equals(Data.Inst.UserPersonalData.monthCardDay))
                    {
                        statusPage = "tips";
                        UI.statusIcon.InitWithStatus("monthCardClaim");
                    }
                }
                else if (bid == Config.Inst.BuildingIds.ActivityCenterId)
                {
                    // One exclamation tip covers both the nobility and castle fund events.
                    bool nobilityAvaible = ActivityCommon.Inst.HasAvaibleReward(Config.Inst.EventIds.NobilityEventId);
                    bool castleFundAvaible = ActivityCommon.Inst.HasAvaibleReward(Config.Inst.EventIds.CastleFundEventId);
                    if (nobilityAvaible || castleFundAvaible)
                    {
                        statusPage = "tips";
                        UI.statusIcon.InitWithStatus("exclamatoryMark");
                    }
                }
                else if (bid == Config.Inst.BuildingIds.RelicId)
                {
                    // Only the first goods entry in the opening state counts. If its end time has
                    // passed it is collectable; otherwise it is kept in openingBarbarian for the
                    // TimeProgress countdown.
                    foreach (var tmp in Data.Inst.BarbarianGoodss)
                    {
                        if (tmp.state == nornera.proto.BarbarianGoods.StateType.STATE_OPENING)
                        {
                            if (tmp.stateEndTime <= GameUtils.NowUTC())
                            {
                                buildingState = BuildingState.COLLECTABLE;
                                statusPage = "tips";
                                UI.statusIcon.InitWithStatus("barbarianGoods");
                            }
                            else
                            {
                                buildingState = BuildingState.TIMETICK;
                                statusPage = "timeTick";
                                openingBarbarian = tmp;
                            }
                            break;
                        }
                    }
                }
                else if(bid == Config.Inst.BuildingIds.MarketId)
                {
                    if(_marketExchangable() || _norMarketReresh() ||_advMarketFreeFresh())
                    {
                        bool showed = LocalCache.Inst.IsBuildingTipShowed(bid);
                        if(!showed)
                        {
                            statusPage = "tips";
                            UI.statusIcon.InitWithStatus("exclamatoryMark");
                        }
                    }
                }
                UI.status.selectedPage = statusPage;
            }

            // Static menus depend only on the bid, not on the state.
            menuData = MainCommon.Inst.CheckStaticMenu(bid);
        }

        /// <summary>
        /// Decides whether a static building is locked or timing. Five bids map to a castle unlock
        /// entry. The building is locked when the entry's level is above 0 and the highest castle
        /// level is lower; for example, unlock level 5 with castle level 3 gives LOCK. Bids without
        /// a mapping keep the state they had and leave unlockLevel unchanged.
        /// </summary>
        void _checkLock()
        {
            string castleUnlockId = null;
            if (bid == Config.Inst.BuildingIds.SummonId)
            {
                castleUnlockId = Config.Inst.CastleUnlockIds.OpenSummonId;
            }
            else if (bid == Config.Inst.BuildingIds.MarketId)
            {
                castleUnlockId = Config.Inst.CastleUnlockIds.OpenMarketId;
            }
            else if (bid == Config.Inst.BuildingIds.DragonCaveId)
            {
                castleUnlockId = Config.Inst.CastleUnlockIds.OpenDragonCaveId;
            }
            else if (bid == Config.Inst.BuildingIds.EvilCaveId)
            {
                castleUnlockId = Config.Inst.CastleUnlockIds.OpenEvilCaveId;
            }
            else if (bid == Config.Inst.BuildingIds.ActivityCenterId)
            {
                castleUnlockId = Config.Inst.CastleUnlockIds.OpenEventsId;
            }

            if (!string.IsNullOrEmpty(castleUnlockId))
            {
                unlockLevel = Config.Inst.CastleUnlockHash [castleUnlockId].UnlockLevel;
                int castleLevel = BuildingCommon.Inst.GetBuildingMaxLevel(Config.Inst.BuildingIds.CastleId);
                if (unlockLevel > 0 && castleLevel < unlockLevel)
                {
                    buildingState = BuildingState.LOCK;
                }
            }
            // The online reward is locked on its own rule, a receive time of 0, and is not tied to
            // the castle level.
            if (bid == Config.Inst.BuildingIds.OnlineRewardId)
            {
                if (Data.Inst.UserPersonalData.onlineReceiveTime == 0)
                {
                    buildingState = BuildingState.LOCK;
                }
                else
                {
                    int leftTime = Data.Inst.UserPersonalData.onlineReceiveTime - GameUtils.NowUTC();
                    if (leftTime > 0)
                    {
                        buildingState = BuildingState.TIMETICK;
                    }
                    else
                    {
                        buildingState = BuildingState.IDLE;
                    }
                }
            }
        }

        /// <summary>
        /// Called by the view base to advance timers. For NORMAL buildings it watches resource
        /// output and queue or upgrade timers; for STATIC ones it watches the online reward, relic
        /// and summon timers. It calls SetData whenever a threshold is crossed so the state and
        /// icons are worked out again.
        /// </summary>
        public override void TimeProgress()
        {
            if (UI != null && buildingType == BuildingType.NORMAL)
            {
                if(bid == Config.Inst.BuildingIds.ResourceFoodId ||bid == Config.Inst.BuildingIds.ResourceIronId ||bid == Config.Inst.BuildingIds.ResourceRockId || bid == Config.Inst.BuildingIds.ResourceWoodId || bid == Config.Inst.BuildingIds.ResourceCrystalId)
                {
                    // An idle resource building is rebuilt once its output has built up for longer
                    // than MinResourceTime, which _checkBuildingState then reports as COLLECTABLE.
                    if(buildingState == BuildingState.IDLE)
                    {
                        var resourceProduce = Data.Inst.ResourceProduceByBuildingId(buildingId);
                        if(resourceProduce != null)
                        {
                            if(GameUtils.NowUTC() - resourceProduce.startTime > Config.Inst.Constants.MinResourceTime)
                            {
                                SetData();
                            }
                        }
                    }

                    if(progress != null)
                    {
                        var resourceProduce = Data.Inst.ResourceProduceByBuildingId(buildingId);
                        if(resourceProduce != null)
                        {
                            // ResourceFullTime is multiplied by 3600 to get seconds, so a value of
                            // 8 gives 28800. The spinner is removed once output has run that long.
                            int fullTime = Config.Inst.Constants.ResourceFullTime * 3600;
                            int pastTime = GameUtils.NowUTC() - resourceProduce.startTime;
                            if(pastTime >= fullTime)
                            {
                                _removeProgress();
                            }
                        }
                    }
                }

                if (buildingState == BuildingState.QUEUE || buildingState == BuildingState.UPGRADING)
                {
                    int now = GameUtils.NowUTC();
                    int leftTime = (stateEndTime - now);
                    // Time left beyond the free-finish allowance; at 0 or below the queue can be
                    // finished for free.
                    int leftFreeTime = (stateEndTime - now) - BuildingCommon.Inst.GetBuildingFreeTime();
                    if (totalTime > 0 && leftTime >= 0)
                    {
                        // Percent done. For example, a total of 600 with 150 left gives 100 * 450
                        // / 600 = 75. The value is held between 2 and 100, so a new queue still
                        // shows a sliver.
                        float progress = (100.0f * (totalTime - leftTime)) / totalTime;
                        UI.progress.value = Mathf.Clamp(progress, 2, 100);
                        (UI.progress.GetChild("valueTitle").asTextField)
                            .text = GameUtils.FormatLeftTime(leftTime);
                    }

                    // isHelp and isFree are never both true, so this runs whenever the label is
                    // not already in the free state. Reaching the free window refreshes the label
                    // so the free tip can appear.
                    if (isHelp || !isFree)
                    {
                        if (leftFreeTime <= 0)
                        {
                            SetData();
                        }
                    }

                    // A finished queue is re-checked so it can switch to COLLECTABLE; upgrades are
                    // not re-checked here.
                    if (leftTime <= 0 && buildingState == BuildingState.QUEUE)
                    {
                        SetData();
                    }
                }
            }
            if (UI != null && buildingType == BuildingType.STATIC)
            {
                if (bid == Config.Inst.BuildingIds.OnlineRewardId)
                {
                    int leftTime = Data.Inst.UserPersonalData.onlineReceiveTime - GameUtils.NowUTC();
                    // Refreshes once when the reward timer runs out and the reward is not yet
                    // shown as collectable; otherwise, while counting down, the head label shows
                    // the time left.
                    if (buildingState != BuildingState.COLLECTABLE && leftTime <= 0 && Data.Inst.UserPersonalData.onlineReceiveTime > 0)
                    {
                        SetData();
                    }
                    else if (buildingState == BuildingState.TIMETICK)
                    {
                        UI.timeHeadLabel.title.text = GameUtils.FormatLeftTime(leftTime);
                    }
                }
                else if (bid == Config.Inst.BuildingIds.RelicId)
                {
                    // Counts down the opening barbarian goods and rebuilds the label when it ends,
                    // which leads InitStatic to mark them collectable.
                    if (openingBarbarian != null && buildingState == BuildingState.TIMETICK)
                    {
                        int leftTime = openingBarbarian.stateEndTime - GameUtils.NowUTC();
                        if (leftTime > 0)
                        {
                            UI.timeHeadLabel.title.text = GameUtils.FormatLeftTime(leftTime);
                        }
                        else
                        {
                            SetData();
                        }
                    }
                }
                else if(bid == Config.Inst.BuildingIds.SummonId)
                {
                    // Runs only while no tip is shown. A call is ready on a new UTC day, or on the
                    // same day when calls are left and the cooldown has ended. The label is then
                    // rebuilt and the summon NPC hint is hidden.
                    if(!UI.status.selectedPage.Equals("tips"))
                    {
                        bool callNormalHero = !Data.Inst.HeroCallLog.normalCallDay.Equals(GameUtils.TodayUTC());
                        if(!callNormalHero && Data.Inst.HeroCallLog.normalCallTimes < Config.Inst.Constants.NormalCallTimes)
                        {
                            int coolDown = Data.Inst.HeroCallLog.coolDownStartTime + Config.Inst.Constants.NormalCallCoolDown - GameUtils.NowUTC();
                            if (coolDown <= 0)
                            {
                                callNormalHero = true;
                            }
                        }
                        if(callNormalHero)
                        {
                            SetData();
                            if(UIManager.MainView != null)
                            {
                                UIManager.MainView.CheckNpcGuiderVisiable(false, Config.Inst.NPCTipIds.SummonHeroId);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the data types whose changes concern this building. It also sets the bid field
        /// before SetData runs. For a NORMAL building it reads the building by id, so the building
        /// must already exist in Data.
        /// </summary>
        protected override DataType[] DataInterests()
        {
            //是静态建筑
            var bid = ViewParam.GetString("bid");

            if (string.IsNullOrEmpty(bid))
            {
                //是功能建筑
                var buildingId = ViewParam.GetInt("buildingId");
                nornera.proto.Building building = Data.Inst.BuildingById(buildingId);
                this.bid = building.bid;
            }
            else
            {
                this.bid = bid;
            }

            // Every building listens for BUILDINGS, apart from the online reward, governance
            // center and relic. Each building also adds the data that its queue, tip or timer
            // reads.
            if (this.bid == Config.Inst.BuildingIds.BarracksId)
            {
                return new[] { DataType.BUILDINGS, DataType.SOLDIER_RECRUITS, DataType.SOLDIERS };
            }
            else if (this.bid == Config.Inst.BuildingIds.HospitalId)
            {
                return new[] { DataType.BUILDINGS, DataType.SOLDIER_HEALS, DataType.SOLDIERS };
            }
            else if (this.bid == Config.Inst.BuildingIds.BlacksmithId)
            {
                return new[] { DataType.BUILDINGS, DataType.ARMORS };
            }
            else if (this.bid == Config.Inst.BuildingIds.AcademyId)
            {
                return new[] { DataType.BUILDINGS, DataType.TECHNOLOGYS };
            }
            else if (this.bid == Config.Inst.BuildingIds.EmbassyId)
            {
                return new[] { DataType.BUILDINGS, DataType.TARGET_TROOPSS };
            }
            else if (this.bid == Config.Inst.BuildingIds.SummonId)
            {
                return new[] { DataType.BUILDINGS, DataType.HERO_CALL_LOG };
            }
            else if (this.bid == Config.Inst.BuildingIds.EvilCaveId)
            {
                return new[] { DataType.BUILDINGS, DataType.EVIL_DRAGON_LOG };
            }
            else if (this.bid == Config.Inst.BuildingIds.PrisonId)
            {
                return new[] { DataType.BUILDINGS, DataType.PRISONERS };
            }
            else if (this.bid == Config.Inst.BuildingIds.AltarId)
            {
                return new[] { DataType.BUILDINGS, DataType.USER_BUFF_TEMPORARYS };
            }
            else if (this.bid == Config.Inst.BuildingIds.ResourceFoodId || this.bid == Config.Inst.BuildingIds.ResourceIronId || this.bid == Config.Inst.BuildingIds.ResourceRockId || this.bid == Config.Inst.BuildingIds.ResourceWoodId || this.bid == Config.Inst.BuildingIds.ResourceCrystalId)
            {
                return new[] { DataType.BUILDINGS, DataType.RESOURCE_PRODUCES };
            }
            else if (this.bid == Config.Inst.BuildingIds.OnlineRewardId)
            {
                return new[] { DataType.USER_PERSONAL_DATA };
            }
            else if(this.bid == Config.Inst.BuildingIds.GovernCenterId)
            {
                return new[] { DataType.USER_PERSONAL_DATA };
            }
            else if (this.bid == Config.Inst.BuildingIds.ActivityCenterId)
            {
                return new[] { DataType.EVENT_AWARD_LOGS, DataType.BUILDINGS, DataType.USER, DataType.USER_FIRST_LOG };
            }
            else if (this.bid == Config.Inst.BuildingIds.RelicId)
            {
                return new[] { DataType.BARBARIAN_GOODSS };
            }
            else if (this.bid == Config.Inst.BuildingIds.MarketId)
            {
                return new[] { DataType.BUILDINGS, DataType.MARKETS, DataType.ADVANCE_MARKETS };
            }
            else if (this.bid == Config.Inst.BuildingIds.WarehouseId)
            {
                return new[] { DataType.BUILDINGS, DataType.TREASURE_FRAGMENTS, DataType.TREASURES };
            }
            else
            {
                return new[] { DataType.BUILDINGS };
            }
        }

        /// <summary>
        /// Removes the union observer added in BeforeData before the base view is disposed.
        /// </summary>
        public override void Dispose ()
        {
            GameNotification.Inst.RemoveObserver (_checkUnionEnterOrExist);
            base.Dispose ();
        }

        /// <summary>
        /// Switches the name page between "true" and "false".
        /// </summary>
        public bool NameVisible{ 
            set{ 
                UI.nameVisible.selectedPage = value ? "true" : "false"; 
            }
        }

        public Vector2 Offset{ get; set; }

        /// <summary>
        /// Works out a NORMAL building's state from its data. It resets isHelp and isFree, then,
        /// for a building in STATE_NORMAL, checks that building's queue (recruit, heal, armor
        /// forge, technology research or resource output), returning QUEUE, COLLECTABLE or IDLE.
        /// Any other building state counts as an upgrade, judged by the building's own end time. It
        /// sets stateEndTime, totalTime and queueId for InitNormal and TimeProgress to read.
        /// </summary>
        private void _checkBuildingState(nornera.proto.Building buildingData)
        {
            isHelp = false;
            isFree = false;
            int now = GameUtils.NowUTC();

            if (buildingData.state == nornera.proto.Building.BuildingState.STATE_NORMAL)
            {
                if (bid == Config.Inst.BuildingIds.BarracksId)
                {
                    var recruit = Data.Inst.SoldierRecruitByBuildingId(buildingId);
                    // A recruit end time of 0 means nothing is being recruited. A future end time
                    // gives QUEUE with its timing; a past one gives COLLECTABLE.
                    if (recruit != null && recruit.stateEndTime > 0)
                    {
                        if(recruit.stateEndTime > now)
                        {
                            stateEndTime = recruit.stateEndTime;
                            totalTime = recruit.originalEndTime - recruit.stateStartTime;
                            buildingState = BuildingState.QUEUE;
                            queueId = recruit.id;
                            return;
                        }
                        else
                        {
                            queueId = recruit.id;
                            buildingState = BuildingState.COLLECTABLE;
                            // The collect-soldier guide is requested only if it has not been
                            // triggered yet and no guide is open; the static flag then stops
                            // further requests from every label.
                            if(!_guide_collect_soldier_trig && !Guide.Inst.IsOpen)
                            {
                                GameNotification.Inst.SendNotifiaction(NotificationType.CHECK_TRIGGER_GUIDE, new Params {{"guideId", GuideDataRepo.TRIG_GUIDE_COLLECT_SOLDIER}});
                                _guide_collect_soldier_trig = true;
                            }
                            return;
                        }
                    }
                }
                else if (bid == Config.Inst.BuildingIds.HospitalId)
                {
                    // Only the first heal entry is checked.
                    if (Data.Inst.SoldierHeals.Count > 0)
                    {
                        var heal = Data.Inst.SoldierHeals [0];
                        if (heal.stateEndTime > 0)
                        {
                            if(heal.stateEndTime > now)
                            {
                                stateEndTime = heal.stateEndTime;
                                totalTime = heal.originalEndTime - heal.stateStartTime;
                                buildingState = BuildingState.QUEUE;
                                queueId = heal.id;
                                return;
                            }
                            else
                            {
                                buildingState = BuildingState.COLLECTABLE;
                                return;
                            }
                        }
                    }
                }
                else if (bid == Config.Inst.BuildingIds.BlacksmithId)
                {
                    // Cleared so that, with no armor being forged, the check below is skipped and
                    // the state falls to IDLE. The first forging armor decides the queue.
                    stateEndTime = 0;
                    int aid = 0;
                    foreach(var armor in Data.Inst.Armors)
                    {
                        if(armor.state == nornera.proto.Armor.ArmorState.STATE_FORGING)
                        {
                            stateEndTime = armor.stateEndTime;
                            totalTime = armor.originalEndTime - armor.stateStartTime;
                            aid = armor.id;
                            break;
                        }
                    }
                    if(stateEndTime > 0)
                    {
                        if(stateEndTime > now)
                        {
                            buildingState = BuildingState.QUEUE;
                            queueId = aid;
                            return;
                        }
                        else
                        {
                            queueId = aid;
                            buildingState = BuildingState.COLLECTABLE;
                            return;
                        }
                    }
                }
                else if(bid == Config.Inst.BuildingIds.AcademyId)
                {
                    // The first technology still upgrading with a future end time gives QUEUE.
                    // Entries whose end time has passed are skipped, and if none qualify the state
                    // falls to IDLE.
                    stateEndTime = 0;
                    foreach(var tech in Data.Inst.Technologys)
                    {
                        if(tech.state == nornera.proto.Technology.TechnologyState.STATE_UPGRADING)
                        {
                            stateEndTime = tech.stateEndTime;
                            totalTime = tech.originalEndTime - tech.stateStartTime;

                            if(stateEndTime > GameUtils.NowUTC())
                            {
                                queueId = tech.id;
                                buildingState = BuildingState.QUEUE;
                                // Union help is offered only when no help was asked for this
                                // research yet and the user is in a union.
                                isHelp = tech.helpId == 0 && Data.Inst.User.unionId > 0;
                                return;
                            }
                        }
                    }
                }
                else if (bid == Config.Inst.BuildingIds.ResourceFoodId 
                         || bid == Config.Inst.BuildingIds.ResourceIronId 
                         || bid == Config.Inst.BuildingIds.ResourceRockId
                         || bid == Config.Inst.BuildingIds.ResourceWoodId
                         || bid == Config.Inst.BuildingIds.ResourceCrystalId)
                {
                    var resourceProduce = Data.Inst.ResourceProduceByBuildingId(buildingId);
                    // A resource building becomes collectable once output has built up for more
                    // than MinResourceTime seconds. Only the rock building can trigger the
                    // collect-resource guide, and only once, through the static flag.
                    if(resourceProduce != null && now - resourceProduce.startTime > Config.Inst.Constants.MinResourceTime)
                    {
                        buildingState = BuildingState.COLLECTABLE;
                        if(bid == Config.Inst.BuildingIds.ResourceRockId && !_guide_collect_res_trig && !Guide.Inst.IsOpen)
                        {
                            _guide_collect_res_trig = true;
                            GameNotification.Inst.SendNotifiaction(NotificationType.CHECK_TRIGGER_GUIDE, new Params { { "guideId", GuideDataRepo.TRIG_GUIDE_COLLECT_RES }});
                        }
                        return;
                    }
                }
                buildingState = BuildingState.IDLE;
                return;
            }

            // Not in STATE_NORMAL, so the building itself is treated as upgrading, with timing
            // taken from the building data.
            totalTime = buildingData.originalEndTime - buildingData.stateStartTime;
            stateEndTime = buildingData.stateEndTime;

            if (stateEndTime > now)
            {
                queueId = 0;
                buildingState = BuildingState.UPGRADING;
                // With a free allowance of 300 seconds, 200 left gives -100, so the upgrade is
                // free. With 1000 left the result is 700, so help is offered if none was asked for
                // (helpId of 0 or less) and the user is in a union.
                int leftFreeTime = (stateEndTime - now) - BuildingCommon.Inst.GetBuildingFreeTime();
                isFree = leftFreeTime <= 0;
                isHelp = leftFreeTime > 0 && buildingData.helpId <= 0 && Data.Inst.User.unionId > 0;
            }
            else
            {
                buildingState = BuildingState.IDLE;
            }
        }

        /// <summary>
        /// True when any item in the normal market, or failing that the advance market, is still
        /// unsold.
        /// </summary>
        bool _marketExchangable()
        {
            bool exchangable = false;
            foreach(var item in Data.Inst.Markets)
            {
                if(!item.sold)
                {
                    exchangable = true;
                    break;
                }
            }
            if(!exchangable)
            {
                foreach(var item in Data.Inst.AdvanceMarkets)
                {
                    if(!item.sold)
                    {
                        exchangable = true;
                        break;
                    }
                }
            }
            return exchangable;
        }

        /// <summary>
        /// True when a normal-market refresh cooldown was started and has ended. For example, a
        /// start of 1000 and a cooldown of 3600 give 4600, which is below a current time of 5000. A
        /// start of 0 means no cooldown was recorded and gives false.
        /// </summary>
        bool _norMarketReresh()
        {
            int coolDown = Data.Inst.MarketRefreshLog.coolDownStartTime + Config.Inst.Constants.RefreshMarketCoolDown;
            if(Data.Inst.MarketRefreshLog.coolDownStartTime > 0 && coolDown < GameUtils.NowUTC())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The same check as the normal market, using the advance cooldown start and
        /// RefreshAdvanceMarketCoolDown.
        /// </summary>
        bool _advMarketFreeFresh()
        {
            int coolDown = Data.Inst.MarketRefreshLog.advanceCoolDownStartTime + Config.Inst.Constants.RefreshAdvanceMarketCoolDown;
            if(Data.Inst.MarketRefreshLog.advanceCoolDownStartTime > 0 && coolDown < GameUtils.NowUTC())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Scales the label height as BuildingHeight times 18 over the field of view. A height of
        /// 36 with a FOV of 18 gives 36, and a FOV of 36 gives 18. The camera's NormalFov is used
        /// when set, otherwise the main camera's current FOV. Nothing changes when there is no
        /// camera control.
        /// </summary>
        public void ResetScale()
        {
            var control = ObjectUtils.CameraControl();
            if (control != null)
            {
                if(control.NormalFov > 0)
                {
                    UI.height = BuildingHeight * 18.0f / control.NormalFov;
                }
                else
                {
                    UI.height = BuildingHeight * 18.0f / Camera.main.fieldOfView;
                }

                // The evil cave's status icon is centred on the lock icon again after the resize,
                // as InitStatic does.
                if (bid == Config.Inst.BuildingIds.EvilCaveId)
                {
                    UI.statusIcon.y = UI.lockIcon.y + UI.lockIcon.height / 2 - UI.statusIcon.height / 2;
                }
            }
        }

        /// <summary>
        /// Hides the name only for the five resource buildings.
        /// </summary>
        void _hideResourceBuildingName()
        {
            if(bid == Config.Inst.BuildingIds.ResourceFoodId ||bid == Config.Inst.BuildingIds.ResourceIronId ||bid == Config.Inst.BuildingIds.ResourceRockId
               || bid == Config.Inst.BuildingIds.ResourceWoodId || bid == Config.Inst.BuildingIds.ResourceCrystalId)
            {
                UI.buildingName.visible = false;
            }
        }

        /// <summary>
        /// Handles a tap on the building. For a NORMAL building it works in this order: collect
        /// when collectable, lock tip, free finish, union help, then the one-entry shortcut or the
        /// full menu. For a STATIC building it shows the lock tip or opens the feature. pointMenuId
        /// is passed on to the created menu.
        /// </summary>
        public void HitHandle(string pointMenuId = "")
        {
            MusicUtils.PlayDefaultSound ();

            Params p;

            if (buildingType == BuildingType.NORMAL)
            {
                p = new Params { { "buildingId", buildingId } };
                if (buildingState == BuildingState.COLLECTABLE)
                {
                    if (bid == Config.Inst.BuildingIds.BarracksId)
                    {
                        SendCommand (CommandType.GET_SOLDIER, p);
                    }
                    else if(bid == Config.Inst.BuildingIds.HospitalId)
                    {
                        SendCommand (CommandType.GET_WOUNDED_SOLDIER, p);
                    }
                    else if(bid == Config.Inst.BuildingIds.BlacksmithId)
                    {
                        SendCommand(CommandType.GET_FORGE_ARMOR, p);
                    }
                    else if(bid == Config.Inst.BuildingIds.ResourceFoodId ||bid == Config.Inst.BuildingIds.ResourceIronId ||bid == Config.Inst.BuildingIds.ResourceRockId 
                            || bid == Config.Inst.BuildingIds.ResourceWoodId || bid == Config.Inst.BuildingIds.ResourceCrystalId)
                    {
                        // The guide is told that resource collection is starting before the
                        // collect command is sent.
                        GameNotification.Inst.SendNotifiaction(NotificationType.GUIDE_RES_COLLECT, new Params {{ "action", "start"}});
                        SendCommand(CommandType.GET_RESOURCE_PRODUCE, p);
                    }
                }
                else if (buildingState == BuildingState.LOCK)
                {
                    Tips(MessageKey.BuildingInfoWorld_castleUnlock, GameTips.TIPSICON.ALERT, unlockLevel);
                }
                else if (isFree)
                {
                    SendCommand(CommandType.UPGRADE_COMPLETE, p);
                }
                else if (isHelp)
                {    
                    // If the user has left the union since the label was built, the tap just
                    // rebuilds the label so the help tip clears.
                    if (Data.Inst.User.unionId > 0)
                    {
                        var ph = new Params();
                        // An upgrading building asks help for itself by buildingId. A research
                        // queue asks by queueId, since the academy is the only queue that sets
                        // isHelp.
                        if (buildingState == BuildingState.UPGRADING)
                        {
                            ph["queueType"] = AskUnionHelpReq.QueueType.QUEUE_TYPE_BUILDING;
                            ph["queueId"] = buildingId;
                        }
                        else if (buildingState == BuildingState.QUEUE)
                        {
                            ph["queueType"] = AskUnionHelpReq.QueueType.QUEUE_TYPE_TECHNOLOGY;
                            ph["queueId"] = queueId;
                        }
                        SendCommand (CommandType.ASK_UNION_HELP, ph);
                    }
                    else
                    {
                        SetData();
                    }
                }
                else
                {
                    if(menuData != null && menuData.Count == 1)
                    {
                        OneMenuClick(menuData[0]);
                        return;
                    }
                    // ClickInterval is set here and cleared by SetGray's second callback, while
                    // the first callback opens the menu with the current state and queue.
                    ObjectUtils.CitySceneLogic().ClickInterval = true;
                    var build = BuildingObject.GetComponent<BuildingControl>();
                    if(build != null)
                    {
                        build.SetGray(delegate {
                                ObjectUtils.CitySceneLogic().CreateMenuView (BuildingObject, new Params { { "buildingId", buildingId }, { "buildingState", buildingState }, { "queueId", queueId }, {"pointMenuId", pointMenuId}});
                                }, delegate {
                                ObjectUtils.CitySceneLogic().ClickInterval = false;
                                }
                        );
                    }

                }
            }
            else
            {
                if (buildingState == BuildingState.LOCK)
                {
                    // The online reward shows no tip when locked; the dragon cave still does.
                    if(!lockButNoLockIcon(bid))
                    {
                        Tips(MessageKey.BuildingInfoWorld_castleUnlock, GameTips.TIPSICON.ALERT, unlockLevel);
                    }
                }
                else
                {
                    ObjectUtils.CitySceneLogic().ClickInterval = true;
                    var build = BuildingObject.GetComponent<BuildingControl>();
                    if(build != null)
                    {
                        build.SetGray(
                            delegate {
                                var config = Config.Inst.StaticBuildingHash[bid];
                                // A static building with no MenuFunc opens its feature window
                                // directly, chosen by bid. One with a MenuFunc uses the one-entry
                                // shortcut or the city menu.
                                if(string.IsNullOrEmpty(config.MenuFunc))
                                {
                                    LogUtils.D("直接出功能UI");
                                    if (bid == Config.Inst.BuildingIds.SummonId)
                                    {
                                        UIManager.OpenFull<SummonView>();
                                    }
                                    else if(bid == Config.Inst.BuildingIds.MarketId)
                                    {
                                        UIManager.OpenWindow<MarketView>();
                                        // Opening the market marks its tip as seen and rebuilds
                                        // the label to clear it, as Handle does.
                                        if(_marketExchangable() || _norMarketReresh() ||_advMarketFreeFresh())
                                        {
                                            LocalCache.Inst.MarkBuildingTipShow(bid);
                                            InitStatic();
                                        }
                                    }
                                    else if(bid == Config.Inst.BuildingIds.EvilCaveId)
                                    {
                                        UICommon.Inst.GotoDragonCave();
                                    }
                                    else if(bid == Config.Inst.BuildingIds.ActivityCenterId)
                                    {
                                        UIManager.OpenFull<ActivityView>();
                                    }
                                    else if(bid == Config.Inst.BuildingIds.RelicId)
                                    {
                                        UIManager.OpenFull<BarbarianGoodsView>();
                                    }
                                    else if(bid == Config.Inst.BuildingIds.OnlineRewardId)
                                    {
                                        UIManager.OpenWindow<OnlineRewardView>();
                                    }
                                }
                                else
                                {
                                    if(menuData != null && menuData.Count == 1)
                                    {
                                        OneMenuClick(menuData[0]);
                                        return;
                                    }
                                    ObjectUtils.CitySceneLogic().CreateMenuView(BuildingObject, new Params { { "bid", bid }});
                                }
                            },
                            delegate { 
                                ObjectUtils.CitySceneLogic().ClickInterval = false;
                            }
                        );
                    }
                }
            }
        }

        /// <summary>
        /// Runs a menu entry without showing the menu. Only "detail" is handled: it opens the level
        /// detail view for this building and focuses the camera on it. Other ids do nothing.
        /// </summary>
        private void OneMenuClick(string menuId)
        {
            Params p = new Params { { "buildingId", buildingId } };
            switch(menuId)
            {
                case "detail":
                    {
                        UIManager.OpenFull<BuildLevelDetailView> (p);
                        var pos = _worldPosition;
                        ObjectUtils.CameraControl().FocusCamera(pos, bid, null);
                    }
                    break;
            }
        }

        /// <summary>
        /// NORMAL labels are keyed by buildingId, STATIC labels by bid.
        /// </summary>
        enum BuildingType
        {
            NORMAL,
            STATIC
        }

        /// <summary>
        /// Static, so shared by every label. Once set, the collect-soldier guide is not requested
        /// again by any building, and nothing here resets it.
        /// </summary>
        private static bool _guide_collect_soldier_trig;
        /// <summary>
        /// Shared in the same way for the collect-resource guide.
        /// </summary>
        private static bool _guide_collect_res_trig = false;
    }
}
