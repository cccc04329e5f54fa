/*
 * Holds one castle upgrade reward, a thing id and a count, read once from a LitJson row via
 * ConvertUtils. The i18n step is empty, so every constructor fills both fields.
 */
using LitJson;

namespace config
{
    /// <summary>
    /// 城堡升级奖励
    /// </summary>
    public sealed class CastleUpgradeAward : BaseConfig
    {
        public CastleUpgradeAward() { _init(null); _initI18n(null); }
        public CastleUpgradeAward(JsonData jsonData) { _init(jsonData); }
        public CastleUpgradeAward(JsonData jsonData, JsonData jsonDataI18n) { _init(jsonData); _initI18n(jsonDataI18n); }

        /// <summary>
        /// 物品的ID（thing表ID）
        /// </summary>
        public string ThingId { get; private set; }

        /// <summary>
        /// 物品的数量
        /// </summary>
        public int ThingNumber { get; private set; }


        private void _init(JsonData jsonData)
        {
            ThingId = ConvertUtils.GetDictStringNotNull("thingId", jsonData);
            // The count's key is "thingNumber", not the "number" key used by the other reward
            // tables here.
            ThingNumber = ConvertUtils.GetDictIntNotNull("thingNumber", jsonData);
		}

        private void _initI18n(JsonData jsonDataI18n)
        {
		}
    }
}
