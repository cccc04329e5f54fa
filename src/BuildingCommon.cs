/*
 * Answers building questions for the city by combining the static tables in Config.Inst, the
 * player's own buildings in Data.Inst, and adjustments from BuildingBuff and CommonBuff. A single
 * lazily built instance is shared. Most checks start from GetBuildingMaxLevel, the highest level
 * among the player's buildings of one bid, or 0 when none is owned. GetBuildingUpgradeList turns
 * one upgrade row into typed requirement records: queue, preBuildings, preGoods and resources.
 * BuildingCanBuild then walks those records and reports the first one that is not met. Config
 * upgrade lists are zero-based, so level N is stored at row N-1.
 */
using UnityEngine;
using System.Collections.Generic;
using UI;
using config;
using data;
using UI.building;
using LitJson;
using nornera.proto;
using buff;
using DG.Tweening;

public class BuildingCommon {

	/// <summary>
	/// Built on first access to Inst; it stays null until then.
	/// </summary>
	private static BuildingCommon _inst = null;
	public static BuildingCommon Inst {
		get {
			if (_inst == null) {
				_inst = new BuildingCommon();
                // The castle thresholds are computed once, on first access, so Config.Inst must
                // already be loaded before anything reads Inst.
                _inst.InitCastleChangeLevel();
			}
			return _inst;
		}
	}
    // 城堡换模型其他建筑跟随提升的等级
    public int[] castleChangeLevels = new int[]{ 0, 7, 13, 19, 25 };
    // 其他建筑换模型等级
    public int[] buildingChangeLevels = new int[]{ 0, 7, 25 };

    // 初始化城堡模型改变的 级别
    void InitCastleChangeLevel()
    {
        // Fills castleChangeLevels from config. It gathers the unlock tech of every infantry
        // soldier with at least 2 stars. For each tech whose first upgrade row names exactly one
        // building condition, it writes that required level into the next slot, starting at slot 1
        // so slot 0 keeps 0.
        List<string> soldierUnlockTechs = new List<string>();
        foreach(string sid in Config.Inst.SoldierHash.Keys())
        {
            config.Soldier soldier = Config.Inst.SoldierHash[sid];
            if(soldier.Type.Equals("infantry") && soldier.Star >= 2)
            {
                soldierUnlockTechs.Add(soldier.UnlockTech);
            }
        }

        // idx advances for every collected tech, even one that is skipped. A skipped tech
        // therefore leaves that slot's default value in place.
        int idx = 1;
        foreach(string techId in soldierUnlockTechs)
        {
            if (Config.Inst.TechnologyUpgradeHashList.Contains(techId))
            {
                TechnologyUpgrade techUpgrade = Config.Inst.TechnologyUpgradeHashList[techId].Array[0];
                string buildingConds = techUpgrade.BuildingConds;
                string buildingLevelConds = techUpgrade.BuildingLevelConds;
                string[] buildings = buildingConds.Split(',');
                string[] levelConds = buildingLevelConds.Split(',');
                if (buildings.Length == levelConds.Length && buildings.Length == 1)
                {
                    // Stops once all four slots after index 0 are filled; any further techs are
                    // ignored.
                    if(idx >= castleChangeLevels.Length)
                    {
                        break;
                    }
                    castleChangeLevels[idx] = int.Parse(levelConds[0]);
                }
            }
            ++idx;
        }
        // Sorting makes the result independent of the hash key order. For example, techs requiring
        // 19, 7 and 13 give [0,19,7,13,25], which sorts to [0,7,13,19,25].
        System.Array.Sort(castleChangeLevels);
    }

	public int GetBuildingNumber(string bid)
	{
        // Counts every owned instance of this bid, whatever its level or state.
        return Data.Inst.GetBuildingsByBid(bid).Count;
	}
	
	public HashSet<string> MaxNumberBuildings()
	{
		// Builds the set of bids the player already owns as many of as the config MaxNumber
		// allows.
		HashSet<string> set = new HashSet<string>();
		Dictionary<string, int> count = new Dictionary<string, int>();
        foreach (global::nornera.proto.Building build in Data.Inst.Buildings)
		{
			string bid = build.bid;
			int num = 0;
			// TryGetValue leaves num at 0 for a bid seen for the first time, so the running count
			// starts at 1.
			count.TryGetValue(bid, out num);
			++num;
			count[bid] = num;
			// The test runs on the running count, so a bid is added as soon as its count reaches
			// the cap. For example, with MaxNumber 2 and three barracks, it is added at the
			// second; the HashSet ignores the third.
			if (num >= Config.Inst.BuildingHash[bid].MaxNumber)
			{
				set.Add(bid);
			}
		}
		return set;
	}

    // 当前城堡等级可建此建筑的最大数量
    public int AllowBuildMaxNumber(string bid)
    {
        // The cap for this bid at the player's current castle level.
        config.Building building = Config.Inst.BuildingHash[bid];

        // Uses the castle row for the highest castle level. The player must own a castle of level
        // 1 or more, or the index maxLevel - 1 becomes -1.
        int maxLevel = GetBuildingMaxLevel(Config.Inst.BuildingIds.CastleId);
        CastleUpgrade castleData = Config.Inst.CastleUpgradeList[maxLevel - 1];
        // 资源限制是城堡的
        if (bid.Equals(Config.Inst.BuildingIds.ResourceFoodId) ||
            bid.Equals(Config.Inst.BuildingIds.ResourceIronId) ||
            bid.Equals(Config.Inst.BuildingIds.ResourceRockId) ||
            bid.Equals(Config.Inst.BuildingIds.ResourceWoodId) ||
            bid.Equals(Config.Inst.BuildingIds.ResourceCrystalId))
        {
            // The lower of the two caps wins. For example, MaxNumber 4 with a castle ResourceLimit
            // of 2 allows 2.
            return Mathf.Min(building.MaxNumber, castleData.ResourceLimit);
        }
        else if (bid.Equals(Config.Inst.BuildingIds.BarracksId))        // 兵营
        {
            return Mathf.Min(building.MaxNumber, castleData.BarrackLimit);
        }
        else if (bid.Equals(Config.Inst.BuildingIds.HospitalId))        // 医院
        {
            return Mathf.Min(building.MaxNumber, castleData.HospitalLimit);
        }
        else
        {
            // Any other building is capped only by its own MaxNumber.
            return building.MaxNumber;
        }
    }

    /// <summary>
    /// 城堡级别限制能建的建筑数量
    /// </summary>
    /// <returns>The level limit build.</returns>
    /// <param name="bid">Bid.</param>
    public int CastleLevelLimitBuild(string bid)
    {
        // Returns the castle level that first allows one more of this building, or 0 for a
        // building not capped by castle level.
        int cLevel = 0;
        int buildingNumber = GetBuildingNumber(bid);
        config.Building building = Config.Inst.BuildingHash[bid];
        int maxNumber = building.MaxNumber;
        if(bid.Equals(Config.Inst.BuildingIds.BarracksId) ||
            bid.Equals(Config.Inst.BuildingIds.HospitalId) ||
            bid.Equals(Config.Inst.BuildingIds.ResourceFoodId) ||
            bid.Equals(Config.Inst.BuildingIds.ResourceIronId) ||
            bid.Equals(Config.Inst.BuildingIds.ResourceRockId) ||
            bid.Equals(Config.Inst.BuildingIds.ResourceWoodId) ||
            bid.Equals(Config.Inst.BuildingIds.ResourceCrystalId))
        {
            // The target count is one more than owned, capped at MaxNumber, so a building already
            // at its cap asks for the level that allows the cap itself.
            int aimNum = Mathf.Min(buildingNumber + 1, maxNumber);
            foreach(var item in Config.Inst.CastleUpgradeList.Array)
            {
                // cLevel is incremented before each test, so it is the 1-based castle level of the
                // row being checked. If no row satisfies the target, it ends as the row count.
                ++cLevel;
                // For example, with 1 barrack owned and MaxNumber 3, the target is 2. Rows with
                // BarrackLimit 1, 1, 2 make the loop break on the third row and return 3.
                if (bid == Config.Inst.BuildingIds.BarracksId)
                {
                    if(item.BarrackLimit >= aimNum)
                        break;
                }
                else if (bid == Config.Inst.BuildingIds.HospitalId)
                {
                    if (item.HospitalLimit >= aimNum)
                        break;
                }
                else
                {
                    if (item.ResourceLimit >= aimNum)
                        break;
                }
            }
        }
        return cLevel;
    }

    // 建筑升级时前置建筑限制
    public string PreBuildingLimitBuild(string bid, int levelIdx = 0)
    {
        // Returns "bid,level" for an unmet prerequisite building, or an empty string when all are
        // met or levelIdx is out of range.
        string ret = string.Empty;
        List<BuildingUpgrade> upgrades = Config.Inst.BuildingUpgradeHashList[bid].Array;
        if(levelIdx >= 0 && levelIdx < upgrades.Count)
        {
            BuildingUpgrade upgrade = upgrades[levelIdx];
            if(!string.IsNullOrEmpty(upgrade.BuildingConds))
            {
                string[] conds = upgrade.BuildingConds.Split(',');
                // BuildingLevelConds must have at least as many comma entries as BuildingConds,
                // since values[i] is read for each condition.
                string[] values = upgrade.BuildingLevelConds.Split(',');
                for(int i = 0; i < conds.Length; i++)
                {
                    int curLevel = GetBuildingMaxLevel(conds[i]);
                    int needLevel = int.Parse(values[i]);
                    if(curLevel < needLevel)
                    {
                        // ret is overwritten on each failure, so only the last unmet condition is
                        // reported. For example, conds "A,B" with needs "5,3", where A is at 6 and
                        // B is at 2, gives "B,3".
                        ret = conds[i] + ',' + needLevel + ",";
                    }
                }
                // Removes the trailing comma left by the concatenation above.
                ret = ret.TrimEnd(',');
            }
        }
        return ret;
    }

    /// <summary>
    /// Checks only the castle-level cap and the prerequisite buildings; queues, goods and resources
    /// are not considered.
    /// </summary>
    public bool BuildingCanFastBuild(string bid, int levelIdx = 0)
    {
        // 昇级需要城堡等级限制，优先判断昇级需求
        if (levelIdx == 0)
        {
            // Runs only for a new building (levelIdx 0). A result of 0 means this bid is not
            // capped by castle level, so the check is skipped.
            int castleLevelLimit = CastleLevelLimitBuild(bid);
            int castleMaxLevel = GetBuildingMaxLevel(Config.Inst.BuildingIds.CastleId);
            if (castleLevelLimit > 0 && castleMaxLevel < castleLevelLimit)
            {
                return false;
            }
        }

        // 昇级所有条件判断
        string preBuildingLimit = PreBuildingLimitBuild(bid, levelIdx);
        if(!string.IsNullOrEmpty(preBuildingLimit))
        {
            return false;
        }

        return true;
    }

    public string BuildingCanBuild(string bid, int levelIdx = 0)
    {
        // Queue entries are inserted at the front of this list, so a queue block is reported
        // before any other requirement.
        List<BuildingUpgradeData> lst = GetBuildingUpgradeList(bid, levelIdx);
        foreach (BuildingUpgradeData data in lst)
        {
            string type = data.type;
            if (type.Equals("queue"))
            {
                // Queue records are added only when a queue is blocked, so finding one means the
                // build cannot start.
                return type;
            }
            else if (type.Equals("preBuildings"))
            {
                int curLevel = GetBuildingMaxLevel(data.key);
                // value holds a string for preBuildings and a boxed int for goods and resources;
                // going through ToString lets one parse handle both.
                int needLevel = int.Parse(data.value.ToString());
                if (curLevel < needLevel)
                {
                    return type;
                }
            }
            else if (type.Equals("preGoods"))
            {
                int ownCount = UICommon.Inst.GetGoodsOwnCount(data.key);
                int needCount = int.Parse(data.value.ToString());
                if (ownCount < needCount)
                {
                    return type;
                }
            }
            else if (type.Equals("resources"))
            {
                long ownCount = UICommon.Inst.GetCityResById(data.key);
                int needCount = int.Parse(data.value.ToString());
                if (ownCount < needCount)
                {
                    // Returns "resources,<resource id>" so the caller can tell which resource is
                    // short. An empty result means every requirement is met.
                    string ret = type + ',' + data.key;
                    return ret;
                }
            }
        }
        return string.Empty;
    }

    public Dictionary<string, string> GetBuildingUpgradeDict()
    {
        BuildingIds buildingIds = Config.Inst.BuildingIds;
        // A new dictionary is built on each call; GetBenefitsList accepts one from the caller so
        // repeated calls can reuse it.
        Dictionary<string, string> _upgradeDict = new Dictionary<string, string>()
        {
            {buildingIds.CastleId, "CastleUpgrade"},
            {buildingIds.AcademyId, "AcademyUpgrade"},
            {buildingIds.BarracksId, "BarrackUpgrade"},
            {buildingIds.BatteryId, "BatteryUpgrade"},
            {buildingIds.ResourceFoodId, "ResourceFoodUpgrade"},
            {buildingIds.ResourceWoodId, "ResourceWoodUpgrade"},
            {buildingIds.ResourceRockId, "ResourceRockUpgrade"},
            {buildingIds.ResourceIronId, "ResourceIronUpgrade"},
            {buildingIds.ResourceCrystalId, "ResourceCrystalUpgrade"},
            {buildingIds.HospitalId, "HospitalUpgrade"},
            {buildingIds.BlacksmithId, "BlacksmithUpgrade"},
            {buildingIds.WallId, "WallUpgrade"},
            {buildingIds.WatchTowerId, "WatchTowerUpgrade"},
            {buildingIds.WarehouseId, "WarehouseUpgrade"},
            {buildingIds.MassId, "MassUpgrade"},
            {buildingIds.EmbassyId, "EmbassyUpgrade"},
            {buildingIds.PrisonId, "PrisonUpgrade"},
            {buildingIds.AltarId, "AltarUpgrade"},
            {buildingIds.DragonCaveId, "DragonCaveUpgrade"}
        };
        return _upgradeDict;
    }

    public List<BuildingBenifitData> GetBenefitsList(string bid, int level, Dictionary<string, string> _upgradeDict = null)
    {
        // Returns null when the building defines no benefit keys. It returns an empty list when
        // level is outside the JSON table.
        string upgradeKey = Config.Inst.BuildingHash[bid].UpgradeKey;
        if(string.IsNullOrEmpty(upgradeKey))
        {
            return null;
        }

        // level is the current 1-based level; idx is its row, and the row after it supplies the
        // next-level values.
        int idx = level - 1;
        string[] keys = upgradeKey.Split(',');
        List<BuildingBenifitData> lst = new List<BuildingBenifitData>();

        if (_upgradeDict == null)
        {
            _upgradeDict = GetBuildingUpgradeDict();
        }

        // bid must be a key of the mapping, or the Dictionary indexer throws KeyNotFoundException.
        JsonData upgradeJson = Config.Inst.JsonData[_upgradeDict[bid]];
        if (upgradeJson != null && idx >= 0 && idx < upgradeJson.Count)
        {
            int _nextLevel = idx + 1;
            // At the top level findNext is false, so nextValue keeps its default and only the
            // current value is filled.
            bool findNext = _nextLevel >= 0 && _nextLevel < upgradeJson.Count;

            foreach (string key in keys) {
                // Keys named effectDesc produce no entry.
                if (!key.Equals("effectDesc"))
                {
                    BuildingBenifitData benifitData = new BuildingBenifitData();
                    benifitData.field = key;

                    // Each remaining key must exist in BuildingUpgradeKeyHash; it supplies the
                    // display name, number format and related buffs.
                    BuildingUpgradeKey upgradeKeyConfig = Config.Inst.BuildingUpgradeKeyHash[key];
                    benifitData.name = upgradeKeyConfig.Name;
                    benifitData.numberFormat = upgradeKeyConfig.NumberFormat;
                    benifitData.buffs = upgradeKeyConfig.Buffs;

                    BuildingDetailFuncIds buildingDetailFuncIds = Config.Inst.BuildingDetailFuncIds;
                    if (key.Equals(buildingDetailFuncIds.FoodCapacityId) || key.Equals(buildingDetailFuncIds.WoodCapacityId) ||
                        key.Equals(buildingDetailFuncIds.RockCapacityId) || key.Equals(buildingDetailFuncIds.IronCapacityId) ||
                        key.Equals(buildingDetailFuncIds.CrystalCapacityId))
                    {
                        // 资源建筑 产量 = 产速 * 资源生产时间
                        float per = 0.0f;
                        // The capacity shown is not read from the JSON table. It is the hourly
                        // produce rate from the per-resource upgrade list at the same rows, times
                        // ResourceFullTime.
                        float next = 0.0f;
                        if (key.Equals(buildingDetailFuncIds.FoodCapacityId)) {
                            per = Config.Inst.ResourceFoodUpgradeList[idx].FoodProduceRate;
                            if (findNext)
                            {
                                next = Config.Inst.ResourceFoodUpgradeList[_nextLevel].FoodProduceRate;
                            }
                        } else if (key.Equals(buildingDetailFuncIds.WoodCapacityId)) {
                            per = Config.Inst.ResourceWoodUpgradeList[idx].WoodProduceRate;
                            if (findNext)
                            {
                                next = Config.Inst.ResourceWoodUpgradeList[_nextLevel].WoodProduceRate;
                            }
                        } else if (key.Equals(buildingDetailFuncIds.RockCapacityId)) {
                            per = Config.Inst.ResourceRockUpgradeList[idx].RockProduceRate;
                            if (findNext)
                            {
                                next = Config.Inst.ResourceRockUpgradeList[_nextLevel].RockProduceRate;
                            }
                        } else if (key.Equals(buildingDetailFuncIds.IronCapacityId)) {
                            per = Config.Inst.ResourceIronUpgradeList[idx].IronProduceRate;
                            if (findNext)
                            {
                                next = Config.Inst.ResourceIronUpgradeList[_nextLevel].IronProduceRate;
                            }
                        } else if (key.Equals(buildingDetailFuncIds.CrystalCapacityId)) {
                            per = Config.Inst.ResourceCrystalUpgradeList[idx].CrystalProduceRate;
                            if (findNext)
                            {
                                next = Config.Inst.ResourceCrystalUpgradeList[_nextLevel].CrystalProduceRate;
                            }
                        }
                        // ResourceFullTime is in hours, as TotalResourceProduction multiplies it
                        // by 3600. For example, a rate of 1000 per hour with ResourceFullTime 10
                        // shows 10000.
                        benifitData.value = Config.Inst.Constants.ResourceFullTime * per;
                        benifitData.nextValue = Config.Inst.Constants.ResourceFullTime * next;
                    }
                    else if (key.Equals(buildingDetailFuncIds.WoundedTotalCapacityId)) {
                        // 包含兵房，要换成计算完的值
                        benifitData.value = HospitalCommon.Inst.TotalOriginWoundedCapacity();
                        // Here value and nextValue are not two levels. They are the unbuffed and
                        // the buff-adjusted totals from HospitalCommon.
                        benifitData.nextValue = HospitalCommon.Inst.TotalWoundedCapacity();
                    }
                    else {
                        // Any other key is read from the JSON row as a string. If reading fails,
                        // for example because the row lacks the key, both values fall back to 0.
                        try {
                            benifitData.value = upgradeJson[idx][key].ToString();
                            if(findNext) {
                                benifitData.nextValue = upgradeJson[_nextLevel][key].ToString();
                            }
                        } catch {
                            benifitData.value = 0;
                            if(findNext) {
                                benifitData.nextValue = 0;
                            }
                        }
                    }
                    lst.Add(benifitData);
                }
            }   
        }
        return lst;
    }

    // 讲解里的描述
    public string GetWordBenefit(string bid, int level)
    {
        // Watch tower text comes from its upgrade row level-1, and is empty for a level outside
        // the list.
        if (bid == Config.Inst.BuildingIds.WatchTowerId)
        {
            List<WatchTowerUpgrade> lst = Config.Inst.WatchTowerUpgradeList.Array;
            if (level > 0 && level <= lst.Count)
            {
                return lst[level - 1].EffectDesc;
            }
        }
        else if (bid == Config.Inst.BuildingIds.CastleId)
        {
            // For the castle, returns the description of the first unlock entry, in key order,
            // whose UnlockLevel equals level. It returns empty when none matches or for any other
            // bid.
            foreach (string uid in Config.Inst.CastleUnlockHash.Keys())
            {
                CastleUnlock castleUnlock = Config.Inst.CastleUnlockHash[uid];
                if (castleUnlock.UnlockLevel == level)
                {
                    return castleUnlock.Description;
                }
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// 返回建筑的需求值
    /// </summary>
    /// <returns>The building upgrade list.</returns>
    /// <param name="bid">Bid.</param>
    /// <param name="level">Level.</param>
	public List<BuildingUpgradeData> GetBuildingUpgradeList(string bid, int level)
	{
		// level is a row index into the upgrade table; BuildNeedDiamond treats the row at the
		// current level as the next upgrade. Out of range, including a bid with no table, gives an
		// empty list.
		List<BuildingUpgradeData> lst = new List<BuildingUpgradeData>();
		if (level < 0 || level >= GetBuildingUpgradeMaxLevel(bid))
		{
			return lst;
		}
		BuildingUpgrade upgradeData = Config.Inst.BuildingUpgradeHashList[bid][level];
		string buildingConds = upgradeData.BuildingConds;
		string buildingLevelConds = upgradeData.BuildingLevelConds;
		string[] buildings = buildingConds.Split(',');
		string[] buildingLevels = buildingLevelConds.Split(',');

		// Splitting an empty string still yields one empty element, so an empty BuildingConds is
		// given a count of 0 explicitly.
		int len = buildingConds == string.Empty ? 0 : buildings.Length;
		// dic marks prerequisite buildings that are not yet at the needed level. Each bid may
		// appear only once in BuildingConds, since Dictionary.Add throws on a repeated key.
		Dictionary<string, bool> dic = new Dictionary<string, bool>();
		for(int i = 0; i < len; i++)
		{
			BuildingUpgradeData data = new BuildingUpgradeData();
			data.type = "preBuildings";
			data.key = buildings[i];
			data.value = buildingLevels[i];
			lst.Add(data);
			global::nornera.proto.Building maxBuilding = GetMaxLevelBuilding(buildings[i]);
			// A bid not owned, or owned only at level 0, counts as level 0.
			int maxLevel = maxBuilding == null ? 0 : maxBuilding.level;
			if (int.Parse(buildingLevels[i]) > maxLevel)
			{
				dic.Add(buildings[i], true);
			}
		}
		// Queue limit after buffs, compared below with the number of buildings not in the normal
		// state.
		int maxBuildingQueue = BuildingBuff.Inst.MaxBuildingQueueValid();
		List<global::nornera.proto.Building> lstBuilding = GetBuildingQueues();
		// Sorts busy buildings by remaining time, soonest first, so queue records appear in
		// finishing order.
		lstBuilding.Sort(delegate (global::nornera.proto.Building a, global::nornera.proto.Building b) {
			int x = a.stateEndTime - GameUtils.NowUTC();
			int y = b.stateEndTime - GameUtils.NowUTC();
			return x.CompareTo(y);
		});//升级的按完成时间排序
		int total = lstBuilding.Count;
		int pos = 0;
		// Buff-adjusted build time of this upgrade, used only to compare against the remaining
		// extra-queue time.
		int reqTime = BuildingRealTime(upgradeData.Time);
		bool hasExtra = false;
		for (int i = 0; i < lstBuilding.Count; i++)
		{
			// Records whether any busy building is already on the extra queue.
			if (lstBuilding[i].queue == nornera.proto.Building.BuildingQueue.QUEUE_EXTRA) {
				hasExtra = true;
				break;
			}
		}
		for (int i = 0; i < lstBuilding.Count; i++)
		{
			// A busy building blocks the build when it is one of the unmet prerequisites, or when
			// every queue is in use. Each block is inserted at the front, keeping the sort order.
			if (dic.ContainsKey(lstBuilding[i].bid) || total >= maxBuildingQueue)
            {
                BuildingUpgradeData data = new BuildingUpgradeData();
                data.type = "queue";
                data.key = Locale.Text(LocaleKey.Common_build_ing, Config.Inst.BuildingHash[lstBuilding[i].bid].Name);
                data.value = lstBuilding[i].id;
                lst.Insert(pos++, data);
            }
			else if (total > 0 && total == maxBuildingQueue - 1 && !hasExtra)
			{//还有空闲队列未开启
                int unlockLevel = Config.Inst.VIPUnlockHash[Config.Inst.VIPUnlockIds.ExtraBuildQueueId].UnlockLevel;
				// A VIP level at or above the extra-queue unlock level means the free slot is
				// usable, so no block is added.
				if (Data.Inst.User.vipLevel >= unlockLevel) {
					continue;
				}
                else if (reqTime > Data.Inst.City.extraBuildQueueEndTime - GameUtils.NowUTC()) {//中途开启有可能不足队列时长
                    BuildingUpgradeData data = new BuildingUpgradeData();
                    data.type = "queue";
                    data.key = Locale.Text(LocaleKey.Common_build_ing, Config.Inst.BuildingHash[lstBuilding[i].bid].Name);
                    data.value = lstBuilding[i].id;
                    lst.Insert(pos++, data);
                }
			}
		}
		string goodsConds = upgradeData.GoodsConds;
		string goodsNumConds = upgradeData.GoodsNumConds;
		string[] goods = string.IsNullOrEmpty(goodsConds) ? null : goodsConds.Split(',');
		string[] goodsNum = string.IsNullOrEmpty(goodsNumConds) ? null : goodsNumConds.Split(',');
		// GoodsNumConds must have an entry for each good listed in GoodsConds.
		for (int i = 0, max = string.IsNullOrEmpty(goodsConds) ? 0 : goods.Length; i < max; i++)
		{
			BuildingUpgradeData data = new BuildingUpgradeData();
			data.type = "preGoods";
			data.key = goods[i];
			data.value = int.Parse(goodsNum[i]);
            lst.Add(data);
        }
		// Resource costs are scaled by the buff rate and truncated to int. A cost of 0 or less
		// adds no record.
		int food = (int)ResourceRealNum(upgradeData.Food);
		if (food > 0)
		{
			BuildingUpgradeData data = new BuildingUpgradeData();
			data.type = "resources";
			data.key = Config.Inst.ResourceIds.FoodId;
			data.value = food;
			lst.Add(data);
		}
		int wood = (int)ResourceRealNum(upgradeData.Wood);
		if (wood > 0)
		{
			BuildingUpgradeData data = new BuildingUpgradeData();
			data.type = "resources";
			data.key = Config.Inst.ResourceIds.WoodId;
			data.value = wood;
			lst.Add(data);
		}
		int rock = (int)ResourceRealNum(upgradeData.Rock);
		if (rock > 0)
		{
			BuildingUpgradeData data = new BuildingUpgradeData();
			data.type = "resources";
			data.key = Config.Inst.ResourceIds.RockId;
			data.value = rock;
			lst.Add(data);
		}
		int iron = (int)ResourceRealNum(upgradeData.Iron);
		if (iron > 0)
		{
			BuildingUpgradeData data = new BuildingUpgradeData();
			data.type = "resources";
			data.key = Config.Inst.ResourceIds.IronId;
			data.value = iron;
			lst.Add(data);
		}
		return lst;
	}

    /// <summary>
    /// The row count of a building's upgrade table is its top level; 0 when the bid has no table.
    /// </summary>
    public int GetBuildingUpgradeMaxLevel(string bid)
    {
        if (Config.Inst.BuildingUpgradeHashList.Contains(bid))
        {
            return Config.Inst.BuildingUpgradeHashList[bid].Array.Count;
        }
        return 0;
    }
	
	public int GetBuildingMaxLevel(string bid)
	{
		// 0 when the player owns none of this bid.
		int maxLevel = 0;
        List<global::nornera.proto.Building> bLst = Data.Inst.GetBuildingsByBid(bid);
        foreach (global::nornera.proto.Building b in bLst)
		{
            maxLevel = Mathf.Max(maxLevel, b.level);
		}
		return maxLevel;
	}

	public global::nornera.proto.Building GetMaxLevelBuilding(string bid)
	{
		// Strictly greater than, so the first building found at the highest level is kept. The
		// result is null when none is owned or all are at level 0.
		int maxLevel = 0;
		global::nornera.proto.Building building = null;
        List<global::nornera.proto.Building> bLst = Data.Inst.GetBuildingsByBid(bid);
        foreach (global::nornera.proto.Building b in bLst)
		{
			if (b.level > maxLevel)
			{
				maxLevel = b.level;
				building = b;
			}
		}
		return building;
	}
	
	/// <summary>
	/// False for null, and for a bid with no upgrade table.
	/// </summary>
	public bool BuildingIsMaxLevel(nornera.proto.Building dataBuilding)
	{
        if (dataBuilding != null)
        {
            int maxLevel = GetBuildingUpgradeMaxLevel(dataBuilding.bid);
            if(maxLevel > 0 && dataBuilding.level >= maxLevel)
            {
                return true;
            }
        }
		return false;
	}
	
	public List<global::nornera.proto.Building> GetBuildingQueues()
	{
		List<global::nornera.proto.Building> ret = new List<global::nornera.proto.Building>();
        foreach (global::nornera.proto.Building build in Data.Inst.Buildings)
		{
			// Any building not in the normal state is treated as occupying a build queue.
			if (build.state != global::nornera.proto.Building.BuildingState.STATE_NORMAL)
			{
				ret.Add(build);
			}
		}
		return ret;
	}
	
	public int GetBuildingQueueUsingNum()
	{
		return GetBuildingQueues().Count;
	}
	
	public float GetResourceProduceRate(int buildingId)
	{
		// Base hourly rate, before buffs, for the building instance with this id; the id must
		// exist, as the result is read directly.
		float rate = 0.0f;

        global::nornera.proto.Building building = Data.Inst.BuildingById(buildingId);
		int level = building.level;
		string bid = building.bid;

		int maxLevel = GetBuildingUpgradeMaxLevel(bid);
        if (bid.Equals(Config.Inst.BuildingIds.ResourceFoodId))
        {
            // A level outside 1..maxLevel, or a bid that is not a resource building, leaves the
            // rate at 0.
            if (level > 0 && level <= maxLevel)
            {
                rate = Config.Inst.ResourceFoodUpgradeList[level - 1].FoodProduceRate;
            }
        }
        else if (bid.Equals(Config.Inst.BuildingIds.ResourceWoodId))
        {
            if (level > 0 && level <= maxLevel)
            {
                rate = Config.Inst.ResourceWoodUpgradeList[level - 1].WoodProduceRate;
            }
        }
        else if (bid.Equals(Config.Inst.BuildingIds.ResourceRockId))
        {
            if (level > 0 && level <= maxLevel)
            {
                rate = Config.Inst.ResourceRockUpgradeList[level - 1].RockProduceRate;
            }
        }
        else if (bid.Equals(Config.Inst.BuildingIds.ResourceIronId))
        {
            if (level > 0 && level <= maxLevel)
            {
                rate = Config.Inst.ResourceIronUpgradeList[level - 1].IronProduceRate;
            }
        }
        else if (bid.Equals(Config.Inst.BuildingIds.ResourceCrystalId))
        {
            if (level > 0 && level <= maxLevel)
            {
                rate = Config.Inst.ResourceCrystalUpgradeList[level - 1].CrystalProduceRate;
            }
        }
		return rate;
	}

	public int TotalResourceProduction(string bid)
	{
		// Sums the resource currently accumulated across all buildings of this bid, using the
		// buffed hourly rate.
		int ret = 0;
        List<global::nornera.proto.Building> bLst = Data.Inst.GetBuildingsByBid(bid);
        foreach (global::nornera.proto.Building b in bLst)
		{
			ResourceProduce produce = Data.Inst.ResourceProduceByBuildingId(b.id);
			string resId = UI.UICommon.Inst.GetResourceId(bid);
			if (produce != null && !string.IsNullOrEmpty(resId))
			{
                float rate = buff.BuildingBuff.Inst.ProduceRate(resId, GetResourceProduceRate(b.id));
				// A building with no production start time or no positive rate adds nothing.
				if (produce.startTime > 0 && rate > 0)
				{
					/**
					 *  一共可产资源数量
					 * （剩余时间（时间计算公式：NOW-startTime） /3600） *生产速度rate
					 */
					int spendTime = Mathf.Min(GameUtils.NowUTC() - produce.startTime, Config.Inst.Constants.ResourceFullTime * 3600);
					// For example, a rate of 3600 per hour with 1800 seconds elapsed gives 1800;
					// the fraction is truncated per building.
					int num = (int)(spendTime * rate / 3600.0f);
					ret += num;
				}
			}
		}
		return ret;
	}
	
	public int TotalResourceProductionRate(string resId)
	{
		// Sum of buffed hourly rates over every building that produces resId, each truncated to
		// int first. An empty resId gives 0.
		int ret = 0;
		if (!string.IsNullOrEmpty(resId))
		{
            string bid = UI.UICommon.Inst.GetResBuildingId(resId);
            List<nornera.proto.Building> bLst = Data.Inst.GetBuildingsByBid(bid);
            foreach (nornera.proto.Building b in bLst)
			{
			    int rate = (int)buff.BuildingBuff.Inst.ProduceRate(resId, GetResourceProduceRate(b.id));
			    if (rate > 0)
			    {
				    ret += rate;
			    }
            }
		}
        return ret;
	}
	
	public int TotalResourceProtection()
	{
		// Base protection comes from the row of the highest warehouse owned, or 0 with none. The
		// buff is applied in either case.
		int ret = 0;
		string bid = Config.Inst.BuildingIds.WarehouseId;
		int maxLevel = GetBuildingMaxLevel(bid);
		if (maxLevel > 0 && maxLevel <= GetBuildingUpgradeMaxLevel(bid))
		{
			ret = Config.Inst.WarehouseUpgradeList[maxLevel - 1].ProtectionStorage;
		}
        ret = BuildingBuff.Inst.WarehouseCapacity(ret);
		return ret;
	}

    public int GetBuildingFreeTime()
    {
        ConfigList<UserVipLevel> userVipList = Config.Inst.UserVipLevelList;
        // The VIP level is used directly as the row index, so row i must hold VIP level i.
        int time = userVipList[Data.Inst.User.vipLevel].BuildingFreeTime;
        return time;
    }

    /// <summary>
    /// level is the index of the next upgrade row; returns 0 once the building is at its top level.
    /// </summary>
    public int BuildNeedDiamond(string bid, int level)
    {
        if (level >= GetBuildingUpgradeMaxLevel(bid))
        {
            return 0;
        }
        BuildingUpgrade nextUpgrade = Config.Inst.BuildingUpgradeHashList[bid][level];
        long food = (long)ResourceRealNum(nextUpgrade.Food);
        long wood = (long)ResourceRealNum(nextUpgrade.Wood);
        long rock = (long)ResourceRealNum(nextUpgrade.Rock);
        long iron = (long)ResourceRealNum(nextUpgrade.Iron);
        int time = BuildingRealTime(nextUpgrade.Time);

        // Total is diamonds for the buffed build time, plus diamonds for the scaled resource
        // costs, plus diamonds for each required good.
        int total = BuildingRealDiamond(time);
        // Crystal is passed as 0 here, matching the four resource costs read above.
        int resDiamond = buff.CommonBuff.Inst.CheckResourceToDiamond(food, wood, rock, iron, 0);
        total += resDiamond;

        string goodsConds = nextUpgrade.GoodsConds;
        string goodsNumConds = nextUpgrade.GoodsNumConds;
        string[] goods = string.IsNullOrEmpty(goodsConds) ? null : goodsConds.Split(',');
        string[] goodsNum = string.IsNullOrEmpty(goodsNumConds) ? null : goodsNumConds.Split(',');
        // Each good is converted with its own required count; GoodsNumConds must list one count
        // per good.
        for (int i = 0, max = string.IsNullOrEmpty(goodsConds) ? 0 : goods.Length; i < max; ++i)
        {
            total += buff.CommonBuff.Inst.CheckGoodsToDiamond(goods[i], int.Parse(goodsNum[i]));
        }

        return total;
    }
	
	public int WallHealth(int originalHealth)
	{
		return BuildingBuff.Inst.MaxWallHealth(originalHealth);
	}
	
	public float ResourceRealNum(int num)
	{
        // Scales a config resource amount by the current buff rate; the result stays a float for
        // callers to truncate.
        return BuildingBuff.Inst.getResourceRate() * num;
	}
	public int BuildingRealTime(int time)
	{
		// Buff-adjusted build time; BuildNeedDiamond passes its result to BuildingRealDiamond.
		return BuildingBuff.Inst.BuildingTime(time);
	}
	public int BuildingRealDiamond(int realTime)
	{
		return BuildingBuff.Inst.BuildingTimeDiamond(realTime);
	}

	public string FormatUpgradeValue(string numberFormat, float floatValue)
	{
		// Formats a benefit value by the numberFormat string from BuildingUpgradeKey.
		string value = string.Empty;
		switch (numberFormat)
		{
			case "percent":
			{
				value = GameUtils.FormatThousandNumber(floatValue) + "%";
				break;
			}
			case "time":
			{
				// Truncates to whole seconds before formatting as time.
				value = GameUtils.FormatTimeStr((int)floatValue);
				break;
			}
			case "perHour":
			{
				value = GameUtils.FormatThousandNumber(floatValue) + "/H";
				break;
			}
			default:
			{
				// Any other format rounds to an integer first. Mathf.RoundToInt sends halves to
				// the even neighbour, so 2.5 gives 2 and 3.5 gives 4.
				value = GameUtils.FormatThousandNumber(Mathf.RoundToInt(floatValue));
				break;
			}
		}
		return value;
	}

    public bool IsTotalBuildingMaxLevel()
    {
        // True only when, for every configured building, the player owns at least MaxNumber
        // instances and each is at its top level. It returns false at the first shortfall.
        foreach (string bid in Config.Inst.BuildingHash.Keys())
        {
            config.Building cBuilding = Config.Inst.BuildingHash[bid];

            List<nornera.proto.Building> bLst = Data.Inst.GetBuildingsByBid(bid);
            if (bLst.Count < cBuilding.MaxNumber)
            {
                return false;
            }

            // A bid with no upgrade table gives 0, so its level check always passes.
            int maxLevel = GetBuildingUpgradeMaxLevel(bid);
            foreach(nornera.proto.Building bElement in bLst)
            {
                if (bElement.level < maxLevel)
                {
                    return false;
                }
            }
        }
        return true;
    }
}
