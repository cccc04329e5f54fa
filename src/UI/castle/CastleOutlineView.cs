/*
 * Fills the castle outline panel with city resources, wall defense and military counts, and opens
 * an army detail popup from the detail button. SetTroops builds _soldierDict, which the button
 * handler passes to UIArmyInfoPopup, so the popup lists soldiers both idle and in troops.
 * HandleDataChange maps each data change to the smallest refresh that covers it.
 */
using nornera.proto;
using System.Collections.Generic;
using UnityEngine;
using FairyGUI;

namespace UI.castle
{
    public class CastleOutlineView : BaseView<UICastleOutline>
    {
        /// <summary>
        /// Map from soldier id to count across idle soldiers and troops; null until the first
        /// SetTroops run.
        /// </summary>
        Dictionary<string, int> _soldierDict;

        protected override UICastleOutline InitUI()
        {
            return UICastleOutline.CreateInstance();
        }

        protected override void Handle()
        {
            UI.detailButton.onClick.Set(delegate (EventContext context) {
                // Before SetTroops has run there is nothing to show, so the click does nothing.
                if (_soldierDict != null) {
                    GObject sender = (GObject)context.sender;
                    var dialog = UIArmyInfoPopup.CreateInstance();
                    dialog.Init(_soldierDict);
                    Popup(dialog, sender);
                }
            });
        }

        void SetCityRes()
        {
            UI.foodLabel.InitWithId(config.Config.Inst.ResourceIds.FoodId);
            UI.woodLabel.InitWithId(config.Config.Inst.ResourceIds.WoodId);
            UI.rockLabel.InitWithId(config.Config.Inst.ResourceIds.RockId);
            UI.ironLabel.InitWithId(config.Config.Inst.ResourceIds.IronId);
            UI.crystalLabel.InitWithId(config.Config.Inst.ResourceIds.CrystalId);
        }

        void SetDefenses()
        {
            string wallId = config.Config.Inst.BuildingIds.WallId;
            int buildLevel = BuildingCommon.Inst.GetBuildingMaxLevel(wallId);
            int wallUpgradeMaxLevel = BuildingCommon.Inst.GetBuildingUpgradeMaxLevel(wallId);
            int wallHealth = 0;
            // Wall health comes from the upgrade list row for the current level, at index level -
            // 1. Level 0, or a level above the upgrade maximum, leaves health at 0.
            if (buildLevel > 0 && buildLevel <= wallUpgradeMaxLevel) {
                wallHealth = BuildingCommon.Inst.WallHealth(config.Config.Inst.WallUpgradeList[buildLevel - 1].WallHealth);
            }
            int hp = wallHealth;
            // hourRate is spread per second over the time since the state started: rate 360 over
            // 100 seconds gives 10.
            int deltaLoseHealth = (int)(data.Data.Inst.WallState.hourRate / 3600f * (GameUtils.NowUTC() - data.Data.Inst.WallState.stateStartTime));
            if (deltaLoseHealth >= 1) {
                // A burning wall loses health and a broken wall regains it: with health 1000, an
                // earlier loss of 200 and a change of 10, fire shows 790 and broken shows 810.
                if (data.Data.Inst.WallState.state == WallState.StateType.STATE_FIRE) {
                    hp = wallHealth - data.Data.Inst.WallState.originLoseHealth - deltaLoseHealth;
                } else if (data.Data.Inst.WallState.state == WallState.StateType.STATE_BROKEN) {
                    hp = wallHealth - data.Data.Inst.WallState.originLoseHealth + deltaLoseHealth;
                }
            }
            // Keeps the shown value between 0 and the full health.
            hp = Mathf.Clamp(hp, 0, wallHealth);
            UIUitls.Set(UI.hpText, hp);
            UIUitls.Set(UI.hpMaxText, wallHealth);
            // The level label shows the battery building's level, not the wall's.
            UIUitls.Set(UI.levelText, GameUtils.FormatStr("Lv.{0}", BuildingCommon.Inst.GetBuildingMaxLevel(config.Config.Inst.BuildingIds.BatteryId)));
        }

        void SetMilitary()
        {
            SetTroops();
            SetHeros();
            SetUser();
        }

        void SetTroops()
        {
            int soldierTotalNum = 0;
            _soldierDict = new Dictionary<string, int>();
            foreach (var s in data.Data.Inst.Soldiers) {
                if (s.count > 0) {
                    _soldierDict[s.sid] = s.count;
                    soldierTotalNum += s.count;
                }
            }

            foreach (var t in data.Data.Inst.Troopss) {
                if (t.soldierNum > 0) {
                    // Troop soldiers are stored as sid,count pairs, such as a,5,b,3; empty ids,
                    // like the one after a trailing comma, are skipped.
                    var soldiers = t.soldiers.Split(',');
                    for (int i = 0; i < soldiers.Length; i += 2) {
                        string sid = soldiers[i];
                        if (string.IsNullOrEmpty(sid)) {
                            continue;
                        }
                        int num = int.Parse(soldiers[i + 1]);
                        if (_soldierDict.ContainsKey(sid)) {
                            _soldierDict[sid] += num;
                        } else {
                            _soldierDict[sid] = num;
                        }
                    }
                    // The total adds the troop's own soldierNum rather than the parsed pair
                    // counts.
                    soldierTotalNum += t.soldierNum;
                }
            }

            UIUitls.Set(UI.troopsText, soldierTotalNum);
            // The button is hidden when there are no soldiers at all.
            UI.detailButton.visible = soldierTotalNum > 0;
        }

        void SetHeros()
        {
            UIUitls.Set(UI.heroNumText, data.Data.Inst.Heros.Count);
        }

        void SetUser()
        {
            var maxTroops = TroopsCommon.Inst.MaxTroopQueue();
            UIUitls.Set(UI.armyLimitText, maxTroops);
        }

        protected override void SetData()
        {
            SetCityRes();
            SetDefenses();
            SetMilitary();
        }

        protected override DataType[] DataInterests()
        {
            return new DataType[] { DataType.CITY, DataType.RESOURCE_PRODUCES, DataType.BUILDINGS, DataType.WALL_STATE, DataType.USER, DataType.HEROS, DataType.SOLDIERS, DataType.TROOPSS };
        }

        protected override void HandleDataChange(DataType dataType)
        {
            // Each data type redraws only its own section; any other type redraws everything.
            switch (dataType) {
                case DataType.CITY: RegisterDataHandler(SetCityRes); break;
                case DataType.RESOURCE_PRODUCES: RegisterDataHandler(SetCityRes); break;
                case DataType.HEROS: RegisterDataHandler(SetHeros); break;
                case DataType.USER: RegisterDataHandler(SetUser); break;
                case DataType.SOLDIERS: RegisterDataHandler(SetTroops); break;
                case DataType.TROOPSS: RegisterDataHandler(SetTroops); break;
                case DataType.BUILDINGS: RegisterDataHandler(SetDefenses); break;
                case DataType.WALL_STATE: RegisterDataHandler(SetDefenses); break;
                default: RegisterDataHandler(SetData); break;
            }
        }
    }
}
