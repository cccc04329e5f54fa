/*
 * Shows the sign-in reward calendar for the current round and lets the player claim today's
 * reward. Each render decides whether today is already claimed and picks the round's reward list
 * from config, falling back to the configured initial round. When every day of the round is used
 * up and today is still unclaimed, it switches to the next round's list. The static newTurn flag
 * carries that switch to each UIDailyRewardItem while the list renders, and the renderer records
 * the claimable item in rewardItem.
 */
using System;
using System.Collections.Generic;
using DG;
using UI.components;
using UnityEngine;
using config;
using data;
using FairyGUI;
using FairyGUI.Utils;
using UI;
using nornera.proto;

namespace UI.activity {
    public class DailyRewardView : BaseView<UIDailyReward> {
        /// <summary>
        /// Static so UIDailyRewardItem.InitData can read it during rendering: when true, index 0 is
        /// shown as claimable and every later day as pending.
        /// </summary>
        public static bool newTurn;

        private List<SignRoundAward> rewardList;

        /// <summary>
        /// True when the stored sign day equals today's UTC day.
        /// </summary>
        private bool signedToday;

        /// <summary>
        /// The rendered item for the claimable day, or the first item when a new round starts;
        /// RefreshData reads its icon, so a list render must have set it first.
        /// </summary>
        private UIDailyRewardItem rewardItem;

        protected override UIDailyReward InitUI() {
            return UIDailyReward.CreateInstance();
        }

        protected override void BeforeData() {
            SpineManager.Inst.AddSpine2UI(UI.npcHolder, "Spines/Npc/Guider", new Vector3(82f, 82f, 82f), new Vector3(108f, -446f, 1000));
            // Reset before SetData so a round rollover from an earlier opening does not carry
            // over; InitListData sets it again if it still applies.
            newTurn = false;
        }

        protected override void SetData() {
            InitListData();
        }

        public void RefreshData() {
            var item = rewardItem.thingIcon;
            var position = item.LocalToRoot(Vector2.zero, GRoot.inst);
            position.x += item.width / 2;
            position.y += item.height / 2;
            // Cleared before rebuilding so the rollover check is recomputed from the current data.
            newTurn = false;
            InitListData();
        }

        private void InitListData() {
            this.signedToday = GameUtils.TodayUTC().Equals(Data.Inst.UserPersonalData.signDay);
            if(this.signedToday) {
                UI.claimState.SetSelectedPage("after");
            } else {
                UI.claimState.SetSelectedPage("before");
            }
            // Falls back to the configured initial round when the stored round is empty or unknown
            // to config.
            string currentRound = Data.Inst.UserPersonalData.signRound;
            //该字段过时，没签到过大版本
            if(string.IsNullOrEmpty(currentRound) || !Config.Inst.SignRoundHash.Contains(Data.Inst.UserPersonalData.signRound)) {
                currentRound = Config.Inst.Constants.SignInitialRound;
            }
            // If no award list matches, rewardList keeps its earlier value, which is null on first
            // use and ends the method below.
            if(!string.IsNullOrEmpty(currentRound) && Config.Inst.SignRoundAwardHashList.Contains(currentRound)) {
                rewardList = Config.Inst.SignRoundAwardHashList[currentRound].Array;
            }


            if(rewardList == null) {
                return;
            }
            // Rollover case, e.g. a 7-entry round with signDays 7 and today unclaimed; the next
            // round is looked up from the stored signRound, not from the fallback round.
            if(rewardList.Count <= Data.Inst.UserPersonalData.signDays && !this.signedToday) {
                DailyRewardView.newTurn = true;
                if(Config.Inst.SignRoundHash.Contains(Data.Inst.UserPersonalData.signRound)) {
                    string nextRoundId = Config.Inst.SignRoundHash[Data.Inst.UserPersonalData.signRound].NextRound;
                    if(!string.IsNullOrEmpty(nextRoundId) && Config.Inst.SignRoundAwardHashList.Contains(nextRoundId)) {
                        rewardList = Config.Inst.SignRoundAwardHashList[nextRoundId].Array;
                    }
                }
            }
            UI.rewardList.itemRenderer = delegate (int index, GObject obj) {
                UIDailyRewardItem dailyRewardItem = obj as UIDailyRewardItem;
                // Only the day whose index equals signDays is claimable, e.g. signDays 3 makes
                // index 3 (day 4) claimable if today is unsigned and 3 is below the list length.
                bool canSign = !signedToday && Data.Inst.UserPersonalData.signDays < rewardList.Count &&
                                   Data.Inst.UserPersonalData.signDays == index;
                // During rollover the first item is tracked instead, because signDays still counts
                // the finished round.
                if(DailyRewardView.newTurn && index == 0) {
                    this.rewardItem = dailyRewardItem;
                } else {
                    if(canSign) { 
                        this.rewardItem = dailyRewardItem;
                    }
                }
                dailyRewardItem.InitData(index, rewardList[index], canSign);
            };
            UI.rewardList.numItems = rewardList.Count;
        }

        protected override void Handle() {
            UI.claimButton.onClick.Set(delegate {
                SendCommand(CommandType.RECEIVE_SIGLE_AWARD);
            });
            UI.rewardList.onClickItem.Set(delegate(EventContext context) {
                // Tapping any day opens an info popup for that day's reward thing, anchored to its
                // icon.
                UIDailyRewardItem item = context.data as UIDailyRewardItem;
                UI.components.UIThingInfoPop pop = global::UI.components.UIThingInfoPop.CreateInstance();
                pop.InitWithTid(item.tid, true);
                this.PopupV (pop, item.thingIcon);
            });
        }

        /// <summary>
        /// Declares user personal data as the data this view depends on.
        /// </summary>
        protected override DataType[] DataInterests() {
            return new DataType[] { DataType.USER_PERSONAL_DATA };
        }
    }
}
