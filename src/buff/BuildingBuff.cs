/*
 * Turns base building and city values into their buffed values for the current player. Most
 * methods pass a base number and one or more config buff ids to CommonBuff.ValueWithBuff, which
 * computes (base + flat) * multiplier, and then round the result. WallFireSpeed and
 * WarehouseCapacity call CommonBuff.BuffValue directly so they can add the union castle bonus to
 * the multiplier first. The building queue methods read the VIP level and the extra-queue end time
 * from the data singleton. BuildingTimeDiamond subtracts the free time and prices what is left
 * through CommonBuff.
 */
using System;
using UnityEngine;

namespace buff
{
    public class BuildingBuff
    {
        private static BuildingBuff _inst;

        /// <summary>
        /// Created on first access and shared afterwards; the class keeps no other state, so every
        /// result depends only on the data and config singletons at call time.
        /// </summary>
        public static BuildingBuff Inst
        {
            get
            {
                if (_inst == null)
                {
                    _inst = new BuildingBuff();
                }
                return _inst;
            }
        }

        /// <summary>
        /// 建筑队列
        /// </summary>
        public int MaxBuildingQueue()
        {
            // The extra queue is granted when the VIP level reaches the unlock level of the
            // extra-queue entry, or when any extra-queue end time has been set; the end time is
            // not compared with the clock here, so a past end time still counts.
            int unlockLevel = config.Config.Inst.VIPUnlockHash[config.Config.Inst.VIPUnlockIds.ExtraBuildQueueId].UnlockLevel;
            if(data.Data.Inst.User.vipLevel >= unlockLevel ||
                data.Data.Inst.City.extraBuildQueueEndTime > 0)
            {
                return config.Config.Inst.Constants.BuildingQueueNum + 1;
            }
            return config.Config.Inst.Constants.BuildingQueueNum;
        }

        public int MaxBuildingQueueValid()
        {
            int unlockLevel = config.Config.Inst.VIPUnlockHash[config.Config.Inst.VIPUnlockIds.ExtraBuildQueueId].UnlockLevel;
            // Same rule as MaxBuildingQueue, except the end time must lie after
            // GameUtils.NowUTC(), so an extra queue whose time has run out adds nothing.
            if (data.Data.Inst.User.vipLevel >= unlockLevel ||
                data.Data.Inst.City.extraBuildQueueEndTime > GameUtils.NowUTC())
            {
                return config.Config.Inst.Constants.BuildingQueueNum + 1;
            }
            return config.Config.Inst.Constants.BuildingQueueNum;
        }

        /// <summary>
        /// 资源产量倍率
        /// </summary>
        /// <returns></returns>
        public float getResourceRate()
        {
            // Fixed at 1, so no buff changes the resource rate through this method.
            return 1f;
        }

        /// <summary>
        /// 计算建筑时间（含Buff）
        /// </summary>
        public int BuildingTime(int originalNeedTime)
        {
            // The buffs act on a speed derived from the time, not on the time itself; speed2Time
            // then turns the buffed speed back into a duration.
            var startSpeed = GameUtils.time2Speed(originalNeedTime);
            startSpeed = CommonBuff.Inst.ValueWithBuff(startSpeed, config.Config.Inst.BuffIds.BuildingSpeedRateId, config.Config.Inst.BuffIds.BuildingSpeedReduceRateId);
            var needTime = GameUtils.speed2Time(startSpeed);
            return needTime;
        }

        /// <summary>
        /// 建造时间转化为钻石
        /// </summary>
        public int BuildingTimeDiamond(int needTime)
        {
            // Time up to the free allowance costs nothing and only the excess is priced, e.g. 400
            // needed with 300 free prices 100 through TimeDiamondExchange.
            var freeTime = BuildingCommon.Inst.GetBuildingFreeTime();
            if (needTime <= freeTime)
            {
                return 0;
            }
            return CommonBuff.Inst.TimeDiamondExchange(needTime - freeTime);
        }

        /// <summary>
        /// 资源的产积
        /// </summary>
        public int ProduceRate(string resourceId, float originalProduceRate)
        {
            var resIds = config.Config.Inst.ResourceIds;
            var buffIds = config.Config.Inst.BuffIds;
            // Each known resource has its own increase and reduction buff pair; an id that matches
            // none of the five returns 0, not the original rate.
            if (resourceId.Equals(resIds.FoodId))
            {
                return Mathf.RoundToInt(CommonBuff.Inst.ValueWithBuff(originalProduceRate, buffIds.FoodProduceRateId, buffIds.FoodProduceReduceRateId));
            }
            else if (resourceId.Equals(resIds.WoodId))
            {
                return Mathf.RoundToInt(CommonBuff.Inst.ValueWithBuff(originalProduceRate, buffIds.WoodProduceRateId, buffIds.WoodProduceReduceRateId));
            }
            else if (resourceId.Equals(resIds.RockId))
            {
                return Mathf.RoundToInt(CommonBuff.Inst.ValueWithBuff(originalProduceRate, buffIds.RockProduceRateId, buffIds.RockProduceReduceRateId));
            }
            else if (resourceId.Equals(resIds.IronId))
            {
                return Mathf.RoundToInt(CommonBuff.Inst.ValueWithBuff(originalProduceRate, buffIds.IronProduceRateId, buffIds.IronProduceReduceRateId));
            }
            else if (resourceId.Equals(resIds.CrystalId))
            {
                return Mathf.RoundToInt(CommonBuff.Inst.ValueWithBuff(originalProduceRate, buffIds.CrystalProduceRateId, buffIds.CrystalProduceReduceRateId));
            }
            return 0;
        }

        /// <summary>
        /// 城墙血量
        /// </summary>
        /// <returns></returns>
        public int MaxWallHealth(float originalHealth)
        {
            return Mathf.RoundToInt(CommonBuff.Inst.ValueWithBuff(originalHealth, config.Config.Inst.BuffIds.WallHealthRateId, config.Config.Inst.BuffIds.WallHealthValueRateId));
        }

        /// <summary>
        /// 城墙攻击频率
        /// </summary>
        /// <returns></returns>
        public float WallFireSpeed(float originalSpeed)
        {
            // The leader flag here depends only on the leader state, unlike ValueWithBuff, which
            // also requires a non-empty leader.
            var userRole = data.Data.Inst.UserRole;
            float[] rst = CommonBuff.Inst.BuffValue(0, userRole.leaderState == nornera.proto.UserRole.LeaderState.LEADER_STATE_NORMAL, config.Config.Inst.BuffIds.WallFireSpeedWeakRateId);
            // The union castle bonus applies only when the city is in a union's territory and the
            // union castle is finished; its BuffValue is a percent added to the multiplier, so 10
            // raises it by 0.1.
            int myUnionId = WorldCommon.Inst.GetCityInTerritoryUnionId();
            if (myUnionId > 0 && data.Data.Inst.UnionCastle.finished)
            {
                var uunionBuff = config.Config.Inst.UnionCastleBuffHash[config.Config.Inst.BuffIds.WallFireSpeedRateId];
                if (uunionBuff != null)
                {
                    rst[1] += uunionBuff.BuffValue / 100f;
                }
            }
            // Rounded to a whole number but returned as a float; base 2 with flat 0.5 and
            // multiplier 1.2 gives Round(3.0) = 3.
            return Mathf.Round((originalSpeed + rst[0]) * rst[1]);
        }

        /// <summary>
        /// 城墙修复速度（1小时修复的血量）
        /// </summary>
        /// <returns></returns>
        public float WallRepairSpeed()
        {
            var originalSpeed = config.Config.Inst.Constants.WallRepairHourRate;
            // Rounded to an int and then widened back to float for the return type.
            return Mathf.RoundToInt(CommonBuff.Inst.ValueWithBuff(originalSpeed, config.Config.Inst.BuffIds.WallRepairSpeedRateId));
        }

        /// <summary>
        /// 增援容量
        /// </summary>
        public int MaxReinforceSoldiers(float originalLimit)
        {
            return Mathf.RoundToInt(CommonBuff.Inst.ValueWithBuff(originalLimit, config.Config.Inst.BuffIds.MaxReinforceSoldiersId, config.Config.Inst.BuffIds.MaxReinforceSoldiersRateId));
        }

        /// <summary>
        /// 资源仓库容量
        /// </summary>
        /// <returns></returns>
        public int WarehouseCapacity(int originalCapacity)
        {
            var userRole = data.Data.Inst.UserRole;
            float[] rst = CommonBuff.Inst.BuffValue(0, userRole.leaderState == nornera.proto.UserRole.LeaderState.LEADER_STATE_NORMAL, config.Config.Inst.BuffIds.WarehouseCapacityRateId);
            int myUnionId = WorldCommon.Inst.GetCityInTerritoryUnionId();
            if (myUnionId > 0 && data.Data.Inst.UnionCastle.finished)
            {
                var uunionBuff = config.Config.Inst.UnionCastleBuffHash[config.Config.Inst.BuffIds.WarehouseCapacityRateId];
                if (uunionBuff != null)
                {
                    rst[1] += uunionBuff.BuffValue / 100f;
                }
            }
            // Same union castle rule as WallFireSpeed; e.g. base 1000 with flat 0 and multiplier
            // 1.1 gives 1100.
            return Mathf.RoundToInt((originalCapacity + rst[0]) * rst[1]);
        }

        /// <summary>
        /// 医院容量
        /// </summary>
        /// <returns></returns>
        public int HospitalCapacity(int originalCapacity)
        {
            return Mathf.RoundToInt(CommonBuff.Inst.ValueWithBuff(originalCapacity, config.Config.Inst.BuffIds.HospitalCapacityId));
        }

        /// <summary>
        /// 祭坛王座激活时长
        /// </summary>
        public int AltarActiveTime(int originalTime)
        {
            return Mathf.RoundToInt(CommonBuff.Inst.ValueWithBuff(originalTime, config.Config.Inst.BuffIds.AltarActiveTimeId));
        }
    }
}
