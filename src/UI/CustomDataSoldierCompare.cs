/*
 * Sorts owned soldiers by the config entry for each sid. Higher Star comes first, and equal stars
 * are ordered by the type grade BarracksCommon reports, lowest first. There is no further
 * tiebreak, so soldiers that match on both return 0 and the sort decides their order.
 */
using System.Collections.Generic;
using nornera;
using nornera.proto;
using config;
using manager;
using UnityEngine;
using FairyGUI;

namespace UI
{
    public class CustomDataSoldierCompare : IComparer<nornera.proto.Soldier>
    {
        public CustomDataSoldierCompare()
        {
        }
        public int Compare(nornera.proto.Soldier entity1, nornera.proto.Soldier entity2)
        {
            config.Soldier soldier1 = Config.Inst.SoldierHash[entity1.sid];
            config.Soldier soldier2 = Config.Inst.SoldierHash[entity2.sid];
            int result = -Config.Inst.SoldierHash[entity1.sid].Star.CompareTo(Config.Inst.SoldierHash[entity2.sid].Star);
            if (result == 0)
            {
                // This step is not negated, so the smaller type grade comes first, unlike Star.
                result = BarracksCommon.Inst.GetSoldierTypeGrade(soldier1.Type).CompareTo(BarracksCommon.Inst.GetSoldierTypeGrade(soldier2.Type));

            }
            return result;
        }
    }
}
