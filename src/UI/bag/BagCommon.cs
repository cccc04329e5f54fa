/*
 * Answers bag and shop questions for the UI by reading the goods, shop and union shop config
 * tables together with the player's own data. It works out which shop entries are visible now,
 * which goods can speed up a given timer, and simple flags for each item. Shop visibility combines
 * an inclusive UTC time window with remaining purchase counts worked out from the player's
 * purchase log. Ownership and selling checks re-read config and player data on every call, so
 * results follow the latest state without any cache. The only shared state is the singleton
 * instance, created on first access; SelectPosition is a separate mutable pair of indices.
 */
using config;
using data;
using nornera.proto;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UI.bag;

public class BagCommon
{
    /// <summary>
    /// Backing field for Inst; it stays null until the first read of Inst creates the single
    /// instance.
    /// </summary>
    private static BagCommon _instance;

    public static BagCommon Inst
    {
        get
        {
            if (_instance == null)
            {
                _instance = new BagCommon();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Keeps shop entries flagged Show == 1 whose StartTime..EndTime window contains the current
    /// UTC time (both ends inclusive), and, for entries with a purchase limit, only those with at
    /// least one purchase left.
    /// </summary>
    public List<Shop> GetShopGoods()
    {
        List<Shop> goodsShopList = new List<Shop>();
        foreach (Shop item in Config.Inst.ShopHash.Dict.Values)
        {
            var isShowTime = GameUtils.NowUTC() >= item.StartTime && GameUtils.NowUTC() <= item.EndTime;
            // Both limit values are computed for every entry, including entries the Show flag or
            // time window will drop, so each call does a log lookup per shop entry.
            var isLimitBuy = GoodsShopIsLimitBuy(item.Id);
            var leftTimes = GoodsShopLimitTimes(item.Id);
            //是否需要限时显示物品
            if (item.Show == 1 && isShowTime)
            {
                // Unlimited entries always pass; limited ones need a positive count, so a result
                // of 0 or below from GoodsShopLimitTimes hides the entry.
                if (!isLimitBuy || (isLimitBuy && leftTimes > 0))
                {
                    goodsShopList.Add(item);
                }
            }
        }
        return goodsShopList;
    }

    /// <summary>
    /// Union shop entries are filtered only by their UTC time window; there is no show flag and no
    /// purchase-limit check here.
    /// </summary>
    public List<UnionShop> GetUnionShopGoods()
    {
        List<UnionShop> unionShopList = new List<UnionShop>();
        foreach (UnionShop item in Config.Inst.UnionShopHash.Dict.Values)
        {
            var isShowTime = GameUtils.NowUTC() >= item.StartTime && GameUtils.NowUTC() <= item.EndTime;
            if (isShowTime)
            {
                unionShopList.Add(item);
            }
        }
        return unionShopList;
    }

    /// <summary>
    /// Same filter as GetShopGoods but keyed on QuickShow. GoodsSellingSids uses this list, so for
    /// the normal shop "selling" means present in this quick-show list.
    /// </summary>
    public List<Shop> GetShopGoodsQuickShow()
    {
        List<Shop> goodsShopList = new List<Shop>();
        foreach (Shop item in Config.Inst.ShopHash.Dict.Values)
        {
            var isShowTime = GameUtils.NowUTC() >= item.StartTime && GameUtils.NowUTC() <= item.EndTime;
            var isLimitBuy = GoodsShopIsLimitBuy(item.Id);
            var leftTimes = GoodsShopLimitTimes(item.Id);
            //是否需要限时显示物品
            if (item.QuickShow == 1 && isShowTime)
            {
                if (!isLimitBuy || (isLimitBuy && leftTimes > 0))
                {
                    goodsShopList.Add(item);
                }
            }
        }
        return goodsShopList;
    }

    /// <summary>
    /// 找到剩余时间极为接近的物品
    /// </summary>
    public List<config.Goods> GetSpeedUpGoodsList(string speedUpType, int leftTime = 0)
    {
        List<config.Goods> speedUpGoodsList = new List<config.Goods>();
        if (leftTime <= 0)
        {
            return speedUpGoodsList;
        }
        List<config.Goods> allSpeedGoodsList = GetSpeedTypeAllGoods(speedUpType);
        // These three types skip the nearest-time trimming, so every owned or sold good of that
        // exact type is offered whatever its effect value.
        if (speedUpType.Equals("troopSpeedup")
            || speedUpType.Equals("rallyTroopSpeedup")
            || speedUpType.Equals("digTreasureSpeedup"))
        {
            foreach (config.Goods cfgGoods in allSpeedGoodsList)
            {
                if (GoodsIsOwned(cfgGoods.Id))
                {
                    speedUpGoodsList.Add(cfgGoods);
                }
                else if (GoodsIsSelling(cfgGoods.Id))
                {
                    speedUpGoodsList.Add(cfgGoods);
                }
            }
            return speedUpGoodsList;
        }
        List<config.Goods> ownedSpeedGoodsList = GetSpeedTypeOwnedGoods(speedUpType, allSpeedGoodsList);
        // Example: leftTime 600 and owned effects 300, 900 and 3600 give a threshold of 900. When
        // no owned good reaches 600, the threshold falls back to 600 itself.
        int toLeftTimeOwned = FindNearTimeInOwned(leftTime, ownedSpeedGoodsList);
        int toLeftTimeShop = FindNearTimeInShop(leftTime, allSpeedGoodsList);
        foreach (config.Goods cfgGoods in allSpeedGoodsList)
        {
            // A missing EffectValue counts as 0, so such goods always pass the threshold checks
            // below.
            int effectValue = cfgGoods.EffectValue ?? 0;
            if (GoodsIsOwned(cfgGoods.Id))
            {
                // Owned goods are judged only by the owned threshold, so one owned good that is
                // also on sale never goes through the shop check.
                if (effectValue <= toLeftTimeOwned)
                {
                    speedUpGoodsList.Add(cfgGoods);
                }
            }
            else if (effectValue <= toLeftTimeShop && GoodsIsSelling(cfgGoods.Id))
            {
                speedUpGoodsList.Add(cfgGoods);
            }
        }
        return speedUpGoodsList;
    }
    /// <summary>
    /// 对应SpeedType的所有物品
    /// </summary>
    public List<config.Goods> GetSpeedTypeAllGoods(string speedUpType)
    {
        List<config.Goods> speedGoodsList = new List<config.Goods>();
        foreach (config.Goods cfgGoods in Config.Inst.GoodsHash.Values())
        {
            bool isIndirect = CheckGoodsIndirectUseSpeedUp(cfgGoods.IndirectUseType, speedUpType);
            if (isIndirect)
            {
                speedGoodsList.Add(cfgGoods);
            }
        }
        return speedGoodsList;
    }

    /// <summary>
    /// 对应SpeedType的拥有物品
    /// </summary>
    public List<config.Goods> GetSpeedTypeOwnedGoods(string speedUpType, List<config.Goods> allSpeedTypeGoods = null)
    {
        List<config.Goods> ownedSpeedGoodsList = new List<config.Goods>();
        if (allSpeedTypeGoods == null)
        {
            allSpeedTypeGoods = GetSpeedTypeAllGoods(speedUpType);
        }
        foreach (config.Goods cfgGoods in allSpeedTypeGoods)
        {
            if (GoodsIsOwned(cfgGoods.Id))
            {
                ownedSpeedGoodsList.Add(cfgGoods);
            }
        }
        return ownedSpeedGoodsList;
    }

    /// <summary>
    /// Returns the smallest EffectValue among owned goods that is at least leftTime, or leftTime
    /// itself when the list is null or no good reaches it. The list is sorted ascending only to
    /// read its first element.
    /// </summary>
    private int FindNearTimeInOwned(int leftTime, List<config.Goods> ownedSpeedGoodsList)
    {
        int toLeftTime = leftTime;
        if (ownedSpeedGoodsList != null)
        {
            List<config.Goods> nearOwnedList = new List<config.Goods>();
            foreach (config.Goods cfgGoods in ownedSpeedGoodsList)
            {
                int effectValue = cfgGoods.EffectValue ?? 0;
                if (effectValue >= leftTime)
                {
                    nearOwnedList.Add(cfgGoods);
                }
            }
            if (nearOwnedList.Count > 0)
            {
                nearOwnedList.Sort((config.Goods a, config.Goods b) =>
                {
                    // The comparator reads EffectValue again through Config.Inst.GoodsHash by Id
                    // rather than from the objects in the list.
                    int effectValueA = Config.Inst.GoodsHash[a.Id].EffectValue ?? 0;
                    int effectValueB = Config.Inst.GoodsHash[b.Id].EffectValue ?? 0;
                    return effectValueA.CompareTo(effectValueB);
                });
                toLeftTime = nearOwnedList[0].EffectValue ?? 0;
            }
        }
        return toLeftTime;
    }

    /// <summary>
    /// Same nearest-at-or-above search as FindNearTimeInOwned, but over goods currently sold in the
    /// quick-show shop, whether owned or not.
    /// </summary>
    private int FindNearTimeInShop(int leftTime, List<config.Goods> allSpeedGoodsList)
    {
        int toLeftTime = leftTime;
        if (allSpeedGoodsList != null)
        {
            List<config.Goods> nearShopList = new List<config.Goods>();
            foreach (config.Goods cfgGoods in allSpeedGoodsList)
            {
                int effectValue = cfgGoods.EffectValue ?? 0;
                // GoodsIsSelling rebuilds the quick-show list for each good that passes the effect
                // check, so this loop can rescan the shop table many times.
                if (effectValue >= leftTime && GoodsIsSelling(cfgGoods.Id))
                {
                    nearShopList.Add(cfgGoods);
                }
            }
            if (nearShopList.Count > 0)
            {
                nearShopList.Sort((config.Goods a, config.Goods b) =>
                {
                    int effectValueA = Config.Inst.GoodsHash[a.Id].EffectValue ?? 0;
                    int effectValueB = Config.Inst.GoodsHash[b.Id].EffectValue ?? 0;
                    return effectValueA.CompareTo(effectValueB);
                });
                toLeftTime = nearShopList[0].EffectValue ?? 0;
            }
        }
        return toLeftTime;
    }

    /// <summary>
    /// Returns the ids of shop entries (not goods ids) that sell gid right now. One good may be
    /// listed under several entries, and an empty list means it is not on sale. The normal shop
    /// uses the quick-show filter, including its limits; the union shop uses only time windows.
    /// </summary>
    public List<string> GoodsSellingSids(string gid, bool isUnionShop = false)
    {
        List<string> sidList = new List<string>();
        if (isUnionShop)
        {
            List<UnionShop> cfgUnionShopList = GetUnionShopGoods();
            foreach (UnionShop unionShopItem in cfgUnionShopList)
            {
                if (unionShopItem.GoodsId == gid)
                {
                    sidList.Add(unionShopItem.Id);
                }
            }
        }
        else
        {
            List<Shop> cfgShopList = GetShopGoodsQuickShow();
            foreach (Shop shopItem in cfgShopList)
            {
                if (shopItem.GoodsId == gid)
                {
                    sidList.Add(shopItem.Id);
                }
            }
        }
        return sidList;
    }

    public bool GoodsIsSelling(string gid, bool isUnionShop = false)
    {
        return GoodsSellingSids(gid, isUnionShop).Count > 0;
    }

    private bool CheckGoodsIndirectUseSpeedUp(string indirectUseType, string speedUpType)
    {
        // The three troop-style types match only their own exact use type. Every other type also
        // accepts the generic "speedup" use type, so generic items serve build, research and
        // similar timers but never troop timers.
        if (speedUpType == "troopSpeedup" || speedUpType == "rallyTroopSpeedup" || speedUpType == "digTreasureSpeedup")
        {
            if (indirectUseType.Equals(speedUpType))
            {
                return true;
            }
        }
        else if (indirectUseType.Equals(speedUpType) || indirectUseType.Equals("speedup"))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 是否能在界面上直接完成
    /// </summary>
    public bool SpeedTypeCanFastFinish(string speedUpType, SubSpeedUpType subSpeedUpType = SubSpeedUpType.NONE)
    {
        if (subSpeedUpType == SubSpeedUpType.FORGE || subSpeedUpType == SubSpeedUpType.TIME_TASK)
        {
            return true;
        }
        if (speedUpType.Equals("buildSpeedup") || speedUpType.Equals("researchSpeedup") || speedUpType.Equals("trainSpeedup") || speedUpType.Equals("healSpeedup"))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// True when the good's indirect use type names one specific speed type out of the seven listed
    /// here. Generic "speedup" goods and every other use type return false.
    /// </summary>
    public bool SpeedGoodsIsSpecial(string gid)
    {
        config.Goods cfgGoods = Config.Inst.GoodsHash[gid];
        string indirectUseType = cfgGoods.IndirectUseType;
        if (indirectUseType.Equals("buildSpeedup") || indirectUseType.Equals("researchSpeedup") || indirectUseType.Equals("trainSpeedup") || indirectUseType.Equals("healSpeedup")
            || indirectUseType.Equals("troopSpeedup") || indirectUseType.Equals("rallyTroopSpeedup") || indirectUseType.Equals("digTreasureSpeedup"))
        {
            return true;
        }
        return false;
    }

    public bool GoodsIsOwned(string gid)
    {
        // Ownership means a count above zero, as reported by UICommon.
        int ownCount = UI.UICommon.Inst.GetGoodsOwnCount(gid);
        return ownCount > 0;
    }

    /// <summary>
    /// BatchUse must be exactly 1 (0 means no, as the comment below says), and the good must also
    /// have a direct or an indirect use type, otherwise it is not batch usable.
    /// </summary>
    public bool GoodsIsBatchUse(string gid)
    {
        config.Goods cfgGoods = Config.Inst.GoodsHash[gid];
        //可否批量使用 0 不可以 1 可以
        if (cfgGoods.BatchUse == 1)
        {
            if (!string.IsNullOrEmpty(cfgGoods.DirectUseType) ||
                !string.IsNullOrEmpty(cfgGoods.IndirectUseType))
            {
                return true;
            }
        }
        return false;
    }

    public bool GoodsIsDirectUse(string gid)
    {
        config.Goods cfgGoods = Config.Inst.GoodsHash[gid];
        //直接使用，IndirectUseType：间接使用
        if (!string.IsNullOrEmpty(cfgGoods.DirectUseType))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// A discount means the original price is strictly above the current price; equal prices count
    /// as no discount.
    /// </summary>
    public bool GoodsShopIsDiscount(string sid)
    {
        Shop shopItem = Config.Inst.ShopHash[sid];
        return shopItem.OriPrice > shopItem.Price;
    }

    /// <summary>
    /// Only a positive StartTime marks a time-limited entry; EndTime is not checked here.
    /// </summary>
    public bool GoodsShopIsLimitTime(string sid)
    {
        Shop shopItem = Config.Inst.ShopHash[sid];
        return shopItem.StartTime > 0;

    }

    //是否限购
    public bool GoodsShopIsLimitBuy(string sid)
    {
        Shop cfgShop = Config.Inst.ShopHash[sid];
        if (cfgShop.Limit > 0 || cfgShop.DailyLimit > 0)
        {
            return true;
        }
        return false;
    }

    //剩余限制次数
    public int GoodsShopLimitTimes(string sid)
    {
        Shop cfgShop = Config.Inst.ShopHash[sid];
        int maxTimes = cfgShop.Limit;
        if (cfgShop.DailyLimit > 0)
        {
            maxTimes = cfgShop.Limit > 0 ? Mathf.Min(maxTimes, cfgShop.DailyLimit) : cfgShop.DailyLimit;
        }
        // Every cap below starts from Limit; when DailyLimit is set, the starting cap is whichever
        // of the two is smaller, or DailyLimit alone when Limit is 0.
        GoodsShopLog shopLog = Data.Inst.GoodsShopLogBySid(sid);
        if (shopLog != null)
        {
            // Purchases left under the overall Limit; only applied below when Limit is positive.
            int surplusTimes = cfgShop.Limit - shopLog.totalNumber;
            // A log from an earlier day means the daily count no longer applies, so the full
            // DailyLimit is available again.
            if (GameUtils.TodayUTC().Equals(shopLog.buyDay))
            {
                if (cfgShop.DailyLimit > 0)
                {
                    maxTimes = cfgShop.DailyLimit - shopLog.number;
                }
            }
            else
            {
                if (cfgShop.DailyLimit > 0)
                {
                    maxTimes = cfgShop.DailyLimit;
                }
            }
            if (cfgShop.Limit > 0)
            {
                // Example: Limit 10, DailyLimit 3, log total 8 and 2 bought today gives min(3-2,
                // 10-8) = 1. On a later day it gives min(3, 2) = 2.
                maxTimes = Mathf.Min(maxTimes, surplusTimes);
            }
        }
        return maxTimes;
    }

    public bool GoodsUnionShopIsLimitTime(string sid)
    {
        UnionShop shopItem = Config.Inst.UnionShopHash[sid];
        return shopItem.StartTime > 0;
    }

    /// <summary>
    /// Returns goods ids whose EffectHash contains effectHashId as a substring, not only exact
    /// matches, so an id that sits inside a longer EffectHash also counts.
    /// </summary>
    public List<string> GoodsSameEffectHash(string effectHashId)
    {
        List<string> sameEffectGoods = new List<string>();
        foreach (config.Goods cfgGoods in Config.Inst.GoodsHash.Values())
        {
            if (!string.IsNullOrEmpty(cfgGoods.EffectHash) && cfgGoods.EffectHash.Contains(effectHashId))
            {
                sameEffectGoods.Add(cfgGoods.Id);
            }
        }
        return sameEffectGoods;
    }

    /// <summary>
    /// Food goods are direct-use "thing" items whose EffectHash equals the food resource id, sorted
    /// by EffectValue from largest to smallest, with a missing value counted as 0.
    /// </summary>
    public List<config.Goods> GetFoodGoodsList()
    {
        List<config.Goods> foodList = new List<config.Goods>();
        foreach (config.Goods cfgGoods in Config.Inst.GoodsHash.Values())
        {
            if (!string.IsNullOrEmpty(cfgGoods.DirectUseType)
                && cfgGoods.DirectUseType.Equals("thing")
                && !string.IsNullOrEmpty(cfgGoods.EffectHash)
                && cfgGoods.EffectHash.Equals(Config.Inst.ResourceIds.FoodId))
            {
                foodList.Add(cfgGoods);
            }
        }
        foodList.Sort((config.Goods a, config.Goods b) =>
        {
            int effectValueA = a.EffectValue ?? 0;
            int effectValueB = b.EffectValue ?? 0;
            // Negating CompareTo reverses the order, so the largest amounts come first.
            return -effectValueA.CompareTo(effectValueB);
        });
        return foodList;
    }

    /// <summary>
    /// Ignores Show, time windows and limits; returns whichever matching entry the enumeration
    /// reaches first, or null when no entry sells gid.
    /// </summary>
    public Shop GetAnyShopItemByGid(string gid)
    {
        foreach (Shop shopItem in Config.Inst.ShopHash.Dict.Values)
        {
            if (shopItem.GoodsId == gid)
            {
                return shopItem;
            }
        }
        return null;
    }

    /// <summary>
    /// A good counts as a city buff when its direct use type is "buff" or its indirect use type is
    /// "protect" or "antiScout"; the direct check runs first.
    /// </summary>
    public bool GoodsIsCityBuff(string gid)
    {
        config.Goods cfgGoods = Config.Inst.GoodsHash[gid];
        if (!string.IsNullOrEmpty(cfgGoods.DirectUseType) && cfgGoods.DirectUseType.Equals("buff"))
        {
            return true;
        }
        if (!string.IsNullOrEmpty(cfgGoods.IndirectUseType))
        {
            if (cfgGoods.IndirectUseType.Equals("protect") || cfgGoods.IndirectUseType.Equals("antiScout"))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// True only when EffectHash is exactly one of the five resource ids listed; goods with an
    /// empty EffectHash return false.
    /// </summary>
    public bool GoodsCanUseAll(config.Goods cfgGoods)
    {
        if (!string.IsNullOrEmpty(cfgGoods.EffectHash))
        {
            if (cfgGoods.EffectHash.Equals(Config.Inst.ResourceIds.VipPointId)
                || cfgGoods.EffectHash.Equals(Config.Inst.ResourceIds.HeroSoulId)
                || cfgGoods.EffectHash.Equals(Config.Inst.ResourceIds.DragonSoulId)
                || cfgGoods.EffectHash.Equals(Config.Inst.ResourceIds.ObsidianId)
                || cfgGoods.EffectHash.Equals(Config.Inst.ResourceIds.ElvenArrowId)
                )
            {
                return true;
            }
        }
        return false;
    }

}

namespace UI.bag
{
    /// <summary>
    /// Holds two indices as public mutable fields; SetIndex overwrites both at once, so the same
    /// instance can be reused instead of replaced.
    /// </summary>
    public class SelectPosition
    {
        public int startIndex;
        public int subIndex;
        public SelectPosition(int startIndex, int subIndex)
        {
            this.startIndex = startIndex;
            this.subIndex = subIndex;
        }

        public void SetIndex(int startIndex, int subIndex)
        {
            this.startIndex = startIndex;
            this.subIndex = subIndex;
        }
    }
}
