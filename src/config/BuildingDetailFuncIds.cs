/*
 * Loads thirteen string identifiers from one JsonData object and exposes them as properties that
 * cannot be changed from outside. Every constructor goes through _init, which reads each value
 * with ConvertUtils.GetDictStringNotNull under a camelCase key spelled like its property. The
 * parameterless constructor passes null, so each property then takes whatever that helper returns
 * for a null source. Only the parameterless and two-argument constructors also run _initI18n.
 */
#region Using

using LitJson;

#endregion


// ReSharper disable InconsistentNaming
// ReSharper disable PartialTypeWithSinglePart
namespace config
{
    public sealed partial class BuildingDetailFuncIds : BaseConfig
    {
        /// <summary>
        /// Builds an instance with no JSON at all by running both init steps on null. Code that
        /// needs a default object can use it instead of supplying empty JsonData.
        /// </summary>
        public BuildingDetailFuncIds()
        {
            _init(null);
            _initI18n(null);
        }

        /// <summary>
        /// Runs only _initI18n's sibling _init. Anything later added to _initI18n would not run for
        /// objects built this way.
        /// </summary>
        public BuildingDetailFuncIds(JsonData jsonData)
        {
            _init(jsonData);
        }

        public BuildingDetailFuncIds(JsonData jsonData, JsonData jsonDataI18n)
        {
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        /// <summary>
        /// The ten properties from here through WoodProduceRateId form a Capacity and ProduceRate
        /// pair for each of five resources. The private setters make _init the only place these
        /// values change after construction.
        /// </summary>
        public string CrystalCapacityId { get; private set; }
        public string CrystalProduceRateId { get; private set; }
        public string FoodCapacityId { get; private set; }
        public string FoodProduceRateId { get; private set; }
        public string IronCapacityId { get; private set; }
        public string IronProduceRateId { get; private set; }
        public string RockCapacityId { get; private set; }
        public string RockProduceRateId { get; private set; }
        public string WoodCapacityId { get; private set; }
        public string WoodProduceRateId { get; private set; }
        public string WoundedTotalCapacityId { get; private set; }
        public string TrainingTotalCapacityId { get; private set; }
        public string ProtectionStorageId { get; private set; }

        /// <summary>
        /// Each line reads its own key and sets its own property, so their order does not matter. A
        /// new property stays null, the string default, until a matching line with its camelCase
        /// key is added here.
        /// </summary>
        private void _init(JsonData jsonData)
        {
            CrystalCapacityId = ConvertUtils.GetDictStringNotNull("crystalCapacityId", jsonData);
            CrystalProduceRateId = ConvertUtils.GetDictStringNotNull("crystalProduceRateId", jsonData);
            FoodCapacityId = ConvertUtils.GetDictStringNotNull("foodCapacityId", jsonData);
            FoodProduceRateId = ConvertUtils.GetDictStringNotNull("foodProduceRateId", jsonData);
            IronCapacityId = ConvertUtils.GetDictStringNotNull("ironCapacityId", jsonData);
            IronProduceRateId = ConvertUtils.GetDictStringNotNull("ironProduceRateId", jsonData);
            RockCapacityId = ConvertUtils.GetDictStringNotNull("rockCapacityId", jsonData);
            RockProduceRateId = ConvertUtils.GetDictStringNotNull("rockProduceRateId", jsonData);
            WoodCapacityId = ConvertUtils.GetDictStringNotNull("woodCapacityId", jsonData);
            WoodProduceRateId = ConvertUtils.GetDictStringNotNull("woodProduceRateId", jsonData);
            WoundedTotalCapacityId = ConvertUtils.GetDictStringNotNull("woundedTotalCapacityId", jsonData);
            TrainingTotalCapacityId = ConvertUtils.GetDictStringNotNull("trainingTotalCapacityId", jsonData);
            ProtectionStorageId = ConvertUtils.GetDictStringNotNull("protectionStorageId", jsonData);
        }

        /// <summary>
        /// Has no body, so nothing in this type comes from localized data and the argument has no
        /// effect.
        /// </summary>
        private void _initI18n(JsonData jsonDataI18n)
        {
        }
    }
}
