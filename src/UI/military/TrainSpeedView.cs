/*
 * Speed-up panel for one soldier training queue, chosen by the "queueId" view parameter.
 * SpeedBeforeData fixes the speed type and queue id. SetQueueData then reads the queue's timing
 * from the recruit record, rebuilds the sorted goods list and starts the time tick on its first
 * run only. Row 0 of the goods list is always the complete-now entry, and row i shows sorted goods
 * i-1. TimeProgress refreshes every row and the progress bar, and closes the view once no time is
 * left. A recruit data change re-runs the whole queue setup, while a goods change only rebuilds
 * the goods list.
 */
using config;
using DG.Tweening;
using nornera.proto;
using System;
using System.Collections.Generic;
using UI.components;
using UnityEngine;

namespace UI.military
{
    public class TrainSpeedView : SpeedUpBaseView
    {
        /// <summary>
        /// Speed-up goods in display order; list row i, for i of 1 or more, renders element i-1.
        /// </summary>
        private List<config.Goods> _speedUpGoodsList;
        /// <summary>
        /// Keeps SetQueueData, which reruns on every recruit data change, from calling TimeProgress
        /// more than once.
        /// </summary>
        private bool _initTimeTick;

        protected override void SpeedBeforeData()
        {
            SpeedType = "trainSpeedup";
            QueueId = ViewParam.GetInt("queueId");
        }

        protected override void RenderGoodsListItem(int index, FairyGUI.GObject obj)
        {
            UISpeedUpGoodsItem item = (UISpeedUpGoodsItem)obj;
            if (index == 0)
            {
                // The first row completes the queue outright and does not map to any goods entry.
                item.InitWithComplete(QueueId, StateEndTime, SpeedType, SubSpeedType);
                return;
            }
            string gid = _speedUpGoodsList[index - 1].Id;
            item.InitWithGoods(gid, QueueId, SpeedType, SubSpeedType, StateEndTime);
        }

        protected override void SetData()
        {
            SetQueueData();
        }

        protected override void SetQueueData()
        {
            CheckQueue();
            SetShopGoods();
            if(!_initTimeTick)
            {
                TimeProgress();
                _initTimeTick = true;
            }
        }

        private void SetShopGoods()
        {
            // Remaining queue time, passed on so the bag can choose which speed-up goods apply.
            int leftTime = StateEndTime - GameUtils.NowUTC();
            _speedUpGoodsList = BagCommon.Inst.GetSpeedUpGoodsList(SpeedType, leftTime);

            // Sort order is owned goods first, then special goods, then ascending EffectValue,
            // with null treated as 0. Negating the bool CompareTo puts true before false. For
            // example, two owned, non-special goods with values 300 and 60 are ordered 60 then
            // 300.
            _speedUpGoodsList.Sort((config.Goods a, config.Goods b) => {
                int n = -BagCommon.Inst.GoodsIsOwned(a.Id).CompareTo(BagCommon.Inst.GoodsIsOwned(b.Id));
                if (n == 0)
                {
                    n = - BagCommon.Inst.SpeedGoodsIsSpecial(a.Id).CompareTo(BagCommon.Inst.SpeedGoodsIsSpecial(b.Id));
                    if (n == 0)
                    {
                        int v1 = Config.Inst.GoodsHash[a.Id].EffectValue ?? 0;
                        int v2 = Config.Inst.GoodsHash[b.Id].EffectValue ?? 0;
                        n = v1.CompareTo(v2);
                    }
                }
                return n;
            });
            // The extra row is the complete-now entry at index 0.
            UI.goodsList.numItems = _speedUpGoodsList.Count + 1;
        }
        
        private void CheckQueue()
        {
            SoldierRecruit recruit = data.Data.Inst.SoldierRecruitById(QueueId);
            if (recruit != null)
            {
                // Progress is measured against the original duration from state start to original
                // end. For example, a start of 1000 and an original end of 4600 give a TotalTime
                // of 3600.
                TotalTime = recruit.originalEndTime - recruit.stateStartTime;
                StateEndTime = recruit.stateEndTime;
                SetTargetName(Config.Inst.SoldierHash[recruit.sid].Name);
            }
            else
            {
                // With no recruit record the end time becomes 0, so the next TimeProgress sees no
                // time left and closes the view.
                StateEndTime = 0;
            }
        }

        public override void TimeProgress()
        {
            FairyGUI.GObject[] ItemList = UI.goodsList.GetChildren();
            foreach (FairyGUI.GObject item in ItemList)
            {
                UISpeedUpGoodsItem obj = (UISpeedUpGoodsItem)item;
                // Diamond rows recompute their price from the remaining time, while other rows
                // only show how much time is left.
                if (obj.itemTag.Equals("Diamond"))
                {
                    obj.SetDiamondNumber(StateEndTime, SpeedType, SubSpeedType);
                }
                else
                {
                    obj.SetLeftTime(StateEndTime);
                }
            }

            int leftTime = StateEndTime - GameUtils.NowUTC();
            if (leftTime > 0)
            {
                // The rate is the percentage of time elapsed; TotalTime 3600 with 900 left gives
                // 75. The clamp keeps the bar at 2 or more, so a leftTime larger than TotalTime
                // shows 2 and not a negative value.
                float rate = (float)(TotalTime - leftTime) * 100 / TotalTime;
                UI.timeProgress.value = Mathf.Clamp(rate, 2, 100);
                UIUitls.Set(UI.leftTimeLabel, GameUtils.FormatLeftTime(leftTime));
            }
            else
            {
                // While the guide is open, every view is closed instead of only this one.
                if (Guide.Inst.IsOpen)
                {
                    UIManager.CloseAll();
                }
                else
                {
                    UIManager.CloseCurrent();
                }
            }
        }

        protected override DataType[] DataInterests()
        {
            return new DataType[] {
				DataType.SOLDIER_RECRUITS,
				DataType.GOODSS
			};
        }

        protected override void HandleDataChange(DataType dataType)
        {
            switch (dataType)
            {
                case DataType.SOLDIER_RECRUITS:
                    // Recruit changes rerun the full queue setup, whereas goods changes only
                    // re-sort and recount the goods list.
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
    }
}
