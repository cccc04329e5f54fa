/*
 * Shows the speed-up options for one technology research entry, built on SpeedUpBaseView.
 * SpeedBeforeData sets the speed type and reads QueueId. Each data refresh reads the technology's
 * times through CheckQueue and rebuilds the list: the first row is the instant-complete entry and
 * the rest are sorted speed-up goods. TimeProgress updates every row and the progress bar, and
 * closes the view once the research time has run out.
 */
using config;
using data;
using System.Collections.Generic;
using UI.components;
using UnityEngine;

namespace UI.technology
{
    public class ResearchSpeedView : SpeedUpBaseView
    {
        private List<Goods> _speedUpGoodsList;
        /// <summary>
        /// Makes the first data load run TimeProgress once at once, so rows and labels are filled
        /// before the first tick.
        /// </summary>
        private bool _initTimeTick = false;

        protected override void SpeedBeforeData()
        {
            SpeedType = "researchSpeedup";
            QueueId = ViewParam.GetInt("queueId");
        }

        protected override void RenderGoodsListItem(int index, FairyGUI.GObject obj)
        {
            UISpeedUpGoodsItem item = (UISpeedUpGoodsItem)obj;
            // Row 0 is the complete entry, so goods rows read the goods list shifted back by one.
            if (index == 0)
            {
                item.InitWithComplete(QueueId, StateEndTime, SpeedType, SubSpeedType);
            }
            else
            {
                string tid = _speedUpGoodsList[index - 1].Id;
                item.InitWithGoods(tid, QueueId, this.SpeedType, this.SubSpeedType, this.StateEndTime, false);
            }
        }

        protected override void SetData()
        {
            SetQueueData();
        }

        protected override void SetQueueData()
        {
            CheckQueue();
            SetShowGoods();
            if (!this._initTimeTick)
            {
                TimeProgress();
                this._initTimeTick = true;
            }
        }

        private void SetShowGoods()
        {
            int diffTime = StateEndTime - GameUtils.NowUTC();
            // Goods are picked for the remaining time. They are sorted owned first, then special
            // ones, then by ascending EffectValue with a missing value taken as 0. Negating the
            // bool comparison puts true before false.
            _speedUpGoodsList = BagCommon.Inst.GetSpeedUpGoodsList(SpeedType, diffTime);
            _speedUpGoodsList.Sort((a, b) =>
            {
                int t = -BagCommon.Inst.GoodsIsOwned(a.Id).CompareTo(BagCommon.Inst.GoodsIsOwned(b.Id));
                if (t == 0)
                {
                    t = -BagCommon.Inst.SpeedGoodsIsSpecial(a.Id).CompareTo(BagCommon.Inst.SpeedGoodsIsSpecial(b.Id));
                    if (t == 0) t = (Config.Inst.GoodsHash[a.Id].EffectValue ?? 0).CompareTo(Config.Inst.GoodsHash[b.Id].EffectValue ?? 0);
                }
                return t;
            });
            // One extra row holds the complete entry.
            this.UI.goodsList.numItems = _speedUpGoodsList.Count + 1;
        }

        private void CheckQueue()
        {
            nornera.proto.Technology technology = Data.Inst.TechnologyById(QueueId);
            if (technology != null)
            {
                // TotalTime uses originalEndTime rather than stateEndTime, so the bar's scale does
                // not follow changes to stateEndTime.
                TotalTime = technology.originalEndTime - technology.stateStartTime;
                StateEndTime = technology.stateEndTime;
                SetTargetName(Config.Inst.TechnologyHash[technology.tid].Name);
            }
            else
            {
                // With no technology the end time becomes 0, so the next TimeProgress closes the
                // view.
                StateEndTime = 0;
            }
        }

        public override void TimeProgress()
        {
            FairyGUI.GObject[] itemList = this.UI.goodsList.GetChildren();
            foreach (var child in itemList)
            {
                UISpeedUpGoodsItem it = (UISpeedUpGoodsItem)child;
                if ("Diamond".Equals(it.itemTag))
                {
                    it.SetDiamondNumber(this.StateEndTime, this.SpeedType, this.SubSpeedType);
                }
                else
                {
                    it.SetLeftTime(this.StateEndTime);
                }
            }
            int leftTime = this.StateEndTime - GameUtils.NowUTC();
            if (leftTime > 0)
            {
                // Percent done: a total of 1000 with 250 left gives 75. The clamp keeps at least 2
                // visible.
                float value = (float)(100 * (TotalTime - leftTime)) / TotalTime;
                this.UI.timeProgress.value = Mathf.Clamp(value, 2.0f, 100.0f);
                UIUitls.Set(this.UI.leftTimeLabel, GameUtils.FormatLeftTime(leftTime));
            }
            else
            {
                UIManager.CloseCurrent();
            }
        }

        protected override DataType[] DataInterests()
        {
            return new DataType[] { DataType.TECHNOLOGYS, DataType.GOODSS };
        }

        protected override void HandleDataChange(DataType dataType)
        {
            switch (dataType)
            {
                case DataType.TECHNOLOGYS:
                    RegisterDataHandler(SetQueueData);
                    break;
                case DataType.GOODSS:
                    RegisterDataHandler(SetShowGoods);
                    break;
                default:
                    RegisterDataHandler(SetData);
                    break;
            }
        }
    }
}
