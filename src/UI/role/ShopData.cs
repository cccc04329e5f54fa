/*
 * Wraps one Store entry's purchase group, key, end time and extra-diamond flag, and works out a
 * remaining time for display. An entry with a positive endTime counts down to it. An entry without
 * one runs a local cycle whose length is the group's configured Countdown in hours, and the first
 * cycle ends on a multiple of that period. NeedRemove flags entries that are not permanent and
 * have run out, and Clone copies the state through the copy constructor.
 */
using UnityEngine;
using nornera.proto;
using Data = data.Data;

namespace UI.role
{
    public class ShopData
    {
        private string groupId;// 折扣组id 可以表示折扣物
        private string purchaseKey;
        private int endTime;
        private int fakeEndtime;// 本地倒计时
        private int oriCountDown;
        private bool noExtraDiamond;// 是否显示双倍钻石，不显示，就cancell
        private bool dirty = false;
        private bool _validForever;
        private bool _showLeftTime;

        private int _now3600;
        /// <summary>
        /// Countdown hours become seconds, for example 24 gives 86400. now mod period gives the
        /// position inside the current cycle, so fakeEndtime lands on the next multiple: at now
        /// 100000 that is 13600 into the cycle and an end of 172800. Without a configured Countdown
        /// the period is 0 and fakeEndtime is simply now.
        /// </summary>
        public ShopData(Store store)
        {
            groupId = store.purchaseGroupId;
            purchaseKey = store.purchaseKey;
            endTime = store.endTime;
            noExtraDiamond = store.noExtraDiamond;

            config.PurchaseGroup pgconfig;
            bool _show3600Config = true;// 表示定时刷新
            int countdown = 0;
            if (config.Config.Inst.PurchaseGroupHash.Dict.TryGetValue(store.purchaseGroupId, out pgconfig))
            {
                if (pgconfig.Countdown != null)
                {
                    countdown = (int)pgconfig.Countdown;
                    oriCountDown = (int)pgconfig.Countdown;// 配置的h数
                    _show3600Config = false;
                }
            }
            // An endTime of 0 marks the entry as permanent, so NeedRemove never reports it.
            if (endTime == 0)
            {
                _validForever = true;
            }
            else
            {
                _validForever = false;
            }

            // A left time is shown when there is a real end time or when the group configures a
            // Countdown.
            if (endTime > 0 || !_show3600Config)
            {
                _showLeftTime = true;
            }
            else
            {
                _showLeftTime = false;
            }
            // 计算本地时间
            countdown *= 3600;
            oriCountDown = countdown;// 3600s为单位的倒计时
            if (countdown > 0)
            {
                _now3600 = GameUtils.NowUTC() % countdown;
            }

            fakeEndtime = countdown - _now3600 + GameUtils.NowUTC();// 倒计时起止位置
        }

        public ShopData(ShopData shopData)
        {
            groupId = shopData.groupId;
            purchaseKey = shopData.purchaseKey;
            endTime = shopData.endTime;
            fakeEndtime = shopData.fakeEndtime+1;
            oriCountDown = shopData.oriCountDown;
            noExtraDiamond = shopData.noExtraDiamond;
            dirty = shopData.dirty;
            _validForever = shopData._validForever;
            _showLeftTime = shopData._showLeftTime;
            _now3600 = shopData._now3600;
        }

        /// <summary>
        /// Only the store fields are refreshed; the cycle values worked out in the constructor stay
        /// as they were.
        /// </summary>
        public void UpdateValue(Store store)
        {
            groupId = store.purchaseGroupId;
            purchaseKey = store.purchaseKey;
            endTime = store.endTime;
            noExtraDiamond = store.noExtraDiamond;
        }

        public bool ShowLeftTime
        {
            get { return _showLeftTime; }
        }

        public string GroupId
        {
            get { return groupId; }
        }
        public bool NoExtraDiamond
        {
            get { return noExtraDiamond; }
        }

        public string PurchaseKey
        {
            get { return purchaseKey; }
        }

        /// <summary>
        /// 如果已经negative 则剩余时间为0
        /// </summary>
        public int LeftTime()
        {
            // With a positive endTime, the result is the time left, clamped at 0. Otherwise, once
            // the local cycle end is reached, it moves to now plus one full period, so the result
            // becomes the full period rather than the next aligned boundary. Example: with a 3600
            // s period, the call that reaches the end returns 3600. With a 0 period it returns 0.
            int t = 0;
            if (endTime > 0)
            {
                t = endTime - GameUtils.NowUTC();
                t = Mathf.Max(0, t);
            }
            else
            {
                int now = GameUtils.NowUTC();
                t = fakeEndtime - now;
                // 到了刷新时间，计算下一周期的倒计时边界
                if (t <= 0)
                {
                    fakeEndtime = oriCountDown + now;
                }

                t = fakeEndtime - now;
            }
            return t;
        }

        public bool ValidForever()
        {
            return _validForever;
        }

        public bool NeedRemove
        {
            get
            {
                // Permanent entries are never removed. For the others, LeftTime with a positive
                // cycle period restarts instead of reaching 0, so a true result comes from a
                // passed endTime or a zero period.
                if (!_validForever && this.LeftTime() <= 0)
                {
                    return true;
                }
                return false;
            }
        }

        public ShopData Clone()
        {
            ShopData one = new ShopData(this);
            return one;
        }
    }

}
