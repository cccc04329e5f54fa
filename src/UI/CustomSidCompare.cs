/*
 * Sorts soldier ids by their SoldierHash config entries: higher Star first, then the type grade
 * from BarracksCommon in ascending order.
 */
using System.Collections.Generic;
using nornera;
using nornera.proto;
using config;

namespace UI
{
    public class CustomSidCompare : IComparer<string>
    {
        public CustomSidCompare()
        {
        }

        public int Compare(string entity1, string entity2)
        {
            config.Soldier heroEntity1 = Config.Inst.SoldierHash[entity1];
            config.Soldier heroEntity2 = Config.Inst.SoldierHash[entity2];

            int result = -heroEntity1.Star.CompareTo(heroEntity2.Star);
                                               
            if (result == 0)
            {
                // Ids with equal Star and equal type grade return 0, and the caller's sort decides
                // their order.
                result = BarracksCommon.Inst.GetSoldierTypeGrade(heroEntity1.Type).CompareTo(BarracksCommon.Inst.GetSoldierTypeGrade(heroEntity2.Type));
            }

            return result;
        }
    }
}
