/*
 * Sums hero skill buff values for marching, gathering, digging, hunting and barbarian attack, and
 * computes the general gather speed bonus. The Hero* methods pick one or more config buff ids and
 * pass them to HeroBuffValue, which reads the hero's total skill buffs from HeroCommon.
 * UsualGatherSpeedAddon instead uses CommonBuff.BuffValue for the player's own buffs and adds the
 * union castle bonus. It reports how far the multiplier exceeds 1, as a percent.
 */
using System;
using UnityEngine;

namespace buff
{
    public class CustomBuff
    {
	  	private static CustomBuff _inst;

		public static CustomBuff Inst {
			get
			{
				if (_inst == null) {
					_inst = new CustomBuff();
				}
				return _inst;
			}
		}

        /// <summary>
        /// Adds buff values and subtracts debuff values; the sum is floored
        /// at 0, and heroId 0 gives 0.
        /// </summary>
        private float HeroBuffValue(int heroId, params string[] buffIds)
	    {
	        float value = 0;
            if (heroId > 0)
            {
                var dic = HeroCommon.Inst.HeroTotalSkillBuffs(heroId);
                foreach (var id in buffIds)
                {
                    if (string.IsNullOrEmpty(id))
                    {
                        continue;
                    }
                    if (dic.ContainsKey(id))
                    {
                        var dval = dic[id];
                        var buffConfig = config.Config.Inst.UserBuffHash[id];
                        // Percent and value types are treated alike: the raw numbers are summed
                        // with no division by 100, so the result stays in the config's own units,
                        // e.g. percentBuff 20 with valueDeBuff 5 gives 15.
                        switch (buffConfig.Type)
                        {
                            case "percentBuff":
                            case "valueBuff":
                                value += dval;
                                break;
                            case "percentDeBuff":
                            case "valueDeBuff":
                                value -= dval;
                                break;
                        }
                    }
                }
                value = Mathf.Max(value, 0);
            }
            return value;
        }

        public float HeroGatherSpeed(int heroId, string resourceId)
        {
            string buffId = string.Empty;
            var resIds = config.Config.Inst.ResourceIds;
            var buffIds = config.Config.Inst.BuffIds;
            // Only four resources map to a gathering buff; any other id leaves buffId empty, which
            // HeroBuffValue skips, so the result is 0.
            if (resourceId.Equals(resIds.FoodId))
            {
                buffId = buffIds.FoodGatheringId;
            }
            else if (resourceId.Equals(resIds.WoodId))
            {
                buffId = buffIds.WoodGatheringId;
            }
            else if (resourceId.Equals(resIds.RockId))
            {
                buffId = buffIds.RockGatheringId;
            }
            else if (resourceId.Equals(resIds.IronId))
            {
                buffId = buffIds.IronGatheringId;
            }
            return HeroBuffValue(heroId, buffId);
        }

        public float HeroDiggingSpeed(int heroId)
        {
            return HeroBuffValue(heroId, config.Config.Inst.BuffIds.DiggingSpeedId);
        }

        public float HeroHuntDamage(int heroId)
        {
            return HeroBuffValue(heroId, config.Config.Inst.BuffIds.HuntDamageRateId);
        }

        public float HeroBarbarianATK(int heroId)
        {
            return HeroBuffValue(heroId, config.Config.Inst.BuffIds.AttackBarbarianATKRateId);
        }

        public float HeroMarchSpeed(int heroId)
        {
            // The mission-specific variants below add their own speed id to this general increase
            // and reduction pair, and all of them feed one total.
            return HeroBuffValue(heroId, config.Config.Inst.BuffIds.MarchSpeedRateId, config.Config.Inst.BuffIds.MarchSpeedReduceRateId);
        }

        public float HeroGatherMarchSpeed(int heroId)
        {
            return HeroBuffValue(heroId, config.Config.Inst.BuffIds.MarchSpeedRateId, config.Config.Inst.BuffIds.MarchSpeedReduceRateId, config.Config.Inst.BuffIds.GatherMarchSpeedRateId);
        }

        public float HeroTreasureMarchSpeed(int heroId)
        {
            return HeroBuffValue(heroId, config.Config.Inst.BuffIds.MarchSpeedRateId, config.Config.Inst.BuffIds.MarchSpeedReduceRateId, config.Config.Inst.BuffIds.TreasureMarchSpeedRateId);
        }

        public float HeroHuntMarchSpeed(int heroId)
        {
            return HeroBuffValue(heroId, config.Config.Inst.BuffIds.MarchSpeedRateId, config.Config.Inst.BuffIds.MarchSpeedReduceRateId, config.Config.Inst.BuffIds.HuntMarchSpeedRateId);
        }

        public float HeroRallyMarchSpeed(int heroId)
        {
            return HeroBuffValue(heroId, config.Config.Inst.BuffIds.MarchSpeedRateId, config.Config.Inst.BuffIds.MarchSpeedReduceRateId, config.Config.Inst.BuffIds.RallyMarchSpeedRateId);
        }

        public float UsualGatherSpeedAddon()
        {
            var userRole = data.Data.Inst.UserRole;
            // As in BuildingBuff, the leader flag checks only the leader state, and the union
            // castle percent is added only when the city is in a union territory with a finished
            // castle.
            float[] rst = CommonBuff.Inst.BuffValue(0, userRole.leaderState == nornera.proto.UserRole.LeaderState.LEADER_STATE_NORMAL, config.Config.Inst.BuffIds.GatherSpeedRateId);
            int myUnionId = WorldCommon.Inst.GetCityInTerritoryUnionId();
            if (myUnionId > 0 && data.Data.Inst.UnionCastle.finished)
            {
                var uunionBuff = config.Config.Inst.UnionCastleBuffHash[config.Config.Inst.BuffIds.GatherSpeedRateId];
                if (uunionBuff != null)
                {
                    rst[1] += uunionBuff.BuffValue / 100f;
                }
            }
            // Only the multiplier is reported, as a percent above 1, so 1.25 gives 25; the flat
            // part rst[0] is dropped.
            return (rst[1] - 1)*100;
        }
    } 
}
