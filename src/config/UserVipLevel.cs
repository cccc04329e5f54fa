/*
 * Describes one VIP level row: vip points and free building time as non-nullable ints, plus buff
 * ids and buff values as raw strings. The strings are not split here, so the comma lists shown as
 * examples on the properties must be split by callers.
 */
using UnityEngine;
using LitJson;

namespace config
{
    ///<summary>
    /// Client configuration
    ///</summary>
    public sealed class UserVipLevel : BaseConfig
    {
        public UserVipLevel()
        {
            _init(null);
            _initI18n(null);
        }

        public UserVipLevel(JsonData jsonData)
        {
            _init(jsonData);
        }

        public UserVipLevel(JsonData jsonData, JsonData jsonDataI18n)
        {
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        // vip积分数
        public int VipPoint { get; private set; }
        // 免费建造时间
        public int BuildingFreeTime { get; private set; }
        // 盟友击杀获益
        // vipRewardBuff_killMonsterAlly
        public string Buffs { get; private set; }
        // 1,0.05,0.4
        public string BuffValues { get; private set; }

        private void _init(JsonData jsonData)
        {
            // The two ints use NotNull readers, while the buff strings use GetDictString and so do
            // not go through the NotNull path.
            VipPoint = ConvertUtils.GetDictIntNotNull("vipPoint", jsonData);
            BuildingFreeTime = ConvertUtils.GetDictIntNotNull("buildingFreeTime", jsonData);
            Buffs = ConvertUtils.GetDictString("buffs", jsonData);
            BuffValues = ConvertUtils.GetDictString("buffValues", jsonData);
        }

        private void _initI18n(JsonData jsonDataI18n)
        {
        }

    }
}
