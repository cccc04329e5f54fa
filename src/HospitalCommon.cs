/*
 * Computes hospital figures from the shared Data and Config singletons: how many troops are
 * wounded, how many the hospitals can hold, and what a chosen heal costs in resources, time and
 * diamonds. A heal selection is a dictionary from soldier id to count. GetDefaultHealNumDict
 * builds one from the city's current resources, and the cost methods price any such dictionary.
 * Resource and time costs pass through HealRealResource or HealRealTime, which apply the
 * configured rate and then the military buff, so every screen that uses them shows the same
 * prices.
 */
using System;
using System.Collections.Generic;
using config;
using data;
using nornera.proto;
using buff;
using UnityEngine;
using Soldier = nornera.proto.Soldier;

public class HospitalCommon
{
    private static HospitalCommon _instance;

    public HospitalCommon() { }

    /// <summary>
    /// Creates the shared instance on first access. The class keeps no per-instance state, so every
    /// instance gives the same results.
    /// </summary>
    public static HospitalCommon Inst
    {
        get
        {
            if (_instance == null)
            {
                _instance = new HospitalCommon();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Sums woundedCount over all wounded soldier entries, which gives the number of individual
    /// troops rather than the number of soldier types.
    /// </summary>
    public int TotalWoundedCount()
    {
        int totalWoundedCount = 0;
        List<Soldier> _woundedSoldiers = Data.Inst.WoundedSoldiers();
        foreach (Soldier soldier in _woundedSoldiers)
        {
            totalWoundedCount += soldier.woundedCount;
        }
        return totalWoundedCount;
    }

    /// <summary>
    /// The upgrade table starts at index 0, so a level 3 hospital reads entry 2. Level 0 buildings
    /// add nothing.
    /// </summary>
    public int TotalOriginWoundedCapacity() {
        int totalCapacity = 0;
        List<nornera.proto.Building> list = Data.Inst.GetBuildingsByBid(Config.Inst.BuildingIds.HospitalId);
        foreach (nornera.proto.Building _building in list)
        {
            if (_building.level > 0)
            {
                totalCapacity += Config.Inst.HospitalUpgradeList[_building.level - 1].WoundedCapacity;
            }
        }
        return totalCapacity;
    }

	public int TotalWoundedCapacity(){
		int totalCapacity = TotalOriginWoundedCapacity ();
		// The building buff turns the base total into the capacity that is shown to the player.
		return BuildingBuff.Inst.HospitalCapacity (totalCapacity);
	}

    /// <summary>
    /// Walks the wounded soldiers in list order and spends a running pool of the city's five
    /// resources. Earlier soldiers are filled first, and later soldiers get only what is left.
    /// </summary>
    public Dictionary<string, int> GetDefaultHealNumDict(List<Soldier> woundedSoldierList)
    {
        Dictionary<string, int> _healNumberDict = new Dictionary<string, int>();
		City city = Data.Inst.City;
		long[] resCount = new long[]{ city.food ,city.wood ,city.rock ,city.iron ,city.crystal };

        foreach (Soldier wounded in woundedSoldierList)
        {
            config.Soldier soldierConfig = Config.Inst.SoldierHash[wounded.sid];
			float[] needRes = new float[]{ soldierConfig.Food ,soldierConfig.Wood ,soldierConfig.Rock ,soldierConfig.Iron ,soldierConfig.Crystal };
            // A fresh copy of the pool as it stands after the soldiers already handled.
            long[] curCount = new long[5];
			//克隆资源数据
            for (int i = 0; i < resCount.Length; i++) {
                curCount[i] = resCount[i];
            }
            int[] max = new int[5];
            for (int j = 0; j < needRes.Length; j++)
            {
                // Resources this soldier type does not need stay at 0 in max and are skipped in
                // the minimum scan. The divisor is the real per-unit cost after the heal rate and
                // the buff.
                if (needRes[j] > 0) {
                    max[j] = Mathf.FloorToInt(Mathf.Max(curCount[j],0)/HealRealResource (needRes[j],soldierConfig.Type));
                }
            }
			//最大的治疗数
			int maxNum = 0;
			for (int j = 0; j < max.Length; j++)
			{
				if (max[j] > maxNum) {
					maxNum = max[j];
				}
			}
			//最小的治疗数
			int minNum = maxNum;
			// Starts from the largest affordable count and lowers it to the count allowed by the
			// scarcest needed resource. A maxNum of 0 means nothing is affordable, so the scan is
			// skipped. Example: 1000 food and 300 wood at real unit costs of 10 and 5 give max
			// values of 100 and 60, so 60 troops are affordable.
			if (minNum > 0) {
				for (int j = 0; j < max.Length; j++)
				{
					if (needRes[j] > 0 && max[j] < minNum) {
						minNum = max[j];
					}
				}
			}
			// Never heals more than are wounded. With 40 wounded, the 60 above becomes 40, and the
			// pool drops by 400 food and 200 wood for the next soldier.
			minNum = Mathf.Clamp (minNum, 0, wounded.woundedCount);
			_healNumberDict.Add (wounded.sid, minNum);
			for (int j = 0; j < resCount.Length; j++)
			{
				// The cost is rounded on the whole count rather than per unit, the same way
				// GetHealResourceDict prices a selection.
				resCount[j] -= HealRealResource(needRes[j] * minNum,soldierConfig.Type);
			}
        }
        return _healNumberDict;
    }

    /// <summary>
    /// Prices a selection as five entries keyed by resource id in the order food, wood, rock, iron,
    /// crystal, with zeros included. Each soldier type's cost is rounded up on its own before the
    /// costs are summed.
    /// </summary>
    public Dictionary<string,long> GetHealResourceDict(Dictionary<string, int> woundNumberDict){
        Dictionary<string, long> _resourceDict = new Dictionary<string, long>();
        string[] keys = new string[]{
            Config.Inst.ResourceIds.FoodId,
            Config.Inst.ResourceIds.WoodId,
            Config.Inst.ResourceIds.RockId,
            Config.Inst.ResourceIds.IronId,
            Config.Inst.ResourceIds.CrystalId
        };

        long[] values = new long[5];
        foreach (KeyValuePair<string, int> kvp in woundNumberDict)
        {
            config.Soldier soldierConfig = Config.Inst.SoldierHash[kvp.Key];
            values[0] += HealRealResource(soldierConfig.Food * kvp.Value, soldierConfig.Type);
            values[1] += HealRealResource(soldierConfig.Wood * kvp.Value, soldierConfig.Type);
            values[2] += HealRealResource(soldierConfig.Rock * kvp.Value, soldierConfig.Type);
            values[3] += HealRealResource(soldierConfig.Iron * kvp.Value, soldierConfig.Type);
            values[4] += HealRealResource(soldierConfig.Crystal * kvp.Value, soldierConfig.Type);
        }

        for (int i = 0; i < values.Length; i++)
        {
            if (i < keys.Length)
            {
                _resourceDict.Add(keys[i], values[i]);
            }
        }
        return _resourceDict;
    }

    /// <summary>
    /// Returns the count chosen for sid, or 0 when the selection is null, empty or has no entry for
    /// that id.
    /// </summary>
    public int HealNumber(Dictionary<string, int> woundNumberDict, string sid)
    {
        if (woundNumberDict == null || woundNumberDict.Count == 0)
        {
            return 0;
        }
        else
        {
            foreach (KeyValuePair<string, int> kvp in woundNumberDict)
            {
                if (kvp.Key.Equals(sid))
                {
                    return kvp.Value;
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// Only soldier types above one star add healing time. The summed time is scaled by
    /// HealTimeRate, rounded up, and then passed to the buff. Example: 10 troops with Time 30 and a
    /// rate of 0.5 give 150 before the buff.
    /// </summary>
    public int HealTotalTime(Dictionary<string, int> woundNumberDict)
    {
        if (woundNumberDict == null || woundNumberDict.Count == 0)
        {
            return 0;
        }
        int totalTime = 0;
        foreach (KeyValuePair<string, int> kvp in woundNumberDict)
        {
            config.Soldier soldierConfig = Config.Inst.SoldierHash[kvp.Key];
            if (soldierConfig.Star > 1)
            {
                totalTime += soldierConfig.Time * kvp.Value;
            }
        }
        totalTime = Mathf.CeilToInt(totalTime * Config.Inst.Constants.HealTimeRate);
        totalTime = HealRealTime(totalTime);
        return totalTime;
    }

    public int HealTotalNumber(Dictionary<string, int> woundNumberDict)
    {
        if (woundNumberDict == null || woundNumberDict.Count == 0)
        {
            return 0;
        }
        int totalNumber = 0;
        foreach (KeyValuePair<string,int> kvp in woundNumberDict)
        {
            totalNumber += kvp.Value;
        }
        return totalNumber;
    }

    /// <summary>
    /// Returns 0 while any heal is in progress and 1 otherwise.
    /// </summary>
    public int GetHealQueueNum()
    {
        if (Data.Inst.SoldierHeals.Count > 0)
        {
            return 0;
        }
        return 1;
    }

    /// <summary>
    /// Applies HealResourceRate and rounds up, so a positive fractional cost becomes the next whole
    /// unit. The military buff then adjusts the cost by soldier type.
    /// </summary>
    public long HealRealResource(float num, string soldierType)
    {
        long realRes = (long)Mathf.Ceil(num * Config.Inst.Constants.HealResourceRate);
        return MilitaryBuff.Inst.HealSoldierResource(realRes, soldierType);
    }

    public int HealRealTime(int time)
    {
        return MilitaryBuff.Inst.SoldierHealTime(time);
    }

    /// <summary>
    /// Converts heal time into a diamond price through the military buff.
    /// </summary>
    public int HealRealDiamond(int realtime)
    {
        return MilitaryBuff.Inst.HealTimeDiamond(realtime);
    }
}
