/*
 * Sorts owned gems by the config entry found through each gid. Gems are ordered alphabetically by
 * name, and gems with the same name are ordered by Level, highest first.
 */
using System.Collections.Generic;
using nornera;
using nornera.proto;
using config;

namespace UI
{
    public class CustomDataGemCompare : IComparer<nornera.proto.Gem>
    {
        public CustomDataGemCompare()
        {
        }
        public int Compare(nornera.proto.Gem entity1, nornera.proto.Gem entity2)
        {
            config.Gem materialEntity1 = Config.Inst.GemHash[entity1.gid];
            config.Gem materialEntity2 = Config.Inst.GemHash[entity2.gid];
            int result = string.Compare(materialEntity1.Name, materialEntity2.Name);
            if(result == 0){
                // With Levels 5 and 2, CompareTo gives a positive value, and negating it puts
                // level 5 first.
                result = -materialEntity1.Level.CompareTo(materialEntity2.Level);
            }
          
            return result;
        }
    }
}
