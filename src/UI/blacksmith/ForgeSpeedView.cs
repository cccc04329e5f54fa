/*
 * Speed-up panel for a forging armor, identified by the queueId parameter. The goods list has a
 * fixed first entry for instant completion, followed by the applicable speed-up goods in a display
 * order. A tick refreshes the diamond price or remaining time on every entry, the progress bar and
 * the countdown. The view closes itself once the remaining time reaches zero or the armor
 * disappears.
 */
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;
using System;
using System.Collections.Generic;
using config;
using manager;
using nornera.proto;
using UI.components;

namespace UI.blacksmith
{
    public class ForgeSpeedView : SpeedUpBaseView
    {
        private List<config.Goods> _speedUpGoodsList;

        /// <summary>
        /// Makes only the first SetQueueData call TimeProgress directly, drawing the timers once.
        /// </summary>
        private bool _initTimeTick = false;

        public ForgeSpeedView() {}
        
        protected override void SpeedBeforeData()
        {
            SubSpeedType = SubSpeedUpType.FORGE;
            QueueId = ViewParam.GetInt("queueId");
        }
        
        protected override void RenderGoodsListItem (int index, GObject obj) {
            UISpeedUpGoodsItem item = (UISpeedUpGoodsItem)obj;

            // Index 0 is the completion entry, so goods use index - 1, and numItems is the goods
            // count plus one.
            if (index == 0)
            {
                item.InitWithComplete(QueueId, StateEndTime, SpeedType, SubSpeedType);
            }
            else
            {
                string gid = _speedUpGoodsList[index - 1].Id;
                
                item.InitWithGoods(gid, QueueId, SpeedType, SubSpeedType, StateEndTime);
            }
        }

        protected override void SetData()
        {
            SetQueueData();
        }

        protected override void SetQueueData()
        {
            // CheckQueue must run first because SetShopGoods computes the remaining time from the
            // StateEndTime it sets.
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
            var leftTime = StateEndTime - GameUtils.NowUTC();
            _speedUpGoodsList = BagCommon.Inst.GetSpeedUpGoodsList(SpeedType, leftTime);
            // Orders owned goods first, then special goods, then by ascending EffectValue, with a
            // missing value counted as 0. Negating CompareTo on the booleans puts true before
            // false.
            _speedUpGoodsList.Sort(delegate(config.Goods a, config.Goods b)
                {
                    int sortNum = -BagCommon.Inst.GoodsIsOwned(a.Id).CompareTo(BagCommon.Inst.GoodsIsOwned(b.Id));
                    if (sortNum == 0)
                    {
                        sortNum = -BagCommon.Inst.SpeedGoodsIsSpecial(a.Id).CompareTo(BagCommon.Inst.SpeedGoodsIsSpecial(b.Id));
                        if (sortNum == 0)
                        {
                            var aEffect = Config.Inst.GoodsHash[a.Id].EffectValue ?? 0;
                            var bEffect = Config.Inst.GoodsHash[b.Id].EffectValue ?? 0;
                            sortNum = aEffect.CompareTo(bEffect);
                        }
                    }
                    return sortNum;
                }
            );
            
            this.UI.goodsList.numItems = _speedUpGoodsList.Count + 1;
        }

        private void CheckQueue()
        {
            var armor = data.Data.Inst.ArmorById(QueueId);
            if (armor != null)
            {
                // The total uses the original end time, so a speed-up that moves stateEndTime
                // earlier shows as more progress.
                TotalTime = armor.originalEndTime - armor.stateStartTime;
                StateEndTime = armor.stateEndTime;
                SetTargetName(Config.Inst.ArmorHash[armor.aid].Name);
            }
            else
            {
                // A missing armor sets the end time to 0, so TimeProgress finds no time left and
                // closes the view.
                StateEndTime = 0;
            }
        }

        public override void TimeProgress()
        {
            var children = this.UI.goodsList.GetChildren();
            foreach (var item in children)
            {
                UISpeedUpGoodsItem tempItem = (UISpeedUpGoodsItem)item;
                // Entries tagged "Diamond" recompute their diamond cost from the end time, and all
                // others show the remaining time.
                if (tempItem.itemTag.Equals("Diamond"))
                {
                    tempItem.SetDiamondNumber(StateEndTime, SpeedType, SubSpeedType);
                }
                else
                {
                    tempItem.SetLeftTime(StateEndTime);
                }
            }

            var leftTime = StateEndTime - GameUtils.NowUTC();
            if (leftTime > 0)
            {
                // Percent elapsed of the original duration, clamped to 2..100 so the bar never
                // looks empty. Example: TotalTime 600 and leftTime 450 give 100*150/600 = 25.
                var progress = (100 * (TotalTime - leftTime)) * 1f / TotalTime;
                this.UI.timeProgress.value = Mathf.Clamp(progress, 2f, 100f);
                UIUitls.Set(this.UI.leftTimeLabel, GameUtils.FormatLeftTime(leftTime));
            }
            else
            {
                UIManager.CloseCurrent();
            }
        }

        protected override DataType[] DataInterests()
        {
            return new DataType[] {
                DataType.ARMORS,
                DataType.GOODSS
            };
        }

        /// <summary>
        /// Armor changes rerun the full queue refresh, goods changes rebuild only the goods list,
        /// and any other type reruns SetData.
        /// </summary>
        protected override void HandleDataChange(DataType dataType)
        {
            switch (dataType)
            {
                case DataType.ARMORS:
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
