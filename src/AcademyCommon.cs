/*
 * Answers research questions for the technology screens by combining player state from Data.Inst
 * with the upgrade tables in Config.Inst. Each technology tid maps to a list of upgrade rows, and
 * the player's current level indexes that list. GetConditionParamsList builds the full list of
 * requirements the UI shows before queueing research. TechIsCanUpgrade, BuildingIsCanUpgrade and
 * ResourceIsCanUpgrade each check one of the same groups of rows and return yes or no. Resource
 * costs go through ResourceRealNum, so listed costs and checked costs are the same buff-adjusted
 * amounts. A technology missing from Data.Inst counts as level 0 throughout.
 */
using buff;
using config;
using data;
using nornera.proto;
using System.Collections.Generic;
using UI.technology;
using UnityEngine;

/// <summary>
/// Keeps no state beyond the singleton reference, so every answer is read fresh from Data.Inst and
/// Config.Inst.
/// </summary>
public class AcademyCommon
{
    private static AcademyCommon _instance;
    public static AcademyCommon Inst
    {
        get
        {
            // Created on first access and reused by every later caller.
            if (_instance == null)
            {
                _instance = new AcademyCommon();
            }
            return _instance;
        }
    }

    /// 获取进入研究队列的条件参数列表
    public List<ResearchCondition> GetConditionParamsList(string tid)
    {
        // Entries are added in a fixed order: the busy queue, every configured building
        // prerequisite, unmet technology prerequisites, then each positive resource cost.
        List<ResearchCondition> conditionParamsList = new List<ResearchCondition>();

        // If any technology is in a non-normal state, a "queue" entry carrying that technology's
        // id comes first, whatever tid is being asked about.
        nornera.proto.Technology researchingTechnology = GetTechnologyInQueue();
        if (researchingTechnology != null)
        {
            ResearchCondition param1 = new ResearchCondition
            {
                type = "queue",
                key = Locale.Text(LocaleKey.Common_queueFull),
                value = researchingTechnology.id
            };
            conditionParamsList.Add(param1);
        }

        nornera.proto.Technology tech = data.Data.Inst.TechnologyByTid(tid);
        int level = (tech == null) ? 0 : tech.level;
        // Row index equals the current level, so level 3 reads the row for the step to level 4.
        // The clamp keeps a technology at its top level on the last row: with 10 rows and level
        // 10, row 9 is read.
        level = Mathf.Clamp(level, 0, GetTechnologyMaxLevel(tid) - 1);
        TechnologyUpgrade cfgUpgrade = Config.Inst.TechnologyUpgradeHashList[tid][level];
        //建筑前置条件类型
        string preBuildingsBidsStr = cfgUpgrade.BuildingConds;
        //建筑前置条件等级
        string preBuildingsBidsLevelsStr = cfgUpgrade.BuildingLevelConds;
        // Ids and levels are comma lists paired by position. The level list needs at least as many
        // entries as the id list, and each level must parse as an integer or int.Parse throws.
        string[] preBuildingsBidsArray = preBuildingsBidsStr.Split(',');
        string[] preBuildingsBidsLevelsArray = preBuildingsBidsLevelsStr.Split(',');
        // An empty id string still splits into one empty element, which is why the count is forced
        // to 0 rather than taken from the array length.
        int preBuildingsCount = (preBuildingsBidsStr == string.Empty) ? 0 : preBuildingsBidsArray.Length;
        // Every configured building prerequisite is listed whether or not it is already met, with
        // the required level in value.
        for (int i = 0; i < preBuildingsCount; i++)
        {
            ResearchCondition param3 = new ResearchCondition
            {
                type = "preBuildings",
                key = preBuildingsBidsArray[i],
                value = int.Parse(preBuildingsBidsLevelsArray[i])
            };
            conditionParamsList.Add(param3);
        }
        //科技前置条件种类
        string preTechnologyTidsStr = cfgUpgrade.TechConds;
        //科技前置条件等级
        string preTechnologyTidsLevelsStr = cfgUpgrade.TechLevelConds;
        string[] preTechnologyTidsArray = preTechnologyTidsStr.Split(',');
        string[] preTechnologyTidsLevelsArray = preTechnologyTidsLevelsStr.Split(',');
        int preTidsCount = (string.IsNullOrEmpty(preTechnologyTidsStr)) ? 0 : preTechnologyTidsArray.Length;
        // Technology prerequisites, unlike buildings, are listed only when unmet: the prerequisite
        // is absent from Data.Inst or below the required level.
        for (int i = 0; i < preTidsCount; i++)
        {
            nornera.proto.Technology tech2 = data.Data.Inst.TechnologyByTid(preTechnologyTidsArray[i]);
            int currentPreLevel = GetTechnologyLevel(preTechnologyTidsArray[i]);
            int preLevel = int.Parse(preTechnologyTidsLevelsArray[i]);
            // An absent technology fails here even when the required level is 0.
            if (tech2 == null || currentPreLevel < preLevel)
            {
                ResearchCondition param4 = new ResearchCondition
                {
                    type = "preTechnologys",
                    key = preTechnologyTidsArray[i],
                    value = int.Parse(preTechnologyTidsLevelsArray[i])
                };
                conditionParamsList.Add(param4);
            }
        }

        // Each cost is the configured amount scaled by ResourceRealNum and truncated to int; for
        // example, a rate of 0.8 on 1250 food gives 1000. A cost that truncates to 0 adds no
        // entry, and the player's stock is not compared here.
        int realFood = (int)ResourceRealNum(cfgUpgrade.Food);
        if (realFood > 0)
        {
            ResearchCondition param5 = new ResearchCondition
            {
                type = "resources",
                key = Config.Inst.ResourceIds.FoodId,
                value = (int)realFood
            };
            conditionParamsList.Add(param5);
        }

        int realWood = (int)ResourceRealNum(cfgUpgrade.Wood);
        if (realWood > 0)
        {
            ResearchCondition param6 = new ResearchCondition
            {
                type = "resources",
                key = Config.Inst.ResourceIds.WoodId,
                value = (int)realWood
            };
            conditionParamsList.Add(param6);
        }

        int realRock = (int)ResourceRealNum(cfgUpgrade.Rock);
        if (realRock > 0)
        {
            ResearchCondition param7 = new ResearchCondition
            {
                type = "resources",
                key = Config.Inst.ResourceIds.RockId,
                value = (int)realRock
            };
            conditionParamsList.Add(param7);
        }

        int realIron = (int)ResourceRealNum(cfgUpgrade.Iron);
        if (realIron > 0)
        {
            ResearchCondition param8 = new ResearchCondition
            {
                type = "resources",
                key = Config.Inst.ResourceIds.IronId,
                value = (int)realIron
            };
            conditionParamsList.Add(param8);
        }

        int realCrystal = (int)ResourceRealNum(cfgUpgrade.Crystal);
        if (realCrystal > 0)
        {
            ResearchCondition param9 = new ResearchCondition
            {
                type = "resources",
                key = Config.Inst.ResourceIds.CrystalId,
                value = (int)realCrystal
            };
            conditionParamsList.Add(param9);
        }

        return conditionParamsList;
    }

    /// 获取某种科技当前等级
    public int GetTechnologyLevel(string tid)
    {
        // A tid the player has no record of reports level 0.
        nornera.proto.Technology tech = data.Data.Inst.TechnologyByTid(tid);
        if (tech != null)
        {
            return tech.level;
        }
        return 0;
    }

    /// 获取某种科技最大等级
    public int GetTechnologyMaxLevel(string tid)
    {
        // The number of upgrade rows is treated as the maximum level, so valid row indexes run
        // from 0 to this count minus one.
        return Config.Inst.TechnologyUpgradeHashList[tid].Array.Count;
    }

    /// 获取正在研究的科技
    public nornera.proto.Technology GetTechnologyInQueue()
    {
        // Returns the first technology, in Data.Inst.Technologys order, whose state is anything
        // but STATE_NORMAL, or null when all are normal.
        foreach (nornera.proto.Technology tech in Data.Inst.Technologys)
        {
            if (tech.state != nornera.proto.Technology.TechnologyState.STATE_NORMAL)
            {
                return tech;
            }
        }
        return null;
    }

    /// 科技是否正在研究中
    public bool IsResearching(string tid)
    {
        nornera.proto.Technology tech = Data.Inst.TechnologyByTid(tid);
        // Any state other than STATE_NORMAL counts as researching; an unknown tid gives false.
        if (tech != null && tech.state != nornera.proto.Technology.TechnologyState.STATE_NORMAL)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same test as the tid overload, looking the technology up by its numeric id instead.
    /// </summary>
    public bool IsResearching(int technologyId)
    {
        nornera.proto.Technology tech = Data.Inst.TechnologyById(technologyId);
        if (tech != null && tech.state != nornera.proto.Technology.TechnologyState.STATE_NORMAL)
        {
            return true;
        }
        return false;
    }

    /// 根据静态表tid获取科技Id
    public int GetTechnologyId(string tid)
    {
        nornera.proto.Technology tech = Data.Inst.TechnologyByTid(tid);
        if (tech != null)
        {
            return tech.id;
        }
        // -1 marks a tid with no technology record for the player.
        return -1;
    }

    /// 查找科技类型
    public string FindTechnologyType(string tid)
    {
        string type = string.Empty;
        Config.Inst.technologyTypeDict.TryGetValue(tid, out type);
        return type;
    }

    /// 研究实际消耗资源数量
    public float ResourceRealNum(int num)
    {
        // The buff rate multiplies the configured amount; callers truncate the float with an int
        // cast.
        return TechnologyBuff.Inst.ResourceRate() * num;
    }

    /// 研究实际消耗时间
    public int ResearchRealTime(int time)
    {
        return TechnologyBuff.Inst.TechnologyTime(time);
    }

    /// 研究实际消耗钻石
    public int ResearchRealDiamond(int realTime)
    {
        return TechnologyBuff.Inst.TechnologyTimeDiamond(realTime);
    }

    //是否满足科技前置条件
    public bool TechIsCanUpgrade(string tid, int level)
    {
        int maxLevel = GetTechnologyMaxLevel(tid);
        // At or above the maximum level there is no row to read, so this check reports false,
        // while the building and resource checks report true in the same case.
        if (level >= maxLevel) return false;
        TechnologyUpgrade cfgUpgrade = Config.Inst.TechnologyUpgradeHashList[tid][level];
        string preTechnologyTidsStr = cfgUpgrade.TechConds;
        string preTechnologyTidsLevelsStr = cfgUpgrade.TechLevelConds;
        string[] preTechnologyTidsArray = preTechnologyTidsStr.Split(',');
        string[] preTechnologyTidsLevelsArray = preTechnologyTidsLevelsStr.Split(',');
        int preTidsCount = (string.IsNullOrEmpty(preTechnologyTidsStr)) ? 0 : preTechnologyTidsArray.Length;
        // Stops at the first prerequisite that is absent or below its required level; an empty
        // TechConds means no prerequisites and gives true.
        for (int i = 0; i < preTidsCount; i++)
        {
            nornera.proto.Technology tech = data.Data.Inst.TechnologyByTid(preTechnologyTidsArray[i]);
            int currentPreLevel = GetTechnologyLevel(preTechnologyTidsArray[i]);
            int preLevel = int.Parse(preTechnologyTidsLevelsArray[i]);
            if (tech == null || currentPreLevel < preLevel)
            {
                return false;
            }
        }
        return true;
    }

    //是否满足建筑前置条件
    public bool BuildingIsCanUpgrade(string tid, int level)
    {
        int maxLevel = GetTechnologyMaxLevel(tid);
        // Past the last row there is nothing to check, so this gives true.
        if (level >= maxLevel) return true;
        TechnologyUpgrade cfgUpgrade = Config.Inst.TechnologyUpgradeHashList[tid][level];
        string preBuildingsBidsStr = cfgUpgrade.BuildingConds;
        string preBuildingsBidsLevelsStr = cfgUpgrade.BuildingLevelConds;
        string[] preBuildingsBidsArray = preBuildingsBidsStr.Split(',');
        string[] preBuildingsBidsLevelsArray = preBuildingsBidsLevelsStr.Split(',');
        int preBuildingsCount = (string.IsNullOrEmpty(preBuildingsBidsStr)) ? 0 : preBuildingsBidsArray.Length;
        for (int i = 0; i < preBuildingsCount; i++)
        {
            // A building prerequisite is met only if GetBuildingsByBid returns at least one
            // building and the level from BuildingCommon.Inst.GetBuildingMaxLevel reaches the
            // required level.
            List<nornera.proto.Building> bs = data.Data.Inst.GetBuildingsByBid(preBuildingsBidsArray[i]);
            int maxPreLevel = BuildingCommon.Inst.GetBuildingMaxLevel(preBuildingsBidsArray[i]);
            int preLevel = int.Parse(preBuildingsBidsLevelsArray[i]);
            if (bs.Count <= 0 || maxPreLevel < preLevel)
            {
                return false;
            }
        }
        return true;
    }

    //是否满足资源前置条件
    public bool ResourceIsCanUpgrade(string tid, int level)
    {
        int maxLevel = GetTechnologyMaxLevel(tid);
        if (level >= maxLevel) return true;
        TechnologyUpgrade cfgUpgrade = Config.Inst.TechnologyUpgradeHashList[tid][level];
        // Costs are scaled and truncated as in GetConditionParamsList, so this check agrees with
        // the amounts the condition list shows.
        int food = (int)ResourceRealNum(cfgUpgrade.Food);
        int wood = (int)ResourceRealNum(cfgUpgrade.Wood);
        int rock = (int)ResourceRealNum(cfgUpgrade.Rock);
        int iron = (int)ResourceRealNum(cfgUpgrade.Iron);
        int crystal = (int)ResourceRealNum(cfgUpgrade.Crystal);
        // Zero costs are skipped; the first positive cost above the city's stock fails the check,
        // for example 1000 food against 999 in stock.
        if (food > 0 && food > Data.Inst.City.food)
        {
            return false;
        }
        if (wood > 0 && wood > Data.Inst.City.wood)
        {
            return false;
        }
        if (rock > 0 && rock > Data.Inst.City.rock)
        {
            return false;
        }
        if (iron > 0 && iron > Data.Inst.City.iron)
        {
            return false;
        }
        if (crystal > 0 && crystal > Data.Inst.City.crystal)
        {
            return false;
        }
        return true;
    }
    /// 是否所有科技都满级了
    public bool IsTotalTechMaxLevel()
    {
        // Gives true only when every configured technology has reached its row count. A technology
        // with no player record counts as level 0, and an empty table gives true.
        foreach (string tid in Config.Inst.TechnologyHash.Keys())
        {
            int currentLevel = GetTechnologyLevel(tid);
            if (currentLevel < Config.Inst.TechnologyUpgradeHashList[tid].Array.Count)
            {
                return false;
            }
        }
        return true;
    }
}
