/*
 * Sorts owned materials by the config entry found through each mid. Materials are ordered by name,
 * and equal names are ordered by the quality grade from UICommon, highest first.
 */
using System.Collections.Generic;
using nornera;
using nornera.proto;
using config;
using UnityEngine;

namespace UI
{
    public class CustomDataMaterialCompare : IComparer<nornera.proto.Material>
    {
        public CustomDataMaterialCompare()
        {
        }
        public int Compare(nornera.proto.Material entity1, nornera.proto.Material entity2)
        {
            config.Material materialEntity1 = Config.Inst.MaterialHash[entity1.mid];
            config.Material materialEntity2 = Config.Inst.MaterialHash[entity2.mid];
            // string.Compare with two arguments follows the current culture's rules, so the name
            // order can differ between locales.
            int result = string.Compare(materialEntity1.Name, materialEntity2.Name);
            if(result == 0){
                result = -UICommon.Inst.GetQualityGrade(materialEntity1.Quality).CompareTo(UICommon.Inst.GetQualityGrade( materialEntity2.Quality));
            }
          
            return result;
        }
    }
}
