/*
 * Shows one technology by its config key (tid) and lets the player research it, upgrade it, speed
 * it up or cancel it, using FairyGUI components and commands. BeforeData reads the view parameters
 * and resolves the tid, the player's technology record id and the type id through AcademyCommon
 * and Data. Handle binds the buttons for the current research or upgrade mode. SetData can first
 * switch research to upgrade, then pick one of three stateShow pages (complete, queue or
 * research), and then fills in the level and effect text. TimeProgress refreshes the condition
 * items and the queue progress bar on each tick.
 */
using System.Collections.Generic;

namespace UI.technology {
    using UnityEngine;
    using FairyGUI;
    using int32 = System.Int32;

    using config;
    using data;
    using manager;
    using nornera.proto;

    using static manager.UIManager;
    using static GameUtils;
    using static MusicUtils;
    using static UIUitls;



    public class TechnologyResearchView : BaseView<UITechnologyResearch> {
        /// <summary>
        /// Expected to be "research" or "upgrade". RecieveNotifyTypeChange can turn "research" into
        /// "upgrade". Any other value matches no branch in BeforeData or Handle, so no research or
        /// upgrade command gets bound.
        /// </summary>
        private string _type;
        private string _tId;
        private string _typeId;
        /// <summary>
        /// The id of the player's technology record, which is separate from the config key _tId. It
        /// stays 0 for a research view whose tid is not being researched, until ControlStateShow or
        /// RecieveNotifyTypeChange sets it.
        /// </summary>
        private int32 _technologyId;

        /// <summary>
        /// SetData resets this to 0 and only SetTechnologyConds fills it, so needDiamondNum reads 0
        /// on the queue and complete pages.
        /// </summary>
        private int32 _needDiamondNum;

        /// <summary>
        /// RenderConditionListItem indexes this list, so conditionList.numItems must only be raised
        /// after the list is assigned, as SetTechnologyConds does.
        /// </summary>
        private List<ResearchCondition> conditionParamsList;

        /// <summary>
        /// The researching animation. It is created lazily the first time the queue page is shown,
        /// hidden at the start of each ControlStateShow, and shown again only on the queue page.
        /// </summary>
        private GoWrapper progressWrapper;

        public TechnologyResearchView() { }

        protected override UITechnologyResearch InitUI() {
            return UITechnologyResearch.CreateInstance();
        }

        public override BackgroundOption Background() {
            return BackgroundOption.DIAMOND;
        }

        public int32 needDiamondNum {
            get { return this._needDiamondNum; }
        }

        /// <summary>
        /// Research commands carry the tid, and upgrade commands carry the record id. The normal
        /// button goes through RegisterButton, and the fast button sends the same command with
        /// immediately=true. Both parameter sets are built now, so they capture the ids as they
        /// stand when Handle runs. Calling Handle again from RecieveNotifyTypeChange rebinds the
        /// fast button, because onClick.Set replaces the earlier callback.
        /// </summary>
        protected override void Handle() {
            Params researchParams, fastResearchParams, upgradeParams, fastUpgradeParams;
            if (_type.Equals("research")) {
                researchParams = new Params();
                researchParams.Add("tid", _tId);
                researchParams.Add("immediately", false);
                this.RegisterButton(this.UI.researchButton, CommandType.START_TECHNOLOGY, researchParams);

                fastResearchParams = new Params();
                fastResearchParams.Add("tid", _tId);
                fastResearchParams.Add("immediately", true);
                this.UI.fastResearchButton.onClick.Set(() => { this.SendCommand(CommandType.START_TECHNOLOGY, fastResearchParams); });
            }
            else if (_type.Equals("upgrade")) {
                upgradeParams = new Params();
                upgradeParams.Add("technologyId", this._technologyId);
                upgradeParams.Add("immediately", false);
                this.RegisterButton(this.UI.researchButton, CommandType.UPGRADE_TECHNOLOGY, upgradeParams);

                fastUpgradeParams = new Params();
                fastUpgradeParams.Add("technologyId", _technologyId);
                fastUpgradeParams.Add("immediately", true);
                this.UI.fastResearchButton.onClick.Set(() => { this.SendCommand(CommandType.UPGRADE_TECHNOLOGY, fastUpgradeParams); });
            }

            // The parameters are built at click time, so the cancel uses the current
            // _technologyId. If StopResearchReturnRatio is below 100, a confirmation that takes
            // the ratio as its argument comes before the cancel; at 100 or more the cancel is sent
            // directly.
            this.UI.redoButton.onClick.Set(() => {
                Params technologyParams = new Params();
                technologyParams.Add("technologyId", _technologyId);

                if (Config.Inst.Constants.StopResearchReturnRatio < 100) {
                    Confirm(MessageKey.Technology_cancel, () => {
                        this.SendCommand(CommandType.CANCEL_TECHNOLOGY, technologyParams);
                    }, null, Config.Inst.Constants.StopResearchReturnRatio);
                }
                else {
                    this.SendCommand(CommandType.CANCEL_TECHNOLOGY, technologyParams);
                }
            });

            // The speed view receives the technology record id under the key "queueId".
            this.UI.speedButton.onClick.Set(() => {
                Params queueParams = new Params();
                queueParams.Add("queueId", _technologyId);

                this.UIManager.OpenFull<ResearchSpeedView>(queueParams);
            });

            this.UI.detailButton.onClick.Set(() => {
                Params detailParams = new Params();
                detailParams.Add("tid", _tId);
                this.UIManager.OpenWindow<TechnologyEffectView>(detailParams);
            });
        }

        protected override void BeforeData() {
            SetButtonSound(this.UI.researchButton, "research_technology", false);
            SetButtonSound(this.UI.fastResearchButton, "research_technology", false);

            // For research, _technologyId is only resolved if the tid is already being researched.
            // For upgrade, the tid is read from the player's record, which must exist because
            // technology is dereferenced without a check.
            this._type = ViewParam.GetString("type");
            if (_type.Equals("research")) {
                this.UI.requestType.selectedPage = "research";
                this._tId = ViewParam.GetString("tId");
                if (AcademyCommon.Inst.IsResearching(this._tId)) {
                    this._technologyId = AcademyCommon.Inst.GetTechnologyId(_tId);
                }
            }
            else if (_type.Equals("upgrade")) {
                this.UI.requestType.selectedPage = "upgrade";
                this._technologyId = ViewParam.GetInt("technologyId");
                nornera.proto.Technology technology = Data.Inst.TechnologyById(_technologyId);
                this._tId = technology.tid;
            }

            // The optional "typeId" parameter falls back to a lookup by tid. This view uses it
            // only for pre-technology condition items.
            this._typeId = ViewParam.GetString("typeId");
            if (string.IsNullOrEmpty(_typeId)) {
                this._typeId = AcademyCommon.Inst.FindTechnologyType(_tId);
            }

            UIUitls.SetList(this.UI.conditionList, this.RenderConditionListItem);
            // With zero items, the renderer is never asked to index conditionParamsList, which is
            // still null at this point.
            this.UI.conditionList.numItems = 0;

            // This must run before SetTechnology, which reads detailButton.visible to choose
            // between the simple and the detailed layout.
            this.CheckDetailVisible();
        }

        /// <summary>
        /// Immediate completion closes this view if it is the current one, plays the upgrade effect
        /// on an open technology tree, and plays the success sound. A non-immediate start closes
        /// all views instead.
        /// </summary>
        public void ResearchCallBack(bool immediate, string tid) {
            if (immediate) {
                TechnologyResearchView technologyResearchView = manager.UIManager.Inst.GetCurrentView<TechnologyResearchView>();
                if (technologyResearchView != null) {
                    manager.UIManager.Inst.CloseCurrent();
                }

                // 在其他科技馆那边用效果
                TechnologyTreeView technologyTreeView = manager.UIManager.Inst.GetOpenedView<TechnologyTreeView>();
                if (technologyTreeView != null) {
                    technologyTreeView.PlayUpgradeEffect(tid);
                }
                
                MusicUtils.PlaySound("complete_succ", 1);
            }
            else {
                manager.UIManager.Inst.CloseAll();
            }
        }

        /// <summary>
        /// Chooses how each condition item initialises from its type. Any type other than "queue",
        /// "preBuildings" or "preTechnologys" is treated as a resource cost.
        /// </summary>
        private void RenderConditionListItem(int32 index, GObject obj) {
            UIConditionItem conditionItem = (UIConditionItem)obj;
            ResearchCondition param = this.conditionParamsList[index];

            string type = param.type;
            string key = param.key;
            int32 number = param.value;

            if (type.Equals("queue")) {
                conditionItem.InitWithQueue(key, number);
            }
            else if (type.Equals("preBuildings")) {
                conditionItem.InitWithPreBuilding(key, number);
            }
            else if (type.Equals("preTechnologys")) {
                conditionItem.InitWithPreTech(key, number, this._typeId);
            }
            else {
                conditionItem.InitWithRes(key, number);
            }
        }

        /// <summary>
        /// The detail button shows if any upgrade level has a positive EffectValue. For example,
        /// level values of null, 0 and 5 make it visible. `is float` on the nullable is true only
        /// when it has a value, so a null counts as 0.
        /// </summary>
        private void CheckDetailVisible() {
            int32 visibleNumber = 0;
            foreach (TechnologyUpgrade upgrade in Config.Inst.TechnologyUpgradeHashList[this._tId].Array) {
                float value = upgrade.EffectValue is float ? upgrade.EffectValue.GetValueOrDefault() : 0;
                if (value > 0) {
                    visibleNumber = 1;
                    break;
                }
            }
            this.UI.detailButton.visible = visibleNumber > 0;
        }

        /// <summary>
        /// The order matters. The type switch comes first so that Handle rebinds the buttons.
        /// ControlStateShow sets stateShow.selectedPage and the costs, and SetTechnology then reads
        /// that page.
        /// </summary>
        protected override void SetData() {
            this._needDiamondNum = 0;

            this.RecieveNotifyTypeChange();
            
            this.ControlStateShow();
            
            this.SetTechnology();
        }

        private void SetTechnology() {
            config.Technology technology = Config.Inst.TechnologyHash[this._tId];
            string effectTitle = string.Empty;
            string effectType = string.Empty;

            (this.UI.techIcon as UITechnologyIcon).InitWithTid(this._tId);
            UIUitls.Set(this.UI.techInfoLabel, technology.Name);
            this.UI.techLvPb.value = AcademyCommon.Inst.GetTechnologyLevel(_tId);
            this.UI.techLvPb.max = Config.Inst.TechnologyUpgradeHashList[_tId].Array.Count;
            if (!string.IsNullOrEmpty(technology.Buff)) {
                config.UserBuff userBuff = Config.Inst.UserBuffHash[technology.Buff];
                UIUitls.Set(this.UI.techDesc, userBuff.Description);
                effectTitle = userBuff.Title;
                effectType = userBuff.Type;
            }
            else if (!string.IsNullOrEmpty(technology.Description)) {
                UIUitls.Set(this.UI.techDesc, technology.Description);
            }

            this.UI.curLvGp.EnsureBoundsCorrect();

            // 隐藏【查看详情】,意味着这是没有这个选项的科技,显示简易版本
            if (!this.UI.detailButton.visible) {
                // In the simple layout the current-level group is hidden. isMaxLevel compares the
                // shown level with the count of upgrade entries; for example, 3 of 3 hides both
                // next-level groups.
                this.UI.curLvGp.visible = false;

                bool isMaxLevel = this.UI.techLvPb.value >= this.UI.techLvPb.max;
                this.UI.nextLvGp.visible = !isMaxLevel;
                this.UI.nextQueueLvGp.visible = !isMaxLevel;

                if (!isMaxLevel) {
                    // The power shown in this layout comes from the first upgrade entry.
                    TechnologyUpgrade upgrade = Config.Inst.TechnologyUpgradeHashList[_tId][0];
                    string powerAddStr = LocaleText(LocaleKey.Common_power) + FormatStr(" [color=#10aa00]+{0}[/color]", FormatThousandNumber(upgrade.Power));

                    // The y is the bottom of the description plus 17 minus 62, the same offset the
                    // level-0 branch below uses.
                    this.UI.curLvGp.SetXY(this.UI.curLvGp.x, this.UI.techDesc.y + this.UI.techDesc.height + 17 - 62);

                    if (this.UI.stateShow.selectedPage.Equals("research")) {
                        UIUitls.Set(this.UI.nextLvValue, string.Empty);
                        UIUitls.Set(this.UI.powerAddLabel, powerAddStr);
                    }
                    else if (this.UI.stateShow.selectedPage.Equals("queue")) {
                        UIUitls.Set(this.UI.nextQueueLvValue, string.Empty);
                        UIUitls.Set(this.UI.powerQueueAddLabel, powerAddStr);
                        // Centres the queue power label under the description: x = desc.x +
                        // desc.width/2 − label.width/2.
                        this.UI.powerQueueAddLabel.SetXY(this.UI.techDesc.x + this.UI.techDesc.width / 2 - this.UI.powerQueueAddLabel.width / 2, this.UI.powerQueueAddLabel.y);
                    }
                }
            }
            else {
                float curEffectValue = 0;
                float nextEffectValue = 0;
                float addPower = 0;

                nornera.proto.Technology tech = Data.Inst.TechnologyByTid(_tId);
                // The level comes from the player's record, and a missing record counts as level
                // 0.
                int32 level = tech == null ? 0 : tech.level;
                if (level > 0) {
                    this.UI.curLvGp.visible = true;
                    this.UI.curLvGp.SetXY(this.UI.curLvGp.x, this.UI.techDesc.y + this.UI.techDesc.height + 17);

                    // The current effect is entry [level−1] and the next is entry [level]. The
                    // complete page skips the next lookup, because with 3 entries at level 3,
                    // index 3 would be past the end.
                    TechnologyUpgrade curUpgrade = Config.Inst.TechnologyUpgradeHashList[_tId][level - 1];
                    curEffectValue = curUpgrade.EffectValue is float ? curUpgrade.EffectValue.GetValueOrDefault() : 0;
                    if (!this.UI.stateShow.selectedPage.Equals("complete")) {
                        TechnologyUpgrade nextUpgrade = Config.Inst.TechnologyUpgradeHashList[_tId][level];
                        nextEffectValue = nextUpgrade.EffectValue is float ? nextUpgrade.EffectValue.GetValueOrDefault() : 0;
                        // addPower is the gain from this level to the next. At level 0 it is the
                        // first entry's full Power.
                        addPower = nextUpgrade.Power - curUpgrade.Power;
                    }
                }
                else {
                    this.UI.curLvGp.visible = false;
                    this.UI.curLvGp.SetXY(this.UI.curLvGp.x, this.UI.techDesc.y + this.UI.techDesc.height + 17 - 62);

                    TechnologyUpgrade nextUpgrade = Config.Inst.TechnologyUpgradeHashList[_tId][0];
                    nextEffectValue = nextUpgrade.EffectValue is float ? nextUpgrade.EffectValue.GetValueOrDefault() : 0;
                    addPower = nextUpgrade.Power;
                }

                // Only the research and queue pages get this label; the complete page shows no
                // power gain.
                string powerAddStr = LocaleText(LocaleKey.Common_power) + FormatStr(" [color=#10aa00]+{0}[/color]", FormatThousandNumber(addPower));
                if (this.UI.stateShow.selectedPage.Equals("research")) {
                    UIUitls.Set(this.UI.powerAddLabel, powerAddStr);
                }
                else if (this.UI.stateShow.selectedPage.Equals("queue")) {
                    UIUitls.Set(this.UI.powerQueueAddLabel, powerAddStr);
                }

                string nextLvStr = string.Empty;
                if (!string.IsNullOrEmpty(technology.Buff)) {
                    // A substring of the buff type selects the format. "percent" appends %.
                    // "value" formats as a time for the altar id and as a thousands number
                    // otherwise. If neither matches, curLvValue is left untouched and the next
                    // label is set to an empty string.
                    if (effectType.Contains("percent")) {
                        UIUitls.Set(this.UI.curLvValue, FormatStr("{0} +{1}%", effectTitle, curEffectValue));
                        nextLvStr = FormatStr("{0} [color=#10aa00]+{1}%[/color]", effectTitle, nextEffectValue);
                    }
                    else if (effectType.Contains("value")) {
                        if (this._tId.Equals(Config.Inst.TechnologyIds.AltarActiveTimeId)) {
                            UIUitls.Set(this.UI.curLvValue, FormatStr("{0} +{1}", effectTitle, FormatTimeStr((int)curEffectValue)));
                            nextLvStr = FormatStr("{0} [color=#10aa00]+{1}[/color]", effectTitle, FormatTimeStr((int)nextEffectValue));
                        }
                        else {
                            UIUitls.Set(this.UI.curLvValue, FormatStr("{0} +{1}", effectTitle, FormatThousandNumber(curEffectValue)));
                            nextLvStr = FormatStr("{0} [color=#10aa00]+{1}[/color]", effectTitle, FormatThousandNumber(nextEffectValue));
                        }
                    }
                }
                else {
                    // Without a buff, three specific technology ids get a locale prefix, and all
                    // others get none.
                    string prefix = string.Empty;
                    if (this._tId.Equals(Config.Inst.TechnologyIds.TalentMemoryId)) {
                        prefix = LocaleText(LocaleKey.Technology_talentMemory) + " ";
                    }
                    else if (this._tId.Equals(Config.Inst.TechnologyIds.EquipmentMemoryId)) {
                        prefix = LocaleText(LocaleKey.Technology_equipMemory) + " ";
                    }
                    else if (this._tId.Equals(Config.Inst.TechnologyIds.BattalionSaverId)) {
                        prefix = LocaleText(LocaleKey.Technology_battalionSaver) + " ";
                    }
                    UIUitls.Set(this.UI.curLvValue, FormatStr("{0}+{1}", prefix, FormatThousandNumber(curEffectValue)));
                    nextLvStr = FormatStr("{0}[color=#10aa00]+{1}[/color]", prefix, FormatThousandNumber(nextEffectValue));
                }

                // Both next-level labels get the same text, and the active page decides which one
                // is visible.
                UIUitls.Set(this.UI.nextLvValue, nextLvStr);
                UIUitls.Set(this.UI.nextQueueLvValue, nextLvStr);
                this.UI.curLvGp.EnsureBoundsCorrect();
                this.UI.nextLvGp.EnsureBoundsCorrect();
                this.UI.nextQueueLvGp.EnsureBoundsCorrect();
            }
        }

        /// <summary>
        /// This runs only on the research page. It fills the condition list, works out the cost of
        /// the next level and gates the buttons.
        /// </summary>
        private void SetTechnologyConds() {
            this.conditionParamsList = AcademyCommon.Inst.GetConditionParamsList(this._tId);
            this.UI.conditionList.numItems = conditionParamsList.Count;

            nornera.proto.Technology technology = Data.Inst.TechnologyByTid(_tId);
            int32 maxLevel = AcademyCommon.Inst.GetTechnologyMaxLevel(_tId);
            // The level is clamped to maxLevel−1 so the index stays in range. For example, with
            // maxLevel 5 and level 5, index 4 is used. Below the clamp, index = level is the entry
            // for the next level.
            int32 level = technology == null ? 0 : Mathf.Min(technology.level, maxLevel - 1);

            TechnologyUpgrade technologyUpgrade = Config.Inst.TechnologyUpgradeHashList[_tId][level];
            // Each resource amount passes through ResourceRealNum and is cast to int, which drops
            // any fraction.
            int32 food = (int)AcademyCommon.Inst.ResourceRealNum(technologyUpgrade.Food);
            int32 wood = (int)AcademyCommon.Inst.ResourceRealNum(technologyUpgrade.Wood);
            int32 rock = (int)AcademyCommon.Inst.ResourceRealNum(technologyUpgrade.Rock);
            int32 iron = (int)AcademyCommon.Inst.ResourceRealNum(technologyUpgrade.Iron);
            int32 crystal = (int)AcademyCommon.Inst.ResourceRealNum(technologyUpgrade.Crystal);

            int32 realTime = AcademyCommon.Inst.ResearchRealTime(technologyUpgrade.Time);
            // The diamond price is the diamonds for the adjusted time plus the diamonds that
            // CheckResourceToDiamond returns for the five resource amounts. A total of 0 shows the
            // free label instead of a number.
            this._needDiamondNum = AcademyCommon.Inst.ResearchRealDiamond(realTime);
            this._needDiamondNum = this._needDiamondNum + buff.CommonBuff.Inst.CheckResourceToDiamond(food, wood, rock, iron, crystal);

            GTextField fastResearchLabel = this.UI.fastResearchButton.GetChild("label") as GTextField;
            if (this._needDiamondNum > 0) {
                UIUitls.Set(fastResearchLabel, this._needDiamondNum);
            }
            else {
                UIUitls.Set(fastResearchLabel, LocaleText(LocaleKey.Common_free));
            }

            // Only unmet pre-building or pre-technology conditions block research. Unmet queue or
            // resource conditions leave both buttons usable.
            bool flag = true;
            FairyGUI.GObject[] conditionObjects = this.UI.conditionList.GetChildren();
            foreach (FairyGUI.GObject conditionObj in conditionObjects) {
                UIConditionItem conditionItem = conditionObj as UIConditionItem;

                string type = conditionItem.type;
                bool isNotMeet = conditionItem.IsNotMeet();

                if (type.Equals("preBuildings") || type.Equals("preTechnologys")) {
                    if (isNotMeet) {
                        flag = false;
                        break;
                    }
                }
            }

            this.UI.fastResearchButton.touchable = flag;
            this.UI.fastResearchButton.grayed = !flag;

            this.UI.researchButton.touchable = flag;
            this.UI.researchButton.grayed = !flag;

            GTextField researchLabel = this.UI.researchButton.GetChild("label") as GTextField;
            if (flag) {
                // The original time only shows when the adjusted time differs from the config
                // time. While blocked, the research button shows "??" instead of a time.
                this.UI.originTimeLabel.visible = !(realTime == technologyUpgrade.Time);
                UIUitls.Set(this.UI.originTimeLabel, LocaleText(LocaleKey.Common_original, FormatLeftTime(technologyUpgrade.Time)));
                UIUitls.Set(researchLabel, FormatLeftTime(realTime));
            }
            else {
                this.UI.originTimeLabel.visible = false;
                UIUitls.Set(researchLabel, "??");
            }
        }

        /// <summary>
        /// A view opened as "research" becomes an upgrade view once the technology has a level
        /// above 0. It takes the record id and rebinds the buttons through Handle.
        /// </summary>
        private void RecieveNotifyTypeChange() {
            int32 level = AcademyCommon.Inst.GetTechnologyLevel(_tId);
            if (_type.Equals("research") && level > 0) {
                this._type = "upgrade";
                this.UI.requestType.selectedPage = "upgrade";
                this._technologyId = AcademyCommon.Inst.GetTechnologyId(_tId);
                this.Handle();
            }
        }

        /// <summary>
        /// The hard cast expects every child of conditionList to be a UIConditionItem.
        /// </summary>
        public override void TimeProgress() {
            GObject[] conditionObjects = this.UI.conditionList.GetChildren();
            foreach (FairyGUI.GObject conditionObj in conditionObjects) {
                UIConditionItem conditionItem = (UIConditionItem)conditionObj;
                conditionItem.TimeProgress();
            }

            this.TechnologyProgress();
        }

        /// <summary>
        /// The page is complete when the level reaches the number of upgrade entries. Otherwise it
        /// is queue while researching, and research in all other cases. Only the queue page reads
        /// the record id from Data, without a null check, and makes the animation visible.
        /// </summary>
        private void ControlStateShow() {
            if (progressWrapper != null) {
                progressWrapper.wrapTarget.SetActive(false);
            }

            bool isResearching = AcademyCommon.Inst.IsResearching(this._tId);
            if (AcademyCommon.Inst.GetTechnologyLevel(this._tId) >= Config.Inst.TechnologyUpgradeHashList[_tId].Array.Count) {
                this.UI.stateShow.selectedPage = "complete";
            }
            else if (isResearching) {
                this.UI.stateShow.selectedPage = "queue";
                nornera.proto.Technology technology = Data.Inst.TechnologyByTid(_tId);
                this._technologyId = technology.id;

                if (progressWrapper == null) {
                    this.InitReseachingSpine();
                }

                if (progressWrapper != null) {
                    progressWrapper.wrapTarget.SetActive(true);
                }
                this.TechnologyProgress();
            }
            else {
                this.UI.stateShow.selectedPage = "research";
                this.SetTechnologyConds();
            }
        }

        /// <summary>
        /// The wrapper is created once, loops "tishi_play" on track 0 and is left inactive;
        /// ControlStateShow activates it.
        /// </summary>
        private void InitReseachingSpine() {
            if (progressWrapper == null) {
                progressWrapper = SpineManager.Inst.AddSpine2UI(this.UI.spineHolder, "Spines/LevelUpgrade/Talent", 106 * Vector3.one, new Vector3(56, -56, 1000));
            }

            if (progressWrapper != null) {
                Spine.AnimationState animation = progressWrapper.wrapTarget.GetComponent<Spine.Unity.SkeletonAnimation>().AnimationState;
                animation.ClearTracks();
                animation.SetAnimation(0, "tishi_play", true);

                progressWrapper.wrapTarget.SetActive(false);
            }
        }

        /// <summary>
        /// Progress is a percentage: 100 × (originalTime − left) / originalTime. For example, a
        /// start of 1000, an original end of 1600, an end of 1300 and a time now of 1100 give 600
        /// total and 200 left, so about 66.7. Left time below 0 is clamped to 0, so the bar stops
        /// at 100.
        /// </summary>
        private void TechnologyProgress() {
            if (this.UI.stateShow.selectedPage.Equals("queue")) {
                nornera.proto.Technology technology = Data.Inst.TechnologyByTid(_tId);
                if (technology != null) {
                    int32 originalTime = technology.originalEndTime - technology.stateStartTime;
                    int32 leftTime = technology.stateEndTime - GameUtils.NowUTC();
                    if (leftTime <= 0) {
                        leftTime = 0;
                    }

                    this.UI.queuePb.value = (100 * (originalTime - leftTime)) / (float)originalTime;
                    this.UI.queuePb.GetChild("value").text = GameUtils.FormatLeftTime((int32)leftTime);
                }
            }
        }

        /// <summary>
        /// Maps a failure code to the condition item's button that gets the finger hint: building
        /// prerequisite → go to, full queue → speed up, any other code → plus.
        /// </summary>
        public void ShowFingerWhenLack(RetCode code, UIConditionItem item) {
            if (code.Equals(RetCode.BUILDING_PRE_COND)) {
                this.Finger(this.UI, item.gotoButton);
            }
            else if (code.Equals(RetCode.TECHNOLOGY_QUEUE_FULL)) {
                this.Finger(this.UI, item.speedButton);
            }
            else {
                this.Finger(this.UI, item.plusButton);
            }
        }

        /// <summary>
        /// Declares the data types this view lists as its interests: city, buildings and
        /// technologies.
        /// </summary>
        protected override DataType[] DataInterests() {
            return new DataType[] { DataType.CITY, DataType.BUILDINGS, DataType.TECHNOLOGYS };
        }
    }
}
