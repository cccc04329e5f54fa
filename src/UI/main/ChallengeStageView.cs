/*
 * Shows the details of one challenge stage. The header shows the chapter name and the stage's
 * position, the rewards come from config, and the enemy hero is taken from the stage's troop list.
 * A page controller shows one of four states: passed, attackable, castle level too low, or no
 * info. BeforeData reads the stageId, canAttack and isPassed view parameters that SetData and
 * StateControl rely on, so it must run first. When USER_CHALLENGE_LOG changes, RefreshStageState
 * recomputes the passed flag from the logged stage and reselects the page. A reward that is
 * clicked while partly outside the visible scroll area has its popup held in fields until the
 * list's next scroll end.
 */
using System;
using System.Collections.Generic;
using FairyGUI;
using UI.components;
using UnityEngine;
using config;
using nornera.proto;
using System.Linq;
using data;
using buff;

namespace UI.main{

	public class ChallengeStageView : BaseView<UIChallengeStage>{

        /// <summary>
        /// Key into ChallengeStageHash and ChallengeStageTroopsHashList, set from the "stageId"
        /// view parameter.
        /// </summary>
        private string _cstageId;
        private bool _canAttack;
        private bool _isPassed;
        private ChallengeChapter challengeChapter;

        /// <summary>
        /// Deferred-popup state: set by the reward click handler when the reward is not fully
        /// visible, and consumed and reset by the scroll-end handler.
        /// </summary>
        private bool _rewardNeedScrollOnClick = false;
        private string _rewardTidOnClick;
        private GObject _rewardObjOnClick;
        /// <summary>
        /// Horizontal scroll offset recorded at the list's last touch end; the click handler treats
        /// it as the left edge of the visible area.
        /// </summary>
        private float _scrollPosX;

		public ChallengeStageView() : base(){

		}

		protected override UIChallengeStage InitUI(){
			return UIChallengeStage.CreateInstance ();
		}

		protected override void Handle(){
            //发起挑战
            RegisterOpenFull<ChallengeAtkView>(UI.attackButton, new Params(), CloseOption.NONE);

            UI.rewardsList.onTouchEnd.Add(()=>{
                _scrollPosX = this.UI.rewardsList.scrollPane.posX;
            });

            // When a popup is pending, the flag is cleared before the popup opens so later scroll
            // ends do nothing, and touching is turned back on after the click handler disabled it.
            UI.rewardsList.scrollPane.onScrollEnd.Add(()=>{
                if(_rewardNeedScrollOnClick){
                    _rewardNeedScrollOnClick = false;
                    PopupV(UIThingInfoPop.CreateInstance().InitWithTid(_rewardTidOnClick, true), _rewardObjOnClick);
                    UI.rewardsList.touchable = true;
                }
            });


            UI.armyInfoBtn.onClick.Set(()=>{
                UIRoundArmyPopup p = UIRoundArmyPopup.CreateInstance();
                p.Init(_cstageId);
                Popup(p, UI.armyInfoBtn);
            });

            UI.expIcon.onClick.Set(()=>{
                PopupV(UIThingInfoPop.CreateInstance().InitWithTid(Config.Inst.ResourceIds.ExpId, true), UI.expIcon);
            });

            //英魂
            UI.heroSoulIcon.onClick.Set(()=>{
                PopupV(UIThingInfoPop.CreateInstance().InitWithTid(Config.Inst.ResourceIds.HeroSoulId, true), UI.heroSoulIcon);
            });

        }

		protected override void BeforeData(){
            UI.backModelImg.icon = UIUitls.LoadJpg ("main","back_challenge_circle");

            _cstageId = ViewParam.GetString("stageId");
            _canAttack = ViewParam.GetBool("canAttack");
            _isPassed = ViewParam.GetBool("isPassed");

            (UI.expIcon as UIResourceIcon).InitWithRid(Config.Inst.ResourceIds.ExpId);
            (UI.heroSoulIcon as UIResourceIcon).InitWithRid(Config.Inst.ResourceIds.HeroSoulId);

		}

		protected override void SetData(){
            // selectIndex is zero-based, so the header adds one: selectIndex 0 with stageCount 10
            // renders "Name (1/10)".
            int selectIndex = ViewParam.GetInt("selectIndex");
            int stageCount = ViewParam.GetInt("stageCount");

            ChallengeStage  challengeStage = Config.Inst.ChallengeStageHash[_cstageId];
            string chapterName = Config.Inst.ChallengeChapterHash[challengeStage.Chapter].Name;
            UIUitls.Set(UI.stageName, GameUtils.FormatStr("{0} ({1}/{2})", chapterName, selectIndex + 1, stageCount));

            //显示奖励
            if(!string.IsNullOrEmpty(challengeStage.CompleteThingIds)){

                // The ids and amounts are parallel comma lists, so the i-th amount belongs to the
                // i-th id.
                var tids = challengeStage.CompleteThingIds.Split(',');
                var amounts = challengeStage.CompleteNumbers.Split(',');

                Dictionary<string, int> thingsDict = new Dictionary<string, int>();

                for (int i = 0; i < tids.Length; i++) {
                    int amount = int.Parse(amounts[i]);
                    string tid = tids[i];
                    // Exp and hero soul are not list items. They fill their own labels; exp is
                    // first adjusted by OtherBuff.Inst.LordExp, and the second Set call leaves the
                    // text as "+" plus the formatted number.
                    if (tid.Equals(Config.Inst.ResourceIds.ExpId)){
                        amount = OtherBuff.Inst.LordExp(amount);
                        UIUitls.Set(UI.expLabel, amount);
                        UIUitls.Set(UI.expLabel, "+" + GameUtils.FormatNumber(amount));
                    }else if (tid.Equals(Config.Inst.ResourceIds.HeroSoulId)){
                        UIUitls.Set(UI.heroSoulLabel, amount);
                        UIUitls.Set(UI.heroSoulLabel, "+" + GameUtils.FormatNumber(amount));
                    }else {
                        // Dictionary.Add throws ArgumentException if the same other id appears
                        // twice in CompleteThingIds.
                        thingsDict.Add(tid, amount);
                    }
                }
                List<string> thingIdList = thingsDict.Keys.ToList();
                thingIdList.Sort(new CustomRewardCompare());
                UIUitls.SetList(UI.rewardsList, delegate(int index, GObject item)
                    {
                        UIRewardItem c = item as UIRewardItem;
                        string tid = thingIdList[index];
                        c.InitData(tid, thingsDict[tid], string.Empty);
                    },
                    delegate(EventContext context) {
                        UICommonReward common = ((context.data as UIRewardItem).reward as UICommonReward);
                        // The visible range is [_scrollPosX, _scrollPosX + viewWidth], and commonX
                        // is the reward's position in list content (item x plus inner offset). For
                        // example, with posX 100 and viewWidth 300, a reward at 380 with width 50
                        // ends at 430, beyond 400, so its popup is deferred.
                        float maxX = _scrollPosX + UI.rewardsList.scrollPane.viewWidth;
                        float commonX = (context.data as GObject).x + common.x;
                        if((commonX + common.width > maxX) || commonX < _scrollPosX){
                            _rewardNeedScrollOnClick = true;
                            _rewardTidOnClick = common.CommonId;
                            _rewardObjOnClick = common;
                            UI.rewardsList.touchable = false;
                        }else{
                            PopupV(UIThingInfoPop.CreateInstance().InitWithTid(common.CommonId, true), common);
                        }
                    }, false);
                UI.rewardsList.numItems = thingIdList.Count;
            }else{
                UI.rewardsList.numItems = 0;
            }
            // The spacer is 50 tall only when there are no rewards, which fills the space the list
            // would otherwise take.
            UI.heightGraph.height = (UI.rewardsList.numItems > 0) ? 0 : 50;
            UI.EnsureBoundsCorrect();    //立马计算出rewardsList的高度，确保'前往'按钮的高度是正确的

            bool hasHeroTroops = false;
            List<ChallengeStageTroops> troops = Config.Inst.ChallengeStageTroopsHashList[_cstageId].Array;
            // Walks the troops from last to first and stops at the first entry that has a hero, so
            // the last hero entry in config is the one shown; missing level or star values display
            // as 0.
            for (int i = troops.Count - 1; i >= 0; i--) {
                ChallengeStageTroops t = troops[i];
                if (!(string.IsNullOrEmpty(t.Hero))) {
                    var heroLevel = t.HeroLevel.HasValue ? t.HeroLevel.Value : 0;
                    var heroStar = t.HeroStar.HasValue ? t.HeroStar.Value : 0;
                    UIUitls.Set(UI.heroName, Config.Inst.HeroHash[t.Hero].Name);
                    UIUitls.Set(UI.heroLevel, "Lv." + heroLevel);
                    // Each star takes 34 pixels of width, so 3 stars give a 102×34 component.
                    UI.heroStarCom.SetSize(heroStar * 34, 34);
                    (UI.heroModel as UIHeroModel).InitWithHid(t.Hero, isStencil:true);
                    hasHeroTroops = true;
                    break;
                }
            }
            // The haveHero controller pages are named "true" and "false", matching the lower-cased
            // bool.
            UI.haveHero.selectedPage = hasHeroTroops.ToString().ToLower();

            //状态
            challengeChapter = Config.Inst.ChallengeChapterHash[Config.Inst.ChallengeStageHash[_cstageId].Chapter];
            StateControl();
        }

        /// <summary>
        /// Precedence is passed, then canAttack, then noInfo. An attackable stage also needs the
        /// castle's highest building level to be at least the chapter's UnlockCastleLevel, or else
        /// the required level is shown.
        /// </summary>
        private void StateControl () {
            if (_isPassed) {
                UI.pageControl.SetSelectedPage("passed");

            } else if (_canAttack) {
                int castleLevel = BuildingCommon.Inst.GetBuildingMaxLevel(Config.Inst.BuildingIds.CastleId);
                if (castleLevel >= challengeChapter.UnlockCastleLevel) {
                    UI.pageControl.SetSelectedPage("attackAble");
                } else {
                    UI.pageControl.SetSelectedPage("needCastleLevel");
                    UIUitls.Set(UI.castleLvTxt, "Lv." + challengeChapter.UnlockCastleLevel);
                }
            } else {
                UI.pageControl.SetSelectedPage("noInfo");
            }
        }

        private void RefreshStageState () { 
            // An empty log stage leaves _isPassed as it was. Otherwise the stage counts as passed
            // when its id compares at or before the logged stage id under string.Compare.
            string maxStageId = Data.Inst.UserChallengeLog.stage;
            if (!string.IsNullOrEmpty(maxStageId)) {
                _isPassed = string.Compare(_cstageId, maxStageId) <= 0;
                StateControl();
            }
        }


		protected override DataType[] DataInterests(){
            return new DataType[] { DataType.USER_CHALLENGE_LOG };
		}

		protected override void HandleDataChange(DataType dataType){
            if (dataType != DataType.USER_CHALLENGE_LOG) {
                return;
            }
            RegisterDataHandler(() => {
                RefreshStageState();
            });
		}



	}
}
