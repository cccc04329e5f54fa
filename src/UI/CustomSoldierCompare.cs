/*
 * Sorts config soldier entries with the same rules as the id-based soldier comparers. Higher Star
 * comes first, read from SoldierHash by each entry's Id, and equal stars are ordered by type
 * grade, lowest first.
 */
using System.Collections.Generic;
using nornera;
using nornera.proto;
using config;

namespace UI
{
    public class CustomSoldierCompare : IComparer<config.Soldier>
    {
        public CustomSoldierCompare()
        {
        }
        public int Compare(config.Soldier entity1, config.Soldier entity2)
        {
            int result = -Config.Inst.SoldierHash[entity1.Id].Star.CompareTo(Config.Inst.SoldierHash[entity2.Id].Star);
            if (result == 0)
            {
                result = BarracksCommon.Inst.GetSoldierTypeGrade(entity1.Type).CompareTo(BarracksCommon.Inst.GetSoldierTypeGrade(entity2.Type));

            }
            return result;
        }
    }
}
