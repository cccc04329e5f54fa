/*
 * Central buff arithmetic and diamond pricing. For each buff id, BuffValue gathers the player's
 * permanent buffs, unexpired temporary buffs and optional leader buffs, then hero skill buffs and
 * active kingdom decree buffs, into a pair [flat, multiplier]. ValueWithBuff applies that pair as
 * (value + flat) * multiplier, and OriginValueWithBuff reverses it. The diamond methods price
 * shortfalls: time and resources go through GoodsDiamondExchange, which interpolates between the
 * prices of configured goods, with fixed divisors used when no goods exist. All inputs come from
 * the data and config singletons; the class keeps nothing but its lazily created instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace buff
{
    public class CommonBuff
    {
	  	private static CommonBuff _inst;

		public static CommonBuff Inst {
			get
			{
				if (_inst == null) {
					_inst = new CommonBuff();
				}
				return _inst;
			}
		}

        /// <summary>
        /// 时长兑换钻石
        /// </summary>
	    public int TimeDiamondExchange(int time)
	    {
	        // Non-positive time costs nothing. When no "speedup" goods are configured, the price
	        // is the time divided by 12 and rounded up, e.g. 100 gives 9.
	        if (time <= 0)
	        {
	            return 0;
	        }
	        List<config.Goods> speedList;
	        config.Config.Inst.speedUpGoodsDict.TryGetValue("speedup", out speedList);
	        if (speedList == null || speedList.Count == 0)
	        {
                return Mathf.CeilToInt(time / 12f);
            }
	        return GoodsDiamondExchange(speedList, time);
	    }

        /// <summary>
        /// 城墙修复值兑换钻石
        /// </summary>
        public int wallHealthDiamondExchange(int repairHealth)
        {
            // Rounded up, so any partial hundred costs one more diamond: 250 gives 3.
            return Mathf.CeilToInt(repairHealth / 100f);
        }

		/// <summary>
		/// The leader contributes only when one is set and in the normal state; heroId 0 is passed,
		/// so hero skill buffs are left out.
		/// </summary>
		public float ValueWithBuff(float originalValue, params string[] buffIds)
		{
			var userRole = data.Data.Inst.UserRole;
            bool withLeader = false;
            if (!string.IsNullOrEmpty(userRole.leader) && userRole.leaderState == nornera.proto.UserRole.LeaderState.LEADER_STATE_NORMAL)
            {
                withLeader = true;
            }
            var rst = BuffValue(0, withLeader, buffIds);
            return (originalValue + rst[0]) * rst[1];
		}

	    /// <summary>
	    /// Same as ValueWithBuff, but includes the given hero's skill buffs when heroId is
	    /// positive.
	    /// </summary>
	    public float ValueWithBuffOutBattle(int heroId, float originalValue, params string[] buffIds)
	    {
            var userRole = data.Data.Inst.UserRole;
            bool withLeader = false;
            if (!string.IsNullOrEmpty(userRole.leader) && userRole.leaderState == nornera.proto.UserRole.LeaderState.LEADER_STATE_NORMAL)
            {
                withLeader = true;
            }
            var rst = BuffValue(heroId, withLeader, buffIds);
            return (originalValue + rst[0]) * rst[1];
        }

        /// <summary>
        /// 获取Buff改变值
        /// </summary>
        /// <param name="heroId"> 出征英雄(若无则不考虑辅助英雄或上阵英雄)</param>
        /// <param name="withLeader">领主是否有贡献(领主非退修且不是重伤)</param>
        /// <param name="buffIds"></param>
        /// <returns>[0] + [1]</returns>
        public float[] BuffValue(int heroId, bool withLeader, params string[] buffIds)
		{
            // Starts at flat 0 and multiplier 1, the identity for (value + flat) * multiplier.
            // Percent types move the multiplier by dval/100 and value types move the flat part,
            // e.g. valueBuff 10 and percentBuff 20 turn 100 into (100 + 10) * 1.2 = 132. Percents
            // from different ids add together rather than compound.
            float[] value = { 0, 1f };
            foreach (var id in buffIds)
			{
                // Empty ids are skipped, so callers can pass an unset id; an id listed twice is
                // counted twice.
                if (string.IsNullOrEmpty(id))
                {
                    continue;
                }
                float dval = 0;
				var uBuff = data.Data.Inst.UserBuffByBuffId(id);
				if (uBuff != null)
				{
				    dval += uBuff.value;
				}

                var tBuffList = data.Data.Inst.UserBuffTemporaryListByBuffId(id);
                foreach(var t in tBuffList)
                {
                    // Temporary buffs count while their end time is now or later; expired entries
                    // are ignored, not removed.
                    if(t.endTime >= GameUtils.NowUTC())
                    {
                        dval += t.value;
                    }
                }

                if(withLeader)
                {
                    // 领主贡献
                    var leuBuff = data.Data.Inst.UserLeaderBuffByBuffId(id);
                    if (leuBuff != null)
                    {
                        dval += leuBuff.value;
                    }
                }

                // A type outside the four listed cases adds nothing.
                var buffConfig = config.Config.Inst.UserBuffHash[id];
                switch (buffConfig.Type)
                {
                    case "percentBuff":
                        value[1] += dval/100;
                        break;
                    case "percentDeBuff":
                        value[1] -= dval / 100;
                        break;
                    case "valueBuff":
						value[0] += dval;
                        break;
                    case "valueDeBuff":
                        value[0] -= dval;
                        break;
                }
            }

            // Hero skill buffs follow the same type rules, but only for a positive heroId.
            if (heroId > 0)
            {
                var dic = HeroCommon.Inst.HeroTotalSkillBuffs(heroId);
                foreach (var id1 in buffIds)
                {
                    if (dic.ContainsKey(id1))
                    {
                        var dval1 = dic[id1];
                        var config1 = config.Config.Inst.UserBuffHash[id1];
                        switch (config1.Type)
                        {
                            case "percentBuff":
                                value[1] += dval1 / 100;
                                break;
                            case "percentDeBuff":
                                value[1] -= dval1 / 100;
                                break;
                            case "valueBuff":
                                value[0] += dval1;
                                break;
                            case "valueDeBuff":
                                value[0] -= dval1;
                                break;
                        }
                    }
                }
            }

            // 国教规则Buff
            foreach (var kb in data.Data.Inst.KingdomBuffs)
            {
                // Every active kingdom decree whose buff matches a requested id adds its
                // BuffValue, or 0 when that value is absent.
                if (kb.endTime >= GameUtils.NowUTC())
                {
                    var decree = config.Config.Inst.TempleDecreeHash[kb.hashId];
                    if (!string.IsNullOrEmpty(decree.Buff))
                    {
                        foreach (var id in buffIds)
                        {
                            if (id.Equals(decree.Buff))
                            {
                                var dval = decree.BuffValue.HasValue ? (float)decree.BuffValue : 0;
                                var config1 = config.Config.Inst.UserBuffHash[id];
                                switch (config1.Type)
                                {
                                    case "percentBuff":
                                        value[1] += dval / 100;
                                        break;
                                    case "percentDeBuff":
                                        value[1] -= dval / 100;
                                        break;
                                    case "valueBuff":
                                        value[0] += dval;
                                        break;
                                    case "valueDeBuff":
                                        value[0] -= dval;
                                        break;
                                }
                            }
                        }
                    }
                }
            }

			return value;
		}

		private int _lackRes2Diamod(string resId, long lackRes)
		{
		    if (lackRes <= 0)
		    {
		        return 0;
		    }
			var goodsList = config.Config.Inst.resourceGoodsDict[resId];
			var resConfig = config.Config.Inst.ResourceHash;
			// With no goods list for the resource, the shortfall is divided by the resource's
			// Exchange value and rounded up.
			if (goodsList == null)
			{
				return (int)Mathf.Ceil(lackRes / resConfig[resId].Exchange);
			}

			return GoodsDiamondExchange(goodsList, lackRes);
		}

		/// <summary>
		/// For each resource, only the amount above what the city holds is priced, and the diamonds
		/// are summed; e.g. needing 500 wood with 300 in stock prices 200 wood.
		/// </summary>
		public int CheckResourceToDiamond(long food, long wood, long rock, long iron, long crystal)
		{
			int needDiamond = 0;
			if(wood > data.Data.Inst.City.wood)
			{
				needDiamond += _lackRes2Diamod(config.Config.Inst.ResourceIds.WoodId, wood - data.Data.Inst.City.wood);
			}

			if(rock > data.Data.Inst.City.rock)
			{
				needDiamond += _lackRes2Diamod(config.Config.Inst.ResourceIds.RockId, rock - data.Data.Inst.City.rock);
			}

			if(iron > data.Data.Inst.City.iron)
			{
				needDiamond += _lackRes2Diamod(config.Config.Inst.ResourceIds.IronId, iron - data.Data.Inst.City.iron);
			}

			if(food > data.Data.Inst.City.food)
			{
				needDiamond += _lackRes2Diamod(config.Config.Inst.ResourceIds.FoodId, food - data.Data.Inst.City.food);
			}

            if (crystal > data.Data.Inst.City.crystal)
            {
                needDiamond += _lackRes2Diamod(config.Config.Inst.ResourceIds.CrystalId, crystal - data.Data.Inst.City.crystal);
            }

            return needDiamond;
		}

		public int CheckGoodsToDiamond(string gid, int number)
		{
			// Each missing item costs its configured Worth: needing 5 with 2 owned costs 3 *
			// Worth.
			int own = UI.UICommon.Inst.GetGoodsOwnCount(gid);
			//原来的物品需要多少 需要的减去已有的就是要扣减的物品*物品的价格
			if(number > own)
			{
				return config.Config.Inst.GoodsHash[gid].Worth * (number - own);
			}
			return 0;
		}

		#region 物品价格对比 价格低的数量多
	    private int GoodsDiamondExchange(List<config.Goods> goodsList, long value)
	    {
            // Sorts the passed list in place by Worth, highest first, so the caller's list stays
            // reordered. Below the cheapest good's effect, the price is proportional to that good.
            // Otherwise the method finds the first good whose effect the value reaches and
            // interpolates linearly toward the next dearer good.
            goodsList.Sort((a, b) =>
            {
                return b.Worth - a.Worth;
            });
            var minGoods = goodsList[goodsList.Count - 1];
            int minEffect = minGoods.EffectValue ?? 0;
            // With a cheapest good of worth 10 and effect 300, a value of 100 gives ceil(10 / 300
            // * 100) = 4.
            if (value < minEffect)
            {
                return Mathf.CeilToInt(minGoods.Worth * 1.0f / minEffect * value);
            }
            // Here the value is at least the cheapest good's effect, so the loop stops by the last
            // entry. With A (worth 100, effect 3600) and B (worth 10, effect 300), 1800 stops at B
            // and gives ceil(90 / 3300 * 1500) + 10 = 41 + 10 = 51; 7200 stops at A with index 0
            // and gives ceil(100 / 3600 * 7200) = 200.
            int index = 0;
            foreach (var g in goodsList)
            {
                if (value >= (g.EffectValue ?? 0))
                {
                    break;
                }
                index++;
            }
            var higher = goodsList[index];
            int higherEffect = higher.EffectValue ?? 0;
            if (index == 0)
            {
                return Mathf.CeilToInt(higher.Worth * 1.0f / higherEffect * value);
            }
            var lower = goodsList[index - 1];
            int lowerEffect = lower.EffectValue ?? 0;
            return Mathf.CeilToInt((lower.Worth - higher.Worth) * 1.0f / (lowerEffect - higherEffect) * (value - higherEffect)) + higher.Worth;
        }
		#endregion

        /// <summary>
        /// Reverses ValueWithBuff by dividing by the multiplier and subtracting the flat part, so
        /// 132 with flat 10 and multiplier 1.2 gives 100.
        /// </summary>
        public float OriginValueWithBuff(float endValue, params string[] buffIds)
        {
            var userRole = data.Data.Inst.UserRole;
            bool withLeader = false;
            if (!string.IsNullOrEmpty(userRole.leader) && userRole.leaderState == nornera.proto.UserRole.LeaderState.LEADER_STATE_NORMAL)
            {
                withLeader = true;
            }
            var rst = BuffValue(0, withLeader, buffIds);
            return endValue / rst[1] - rst[0];
        }

        /// <summary>
        /// Reverses ValueWithBuffOutBattle, including the hero's skill buffs.
        /// </summary>
        public float OriginValueWithBuffOutBattle(int heroId, float endValue, params string[] buffIds)
        {
            var userRole = data.Data.Inst.UserRole;
            bool withLeader = false;
            if (!string.IsNullOrEmpty(userRole.leader) && userRole.leaderState == nornera.proto.UserRole.LeaderState.LEADER_STATE_NORMAL)
            {
                withLeader = true;
            }
            var rst = BuffValue(heroId, withLeader, buffIds);
            return endValue / rst[1] - rst[0];
        }
    }
}
