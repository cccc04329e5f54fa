/*
 * Turns base values for military actions into their buffed values: recruit and heal costs and
 * times, forge time, march times and speeds, carrying and rally capacities, army weight and
 * gathering speed. Every method reads buff ids from Config.Inst.BuffIds and hands them to
 * CommonBuff with the base value. It uses ValueWithBuffOutBattle where a hero's buffs count and
 * ValueWithBuff otherwise. Durations are never buffed directly: GameUtils.time2Speed turns them
 * into a speed, the buffs are applied to that speed, and speed2Time turns the result back into a
 * time. The class keeps no state besides its lazily created singleton, so each call reads the
 * current config and buff data.
 */
namespace buff {

    using config;
    using data;
    using nornera.proto;
    using UnityEngine;

    public class MilitaryBuff {

        /// <summary>
        /// Backing field for Inst; it stays null until Inst is first read.
        /// </summary>
        static MilitaryBuff _inst;

        public static MilitaryBuff Inst {
            get {
                if (_inst == null) {
                    _inst = new MilitaryBuff();
                }
                return _inst;
            }
        }

        /// <summary>
        /// 招募士兵：时间钻石转换
        /// </summary>
        /// <returns></returns>
        public int RecruitTimeDiamond(int needTime) {
            // HealTimeDiamond and ForgeTimeDiamond delegate the same way, so all three price time
            // in diamonds by the one CommonBuff rule.
            return CommonBuff.Inst.TimeDiamondExchange(needTime);
        }

        /// <summary>
        /// 士兵消耗：资源消耗缩减
        /// </summary>
        /// <param name="originalResource"></param>
        /// <returns></returns>
        public long RecruitSoldierResource(string buffId, long originalResource) {
            // A zero cost returns 0 at once, without consulting CommonBuff.
            if (originalResource == 0) {
                return 0;
            }
            // The caller's buffId and FlameRefiningId are applied together in one ValueWithBuff
            // call. Mathf.RoundToInt rounds halves to even, so 12.5 becomes 12, and the int result
            // widens to long.
            return Mathf.RoundToInt(CommonBuff.Inst.ValueWithBuff(originalResource, buffId, Config.Inst.BuffIds.FlameRefiningId));
        }

        // <summary>
        /// 士兵训练：训练时间
        /// </summary>
        /// <param name="originalTime"></param>
        /// <returns></returns>
        public int RecruitSoldierTime(int originalTime, string soldierType) {
            // The entry for soldierType may be null; an empty id then takes its slot in the id
            // array, so only the two general recruit-speed ids apply.
            SoldierBuff soldierBuff = Config.Inst.SoldierBuffHash[soldierType];
            // Buffs act on the speed and the result is converted back to a time; SoldierHealTime,
            // ForgeTime, DiggingTime and the other duration methods use the same round trip.
            float originalSpeed = GameUtils.time2Speed(originalTime);
            originalSpeed = CommonBuff.Inst.ValueWithBuff(originalSpeed, new[] { Config.Inst.BuffIds.RecruitSpeedRateId,
                Config.Inst.BuffIds.RecruitSpeedReduceRateId,
                soldierBuff == null ? string.Empty : soldierBuff.RecruitSpeedRate
            });
            int needTime = GameUtils.speed2Time(originalSpeed);
            return needTime;
        }

        /// <summary>
        /// 20.4 士兵上限
        /// </summary>
        /// <param name="originalLimit"></param>
        /// <returns></returns>
        public int TrainingLimit(int originLimit) {
            // The base limit is scaled by TrainingLimitId and rounded to the nearest int.
            return Mathf.RoundToInt(CommonBuff.Inst.ValueWithBuff(originLimit, Config.Inst.BuffIds.TrainingLimitId));
        }


        /// <summary>
        ///  将领治疗：时间钻石转换
        /// </summary>
        /// <returns></returns>
        public int HealTimeDiamond(int needTime) {
            return CommonBuff.Inst.TimeDiamondExchange(needTime);
        }

        /// <summary>
        /// 士兵治疗：士兵治疗时间
        /// </summary>
        /// <param name="originalTime"></param>
        /// <returns></returns>
        public int SoldierHealTime(int originalTime) {
            // Zero or negative times return 0 without being converted to a speed.
            if (originalTime > 0) {
                float originalSpeed = GameUtils.time2Speed(originalTime);
                originalSpeed = CommonBuff.Inst.ValueWithBuff(originalSpeed, Config.Inst.BuffIds.HealSpeedRateId);
                return GameUtils.speed2Time(originalSpeed);
            }
            return 0;
        }

        /// <summary>
        /// 士兵治疗：士兵资源消耗
        /// </summary>
        /// <param name="originalResource"></param>
        /// <returns></returns>
        public long HealSoldierResource(long originalResource, string soldierType) {
            // As in RecruitSoldierTime, a null soldier entry adds an empty id after
            // HealResourceReduceId.
            SoldierBuff soldierBuff = Config.Inst.SoldierBuffHash[soldierType];
            // Mathf.Round keeps the result as a float, which is then cast to long; halves round to
            // even here too.
            return (long)Mathf.Round(CommonBuff.Inst.ValueWithBuff(
                originalResource,
                Config.Inst.BuffIds.HealResourceReduceId,
                soldierBuff == null ? string.Empty : soldierBuff.HealResourceReduce));
        }

        /// <summary>
        /// 锻造：锻造时间
        /// </summary>
        /// <param name="originalTime"></param>
        /// <returns></returns>
        public int ForgeTime(int originalTime) {
            float originalSpeed = GameUtils.time2Speed(originalTime);
            // Only ForgeArmorSpeedRateId affects the forging speed.
            originalSpeed = CommonBuff.Inst.ValueWithBuff(originalSpeed, Config.Inst.BuffIds.ForgeArmorSpeedRateId);
            int needTime = GameUtils.speed2Time(originalSpeed);
            return needTime;
        }

        /// <summary>
        /// 锻造：锻造时间钻石转换
        /// </summary>
        /// <param name="needTime"></param>
        /// <returns></returns>
        public int ForgeTimeDiamond(int needTime) {
            return CommonBuff.Inst.TimeDiamondExchange(needTime);
        }

        /// <summary>
        /// 军队行军：队伍行军时间
        /// </summary>
        /// <param name="originalTime"></param>
        /// <returns></returns>
        public int TroopsMarchTime(int heroId, float distance, float originSpeed) {
            // Despite its name, needTime holds the buffed speed, with the hero's buffs and the two
            // general march ids applied.
            float needTime = CommonBuff.Inst.ValueWithBuffOutBattle(heroId, originSpeed,
                                 Config.Inst.BuffIds.MarchSpeedRateId,
                                 Config.Inst.BuffIds.MarchSpeedReduceRateId);
            // The time is distance over speed, rounded up: distance 100 at speed 3 gives 33.33 and
            // returns 34, so any fraction counts as a whole unit.
            return Mathf.CeilToInt(distance / needTime);
        }

        /// <summary>
        /// 采集行军：队伍行军时间
        /// </summary>
        /// <param name="heroId"></param>
        /// <param name="originalTime"></param>
        /// <returns></returns>
        public int GatherMarchTime(int heroId, float distance, float originSpeed) {
            // Adds GatherMarchSpeedRateId to the two general march ids. GatherMarchSpeed applies
            // the same ids, so this result equals distance over that speed, rounded up.
            float needTime = CommonBuff.Inst.ValueWithBuffOutBattle(heroId, originSpeed,
                                 Config.Inst.BuffIds.MarchSpeedRateId,
                                 Config.Inst.BuffIds.MarchSpeedReduceRateId,
                                 Config.Inst.BuffIds.GatherMarchSpeedRateId);
            return Mathf.CeilToInt(distance / needTime);
        }

        public int TreasureMarchTime(int heroId, float distance, float originSpeed) {
            // Treasure marches add TreasureMarchSpeedRateId; TreasureMarchSpeed returns the
            // matching speed.
            float needTime = CommonBuff.Inst.ValueWithBuffOutBattle(heroId, originSpeed,
                                 Config.Inst.BuffIds.MarchSpeedRateId,
                                 Config.Inst.BuffIds.MarchSpeedReduceRateId,
                                 Config.Inst.BuffIds.TreasureMarchSpeedRateId);
            return Mathf.CeilToInt(distance / needTime);
        }

        public int TroopHuntTime(int heroId, float distance, float originSpeed) {
            // Hunt marches add HuntMarchSpeedRateId; HuntMarchSpeed returns the matching speed.
            float needTime = CommonBuff.Inst.ValueWithBuffOutBattle(heroId, originSpeed,
                                 Config.Inst.BuffIds.MarchSpeedRateId,
                                 Config.Inst.BuffIds.MarchSpeedReduceRateId,
                                 Config.Inst.BuffIds.HuntMarchSpeedRateId);
            return Mathf.CeilToInt(distance / needTime);
        }

        public int TroopRallyTime(int heroId, float distance, float originSpeed) {
            // Rally marches add RallyMarchSpeedRateId to the shared march ids.
            float needTime = CommonBuff.Inst.ValueWithBuffOutBattle(heroId, originSpeed,
                                 Config.Inst.BuffIds.MarchSpeedRateId,
                                 Config.Inst.BuffIds.MarchSpeedReduceRateId,
                                 Config.Inst.BuffIds.RallyMarchSpeedRateId);
            return Mathf.CeilToInt(distance / needTime);
        }

        public int JoinRallyMarchTime(float distance, float originSpeed) {
            // Joining a rally uses ValueWithBuff with no heroId, so no hero's buffs enter.
            // ReinforceMarchTime and TroopTransportTime follow the same pattern, each with its own
            // third id.
            float needTime = CommonBuff.Inst.ValueWithBuff(originSpeed,
                                 Config.Inst.BuffIds.MarchSpeedRateId,
                                 Config.Inst.BuffIds.MarchSpeedReduceRateId,
                                 Config.Inst.BuffIds.JoinRallyMarchSpeedRateId);
            return Mathf.CeilToInt(distance / needTime);
        }

        //增援buff
        public int ReinforceMarchTime(float distance, float originSpeed) {
            float needTime = CommonBuff.Inst.ValueWithBuff(originSpeed,
                                 Config.Inst.BuffIds.MarchSpeedRateId,
                                 Config.Inst.BuffIds.MarchSpeedReduceRateId,
                                 Config.Inst.BuffIds.ReinforceMarchSpeedRateId);
            return Mathf.CeilToInt(distance / needTime);
        }

        public int TroopTransportTime(float distance, float originSpeed) {
            // Transport uses TransportSpeedRateId as its mission-specific id.
            float needTime = CommonBuff.Inst.ValueWithBuff(originSpeed,
                                 Config.Inst.BuffIds.MarchSpeedRateId,
                                 Config.Inst.BuffIds.MarchSpeedReduceRateId,
                                 Config.Inst.BuffIds.TransportSpeedRateId);
            return Mathf.CeilToInt(distance / needTime);
        }

        /// <summary>
        /// 运输：运输承载
        /// </summary>
        /// <param name="originalCapacity"></param>
        /// <returns></returns>
        public int TransportCapacity(int originalCapacity) {
            // The capacity is scaled by TransportCapacityRateId and rounded to the nearest int.
            return Mathf.RoundToInt(CommonBuff.Inst.ValueWithBuff(originalCapacity, Config.Inst.BuffIds.TransportCapacityRateId));
        }

        /// <summary>
        /// 军队行军：队伍采集承载
        /// </summary>
        /// <param name="originalCapacity"></param>
        /// <returns></returns
        public int GatheringCapacity(int heroId, int originalCapacity) {
            // Gathering loads get every id MarchingCapacity uses, plus GatheringCapacityId.
            return Mathf.RoundToInt(CommonBuff.Inst.ValueWithBuffOutBattle(heroId, originalCapacity,
                Config.Inst.BuffIds.MarchingCapacityId,
                Config.Inst.BuffIds.MarchingCapacityRateId,
                Config.Inst.BuffIds.GatheringCapacityId));
        }

        /// <summary>
        /// 军队行军：队伍行军承载
        /// </summary>
        /// <param name="originalCapacity"></param>
        /// <returns></returns>
        public int MarchingCapacity(int heroId, int originalCapacity) {
            return Mathf.RoundToInt(CommonBuff.Inst.ValueWithBuffOutBattle(heroId, originalCapacity,
                Config.Inst.BuffIds.MarchingCapacityId,
                Config.Inst.BuffIds.MarchingCapacityRateId));
        }


        /// <summary>
        /// 军队增援：增援数量
        /// </summary>
        /// <param name="originalCapacity"></param>
        /// <returns></returns>
        public int ReinforcementsNumber(int originalNumber) {
            return Mathf.RoundToInt(CommonBuff.Inst.ValueWithBuff(originalNumber, Config.Inst.BuffIds.ReinforcementsNumberId));
        }

        public int HuntBatterTimes() {
            // The base count comes from the config constants, not from the caller.
            int originalTimes = Config.Inst.Constants.HuntBatterTimes;
            return Mathf.RoundToInt(CommonBuff.Inst.ValueWithBuff(originalTimes, Config.Inst.BuffIds.HuntBatterTimesId));
        }

        /// <summary>
        /// 集结：队伍上限
        /// </summary>
        /// <param name="heroId"></param>
        /// <param name="originalCapacity"></param>
        /// <returns></returns>
        public int RallyMarchingCapacity(int heroId, int originalCapacity) {
            // The hero's buffs and the two rally capacity ids apply to the base capacity.
            return Mathf.RoundToInt(CommonBuff.Inst.ValueWithBuffOutBattle(heroId, originalCapacity,
                Config.Inst.BuffIds.RallyCapacityId,
                Config.Inst.BuffIds.RallyCapacityRateId));
        }

        /// <summary>
        /// 集结：队伍人数上限
        /// </summary>
        /// <param name="heroId"></param>
        /// <param name="originalCapacity"></param>
        /// <returns></returns>
        public int RallyNumber(int heroId) {
            // The base player count comes from RallyPlayerNum, and heroId selects whose buffs
            // apply.
            int originalTimes = Config.Inst.Constants.RallyPlayerNum;
            return Mathf.RoundToInt(CommonBuff.Inst.ValueWithBuffOutBattle(heroId, originalTimes, Config.Inst.BuffIds.RallyNumberId));
        }

        public int ArmyWeight(int heroId, int originalWeight, bool attackCity = false) {
            // Attacking a city adds PlunderWeightRateId to ArmyWeightRateId; otherwise only the
            // general army weight rate applies.
            if (attackCity) {
                return Mathf.RoundToInt(CommonBuff.Inst.ValueWithBuffOutBattle(heroId, originalWeight, new[] { Config.Inst.BuffIds.ArmyWeightRateId, Config.Inst.BuffIds.PlunderWeightRateId }));
            }
            return Mathf.RoundToInt(CommonBuff.Inst.ValueWithBuffOutBattle(heroId, originalWeight, new[] { Config.Inst.BuffIds.ArmyWeightRateId }));
        }

        /// <summary>
        /// 采集效率：匹配资源采集效率（资源有自己的采集buff）
        /// </summary>
        /// <param name="originalSpeed"></param>
        /// <returns></returns>
        public int GatherSpeed(int heroId, int originalSpeed, string resourceId) {
            // An unmatched resourceId leaves this empty, so BuffValue gets the general gather rate
            // and an empty id.
            string resourceBuffId = string.Empty;
            ResourceIds ids = Config.Inst.ResourceIds;
            BuffIds buffIds = Config.Inst.BuffIds;
            // resourceId must not be null, because Equals is called on it.
            if (resourceId.Equals(ids.FoodId)) {
                resourceBuffId = buffIds.FoodGatheringId;
            } else if (resourceId.Equals(ids.WoodId)) {
                resourceBuffId = buffIds.WoodGatheringId;
            } else if (resourceId.Equals(ids.RockId)) {
                resourceBuffId = buffIds.RockGatheringId;
            } else if (resourceId.Equals(ids.IronId)) {
                resourceBuffId = buffIds.IronGatheringId;
            }
            UserRole role = Data.Inst.UserRole;
            // BuffValue gets the hero, a flag that is true only for LEADER_STATE_NORMAL, and two
            // ids. The formula below adds attributes[0] to the base speed and multiplies by
            // attributes[1].
            float[] attributes = CommonBuff.Inst.BuffValue(heroId, role.leaderState == UserRole.LeaderState.LEADER_STATE_NORMAL, new[] { Config.Inst.BuffIds.GatherSpeedRateId, resourceBuffId });

            // The union castle bonus applies only when GetCityInTerritoryUnionId returns a value
            // above 0 and Data.Inst.UnionCastle is finished.
            int unionId = WorldCommon.Inst.GetCityInTerritoryUnionId();
            if (unionId > 0 && Data.Inst.UnionCastle.finished) {
                // The castle table is keyed by the same GatherSpeedRateId; a null entry adds
                // nothing.
                UnionCastleBuff buff = Config.Inst.UnionCastleBuffHash[Config.Inst.BuffIds.GatherSpeedRateId];
                if (buff != null) {
                    // The castle value is divided by 100 before it is added to the multiplier, so
                    // a value of 5 raises it by 0.05.
                    attributes[1] += buff.BuffValue / 100f;
                }
            }

            // Example: base 100, attributes {10, 1.2} and a castle value of 5 give (100 + 10) *
            // 1.25 = 137.5, which RoundToInt rounds to even, 138.
            return Mathf.RoundToInt((originalSpeed + attributes[0]) * attributes[1]);
        }

        /// <summary>
        /// 采集效率：挖矿时间
        /// </summary>
        /// <param name="heroId"></param>
        /// <param name="originalNeedTime"></param>
        /// <returns></returns>
        public int DiggingTime(int heroId, int originalNeedTime) {
            float originalSpeed = GameUtils.time2Speed(originalNeedTime);
            // Digging uses the hero-aware call with DiggingSpeedId only.
            originalSpeed = CommonBuff.Inst.ValueWithBuffOutBattle(heroId, originalSpeed, Config.Inst.BuffIds.DiggingSpeedId);
            return GameUtils.speed2Time(originalSpeed);
        }

        /// <summary>
        /// 掠夺效率：增加资源可掠夺上限
        /// </summary>
        /// <param name="heroId"></param>
        /// <param name="originalCapacity"></param>
        /// <returns></returns>
        public int ProtectedResourceCapacity(int originalCapacity) {
            // The base capacity is scaled by PlunderSkillId and rounded to the nearest int.
            return Mathf.RoundToInt(CommonBuff.Inst.ValueWithBuff(originalCapacity, Config.Inst.BuffIds.PlunderSkillId));
        }

        /// <summary>
        /// 掠夺效率：增加资源可掠夺上限
        /// </summary>
        /// <param name="heroId"></param>
        /// <param name="originalCapacity"></param>
        /// <returns></returns>
        public int ReliefResource(int originalResource) {
            // The relief amount is scaled by ReliefResourceId and rounded to the nearest int.
            return Mathf.RoundToInt(CommonBuff.Inst.ValueWithBuff(originalResource, Config.Inst.BuffIds.ReliefResourceId));
        }


        /// <summary>
        /// 军队行军：队伍行军时间
        /// </summary>
        /// <param name="originalTime"></param>
        /// <returns></returns>
        public float GatherMarchSpeed(int heroId, float originalSpeed) {
            // Returns the buffed speed itself, with no conversion to time, using the same ids as
            // GatherMarchTime.
            float needSpeed = CommonBuff.Inst.ValueWithBuffOutBattle(heroId, originalSpeed,
                                  Config.Inst.BuffIds.MarchSpeedRateId,
                                  Config.Inst.BuffIds.MarchSpeedReduceRateId,
                                  Config.Inst.BuffIds.GatherMarchSpeedRateId);
            return needSpeed;
        }

        public float TreasureMarchSpeed(int heroId, float originalSpeed) {
            float needSpeed = CommonBuff.Inst.ValueWithBuffOutBattle(heroId, originalSpeed,
                                  Config.Inst.BuffIds.MarchSpeedRateId,
                                  Config.Inst.BuffIds.MarchSpeedReduceRateId,
                                  Config.Inst.BuffIds.TreasureMarchSpeedRateId);
            return needSpeed;
        }

        public float HuntMarchSpeed(int heroId, float originalSpeed) {
            float needSpeed = CommonBuff.Inst.ValueWithBuffOutBattle(heroId, originalSpeed,
                                  Config.Inst.BuffIds.MarchSpeedRateId,
                                  Config.Inst.BuffIds.MarchSpeedReduceRateId,
                                  Config.Inst.BuffIds.HuntMarchSpeedRateId);
            return needSpeed;
        }

    }

}
