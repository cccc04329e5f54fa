/*
 * Shows the outcome of a challenge battle from the round results passed in ViewParam. The last
 * round's warResult picks the victory or fail page and the sound played before opening. On
 * victory, it reads the stage's completion rewards from config. Exp and hero soul become labels
 * and the other rewards a sorted, clickable list. The level bar is animated with DOTween, chaining
 * one tween per level when the reward raised the user by more than one level. The buttons return
 * to the challenge, replay the war, or go to the city and then open a barracks, a hero or the
 * summon building.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using config;
using data;
using DG.Tweening;
using FairyGUI;
using nornera.proto;
using UnityEngine;
using UI.components;
using war;

namespace UI.main
{
    public class ChallengeResultView : BaseView<UIChallengeResult>
    {
        /// <summary>
        /// Stays false when the result list is empty, so an empty list shows the fail page.
        /// </summary>
        private bool _result;
        private List<RoundBattleResultData> _challengeResults;
        /// <summary>
        /// The three fields hold a reward clicked while partly outside the visible list area. The
        /// click handler sets them, and the scroll-end handler uses them and then clears the flag.
        /// </summary>
        private bool _rewardNeedScrollOnClick;
        private string _rewardTidOnClick;
        private GObject _rewardObjOnClick;
        /// <summary>
        /// Horizontal scroll position recorded on touch end. The click handler uses it to judge
        /// whether a reward is fully visible.
        /// </summary>
        private float _scrollPosX;

        /// <summary>
        /// Level after the battle, read from Data.Inst.User.
        /// </summary>
        private int userLevel;
        /// <summary>
        /// Exp span of the current level, taken from two consecutive upgrade thresholds.
        /// </summary>
        private int intervalExp;
        private int nowIntervalExp;
        /// <summary>
        /// Buffed exp reward of the stage. It is subtracted from the current exp to get the exp
        /// before the battle.
        /// </summary>
        private int expAdd;

        /// <summary>
        /// Duration of each tween in the level chain. It is at least 1 s, so a long chain can take
        /// more than actionTime in total.
        /// </summary>
        private float actionTimeEach;
        private const float actionTime = 2.0f;

        protected override UIChallengeResult InitUI()
        {
            return UIChallengeResult.CreateInstance();
        }
        private nornera.proto.Building SelectIdleBarracks()
        {
            // Picks the first barracks in the NORMAL state that has no recruitment still running.
            // When there is none, it falls back to the highest-level barracks.
            string barracksId = Config.Inst.BuildingIds.BarracksId;

            Dictionary<int, bool> sprices = new Dictionary<int, bool>();
            int now = GameUtils.NowUTC();
            // A recruitment counts as running while its stateEndTime is later than now.
            foreach (var sprice in Data.Inst.SoldierRecruits)
            {
                if (sprice.stateEndTime > now)
                {
                    sprices.Add(sprice.buildingId, true);
                }
            }
            var barrackses = Data.Inst.GetBuildingsByBid(barracksId);
            foreach (var building in barrackses)
            {
                if (building.state == nornera.proto.Building.BuildingState.STATE_NORMAL && !sprices.ContainsKey(building.id))
                {
                    return building;
                }
            }
            return SelectABuilding(barracksId);
        }

        private nornera.proto.Building SelectABuilding(string bid)
        {
            List<nornera.proto.Building> allBuildings = Data.Inst.GetBuildingsByBid(bid);  // 所有已建设的兵营
            nornera.proto.Building result = null;
            foreach (var building in allBuildings)
            {
                if (result == null)
                {
                    result = building;
                }
                else if (result.level < building.level)
                {
                    result = building;
                }
            }
            return result;
        }

        protected override void Handle()
        {
            Params openStaticsParams = new Params()
            {
                {"resultDatas", _challengeResults },
            };
            RegisterOpenWindow<ChallengeStatisticsView>(UI.statisticsButton, openStaticsParams, CloseOption.NONE);

            UI.rewardsList.onTouchEnd.Add(delegate ()
            {
                // The recorded position is what the reward click handler compares against.
                _scrollPosX = UI.rewardsList.scrollPane.posX;
            });

            // Shows the popup deferred by a reward click once scrolling stops, then makes the list
            // touchable again. Touch was disabled when the popup was deferred.
            UI.rewardsList.scrollPane.onScrollEnd.Add(delegate ()
            {
                if (_rewardNeedScrollOnClick)
                {
                    _rewardNeedScrollOnClick = false;
                    PopupV(UIThingInfoPop.CreateInstance().InitWithTid(_rewardTidOnClick), _rewardObjOnClick);
                    UI.rewardsList.touchable = true;
                }
            });

            UI.closeButton.onClick.Set(delegate ()
            {
                // Leaving sets clearOnDestroy to true. Replay sets it to false before returning to
                // the war.
                WarSceneLogic.warParams.clearOnDestroy = true;
                // Uses the last round's result, or false on an empty result list.
                ChallengeSceneLogic.fromWarVictory = _challengeResults.Count() > 0 && _challengeResults[_challengeResults.Count() - 1].warResult;
                UICommon.Inst.GotoChallenge();
            });

            UI.replayButton.onClick.Set(delegate ()
            {
                // All open views are closed before the war scene is entered again.
                UIManager.CloseAll();
                WarSceneLogic.warParams.clearOnDestroy = false;
                UICommon.Inst.GotoWar();
            });

            UI.trainButton.onClick.Set(delegate ()
            {
                // The callback runs after the city is reached. The TRAIN_SOLDIER context is stored
                // only when both a barracks and the city logic were found.
                UICommon.Inst.GotoCity(delegate ()
                {
                    nornera.proto.Building building = SelectIdleBarracks();
                    CitySceneLogic citySceneLogic = ObjectUtils.CitySceneLogic();
                    if (building != null && citySceneLogic != null)
                    {
                        citySceneLogic.GotoBuild(building.level, building.bid, building.id);
                        LocalCache.Inst.UIContextParams = new Params()
                            {
                                {"type", global::UI.quest.ContextType.TRAIN_SOLDIER},
                            };
                    }
                });
            });

            UI.upgradeHeroButton.onClick.Set(delegate ()
            {
                UICommon.Inst.GotoCity(delegate ()
                {
                    UIManager.MainView.ShowFingerTip2Hero();
                });
            });

            UI.summonHeroButton.onClick.Set(delegate ()
            {
                UICommon.Inst.GotoCity(delegate ()
                {
                    CitySceneLogic citySceneLogic = ObjectUtils.CitySceneLogic();
                    if (citySceneLogic != null)
                    {
                        citySceneLogic.GotoStaticBuild(config.Config.Inst.BuildingIds.SummonId);
                    }
                });
            });
        }

        protected override void BeforeData()
        {
            (UI.victoryImg).icon = UIUitls.LoadJpg("main", "img_battle_victory");
            (UI.failImg).icon = UIUitls.LoadJpg("main", "img_battle_fail");
            (UI.backFailImgL).icon = UIUitls.LoadJpg("main", "back_fail_left");
            (UI.backFailImgR).icon = UIUitls.LoadJpg("main", "back_fail_right");
            MusicUtils.SetButtonSound(UI.replayButton, "start_march", false);
            
            // _result is set only when at least one round exists.
            _challengeResults = (List<RoundBattleResultData>)ViewParam.GetObject("resultDatas");
            if (_challengeResults.Count > 0)
            {
                _result = _challengeResults[_challengeResults.Count - 1].warResult;
            }

            ((UIResourceIcon)UI.expIcon).InitWithRid(Config.Inst.ResourceIds.ExpId);
            ((UIResourceIcon)UI.heroSoulIcon).InitWithRid(Config.Inst.ResourceIds.HeroSoulId);
        }

        protected override void SetData()
        {
            UI.resultControl.selectedPage = _result ? "victory" : "fail";

            if (_result)
            {
                string stageId = Data.Inst.UserChallengeLog.stage;
                ChallengeStage currStage = Config.Inst.ChallengeStageHash[stageId];
                expAdd = 0;
                // CompleteThingIds and CompleteNumbers are parallel comma lists matched by index.
                // For example, ids "a,b" with numbers "10,5" give a→10 and b→5. Exp and hero soul
                // go to labels (exp with the LordExp buff applied), and every other id goes to the
                // list dictionary.
                if (!string.IsNullOrEmpty(currStage.CompleteThingIds))
                {
                    string[] thingsId = currStage.CompleteThingIds.Split(',');
                    string[] thingsNum = currStage.CompleteNumbers.Split(',');
                    Dictionary<string, int> thingsDict = new Dictionary<string, int>();
                    for (int i = 0; i < thingsId.Length; i++)
                    {
                        if (thingsId[i].Equals(Config.Inst.ResourceIds.ExpId))
                        {
                            expAdd = buff.OtherBuff.Inst.LordExp(int.Parse(thingsNum[i]));
                            UIUitls.Set(UI.expAddLabel, "+" + GameUtils.FormatNumber(expAdd));
                        }
                        else if (thingsId[i].Equals(Config.Inst.ResourceIds.HeroSoulId))
                        {
                            UIUitls.Set(UI.heroSoulLabel, "+" + GameUtils.FormatNumber(int.Parse(thingsNum[i])));
                        }
                        else
                        {
                            thingsDict.Add(thingsId[i], int.Parse(thingsNum[i]));
                        }
                    }
                    List<string> thingsIdList = thingsDict.Keys.ToList();
                    // The list order comes from CustomRewardCompare, not from the order in config.
                    thingsIdList.Sort(new CustomRewardCompare());

                    UIUitls.SetList(UI.rewardsList, delegate (int index, GObject item)
                    {
                        UIRewardItem rewardItem = item as UIRewardItem;

                        string id = thingsIdList[index];

                        rewardItem.InitData(id, thingsDict[id], string.Empty);
                    }, delegate (EventContext context)
                    {
                        UICommonReward reward = (context.data as UIRewardItem).reward as UICommonReward;
                        // The visible window runs from _scrollPosX to _scrollPosX + viewWidth. For
                        // example, with posX 100 and viewWidth 300, a reward at x 380 with width
                        // 50 ends at 430, which is past 400, so its popup waits for the scroll
                        // end.
                        float maxWidthVisible = _scrollPosX + UI.rewardsList.scrollPane.viewWidth;
                        float rewardX = (context.data as GObject).x + reward.x;
                        // 是否可见
                        if (rewardX + reward.width > maxWidthVisible || rewardX < _scrollPosX)
                        {
                            _rewardNeedScrollOnClick = true;
                            _rewardTidOnClick = reward.CommonId;
                            _rewardObjOnClick = reward;
                            UI.rewardsList.touchable = false;
                        }
                        else
                        {
                            PopupV(UIThingInfoPop.CreateInstance().InitWithTid(reward.CommonId), reward);
                        }
                    }, false);
                    // numItems is set after the renderer, so every item is built with thingsIdList
                    // in place.
                    UI.rewardsList.numItems = thingsDict.Keys.Count;
                }
                else
                {
                    UI.rewardsList.numItems = 0;
                }

                if (UI.rewardsList.numItems == 0)
                {
                    // 隐藏 towards chapter reward, 奖励上移
                    UI.rewardText.visible = false;
                    // With no list rewards, the reward text is hidden and the top group moves up
                    // to 87 below the victory image.
                    UI.victoryTopGp.y = UI.victoryImg.y + UI.victoryImg.height + 87;
                }

                userLevel = Data.Inst.User.level;
                UIUitls.Set(UI.userLevelLabel, GameUtils.FormatStr("Lv.{0}", userLevel));
                UI.expPb.GetChild("value").visible = false;

                // At or beyond the last configured level, the bar is shown full and the max page
                // is selected.
                if (userLevel >= Config.Inst.UserUpgradeList.Array.Count)
                {
                    UI.levelMax.selectedPage = "true";
                    UI.expPb.max = 1;
                    UI.expPb.value = 1;
                }
                else
                {
                    // 玩家可能不止升了一级
                    int curExp = Data.Inst.UserResource.exp - expAdd;
                    // Counts the upgrade thresholds that the pre-battle exp has reached. For
                    // example, with thresholds 0, 100 and 300 and curExp 150, the loop counts 2
                    // and stops at 300.
                    int beforeLevel = 0;
                    foreach (UserUpgrade u in Config.Inst.UserUpgradeList.Array)
                    {
                        if (curExp < u.Exp)
                        {
                            break;
                        }
                        else
                        {
                            beforeLevel = beforeLevel + 1;
                        }
                    }
                    // The current level's span lies between thresholds userLevel-1 and userLevel.
                    // In the example above, with userLevel 2, the span is 300 - 100 = 200.
                    int userBeforeLastUpLevelExp = Config.Inst.UserUpgradeList[userLevel - 1].Exp;
                    int userCurUpLevelExp = Config.Inst.UserUpgradeList[userLevel].Exp;
                    intervalExp = Mathf.Max(0, userCurUpLevelExp - userBeforeLastUpLevelExp);
                    nowIntervalExp = Mathf.Clamp(0, Data.Inst.UserResource.exp - userBeforeLastUpLevelExp, intervalExp);

                    // No level gained: a single tween fills the bar.
                    if (userLevel == beforeLevel)
                    {
                        DoExpAction();
                    }
                    else if (userLevel > beforeLevel)
                    {
                        // actionTime is split over the levels crossed, with a floor of 1 s. For
                        // example, gaining 2 levels gives 2.0 / 3 ≈ 0.67, which is raised to 1.0.
                        actionTimeEach = Mathf.Max(1.0f, actionTime / (userLevel - beforeLevel + 1));
                        int userLastUpLevel = beforeLevel;
                        int userLastUpLevelExp = Config.Inst.UserUpgradeList[userLastUpLevel - 1].Exp;
                        int userLastIntervalExp = Config.Inst.UserUpgradeList[userLastUpLevel].Exp;
                        int intervalLastExp = Mathf.Max(0, userLastIntervalExp - userLastUpLevelExp);
                        int nowLastIntervalExp = Mathf.Clamp(0, curExp - userLastUpLevelExp, intervalLastExp);
                        // Starts the tween chain at the pre-battle level, passing that level's
                        // full exp span.
                        DoUpgradeExpAction(userLastUpLevel, true, intervalLastExp, intervalLastExp - nowLastIntervalExp);
                    }
                }
            }
        }

        private void DoExpAction()
        {
            int numPro = 0;
            UI.expPb.max = intervalExp;
            // The duration follows the filled fraction and is clamped to 1–2 s. For example, 150
            // of 200 gives 2.0 * 0.75 = 1.5 s.
            float nowActionTime = Mathf.Clamp(actionTime * nowIntervalExp / intervalExp, 1.0f, 2.0f);


            // SetTarget(this) ties the tween to the view, so Dispose can kill it.
            DOTween.To(() => numPro, x => numPro = x, nowIntervalExp, nowActionTime).SetTarget(this).OnUpdate(() =>
            {
                UI.expPb.value = numPro;
                UIUitls.Set(UI.expProcessLabel, GameUtils.FormatThousandNumber(numPro) + "/" + GameUtils.FormatThousandNumber(intervalExp));
            }).SetDelay(0.02f);
        }

        private void DoUpgradeExpAction(int lastLevel, bool beforeChallenge, int lastExp = 0, int lastExpAdd = 0)
        {
            UIUitls.Set(UI.userLevelLabel, GameUtils.FormatStr("Lv.{0}", lastLevel));
            // The first step waits 0.02 s, and each later level waits 0.06 s.
            float delay = beforeChallenge ? 0.02f : 0.06f;
            int numPro = 0;
            if (lastLevel == userLevel)
            {
                UI.expPb.max = intervalExp;
                // The duration is scaled by the filled fraction. actionTimeEach is at least 1, so
                // the 1.0 lower bound never exceeds the upper bound.
                float temp = Mathf.Clamp(actionTimeEach * nowIntervalExp / intervalExp, 1.0f, actionTimeEach);
                DOTween.To(() => numPro, x => numPro = x, nowIntervalExp, temp).SetTarget(this).OnUpdate(() =>
                {
                    UI.expPb.value = numPro;
                    UIUitls.Set(UI.expProcessLabel, GameUtils.FormatThousandNumber(numPro) + "/" + GameUtils.FormatThousandNumber(intervalExp));
                }).SetDelay(delay);
            }
            else
            {
                int intervalLastExp = 0;
                if (beforeChallenge)
                {
                    // The first step uses the span passed in by SetData. Later steps compute the
                    // span from config in the branch below.
                    intervalLastExp = lastExp;
                }
                else
                {
                    int userBeforeLastUpLevelExp = Config.Inst.UserUpgradeList[lastLevel - 1].Exp;
                    int userCurUpLevelExp = Config.Inst.UserUpgradeList[lastLevel].Exp;
                    intervalLastExp = Mathf.Max(0, userCurUpLevelExp - userBeforeLastUpLevelExp);
                }

                UI.expPb.max = intervalLastExp;
                DOTween.To(() => numPro, x => numPro = x, intervalLastExp, actionTimeEach).SetTarget(this).OnUpdate(() =>
                {
                    UI.expPb.value = numPro;
                    UIUitls.Set(UI.expProcessLabel, GameUtils.FormatThousandNumber(numPro) + "/" + GameUtils.FormatThousandNumber(intervalLastExp));
                }).SetDelay(delay).OnComplete(() =>
                 {
                     DoUpgradeExpAction(lastLevel + 1, false);
                 });
            }
        }

        public override void BeforeOpen()
        {
            // _result has already been set in BeforeData. A loss plays its sound at pitch 1.5.
            string musicName = _result ? "battle_win" : "battle_lose";
            float pitch = _result ? 1f : 1.5f;
            MusicUtils.PlaySound(musicName, pitch);
        }
        public override void Dispose()
        {
            base.Dispose();
            // Kills only tweens whose target is this view. The exp bar tweens are tied to this
            // view with SetTarget.
            DOTween.Kill(this);
        }
    }
}
