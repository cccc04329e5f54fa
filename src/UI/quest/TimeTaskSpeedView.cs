/*
 * Speed-up window for a timed task, built on SpeedUpBaseView. The queue id from the view
 * parameters selects the task in Data.Inst, and that task's times set TotalTime and StateEndTime.
 * The goods list then shows a complete-now row followed by speed-up goods sorted for display, and
 * TimeProgress refreshes each row and the progress bar. Changes to timed tasks reload both the
 * queue and the goods, while changes to goods reload only the goods.
 */
using UnityEngine;
using UI.components;
using FairyGUI;
using config;
using System.Collections.Generic;
using System;
using buff;

namespace UI.quest
{
    public class TimeTaskSpeedView : SpeedUpBaseView
    {
        List<Goods> _speedUpGoodsList;

        protected override void SpeedBeforeData()
        {
            SubSpeedType = SubSpeedUpType.TIME_TASK;
            QueueId = ViewParam.GetInt("queueId");
        }

        protected override void RenderGoodsListItem(int index, GObject obj)
        {
            UISpeedUpGoodsItem item = (UISpeedUpGoodsItem)obj;
            // Row 0 is the complete-now entry, so goods rows are offset by one, matching numItems
            // being Count + 1.
            if (index == 0)
            {
                item.InitWithComplete(QueueId, StateEndTime, SpeedType, SubSpeedType);
            }
            else
            {
                string id = _speedUpGoodsList[index-1].Id;
                item.InitWithGoods(id, QueueId, SpeedType, SubSpeedType, StateEndTime, false);
            }
        }

        protected override void SetData()
        {
            SetQueueData();
        }

        protected override void SetQueueData()
        {
            CheckQueue();
            SetShopGoods();
        }

        private void SetShopGoods()
        {
            int leftTime = StateEndTime - GameUtils.NowUTC();
            _speedUpGoodsList = BagCommon.Inst.GetSpeedUpGoodsList(SpeedType, leftTime);
            // Owned goods come first, then special speed goods, then ascending EffectValue with a
            // missing value treated as 0. Negating CompareTo puts true before false.
            _speedUpGoodsList.Sort((Goods a, Goods b) =>
            {
                int ret = -BagCommon.Inst.GoodsIsOwned(a.Id).CompareTo(BagCommon.Inst.GoodsIsOwned(b.Id));
                if (ret == 0)
                {
                    ret = -BagCommon.Inst.SpeedGoodsIsSpecial(a.Id).CompareTo(BagCommon.Inst.SpeedGoodsIsSpecial(b.Id));
                    if (ret == 0)
                    {
                        ret = (Config.Inst.GoodsHash[a.Id].EffectValue ?? 0).CompareTo(Config.Inst.GoodsHash[b.Id].EffectValue ?? 0);
                    }
                }
                return ret;
            });
            UI.goodsList.numItems = _speedUpGoodsList.Count + 1;
        }

        private void CheckQueue()
        {
            var serverQueue = data.Data.Inst.TimeTaskById(QueueId);
            if (serverQueue != null)
            {
                TotalTime = serverQueue.originalEndTime - serverQueue.startTime;
                StateEndTime = (int)serverQueue.endTime;
                SetTargetName(Config.Inst.TimeTaskHash[serverQueue.tid].Name);
            }
            else
            {
                // With no task found, StateEndTime 0 makes the remaining time negative, so
                // TimeProgress leaves the bar and label unchanged.
                StateEndTime = 0;
            }
        }

        public override void TimeProgress()
        {
            GObject[] gObjects = UI.goodsList.GetChildren();
            foreach (GObject gObject in gObjects)
            {
                UISpeedUpGoodsItem item = (UISpeedUpGoodsItem)gObject;
                // Rows tagged "Diamond" refresh their cost; all other rows refresh their remaining
                // time.
                if (item.itemTag.Equals("Diamond"))
                {
                    item.SetDiamondNumber(StateEndTime,SpeedType,SubSpeedType);
                }
                else
                {
                    item.SetLeftTime(StateEndTime);
                }
            }
            int leftTime = StateEndTime - GameUtils.NowUTC();
            if (leftTime > 0)
            {
                // Percent elapsed, clamped to 2..100; for example, TotalTime 600 with 150 seconds
                // left gives 75.
                float rate = (float)(100 * (TotalTime - leftTime)) / TotalTime;
                UI.timeProgress.value = (double)Mathf.Clamp(rate, 2f, 100f);
                UIUitls.Set(UI.leftTimeLabel, GameUtils.FormatLeftTime(leftTime));
            }
        }

        protected override DataType[] DataInterests()
        {
            return new DataType[]
            {
                DataType.TIME_TASKS,
                DataType.GOODSS
            };
        }

        protected override void HandleDataChange(DataType dataType)
        {
            switch (dataType)
            {
                case DataType.TIME_TASKS:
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
