/*
 * Sorts hero ids using only static config data. The Quality of each id's HeroHash entry is mapped
 * to a grade, with higher grades first, and ties fall back to ascending id order.
 */
using System.Collections.Generic;
using nornera;
using nornera.proto;
using config;

namespace UI
{
    public class CustomHidStaticCompare : IComparer<string>
    {
        public CustomHidStaticCompare()
        {
        }

        public int Compare(string entity1, string entity2)
        {
          
            int result = -UICommon.Inst.GetQualityGrade(Config.Inst.HeroHash[entity1].Quality).CompareTo(UICommon.Inst.GetQualityGrade(Config.Inst.HeroHash[entity2].Quality));
            if (result == 0)
            {
                result = string.Compare(entity1, entity2);
            }
            
            return result;
        }
    }
}
