/*
 * Reads 15 string ids from a JsonData object into private-set properties, with one
 * GetDictStringNotNull call per property inside _init, which every constructor runs first. The
 * i18n argument of the two-argument constructor reaches only _initI18n, which is empty. Nine of
 * these key strings match keys read by BuffIds, but this class takes its own JsonData, so the
 * values need not agree.
 */
using LitJson;

namespace config
{
    public sealed class UserBuffStatisticsIds : BaseConfig
    {
        public UserBuffStatisticsIds()
        {
            _init(null);
            _initI18n(null);
        }

        public UserBuffStatisticsIds(JsonData jsonData)
        {
            _init(jsonData);
        }

        public UserBuffStatisticsIds(JsonData jsonData, JsonData jsonDataI18n)
        {
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        /// <summary>
        /// WarehouseCapacityId and TransportCapacityId read keys without Rate, unlike BuffIds'
        /// "warehouseCapacityRateId" and "transportCapacityRateId". The names in the two classes
        /// are not interchangeable.
        /// </summary>
        public string WarehouseCapacityId { get; private set; }
        public string TransportCapacityId { get; private set; }
        public string GatheringCapacityId { get; private set; }
        public string HospitalCapacityId { get; private set; }
        public string MarchingCapacityId { get; private set; }
        public string StaminaLimitId { get; private set; }
        /// <summary>
        /// WallDurableId, ReinforcementsCapacityId, TransportTaxId and GatheringSpeedId have no key
        /// of the same spelling in BuffIds.
        /// </summary>
        public string WallDurableId { get; private set; }
        public string ReinforcementsCapacityId { get; private set; }
        public string ReinforcementsNumberId { get; private set; }
        public string HuntBatterTimesId { get; private set; }
        public string RallyCapacityId { get; private set; }
        public string RallyNumberId { get; private set; }
        public string AltarActiveTimeId { get; private set; }
        public string TransportTaxId { get; private set; }
        public string GatheringSpeedId { get; private set; }

        /// <summary>
        /// Assigns the properties in declaration order from the same jsonData. A property added
        /// above without a line here stays null.
        /// </summary>
        private void _init(JsonData jsonData)
        {
            WarehouseCapacityId = ConvertUtils.GetDictStringNotNull("warehouseCapacityId", jsonData);
            TransportCapacityId = ConvertUtils.GetDictStringNotNull("transportCapacityId", jsonData);
            GatheringCapacityId = ConvertUtils.GetDictStringNotNull("gatheringCapacityId", jsonData);
            HospitalCapacityId = ConvertUtils.GetDictStringNotNull("hospitalCapacityId", jsonData);
            MarchingCapacityId = ConvertUtils.GetDictStringNotNull("marchingCapacityId", jsonData);
            StaminaLimitId = ConvertUtils.GetDictStringNotNull("staminaLimitId", jsonData);
            WallDurableId = ConvertUtils.GetDictStringNotNull("wallDurableId", jsonData);
            ReinforcementsCapacityId = ConvertUtils.GetDictStringNotNull("reinforcementsCapacityId", jsonData);
            ReinforcementsNumberId = ConvertUtils.GetDictStringNotNull("reinforcementsNumberId", jsonData);
            HuntBatterTimesId = ConvertUtils.GetDictStringNotNull("huntBatterTimesId", jsonData);
            RallyCapacityId = ConvertUtils.GetDictStringNotNull("rallyCapacityId", jsonData);
            RallyNumberId = ConvertUtils.GetDictStringNotNull("rallyNumberId", jsonData);
            AltarActiveTimeId = ConvertUtils.GetDictStringNotNull("altarActiveTimeId", jsonData);
            TransportTaxId = ConvertUtils.GetDictStringNotNull("transportTaxId", jsonData);
            GatheringSpeedId = ConvertUtils.GetDictStringNotNull("gatheringSpeedId", jsonData);
        }

        /// <summary>
        /// Empty, so building with or without the i18n argument gives the same property values.
        /// </summary>
        private void _initI18n(JsonData jsonDataI18n)
        {
        }
    }
}
