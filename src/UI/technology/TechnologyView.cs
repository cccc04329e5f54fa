/*
 * Drives the academy's main research screen: a list of technology types sorted by OrderNum that
 * open the tree view when unlocked, plus one featured technology panel. SetRecommendTech picks
 * what the panel shows. That is the technology being researched if there is one, otherwise a pick
 * from GetRecommendId. It also sets the stateShow page ("queue", "upgrade", "research" or
 * "noTech"), which the button handlers and TimeProgress read later. BeforeData builds the type
 * list once and SetData refreshes the panel and the type highlight. HandleDataChange reruns only
 * the part that a building, city or technology change touches, and recommendations are cached in
 * LocalData per user uid.
 */
using config;
using data;
using DG.Tweening;
using FairyGUI;
using Spine.Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using UI.components;

namespace UI.technology
{
    public class TechnologyView : BaseView<UITechnology>
    {
        /// <summary>
        /// Id of the queue entry from GetTechnologyInQueue (its id, not its tid); sent with cancel
        /// and speed-up, and passed by the icon on the "queue" page.
        /// </summary>
        private int _techIdInQueue;
        /// <summary>
        /// Tid shown in the panel, either the queued technology or the recommended one; sent as tId
        /// when opening the research view.
        /// </summary>
        private string _recommendTid;
        /// <summary>
        /// Id of the player's own record for the recommended technology; set only when the page
        /// becomes "upgrade".
        /// </summary>
        private int _technologyId;
        /// <summary>
        /// Wrapper for the researching spine animation; created lazily the first time a queue is
        /// shown, then only switched active or inactive.
        /// </summary>
        private GoWrapper progressWrapper;

        protected override UITechnology InitUI()
        {
            return UITechnology.CreateInstance();
        }

        public override BackgroundOption Background()
        {
            return BackgroundOption.DIAMOND;
        }

        protected override void Handle()
        {
            // Opens the research view in the mode matching the current page; on the "queue" page
            // this button does nothing, unlike the icon handler below.
            UI.researchButton.onClick.Set(()=> 
            {
                if(UI.stateShow.selectedPage.Equals("research"))
                {
                    Params Technologyparams = new Params();
                    Technologyparams.Add("type", "research");
                    Technologyparams.Add("tId", _recommendTid);
                    UIManager.OpenFull<TechnologyResearchView>(Technologyparams);
                }
                else if (UI.stateShow.selectedPage.Equals("upgrade"))
                {
                    Params Technologyparams = new Params();
                    Technologyparams.Add("type", "upgrade");
                    Technologyparams.Add("technologyId", _technologyId);
                    UIManager.OpenFull<TechnologyResearchView>(Technologyparams);
                }
            });
            // Same routing as the research button, plus the "queue" page, which opens the upgrade
            // view with the queue entry id under technologyId.
            UI.technicIcon.onClick.Set(() =>
            {
                if(UI.stateShow.selectedPage.Equals("research"))
                {
                    Params Technologyparams = new Params();
                    Technologyparams.Add("type", "research");
                    Technologyparams.Add("tId", _recommendTid);
                    UIManager.OpenFull<TechnologyResearchView>(Technologyparams);
                }
                else if (UI.stateShow.selectedPage.Equals("upgrade"))
                {
                    Params Technologyparams = new Params();
                    Technologyparams.Add("type", "upgrade");
                    Technologyparams.Add("technologyId", _technologyId);
                    UIManager.OpenFull<TechnologyResearchView>(Technologyparams);
                }
                else if (UI.stateShow.selectedPage.Equals("queue"))
                {
                    Params Technologyparams = new Params();
                    Technologyparams.Add("type", "upgrade");
                    Technologyparams.Add("technologyId", _techIdInQueue);
                    UIManager.OpenFull<TechnologyResearchView>(Technologyparams);
                }
            });
            UI.redoButton.onClick.Set(()=> 
            {
                Params _technologyParams = new Params();
                _technologyParams.Add("technologyId", _techIdInQueue);
                // When cancelling returns less than the full cost (ratio below 100), the player
                // confirms first and the ratio is passed into the message; at 100 or more the
                // cancel command is sent at once.
                if(Config.Inst.Constants.StopResearchReturnRatio < 100f)
                {
                    Confirm(MessageKey.Technology_cancel, () =>
                    {
                        SendCommand(CommandType.CANCEL_TECHNOLOGY, _technologyParams);
                    }, null,Config.Inst.Constants.StopResearchReturnRatio);
                }
                else
                {
                    SendCommand(CommandType.CANCEL_TECHNOLOGY, _technologyParams);
                }
            });
            // The speed-up view receives the queue entry id under queueId.
            UI.speedButton.onClick.Set(()=> 
            {
                Params ResearchSpeedParams = new Params();
                ResearchSpeedParams.Add("queueId", _techIdInQueue);
                UIManager.OpenFull<ResearchSpeedView>(ResearchSpeedParams);
            });
        }

        protected override void BeforeData()
        {
            // Adds the researcher NPC spine to npcHolder, scaled 98 on each axis at a fixed
            // offset.
            SpineManager.Inst.AddSpine2UI(UI.npcHolder, "Spines/Npc/Researcher", new UnityEngine.Vector3(98,98,98), new UnityEngine.Vector3(140, -520, 1000));

            // Types are sorted by OrderNum so list index i maps to tempTechTypeList[i], which the
            // render closure below relies on.
            var tempTechTypeList = Config.Inst.TechnologyTypeHash.Values().ToList();
            tempTechTypeList.Sort((a, b) => a.OrderNum.CompareTo(b.OrderNum));

            UIUitls.SetList(UI.technicTypeList, (int index, GObject obj) =>
            {
                UITechnologyType item = obj as UITechnologyType;
                item.InitWithData(tempTechTypeList[index].Id);
            }, context =>
            {
                // A locked type shows a tip carrying its UnlockLevel; an unlocked one opens the
                // tree view for that typeId.
                UITechnologyType temObj = context.data as UITechnologyType;
                if (temObj.Lock)
                {
                    int level = Config.Inst.TechnologyTypeHash[temObj.technologyTypeId].UnlockLevel;
                    Tips(MessageKey.Technology_typeUnlock, GameTips.TIPSICON.ALERT, level);
                }
                else
                {
                    Params technologyTypeParams = new Params();
                    technologyTypeParams.Add("typeId", temObj.technologyTypeId);
                    UIManager.OpenFull<TechnologyTreeView>(technologyTypeParams);
                }
            }, false);
            // numItems is set after SetList so the list creates and renders one item per sorted
            // type.
            UI.technicTypeList.numItems = tempTechTypeList.Count;

            // Runs after the items exist because it walks the list children.
            SetTechnologyTypeLock();
        }

        protected override void SetData()
        {
            // The panel is refreshed first, then the type highlight; each reads the research queue
            // on its own.
            SetRecommendTech();
            SetTechnologyTypeState();
        }

        private void SetTechnologyTypeLock()
        {
            // Types are locked against the highest Academy level the player owns, and each item
            // compares that level with its own threshold.
            var level = BuildingCommon.Inst.GetBuildingMaxLevel(Config.Inst.BuildingIds.AcademyId);
            var list = UI.technicTypeList.GetChildren();
            foreach (var it in list)
            {
                UITechnologyType item = it as UITechnologyType;
                item.SetTechTypeLock(level);
            }
        }

        private void SetTechnologyTypeState()
        {
            string type = string.Empty;
            // Finds the type of the technology being researched so its list item can be marked;
            // with nothing queued, type stays an empty string.
            var technology = AcademyCommon.Inst.GetTechnologyInQueue();
            if(technology != null)
            {
                var tid = technology.tid;
                type = AcademyCommon.Inst.FindTechnologyType(tid);
            }

            var list = UI.technicTypeList.GetChildren();
            foreach (var it in list)
            {
                UITechnologyType item = it as UITechnologyType;
                item.SetTechTypeState(item.technologyTypeId.Equals(type));
            }
        }

        private void SetRecommendTech()
        {
            // Hidden up front so it stays hidden on every page except "queue", where it is shown
            // again below.
            if(progressWrapper != null)
            {
                progressWrapper.wrapTarget.SetActive(false);
            }
            

            // Active research takes priority over any recommendation.
            var techInQueue = AcademyCommon.Inst.GetTechnologyInQueue();
            if(techInQueue != null)
            {
                UI.stateShow.selectedPage = "queue";
                _techIdInQueue = techInQueue.id;
                _recommendTid = techInQueue.tid;
                SetTechnologyInfo(_recommendTid);
                // The spine is created once and reused on later refreshes; creation can return
                // null, hence the second check.
                if (progressWrapper == null)
                {
                    InitReseachingSpine();
                }
                if (progressWrapper != null)
                {
                    progressWrapper.wrapTarget.SetActive(true);
                }
                // Fills the progress bar straight away instead of waiting for the next timer tick.
                TimeProgress();
            }
            else
            {
                // An empty result means there is no technology to recommend.
                _recommendTid = GetRecommendId();
                if (string.IsNullOrEmpty(_recommendTid))
                {
                    UI.stateShow.selectedPage = "noTech";
                }
                else
                {
                    // If the player already holds a record for this tid, the panel offers an
                    // upgrade of that record; otherwise it offers a first research.
                    var technology = data.Data.Inst.TechnologyByTid(_recommendTid);
                    if (technology != null)
                    {
                        UI.stateShow.selectedPage = "upgrade";
                        _technologyId = technology.id;
                    }
                    else
                    {
                        UI.stateShow.selectedPage = "research";
                    }
                    // This can still switch the page to "noTech" if the tid is missing from
                    // config.
                    SetTechnologyInfo(_recommendTid);
                }
            }
        }

        private void InitReseachingSpine()
        {
            // Adds the level-upgrade spine under spineHolder at scale 86, only when none exists
            // yet.
            if (progressWrapper == null)
                progressWrapper = SpineManager.Inst.AddSpine2UI(UI.spineHolder, "Spines/LevelUpgrade/Talent", 86* UnityEngine.Vector3.one, new UnityEngine.Vector3(45, -45, 1000));
            if (progressWrapper != null)
            {
                Spine.AnimationState animationState = progressWrapper.wrapTarget.GetComponent<SkeletonAnimation>().AnimationState;
                // Clears earlier tracks, loops tishi_play on track 0, then hides the object;
                // SetRecommendTech decides when to show it.
                animationState.ClearTracks();
                animationState.SetAnimation(0, "tishi_play", true);
                progressWrapper.wrapTarget.SetActive(false);
            }
        }

        private void SetTechnologyInfo(string tid)
        {
            Technology configTechnique;
            // An unknown tid leaves configTechnique null and falls through to the "noTech" page.
            Config.Inst.TechnologyHash.Dict.TryGetValue(tid, out configTechnique);
            if (configTechnique != null)
            {
                (UI.technicIcon as UITechnologyIcon).InitWithTid(tid);
                UIUitls.Set(UI.technicInfo, configTechnique.Name);
                
                // The technology's own description wins. Without one, the description of its user
                // buff is used if that buff is in UserBuffHash. If neither applies, technicDesc
                // keeps its earlier text.
                if(!string.IsNullOrEmpty(configTechnique.Description))
                {
                    UIUitls.Set(UI.technicDesc, configTechnique.Description);
                }
                else if(!string.IsNullOrEmpty(configTechnique.Buff) && Config.Inst.UserBuffHash.Contains(configTechnique.Buff))
                {
                    var userBuff = Config.Inst.UserBuffHash[configTechnique.Buff];
                    UIUitls.Set(UI.technicDesc, userBuff.Description);
                }

                // The level bar shows the current level against the maximum level for this tid.
                UI.technicLvPb.value = AcademyCommon.Inst.GetTechnologyLevel(tid);
                UI.technicLvPb.max = AcademyCommon.Inst.GetTechnologyMaxLevel(tid);
            }
            else
            {
                UI.stateShow.selectedPage = "noTech";
            }
        }

        public override void TimeProgress()
        {
            // Only the "queue" page has a live progress bar; on other pages each tick does
            // nothing.
            if(UI.stateShow.selectedPage.Equals("queue"))
            {
                var technology = AcademyCommon.Inst.GetTechnologyInQueue();
                if(technology != null)
                {
                    // Percent done is measured against the original duration, while remaining time
                    // uses the current end. Example: start 1000, original end 1600, current end
                    // 1400, now 1250 gives total 600, left 150, value 100*450/600 = 75. A negative
                    // remaining time is clamped to 0.
                    int totalTime = technology.originalEndTime - technology.stateStartTime;
                    int leftTime = technology.stateEndTime - GameUtils.NowUTC();
                    leftTime = leftTime <= 0 ? 0 : leftTime;
                    UI.queuePb.value = (100 * (totalTime - leftTime)) / (float)totalTime;
                    UI.queuePb.GetChild("value").text = GameUtils.FormatLeftTime(leftTime);
                }
            }
        }

        /// <summary>
        /// Picks a technology in three stages and returns at the first hit: the cached choice, then
        /// the configured recommendation list, then a ranked scan of every unlocked technology.
        /// Stages two and three store the result in LocalData together with a target level and the
        /// user uid.
        /// </summary>
        private string GetRecommendId()
        {
            string recommendTid = LocalData.Inst.RecommendTid;
            // The cache applies only to the same user, and only until the cached technology
            // reaches RecommendLevel.
            if (LocalData.Inst.LocalUid == Data.Inst.User.uid && !string.IsNullOrEmpty(recommendTid))
            {
                int tidLevel = AcademyCommon.Inst.GetTechnologyLevel(recommendTid);
                LogUtils.D(LocalData.Inst.RecommendLevel);
                if (tidLevel < LocalData.Inst.RecommendLevel)
                {
                    return recommendTid;
                }
            }

            // From here on a type counts as unlocked by the highest Castle level, not the Academy
            // level used for the list locks.
            int addTechIdLevel = BuildingCommon.Inst.GetBuildingMaxLevel(Config.Inst.BuildingIds.CastleId);

            // Configured entries are tried in order. The first one whose type is unlocked and
            // whose technology is below the entry's Level wins, and that Level is cached as the
            // target. Entries whose TechId maps to no type are skipped.
            foreach (var recommendInfo in Config.Inst.TechnologyRecommendList.Array)
            {
                string recommendTechTypeId;
                if (Config.Inst.technologyTypeDict.TryGetValue(recommendInfo.TechId, out recommendTechTypeId) &&
                    Config.Inst.TechnologyTypeHash[recommendTechTypeId].UnlockLevel <= addTechIdLevel)
                {
                    int curLevel = AcademyCommon.Inst.GetTechnologyLevel(recommendInfo.TechId);
                    if (curLevel < recommendInfo.Level)
                    {
                        LocalData.Inst.RecommendTid = recommendInfo.TechId;
                        LocalData.Inst.RecommendLevel = recommendInfo.Level;
                        LocalData.Inst.LocalUid = Data.Inst.User.uid;
                        return recommendInfo.TechId;
                    }
                }
   
            }

            // priorNum is the best tier found so far, with 4 the worst. Tier 1 means the
            // technology, building and resource checks all pass. Tier 2 means the technology and
            // building checks pass. Tier 3 means the resource check passes. Tier 4 covers any
            // technology not at max level.
            List<string> optimalTechList = new List<string>();
            int priorNum = 4;

            List<string> unlockTypeList = new List<string>();
            foreach (var technologyType in Config.Inst.TechnologyTypeHash.Dict)
            {
                if (technologyType.Value.UnlockLevel <= addTechIdLevel)
                    unlockTypeList.Add(technologyType.Key);
            }
            unlockTypeList.Sort((t1, t2) =>
            {
                return Config.Inst.TechnologyTypeHash[t1].OrderNum.CompareTo(Config.Inst.TechnologyTypeHash[t2].OrderNum);
            });

            // Technologies are flattened in type OrderNum order and then line order; ids of "0" in
            // the comma-separated TechIds are dropped.
            List<string> technologyList = new List<string>();

            foreach (var technologyType in unlockTypeList)
            {
                foreach (var technologyLine in Config.Inst.TechnologyLineHashList[technologyType].Array)
                {
                    List<string> TecholgyTids = technologyLine.TechIds.Split(',').ToList();
                    TecholgyTids.RemoveAll(s => s == "0");
                    technologyList.AddRange(TecholgyTids);
                }
            }

            foreach (var technologyId in technologyList)
            {
                var technologyLevel = AcademyCommon.Inst.GetTechnologyLevel(technologyId);
                var technologyUpgrades = Config.Inst.TechnologyUpgradeHashList[technologyId].Array;
                // Upgrade rows are indexed by current level, so a level equal to the row count
                // means max level and the technology is not ranked.
                if (technologyLevel < technologyUpgrades.Count())
                {
                    var upgradeInfo = technologyUpgrades[technologyLevel];

                    bool isTechCanUpgrade = AcademyCommon.Inst.TechIsCanUpgrade(technologyId, technologyLevel);
                    bool isBuildingCanUpgrade = AcademyCommon.Inst.BuildingIsCanUpgrade(technologyId, technologyLevel);
                    bool isResourceCanUpgrade = AcademyCommon.Inst.ResourceIsCanUpgrade(technologyId, technologyLevel);

                    // Finding a better tier clears the list and lowers priorNum; after that, worse
                    // tiers are ignored and equal tiers are appended. Example: X passes nothing
                    // ([X], tier 4); A passes only resources (cleared to [A], tier 3); B and C
                    // pass all (cleared at B to [B, C], tier 1). The result is B.
                    if (isTechCanUpgrade && isBuildingCanUpgrade && isResourceCanUpgrade)
                    {
                        if (priorNum > 1)
                        {
                            optimalTechList.Clear();
                            priorNum = 1;
                        }
                        optimalTechList.Add(technologyId);
                    }
                    else if (priorNum > 1 && isTechCanUpgrade && isBuildingCanUpgrade)
                    {
                        if (priorNum > 2)
                        {
                            optimalTechList.Clear();
                            priorNum = 2;
                        }
                        optimalTechList.Add(technologyId);
                    }
                    else if (priorNum > 2 && isResourceCanUpgrade)
                    {
                        if (priorNum > 3)
                        {
                            optimalTechList.Clear();
                            priorNum = 3;
                        }
                        optimalTechList.Add(technologyId);
                    }
                    else if (priorNum > 3)
                    {
                        optimalTechList.Add(technologyId);
                    }
                }
            }

            // The first entry of the best tier wins, and the cached target is one level above its
            // current level.
            if (optimalTechList.Count() > 0)
            {
                LocalData.Inst.RecommendTid = optimalTechList[0];
                LocalData.Inst.RecommendLevel = AcademyCommon.Inst.GetTechnologyLevel(optimalTechList[0]) + 1;
                LocalData.Inst.LocalUid = Data.Inst.User.uid;
                return optimalTechList[0];
            }

            // Reached when no unlocked technology is below its max level.
            return string.Empty;

        }

        protected override DataType[] DataInterests()
        {
            return new DataType[] { DataType.CITY, DataType.BUILDINGS, DataType.TECHNOLOGYS };
        }

        protected override void HandleDataChange(DataType dataType)
        {
            // Each change reruns only the refresh it affects, through RegisterDataHandler:
            // buildings recheck type locks, city reruns the panel, and any other interest
            // (technologies) reruns the whole of SetData.
            switch (dataType)
            {
                case DataType.BUILDINGS:
                    RegisterDataHandler(SetTechnologyTypeLock);
                    break;
                case DataType.CITY:
                    RegisterDataHandler(SetRecommendTech);
                    break;
                default:
                    RegisterDataHandler(SetData);
                    break;
            }
        }

        public void PointTo(string typeId)
        {
            // Finds the type list item with this type id and points the guide finger at its
            // centre; nothing happens if no item matches.
            var techType = UI.technicTypeList.GetChildren().ToList().Find(item => (item as UITechnologyType).technologyTypeId == typeId) as UITechnologyType;
            if (techType != null)
            {
                Finger(techType, Direct.CENTER);
            }
        }
    }
}
