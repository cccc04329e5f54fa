/*
 * Speed-up window for a treasure-digging troop, identified by the "queueId" view parameter. It
 * records the troop's state on open, then on each troop update reads the troop's total time and
 * end time and rebuilds a sorted list of speed-up items that fit the remaining time. Each tick
 * pushes the end time to every item, advances the progress bar, and closes the window once time
 * runs out, the troop is gone, or the troop's state differs from the one recorded at open.
 */
using System.Collections.Generic;
using UnityEngine;
using FairyGUI;
using config;
using data;
using nornera.proto;
using UI.components;


namespace UI.warehouse
{
    public class DigTreasureSpeedView : SpeedUpBaseView
    {
        private List<config.Goods> _speedUpGoodsList;
        /// <summary>
        /// Set once the troop's state differs from _troopInitState and never reset until
        /// SpeedBeforeData runs again; once true, the next tick closes the window.
        /// </summary>
        private bool _queueStateChanged;
        /// <summary>
        /// Captured only in SetData, so later troop updates compare against the state seen when the
        /// window first filled.
        /// </summary>
        private Troops.TroopState _troopInitState;
        /// <summary>
        /// Makes the first SetQueueData draw the progress immediately instead of waiting for the
        /// first tick.
        /// </summary>
        private bool _initTimeTick;

        protected override void SpeedBeforeData()
        {
            SpeedType = "digTreasureSpeedup";
            QueueId = ViewParam.GetInt("queueId");
            _queueStateChanged = false;
        }

        protected override void RenderGoodsListItem(int index, GObject obj)
        {
            UISpeedUpGoodsItem item = (UISpeedUpGoodsItem)obj;
            string gid = _speedUpGoodsList[index].Id;
            // Every item receives the same queue, speed type and end time, so only the goods id
            // differs per row.
            item.InitWithGoods(gid, QueueId, SpeedType, SubSpeedType, StateEndTime, false);
        }

        protected override void SetData()
        {
            SetInitalTroopsState();
            SetQueueData();
        }

        protected override void SetQueueData()
        {
            CheckQueue();
            SetShopGoods();

            if (!_initTimeTick)
            {
                // Runs after CheckQueue so the first tick already uses the troop's end time.
                TimeProgress();
                _initTimeTick = true;
            }
        }

        private void SetShopGoods()
        {
            // The remaining seconds are passed so the bag can choose items suited to this
            // duration.
            int leftTime = StateEndTime - GameUtils.NowUTC();
            _speedUpGoodsList = BagCommon.Inst.GetSpeedUpGoodsList(SpeedType, leftTime);

            // 按拥有 > 特殊 > 效果值排序
            _speedUpGoodsList.Sort((a, b) =>
            {
                // Negating the bool comparison puts owned items before unowned ones, then special
                // before ordinary.
                int r = -BagCommon.Inst.GoodsIsOwned(a.Id).CompareTo(BagCommon.Inst.GoodsIsOwned(b.Id));
                if (r == 0)
                {
                    r = -BagCommon.Inst.SpeedGoodsIsSpecial(a.Id).CompareTo(BagCommon.Inst.SpeedGoodsIsSpecial(b.Id));
                    if (r == 0)
                    {
                        // Ties end in ascending effect value with a missing value counted as 0,
                        // e.g. 300 sorts before 900.
                        r = (Config.Inst.GoodsHash[a.Id].EffectValue ?? 0).CompareTo(Config.Inst.GoodsHash[b.Id].EffectValue ?? 0);
                    }
                }
                return r;
            });

            UI.goodsList.numItems = _speedUpGoodsList.Count;
        }

        private void SetInitalTroopsState()
        {
            Troops troop = Data.Inst.TroopsById(QueueId);
            if (troop != null)
            {
                _troopInitState = troop.state;
            }
        }

        private void CheckQueue()
        {
            Troops troop = Data.Inst.TroopsById(QueueId);
            if (troop != null)
            {
                // Total time uses the original end time, so an end time already reduced by
                // speed-ups still fills the bar against the full length.
                TotalTime = troop.originalEndTime - troop.startTime;
                StateEndTime = troop.endTime;

                if (troop.state != _troopInitState)
                {
                    _queueStateChanged = true;
                }
            }
            else
            {
                // A missing troop leaves zero as end time, which makes the next tick's remaining
                // time negative and closes the window.
                StateEndTime = 0;
            }
        }

        public override void TimeProgress()
        {
            GObject[] children = UI.goodsList.GetChildren();

            foreach (GObject child in children)
            {
                UISpeedUpGoodsItem item = (UISpeedUpGoodsItem)child;
                item.SetLeftTime(StateEndTime);
            }

            int leftTime = StateEndTime - GameUtils.NowUTC();
            // Example: TotalTime 600 and 450 seconds left give 25 percent; the clamp keeps the bar
            // at 2 percent or more.
            if (leftTime > 0 && !_queueStateChanged)
            {
                float a = (float)(100 * (TotalTime - leftTime)) / (float)TotalTime;
                UI.timeProgress.value = Mathf.Clamp(a, 2, 100);
                UIUitls.Set(UI.leftTimeLabel, GameUtils.FormatLeftTime(leftTime));
            }
            else
            {
                UIManager.CloseCurrent();
            }
        }

        protected override DataType[] DataInterests()
        {
            return new DataType[] { DataType.TROOPSS, DataType.GOODSS };
        }

        protected override void HandleDataChange(DataType dataType)
        {
            switch (dataType)
            {
                case DataType.TROOPSS:
                    // Troop updates re-run only the queue part, so the state recorded at open
                    // stays the reference.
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
