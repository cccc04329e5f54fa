/*
 * Describes one alliance technology upgrade row from JSON: a resource id string with a required
 * count, upgrade points, an optional float effect value, a research time and a donation point
 * amount. Every field except EffectValue uses a NotNull reader, while EffectValue is float? and
 * may be null. ResourceId is kept as the raw id string and is not parsed here.
 */
using UnityEngine;
using LitJson;

namespace config
{
    ///<summary>
    /// Client configuration
    ///</summary>
    public sealed class UnionTechnologyUpgrade : BaseConfig
    {
        public UnionTechnologyUpgrade()
        {
            _init(null);
            _initI18n(null);
        }

        public UnionTechnologyUpgrade(JsonData jsonData)
        {
            _init(jsonData);
        }

        public UnionTechnologyUpgrade(JsonData jsonData, JsonData jsonDataI18n)
        {
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        // 升级消耗联盟资源
        // unionResource_wood_280002  unionResource_rock_280002  unionResource_iron_280002  unionResource_food_280002
        public string ResourceId { get; private set; }
        // 需求数量
        public int ResourceNumber { get; private set; }
        // 升级需求点数
        public int UpgradeNeedPoint { get; private set; }
        // 效果提升值
        public float? EffectValue { get; private set; }
        // 研究时间
        public int Time { get; private set; }
        // 属性提升所需贡献值
        public int DonationPoint { get; private set; }

        /// <summary>
        /// As in TechnologyUpgrade, the int property Time hides UnityEngine.Time by simple name
        /// inside this class.
        /// </summary>
        private void _init(JsonData jsonData)
        {
            ResourceId = ConvertUtils.GetDictStringNotNull("resourceId", jsonData);
            ResourceNumber = ConvertUtils.GetDictIntNotNull("resourceNumber", jsonData);
            UpgradeNeedPoint = ConvertUtils.GetDictIntNotNull("upgradeNeedPoint", jsonData);
            // Callers must check EffectValue.HasValue before using it, while the other five
            // properties are plain values.
            EffectValue = ConvertUtils.GetDictFloat("effectValue", jsonData);
            Time = ConvertUtils.GetDictIntNotNull("time", jsonData);
            DonationPoint = ConvertUtils.GetDictIntNotNull("donationPoint", jsonData);
        }

        private void _initI18n(JsonData jsonDataI18n)
        {
        }

    }
}
