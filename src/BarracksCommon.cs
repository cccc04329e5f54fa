/*
 * Lazily created singleton for barracks and soldier arithmetic. It reads the player's soldiers,
 * buildings, recruits and city stock from data.Data.Inst and static tables from
 * config.Config.Inst. Results that the game adjusts through buffs are passed through
 * buff.MilitaryBuff.Inst before they are returned. Barracks limits look up the upgrade table row
 * at level minus one, and a building at level 0 contributes nothing. No call order is required,
 * because each method reads current state on every call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using config;
using nornera.proto;
using data;
using buff;

public class BarracksCommon
{
    /// <summary>
    /// Created on the first read of Inst and reused for every later call.
    /// </summary>
    private static BarracksCommon _instance;

    public static BarracksCommon Inst
    {
        get
        {
            if (_instance == null)
            {
                _instance = new BarracksCommon();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Adds count over every soldier entry of every type, so an empty list gives 0.
    /// </summary>
    public int GetTotalSoldierCount()
    {
        int total = 0;
        foreach (nornera.proto.Soldier i in data.Data.Inst.Soldiers)
        {
            total += i.count;
        }
        return total;
    }

    /// <summary>
    /// Scans all barracks for the one with this id. A missing building or level 0 leaves limit at
    /// 0, and that 0 still goes through the buff. Level 1 reads BarrackUpgradeList[0].
    /// </summary>
    public int BarracksTrainingLimit(int buildingId)
    {
        int limit = 0;
        List<nornera.proto.Building> barracks = data.Data.Inst.GetBuildingsByBid(config.Config.Inst.BuildingIds.BarracksId);
        foreach (nornera.proto.Building i in barracks)
        {
            if (i.id == buildingId && i.level > 0)
            {
                limit = config.Config.Inst.BarrackUpgradeList[i.level - 1].TrainingLimit;
            }
        }

        return buff.MilitaryBuff.Inst.TrainingLimit(limit);
    }

    /// <summary>
    /// Unbuffed sum over every built barracks. Barracks at levels 1 and 3 add rows 0 and 2 of the
    /// upgrade table.
    /// </summary>
    public int TotalOriginTrainingLimit()
    {
        int totalLimit = 0;
        List<nornera.proto.Building> barracks = data.Data.Inst.GetBuildingsByBid(config.Config.Inst.BuildingIds.BarracksId);
        foreach (nornera.proto.Building i in barracks)
        {
            if (i.level > 0)
            {
                totalLimit += config.Config.Inst.BarrackUpgradeList[i.level - 1].TrainingLimit;
            }
        }
        return totalLimit;
    }
    //全部军营总的征兵上限
    public int TotalTrainingLimit()
    {
        // The buff is applied once to the summed total, not to each barracks separately.
        int total_limit = TotalOriginTrainingLimit();
        return buff.MilitaryBuff.Inst.TrainingLimit(total_limit);
    }

    /// <summary>
    /// Every sid in the player's soldiers must exist in SoldierHash, because the indexer is used
    /// without a Contains check.
    /// </summary>
    public int GetSoldierCountByType(string type)
    {
        int count = 0;
        foreach (nornera.proto.Soldier i in data.Data.Inst.Soldiers)
        {
            config.Soldier sd = Config.Inst.SoldierHash[i.sid];
            if (sd.Type == type)
                count += i.count;
        }
        return count;
    }

    public nornera.proto.SoldierRecruit SoldierRecruitByType(int buildingId, string type)
    {
        // Returns the building's recruit only when its soldier's config type equals type;
        // otherwise null.
        nornera.proto.SoldierRecruit recruit = data.Data.Inst.SoldierRecruitByBuildingId(buildingId);
        if (recruit != null)
        {
            config.Soldier sd = Config.Inst.SoldierHash[recruit.sid];
            if (sd.Type == type)
            {
                return recruit;
            }
        }
        return null;
    }

    public int GetRecruitQueueNum(int buildingId)
    {
        // One recruit slot per building: 0 free slots while a recruit exists, 1 when none does.
        nornera.proto.SoldierRecruit recruit = data.Data.Inst.SoldierRecruitByBuildingId(buildingId);
        if (recruit != null)
        {
            return 0;
        }
        else
        {
            return 1;
        }
    }

    //每个兵种数量拿特定资源的数量能设置的最大值
    public int DefaultRecruitNum(string sid)
    {
        // An unknown sid gives 0.
        if (!Config.Inst.SoldierHash.Contains(sid))
        {
            return 0;
        }
        config.Soldier sd = Config.Inst.SoldierHash[sid];
        // costs and stock are parallel arrays in the order food, wood, rock, iron, crystal.
        float[] costs = new float[] { sd.Food, sd.Wood, sd.Rock, sd.Iron, sd.Crystal };
        long[] consts = new long[] { data.Data.Inst.City.food, data.Data.Inst.City.wood, data.Data.Inst.City.rock, data.Data.Inst.City.iron, data.Data.Inst.City.crystal };
        int[] defaults = new int[5];
        for (int i = 0; i < costs.Length; i++)
        {
            if (costs[i] > 0)
            {
                // Counts how many units the stock pays for at the buff-adjusted cost, with
                // negative stock treated as 0. For example, 1000 food at an adjusted cost of 30
                // gives floor(33.3) = 33.
                defaults[i] = (int)Mathf.Floor(Mathf.Max(consts[i], 0) * 1f / ResourceRealNum(sd.CostBuff, costs[i]));
            }
        }
        // The maximum only seeds the minimum, so resources the soldier doesn't need (left at 0)
        // can't pull the result down. Costs in food and wood with defaults 33 and 10 give max 33
        // and min 10. A soldier with no costs returns 0.
        int max = 0;
        for (int i = 0; i < defaults.Length; i++)
        {
            if (defaults[i] > max)
            {
                max = defaults[i];
            }
        }
        int min = max;

        for (int i = 0; i < defaults.Length; i++)
        {
            if (costs[i] > 0 && defaults[i] < min)
            {
                min = defaults[i];
            }
        }
        return min;
    }

    //兵种类型排序规则 步兵>骑兵>精英>工程师
    public int GetSoldierTypeGrade(string type)
    {
        // Any type outside the four listed cases keeps grade 0.
        int grade = 0;
        switch (type)
        {
            case SoldierType.INFANTRY:
                grade = 1;
                break;
            case SoldierType.CAVALRY:
                grade = 2;
                break;
            case SoldierType.MASTER:
                grade = 3;
                break;
            case SoldierType.SIEGE:
                grade = 4;
                break;
        }

        return grade;
    }

    public long ResourceRealNum(string buffId, float num)
    {
        // The fractional part of num is dropped before the buff is applied.
        return buff.MilitaryBuff.Inst.RecruitSoldierResource(buffId, (int)num);
    }

    public int RecruitRealTime(int time, string soldierType)
    {
        return buff.MilitaryBuff.Inst.RecruitSoldierTime(time, soldierType);
    }

    public int RecruitRealDiamond(int realTime)
    {
        return buff.MilitaryBuff.Inst.RecruitTimeDiamond(realTime);
    }
}
