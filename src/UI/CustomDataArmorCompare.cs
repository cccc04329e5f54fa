/*
 * Sorts owned armor for UI lists by the config entry found through each item's aid. Armor is
 * ordered by name first, and when names tie, by quality grade with the higher grade first.
 */
using System.Collections.Generic;
using nornera;
using nornera.proto;
using config;
using UnityEngine;

namespace UI
{
    public class CustomDataArmorCompare : IComparer<nornera.proto.Armor>
    {
        public CustomDataArmorCompare()
        {
        }
        public int Compare(nornera.proto.Armor entity1, nornera.proto.Armor entity2)
        {
            config.Armor materialEntity1 = Config.Inst.ArmorHash[entity1.aid];
            config.Armor materialEntity2 = Config.Inst.ArmorHash[entity2.aid];
            int result = string.Compare(materialEntity1.Name, materialEntity2.Name);
            if(result == 0){
                // Negating CompareTo reverses the order, so grade 3 sorts ahead of grade 1.
                result = -UICommon.Inst.GetQualityGrade(materialEntity1.Quality).CompareTo(UICommon.Inst.GetQualityGrade( materialEntity2.Quality));
            }
          
            return result;
        }
    }
}
