/*
 * Drives the speed-up screen for one soldier heal queue. Row 0 of the goods list completes the
 * queue, and later rows are speed-up goods, sorted and refreshed from bag data. CheckQueue reads
 * the queue's times, SetShopGoods fills the list for the time left, and TimeProgress updates each
 * row, the bar and the label, closing the view once no time remains. A heal data change reruns the
 * whole queue refresh, while a goods change reruns only the goods list.
 */
using data;
using FairyGUI;
using System;
using System.Collections.Generic;
using UI.components;

using UnityEngine;
using UnityEngine.Internal;
using nornera.proto;

namespace UI.hospital {
    public class HealSpeedView : SpeedUpBaseView {
        #region SpeedUpBaseView

        private List<config.Goods> _speedUpGoodsList;
        /// <summary>
        /// Keeps SetQueueData from calling TimeProgress again after the first refresh.
        /// </summary>
        private bool _initTimeTick;
        protected override void SpeedBeforeData() {
            SpeedType = "healSpeedup";
            QueueId = ViewParam.GetInt("queueId");
        }

        protected override void RenderGoodsListItem(int index, GObject obj) {

            UISpeedUpGoodsItem item = (UISpeedUpGoodsItem)obj;
            // Row 0 is the complete item, so goods rows read _speedUpGoodsList at index - 1, which
            // matches numItems = Count + 1.
            if (index == 0) {
                item.InitWithComplete(QueueId, StateEndTime, SpeedType, SubSpeedType);
            } else {
                string gid = _speedUpGoodsList[index - 1].Id;
                item.InitWithGoods(gid, QueueId, SpeedType, SubSpeedType, StateEndTime, false);    
            }

            
        }

        protected override void SetData() {
            SetQueueData();
        }

        protected override void SetQueueData() {
            CheckQueue();
            SetShopGoods();
            if (!_initTimeTick) {
                TimeProgress();
                _initTimeTick = true;
            }
        }

        private void SetShopGoods() {
            var leftTime = StateEndTime - GameUtils.NowUTC();
            _speedUpGoodsList = BagCommon.Inst.GetSpeedUpGoodsList(SpeedType, leftTime);
            _speedUpGoodsList.Sort((left, right) => {
                // The negated bool compare puts owned goods first, then special ones. Ties sort by
                // EffectValue ascending with null as 0; for example, two unowned, non-special
                // goods of 300 and 60 order as 60, 300.
                int result = -BagCommon.Inst.GoodsIsOwned(left.Id).CompareTo(BagCommon.Inst.GoodsIsOwned(right.Id));
                if (result == 0) {
                    result = -BagCommon.Inst.SpeedGoodsIsSpecial(left.Id).CompareTo(BagCommon.Inst.SpeedGoodsIsSpecial(right.Id));
                    if (result == 0) {
                        int leftValue = config.Config.Inst.GoodsHash[left.Id].EffectValue ?? 0;
                        int rightValue = config.Config.Inst.GoodsHash[right.Id].EffectValue ?? 0;
                        result = leftValue.CompareTo(rightValue);
                    }
                }
                return result;
            });
            UI.goodsList.numItems = _speedUpGoodsList.Count + 1;
        }

        private void CheckQueue(){
            nornera.proto.SoldierHeal queue = data.Data.Inst.SoldierHealById(QueueId);
            if (queue != null) {
                TotalTime = queue.originalEndTime - queue.stateStartTime;
                StateEndTime = queue.stateEndTime;
                SetTargetName(LocaleText(LocaleKey.HealSpeed_target));
            } else {
                // A missing queue zeroes StateEndTime, so TimeProgress sees no time left and
                // closes the view.
                StateEndTime = 0;
            }
        }

        public override void TimeProgress() {

            var children = UI.goodsList.GetChildren();

            foreach (GObject child in children) {
                UISpeedUpGoodsItem item = (UISpeedUpGoodsItem)child;
                // Rows tagged Diamond get a diamond count worked out from the end time; all others
                // only get the time left.
                if (item.itemTag.Equals("Diamond")) {
                    item.SetDiamondNumber(StateEndTime, SpeedType, SubSpeedType);
                } else {
                    item.SetLeftTime(StateEndTime);
                }
            }

            int leftTime = StateEndTime - GameUtils.NowUTC();
            if (leftTime > 0) {
                // Percent elapsed: a TotalTime of 600 and a leftTime of 150 give 100 * 450 / 600 =
                // 75. The clamp raises any value below 2 up to 2.
                float progess = (100 * (TotalTime - leftTime)) / (float)(TotalTime);
                UI.timeProgress.value = Mathf.Clamp(progess, 2f, 100f);
                UIUitls.Set(UI.leftTimeLabel, GameUtils.FormatLeftTime(leftTime));
            } else {
                UIManager.CloseCurrent();
            }
        }

        protected override DataType[] DataInterests() {
            return new DataType[] { DataType.SOLDIER_HEALS, DataType.GOODSS };
        }

        protected override void HandleDataChange(DataType dataType) {
            switch(dataType){
                case DataType.SOLDIER_HEALS:
                    RegisterDataHandler(SetQueueData);
                    break;
                case DataType.GOODSS:
                    RegisterDataHandler(SetShopGoods);
                    break;
                default:
                    RegisterDataHandler(SetData);
                    break;
            }
        }

        #endregion
    }
}
