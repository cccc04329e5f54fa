/*
 * Builds the menu-id lists shown for city buildings, picks a building for the city scene to jump
 * to for construction, and gathers the city boosts that are still running. MainCommon is a lazily
 * created singleton with no fields of its own besides the instance; every method reads shared
 * state from Config.Inst, Data.Inst and LocalCache.Inst. CheckNormalMenu joins fixed menu ids, ids
 * that depend on upgrade state and the building's configured MenuFunc ids, then drops ids the
 * player cannot use yet. QueueGotoBuild tries an explicit building first, then the highest-scoring
 * building task, then the candidates from AllNormalBuildings ranked by cost and by the last jump.
 */
using config;
using data;
using nornera.proto;
using System;
using System.Collections.Generic;
using System.Linq;
using UI.quest;
using UnityEngine;

namespace UI.main
{
    public class MainCommon
    {
        private static MainCommon _inst;

        public static MainCommon Inst
        {
            get
            {
                // The instance is created on the first read of Inst, and every later read returns
                // that same object; no locking is done.
                if (_inst == null)
                {
                    _inst = new MainCommon();
                }
                return _inst;
            }
        }

        //普通菜单列表
        public List<string> CheckNormalMenu(int buildingId, BuildingState buildingState)
        {
            // If no building has this id, the method returns an empty list.
            nornera.proto.Building building = Data.Inst.BuildingById(buildingId);
            List<string> data = new List<string>();
            if (building != null)
            {
                MenuIds menuIds = Config.Inst.MenuIds;
                // The Detail id is added first for every found building.
                data.Add(menuIds.DetailId);
                ConfigList<BuildingUpgrade> list = Config.Inst.BuildingUpgradeHashList[building.bid];
                if (list != null)
                {
                    // Upgrading and queued buildings both get Instant and Accelerate. An idle
                    // building gets Upgrade only while its level is below the number of upgrade
                    // rows; for example, a building at level 3 with 5 rows gets it.
                    if (buildingState == BuildingState.UPGRADING)
                    {
                        data.Add(menuIds.InstantId);
                        data.Add(menuIds.AccelerateId);
                    }
                    else if (buildingState == BuildingState.QUEUE)
                    {
                        data.Add(menuIds.InstantId);
                        data.Add(menuIds.AccelerateId);
                    }
                    else if (building.level < list.Array.Count)
                    {
                        data.Add(menuIds.UpgradeId);
                    }
                }
                config.Building building2 = Config.Inst.BuildingHash[building.bid];
                string menuFunc = building2.MenuFunc;
                if (!string.IsNullOrEmpty(menuFunc))
                {
                    string[] array = menuFunc.Split(',');
                    foreach (string text in array)
                    {
                        Menu menu = Config.Inst.MenuHash[text];
                        // Menus whose IsTiming is nonzero are hidden only while the building is
                        // upgrading. Queued buildings still show them.
                        if (menu.IsTiming == 0 || buildingState != BuildingState.UPGRADING)
                        {
                            data.Add(text);
                        }
                    }
                }
                if (building.bid.Equals(Config.Inst.BuildingIds.CastleId))
                {
                    CastleUnlock castleUnlock = Config.Inst.CastleUnlockHash[Config.Inst.CastleUnlockIds.AppointId];
                    // A castle below the configured unlock level loses the Appoint entry. Remove
                    // does nothing if MenuFunc never added that id.
                    if (building.level < castleUnlock.UnlockLevel)
                    {
                        data.Remove(menuIds.AppointId);
                    }
                }
                else if (building.bid.Equals(Config.Inst.BuildingIds.MassId))
                {
                    // The Formation entry is dropped when there are no saved battalions.
                    if (Data.Inst.BattalionSavers == null || Data.Inst.BattalionSavers.Count == 0)
                    {
                        data.Remove(menuIds.FormationId);
                    }
                }
            }
            return data;
        }

        //静态建筑菜单列表
        //StaticBuilding
        public List<string> CheckStaticMenu(string bid)
        {
            MenuIds menuIds = Config.Inst.MenuIds;
            List<string> data = new List<string>();
            StaticBuilding staticBuilding = Config.Inst.StaticBuildingHash[bid];
            string menuFunc = staticBuilding.MenuFunc;
            if (!string.IsNullOrEmpty(menuFunc))
            {
                // Entries are copied in config order, and duplicates are kept.
                string[] array = menuFunc.Split(',');
                string[] array2 = array;
                foreach (string item in array2)
                {
                    data.Add(item);
                }
            }
            // A dragon cave with no dragons loses its Garrison and Largess entries.
            if (bid.Equals(Config.Inst.BuildingIds.DragonCaveId) && Data.Inst.Dragons.Count == 0)
            {
                data.Remove(menuIds.GarrisonId);
                data.Remove(menuIds.LargessId);
            }
            return data;
        }

        //去建造
        public void QueueGotoBuild(int buildingId = 0)
        {
            CitySceneLogic citySceneLogic = ObjectUtils.CitySceneLogic();
            // Without a city scene there is nothing to jump to, so no branch runs.
            if ((UnityEngine.Object)citySceneLogic == (UnityEngine.Object)null)
            {
                return;
            }
            // A positive id bypasses every heuristic and jumps straight to that building's level,
            // bid and id.
            if (buildingId > 0)
            {
                nornera.proto.Building building = Data.Inst.BuildingById(buildingId);
                citySceneLogic.GotoBuild(building.level, building.bid, building.id, false);
                return;
            }
            config.Task highestScoreBuildingTask = QuestCommon.Inst.GetHighestScoreBuildingTask();
            if (highestScoreBuildingTask != null)
            {
                string finishHash = highestScoreBuildingTask.FinishHash;
                // When the task's finish hash equals BuildingsId, the sub field names the bid, and
                // the jump uses level 0 and id 0.
                if (Config.Inst.TaskFinishHashIds.BuildingsId == finishHash)
                {
                    string finishHashSubField = highestScoreBuildingTask.FinishHashSubField;
                    citySceneLogic.GotoBuild(0, finishHashSubField, 0, false);
                }
                else
                {
                    string finishHash2 = highestScoreBuildingTask.FinishHash;
                    List<nornera.proto.Building> buildingsByBid = Data.Inst.GetBuildingsByBid(finishHash2);
                    if (buildingsByBid.Count > 0)
                    {
                        // The sort orders instances by level, highest first, so levels 2, 5 and 3
                        // send the jump to the level-5 building.
                        buildingsByBid.Sort((nornera.proto.Building a, nornera.proto.Building b) => b.level - a.level);
                        citySceneLogic.GotoBuild(buildingsByBid[0].level, finishHash2, buildingsByBid[0].id, false);
                    }
                    else
                    {
                        citySceneLogic.GotoBuild(0, finishHash2, 0, false);
                    }
                }
                return;
            }
            List<CustomBuilding> list = AllNormalBuildings();
            // Each category key keeps only the first matching item in AllNormalBuildings order.
            Dictionary<string, CustomBuilding> dictionary = new Dictionary<string, CustomBuilding>();
            foreach (CustomBuilding item in list)
            {
                // A free build qualifies only if fewer than 2 free jumps are counted and the item
                // is not the building recorded as the last jump.
                if (item.canFree && LocalCache.Inst.BuildingJump().buildingId != item.buildingId && LocalCache.Inst.BuildingJump().freeCount < 2)
                {
                    if (!dictionary.ContainsKey("free"))
                    {
                        dictionary.Add("free", item);
                    }
                }
                else if (item.canBuild && LocalCache.Inst.BuildingJump().buildingId != item.buildingId)
                {
                    if (!dictionary.ContainsKey("canBuild"))
                    {
                        dictionary.Add("canBuild", item);
                    }
                }
                else if (LocalCache.Inst.BuildingJump().buildingId != item.buildingId)
                {
                    if (!dictionary.ContainsKey("diffrentBuild"))
                    {
                        dictionary.Add("diffrentBuild", item);
                    }
                }
                else if (!dictionary.ContainsKey("defaultBuild"))
                {
                    dictionary.Add("defaultBuild", item);
                }
            }
            // The categories are checked in priority order: free, then buildable, then any other
            // building, then the last-jumped one.
            if (dictionary.ContainsKey("free"))
            {
                CustomBuilding customBuilding = dictionary["free"];
                // The level argument is 0 for a new placeholder (buildingId 0) and 1 otherwise,
                // not the building's real level.
                citySceneLogic.GotoBuild(customBuilding.buildingId == 0 ? 0 : 1, customBuilding.bid, customBuilding.buildingId, false);
            }
            else if (dictionary.ContainsKey("canBuild"))
            {
                CustomBuilding customBuilding2 = dictionary["canBuild"];
                citySceneLogic.GotoBuild(customBuilding2.buildingId == 0 ? 0 : 1, customBuilding2.bid, customBuilding2.buildingId, false);
            }
            else if (dictionary.ContainsKey("diffrentBuild"))
            {
                CustomBuilding customBuilding3 = dictionary["diffrentBuild"];
                citySceneLogic.GotoBuild(customBuilding3.buildingId == 0 ? 0 : 1, customBuilding3.bid, customBuilding3.buildingId, false);
            }
            else if (dictionary.ContainsKey("defaultBuild"))
            {
                CustomBuilding customBuilding4 = dictionary["defaultBuild"];
                citySceneLogic.GotoBuild(customBuilding4.buildingId == 0 ? 0 : 1, customBuilding4.bid, customBuilding4.buildingId, false);
            }
        }

        //所有没有建的建筑
        public List<CustomBuilding> AllNormalBuildings()
        {
            List<CustomBuilding> list = new List<CustomBuilding>();
            // The result includes existing buildings whose state is 0 and that are below max
            // level, plus placeholders for bids that can still be built again.
            foreach (config.Building value in Config.Inst.BuildingHash.Values())
            {
                string id = value.Id;
                List<nornera.proto.Building> buildingsByBid = Data.Inst.GetBuildingsByBid(id);
                foreach (nornera.proto.Building item in buildingsByBid)
                {
                    if (item.state == 0 && !BuildingCommon.Inst.BuildingIsMaxLevel(item))
                    {
                        // The cost is looked up at the building's current level. A cost of 0 marks
                        // the entry as free.
                        int num = BuildingCommon.Inst.BuildNeedDiamond(value.Id, item.level);
                        bool flag = BuildingCommon.Inst.BuildingCanFastBuild(value.Id, item.level);
                        CustomBuilding customBuilding = new CustomBuilding
                        {
                            bid = value.Id,
                            buildingId = item.id,
                            needDiamond = num,
                            canFree = (num == 0),
                            canBuild = flag
                        };
                        list.Add(customBuilding);
                    }
                }
                // Only one placeholder is added per bid, however many slots remain. For example,
                // with 3 allowed and 1 owned, one entry with buildingId 0 is added.
                int num2 = BuildingCommon.Inst.AllowBuildMaxNumber(value.Id);
                if (buildingsByBid.Count < num2)
                {
                    CustomBuilding item2 = _newBuildingCustData(value.Id);
                    list.Add(item2);
                }
            }
            return list;
        }

        //构建(解锁)新建筑时的数据
        private CustomBuilding _newBuildingCustData(string _bid)
        {
            // A new building is priced at level 0, and canBuild is always true, whatever the cost.
            int num = BuildingCommon.Inst.BuildNeedDiamond(_bid, 0);
            CustomBuilding result = new CustomBuilding
            {
                bid = _bid,
                buildingId = 0,
                needDiamond = num,
                canFree = (num == 0),
                canBuild = true
            };
            return result;
        }

        //构建建筑所在的域(1:内域,2:防卫区,3:资源区)
        private int _slandFlag(string bid)
        {
            // Bids that match neither group default to 1.
            int result = 1;
            BuildingIds buildingIds = Config.Inst.BuildingIds;
            if (bid.Equals(buildingIds.MassId) || bid.Equals(buildingIds.BarracksId) || bid.Equals(buildingIds.HospitalId) || bid.Equals(buildingIds.BatteryId))
            {
                result = 2;
            }
            else if (bid.Equals(buildingIds.ResourceFoodId) || bid.Equals(buildingIds.ResourceWoodId) || bid.Equals(buildingIds.ResourceRockId) || bid.Equals(buildingIds.ResourceIronId) || bid.Equals(buildingIds.ResourceCrystalId))
            {
                result = 3;
            }
            return result;
        }

        public List<CustomCityBoost> GetCityBoostEffectDic()
        {
            Dictionary<string, CustomCityBoost> dictionary = new Dictionary<string, CustomCityBoost>();
            // Each boost's end time is compared against this single snapshot of the current time.
            int num = GameUtils.NowUTC();
            foreach (string key2 in Config.Inst.CityBoostCategoryHash.Keys())
            {
                ConfigList<CityBoost> configList = Config.Inst.CityBoostHashList[key2];
                List<CityBoost> array = configList.Array;
                foreach (CityBoost cityBoost in array)
                {
                    TimePair timePair = CityBuffView.BuffTime(cityBoost.Buff);
                    // Only buffs whose end time is still ahead of now are kept.
                    if (timePair.endTime > num)
                    {
                        CustomCityBoost value = new CustomCityBoost
                        {
                            endtime = timePair.endTime,
                            icon = cityBoost.Icon,
                            bufId = cityBoost.Buff
                        };
                        // Entries are keyed by buff id, so a buff listed in several categories
                        // appears once, and the last one seen wins.
                        dictionary[cityBoost.Buff] = value;
                    }
                }
            }
            List<string> list = dictionary.Keys.ToList();
            // The sort is by end time, ascending, so buffs ending at 500 and 200 come out as 200
            // then 500.
            list.Sort(delegate (string a, string b)
            {
                CustomCityBoost customCityBoost = dictionary[a];
                return customCityBoost.endtime.CompareTo(dictionary[b].endtime);
            });
            List<CustomCityBoost> list2 = new List<CustomCityBoost>();
            foreach (string item in list)
            {
                list2.Add(dictionary[item]);
            }
            return list2;
        }
    }
}
