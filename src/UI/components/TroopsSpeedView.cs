/*
 * Speed-up panel for one marching troop, or for a rally troop when rallyTroopsData is passed.
 * SetData records the troop's starting state and calls SetQueueData. SetQueueData reads times
 * through CheckQueue, lists the speed-up goods for the remaining time, and starts TimeProgress on
 * its first run. TimeProgress refreshes each goods item and the progress bar, and closes the view
 * once time runs out or the troop's state changes. Troop changes rerun SetQueueData, goods changes
 * rerun only SetShopGoods, and UpdateRallyTroops lets outside code push fresh rally data.
 */
using nornera;
using nornera.proto;
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;

namespace UI.components
{
    public class TroopsSpeedView : SpeedUpBaseView
    {
        private List<config.Goods> _speedUpGoodsList;
        private TroopsData _rallyTroopsData;
        /// <summary>
        /// Once set it stays true until SpeedBeforeData resets it, and it makes TimeProgress close
        /// the view.
        /// </summary>
        private bool _queueStateChanged;
        /// <summary>
        /// Only one of these two baselines is recorded, depending on whether the view tracks rally
        /// data or a plain troop.
        /// </summary>
        private TroopsData.TroopsState _rallyTroopsInitState;
        private Troops.TroopState _troopInitState;
        /// <summary>
        /// Makes SetQueueData call TimeProgress directly only the first time; later refreshes do
        /// not call it from here.
        /// </summary>
        private bool _initTimeTick;
        public TroopsSpeedView() { }

        protected override void SpeedBeforeData()
        {
            SpeedType = "troopSpeedup";
            QueueId = ViewParam.GetInt("queueId");
            _rallyTroopsData = (TroopsData)ViewParam.GetObject("rallyTroopsData");
            _queueStateChanged = false;
        }

        protected override void RenderGoodsListItem(int index, FairyGUI.GObject obj)
        {
            UISpeedUpGoodsItem item = (UISpeedUpGoodsItem)obj;
            string gid = _speedUpGoodsList[index].Id;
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
                TimeProgress();
                _initTimeTick = true;
            }
        }

        private void SetShopGoods()
        {
            // Remaining seconds used to pick suitable speed-up goods; it may be zero or negative
            // once the troop has arrived.
            int leftTime = StateEndTime - GameUtils.NowUTC();
            _speedUpGoodsList = BagCommon.Inst.GetSpeedUpGoodsList(this.SpeedType, leftTime);
            // Owned goods first, then special goods, then ascending EffectValue with a missing
            // value treated as 0. Example: two owned, non-special items with values 300 and 60
            // sort as 60, 300.
            _speedUpGoodsList.Sort((config.Goods a, config.Goods b) =>
            {
                int result = -BagCommon.Inst.GoodsIsOwned(a.Id).CompareTo(BagCommon.Inst.GoodsIsOwned(b.Id));
                if (result == 0)
                {
                    result = -BagCommon.Inst.SpeedGoodsIsSpecial(a.Id).CompareTo(BagCommon.Inst.SpeedGoodsIsSpecial(b.Id));
                    if (result == 0)
                    {
                        int aValue = config.Config.Inst.GoodsHash[a.Id].EffectValue ?? 0;
                        int bVlaue = config.Config.Inst.GoodsHash[b.Id].EffectValue ?? 0;
                        result = aValue.CompareTo(bVlaue);
                    }
                }
                return result;
            });
            UI.goodsList.numItems = _speedUpGoodsList.Count;
        }

        /// <summary>
        /// The baseline is taken again whenever SetData runs, and CheckQueue compares later states
        /// against it.
        /// </summary>
        private void SetInitalTroopsState()
        {
            Troops troop = data.Data.Inst.TroopsById(this.QueueId);
            if (_rallyTroopsData != null)
            {
                _rallyTroopsInitState = _rallyTroopsData.state;
            }
            else if (troop != null)
            {
                _troopInitState = troop.state;
            }
        }

        /// <summary>
        /// Rally data takes precedence over the troop found by QueueId. With neither, StateEndTime
        /// becomes 0, so the next TimeProgress closes the view; TotalTime keeps its old value.
        /// </summary>
        private void CheckQueue()
        {
            Troops troop = data.Data.Inst.TroopsById(this.QueueId);
            if(_rallyTroopsData != null)
            {
                TotalTime = _rallyTroopsData.originalEndTime - _rallyTroopsData.startTime;
                StateEndTime = _rallyTroopsData.endTime;
                if(_rallyTroopsData.state != _rallyTroopsInitState)
                {
                    _queueStateChanged = true;
                }
            }
            else if (troop != null)
            {
                TotalTime = troop.originalEndTime - troop.startTime;
                StateEndTime = troop.endTime;
                if (troop.state != _troopInitState)
                {
                    _queueStateChanged = true;
                }
            }
            else
            {
                StateEndTime = 0;
            }
        }

        /// <summary>
        /// Only applies when the view tracks a rally; the first entry whose id equals QueueId
        /// replaces the snapshot and refreshes the queue.
        /// </summary>
        public void UpdateRallyTroops(List<TroopsData> rallyTroopsDatas)
        {
            if(_rallyTroopsData != null)
            {
                foreach (TroopsData td in rallyTroopsDatas)
                {
                    if(td.id == this.QueueId)
                    {
                        _rallyTroopsData = td;
                        SetQueueData();
                        break;
                    }
                }
            }
        }

        public override void TimeProgress()
        {
            GObject[] goodsItems = UI.goodsList.GetChildren();
            foreach (GObject go in goodsItems)
            {
                UISpeedUpGoodsItem item = (UISpeedUpGoodsItem)go;
                item.SetLeftTime(StateEndTime);
            }

            // Progress is the percent of TotalTime already elapsed. Example: total 600 and 150
            // left gives 75. It is clamped to at least 2.
            int leftTime = StateEndTime - GameUtils.NowUTC();
            if (leftTime > 0 && !_queueStateChanged)
            {
                float progress = (float)(100 * (TotalTime - leftTime)) / (float)TotalTime;
                UI.timeProgress.value = Mathf.Clamp(progress, 2, 100);
                UIUitls.Set(UI.leftTimeLabel, GameUtils.FormatLeftTime(leftTime));
            }
            else
            {
                // Closes only when UIManager reports a current TroopsSpeedView.
                TroopsSpeedView currentView = UIManager.GetCurrentView<TroopsSpeedView>();
                if(currentView != null)
                {
                    UIManager.CloseCurrent();
                }
            }
        }

        public override void Dispose()
        {
            base.Dispose();
            // After disposal, when the caller asked for it, the map jumps to the troop, but only
            // if the troop still exists and had a nonzero end time.
            if (ViewParam.GetBool("closeJumpToMap"))
            {
                Troops troop = data.Data.Inst.TroopsById(this.QueueId);
                if (troop != null && this.StateEndTime > 0)
                {
                    WorldCommon.Inst.JumpToMyTroops(troop, false);
                }
            }
        }

        protected override DataType[] DataInterests()
        {
            return new DataType[]{
                DataType.TROOPSS,
                DataType.GOODSS,
            };
        }

        /// <summary>
        /// A troop change refreshes times and goods, a goods change refreshes only the goods list,
        /// and any other type reruns SetData.
        /// </summary>
        protected override void HandleDataChange(DataType dataType)
        {
            switch (dataType)
            {
                case DataType.TROOPSS:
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
