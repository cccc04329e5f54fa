/*
 * Reads six integer values for one castle upgrade row from a JSON object into read-only
 * properties: marching troops, barrack and hospital limits, a resource building cap, a help count
 * and a power score. All six go through GetDictIntNotNull and are plain ints, never nullable.
 * Construction is the only point at which they are assigned.
 */
using UnityEngine;
using LitJson;

namespace config
{
    ///<summary>
    /// Client configuration
    ///</summary>
    public sealed class CastleUpgrade : BaseConfig
    {
        public CastleUpgrade()
        {
            _init(null);
            _initI18n(null);
        }

        public CastleUpgrade(JsonData jsonData)
        {
            _init(jsonData);
        }

        public CastleUpgrade(JsonData jsonData, JsonData jsonDataI18n)
        {
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        // marchingTroops
        public int MarchingTroops { get; private set; }
        // barrackLimit
        public int BarrackLimit { get; private set; }
        // hospitalLimit
        public int HospitalLimit { get; private set; }
        // 可建造资源建筑上限
        public int ResourceLimit { get; private set; }
        // 联盟互助加速上限
        public int UnionHelpNum { get; private set; }
        // 军衔积分
        public int Power { get; private set; }

        /// <summary>
        /// Each key literal is the camelCase form of its property; for example, "unionHelpNum"
        /// feeds UnionHelpNum. Renaming a JSON field means changing the matching literal here.
        /// </summary>
        private void _init(JsonData jsonData)
        {
            MarchingTroops = ConvertUtils.GetDictIntNotNull("marchingTroops", jsonData);
            BarrackLimit = ConvertUtils.GetDictIntNotNull("barrackLimit", jsonData);
            HospitalLimit = ConvertUtils.GetDictIntNotNull("hospitalLimit", jsonData);
            ResourceLimit = ConvertUtils.GetDictIntNotNull("resourceLimit", jsonData);
            UnionHelpNum = ConvertUtils.GetDictIntNotNull("unionHelpNum", jsonData);
            Power = ConvertUtils.GetDictIntNotNull("power", jsonData);
        }

        /// <summary>
        /// Empty body: no constructor that calls it reads anything from the i18n argument.
        /// </summary>
        private void _initI18n(JsonData jsonDataI18n)
        {
        }

    }
}
