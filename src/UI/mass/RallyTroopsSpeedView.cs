/*
 * Speed-up panel for a troop in a rally. It shows the countdown, lists speed-up goods suited to
 * the time left, and closes when the time runs out or the rally's state differs from its state at
 * opening. SpeedBeforeData fixes SpeedType and QueueId. SetData records the starting state and
 * then refreshes the queue and goods. Data changes rerun the queue refresh or only the goods list,
 * and TimeProgress does the per-tick update and the closing check.
 */
using config;
using data;
using FairyGUI;
using System;
using System.Collections.Generic;
using UI.components;
using nornera.proto;

namespace UI.mass
{
    public class RallyTroopsSpeedView : SpeedUpBaseView
    {
        /// <summary>
        /// Sorted goods that the list renderer reads by index.
        /// </summary>
        private List<config.Goods> _speedUpGoodsList = null;
        /// <summary>
        /// Set once CheckQueue sees a state other than _rallyInitState; TimeProgress then closes
        /// the view.
        /// </summary>
        private bool _queueStateChanged;
        /// <summary>
        /// Captured in SetData. If no rally is found it keeps the enum's default value.
        /// </summary>
        private RallyTask.RallyState _rallyInitState;

        //标记仅第一次时间计时
        private bool _initTimeTick = false;

        protected override void SpeedBeforeData()
        {
            SpeedType = "rallyTroopSpeedup";
            QueueId = ViewParam.GetInt("queueId");
            _queueStateChanged = false;
        }


        protected override void RenderGoodsListItem(int index, FairyGUI.GObject obj)
        {
            UISpeedUpGoodsItem item = (UISpeedUpGoodsItem)obj;
            string goodsId = _speedUpGoodsList[index].Id;
            item.InitWithGoods(goodsId, QueueId, SpeedType, SubSpeedType, StateEndTime,false);
        }

        protected override void SetData()
        {
            // The starting state must be recorded before CheckQueue compares against it.
            SetInitalTroopsState();
            SetQueueData();
        }

        protected override void SetQueueData()
        {
            CheckQueue();
            SetShopGoods();

            // The first refresh ticks at once so the bar and label are filled; later refreshes
            // wait for the timer.
            if (!_initTimeTick)
            {
                TimeProgress();
                _initTimeTick = true;
            }
        }

        private void SetShopGoods()
        {
            // The goods offered depend on the seconds left in the current state.
            int leftTime = StateEndTime - GameUtils.NowUTC();
            _speedUpGoodsList = BagCommon.Inst.GetSpeedUpGoodsList(SpeedType, leftTime);
            _speedUpGoodsList.Sort((config.Goods a, config.Goods b) =>
            {
                // Owned goods come first, then special ones, then ascending effect value, with a
                // null effect value counted as 0.
                int sortResult = -BagCommon.Inst.GoodsIsOwned(a.Id).CompareTo(BagCommon.Inst.GoodsIsOwned(b.Id));
                if (sortResult == 0)
                {
                    sortResult = -BagCommon.Inst.SpeedGoodsIsSpecial(a.Id).CompareTo(BagCommon.Inst.SpeedGoodsIsSpecial(b.Id));
                    if (sortResult == 0)
                    {
                        int aEffectValue = Config.Inst.GoodsHash[a.Id].EffectValue == null ? 0 : (int)Config.Inst.GoodsHash[a.Id].EffectValue;
                        int bEffectValue = Config.Inst.GoodsHash[b.Id].EffectValue == null ? 0 : (int)Config.Inst.GoodsHash[b.Id].EffectValue;
                        sortResult = aEffectValue.CompareTo(bEffectValue);
                    }
                }

                return sortResult;
            });

            // With no matching goods, the "empty" page is shown and the list count is left as it
            // was.
            if (_speedUpGoodsList.Count == 0)
            {
                UI.contentState.SetSelectedPage("empty");
            }
            else
            {
                UI.contentState.SetSelectedPage("hasSpeedUpGoods");
                UI.goodsList.numItems = _speedUpGoodsList.Count;
            }

        }

        private void SetInitalTroopsState()
        {
            nornera.proto.RallyTask queueTaskData = data.Data.Inst.RallyTaskByTroopsId(QueueId);
            if (queueTaskData != null)
            {
                _rallyInitState = queueTaskData.state;
            }
        }

        private void CheckQueue()
        {
            nornera.proto.RallyTask queueTaskData = data.Data.Inst.RallyTaskByTroopsId(QueueId);
            if (queueTaskData != null)
            {
                // The total runs to originalEndTime, while StateEndTime can move earlier, so
                // speed-ups advance the bar.
                TotalTime = queueTaskData.originalEndTime - queueTaskData.stateStartTime;

                StateEndTime = queueTaskData.stateEndTime;
                if (queueTaskData.state != _rallyInitState)
                {
                    _queueStateChanged = true;
                }

            }
            else
            {
                // With no rally found, StateEndTime 0 makes TimeProgress close the view and stops
                // Dispose from jumping to the map.
                StateEndTime = 0;
            }
        }

        public override void TimeProgress()
        {
            FairyGUI.GObject[] itemList = UI.goodsList.GetChildren();
            foreach (FairyGUI.GObject itemObj in itemList)
            {
                UISpeedUpGoodsItem speedUpItem = (UISpeedUpGoodsItem)itemObj;
                speedUpItem.SetLeftTime(StateEndTime);
            }

            int leftSeconds = StateEndTime - GameUtils.NowUTC();
            if (leftSeconds > 0 && !_queueStateChanged)
            {
                // A total of 600 with 450 seconds left gives 25. The clamp to at least 2 keeps a
                // sliver of the bar visible.
                float progressPrecent = 100 * (TotalTime - leftSeconds) / (float)TotalTime;
                UI.timeProgress.value = UnityEngine.Mathf.Clamp(progressPrecent, 2, 100);
                UIUitls.Set(UI.leftTimeLabel, GameUtils.FormatLeftTime(leftSeconds));
            }
            else
            {
                // Reached when time is up, StateEndTime is 0, or the rally state has changed.
                UIManager.CloseCurrent();
            }
        }

        public override void Dispose()
        {
            base.Dispose();

            //将部队聚焦到地图
            if (ViewParam.GetBool("closeJumpToMap"))
            {
                nornera.proto.Troops curVortexTroops = data.Data.Inst.TroopsById(QueueId);
                if (curVortexTroops != null && StateEndTime > 0)
                {
                    WorldCommon.Inst.JumpToMyTroops(curVortexTroops);
                }
            }
        }

        protected override DataType[] DataInterests()
        {
            return new DataType[] { DataType.TROOPSS, DataType.RALLY_TASKS, DataType.GOODSS };
        }

        protected override void HandleDataChange(DataType dataType)
        {
            // Troop and rally changes refresh the queue and the goods, goods changes rebuild only
            // the goods list, and any other type reruns SetData.
            switch (dataType)
            {
                case DataType.TROOPSS:
                    RegisterDataHandler(SetQueueData);
                    break;
                case DataType.RALLY_TASKS:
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
