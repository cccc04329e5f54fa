/*
 * Loads five string identifiers from a JsonData object. _init reads each one through
 * ConvertUtils.GetDictStringNotNull using a lower-camelCase key that matches its property. The
 * parameterless constructor feeds null to both init methods. The JSON constructors use the
 * supplied data, and only the two-argument form also calls the empty _initI18n.
 */
#region Using

using LitJson;

#endregion


// ReSharper disable InconsistentNaming
// ReSharper disable PartialTypeWithSinglePart
namespace config
{
    public sealed partial class TechnologyIds : BaseConfig
    {
        /// <summary>
        /// Builds an instance without JSON. Every property takes the helper's null-source result.
        /// </summary>
        public TechnologyIds()
        {
            _init(null);
            _initI18n(null);
        }

        public TechnologyIds(JsonData jsonData)
        {
            _init(jsonData);
        }

        public TechnologyIds(JsonData jsonData, JsonData jsonDataI18n)
        {
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        public string TalentMemoryId { get; private set; }
        public string FreeChangeTalentId { get; private set; }
        public string EquipmentMemoryId { get; private set; }
        public string AltarActiveTimeId { get; private set; }
        public string BattalionSaverId { get; private set; }

        /// <summary>
        /// Key and property names correspond exactly, for example "battalionSaverId" and
        /// BattalionSaverId. Changing one without the other breaks the lookup only for that
        /// property.
        /// </summary>
        private void _init(JsonData jsonData)
        {
            TalentMemoryId = ConvertUtils.GetDictStringNotNull("talentMemoryId", jsonData);
            FreeChangeTalentId = ConvertUtils.GetDictStringNotNull("freeChangeTalentId", jsonData);
            EquipmentMemoryId = ConvertUtils.GetDictStringNotNull("equipmentMemoryId", jsonData);
            AltarActiveTimeId = ConvertUtils.GetDictStringNotNull("altarActiveTimeId", jsonData);
            BattalionSaverId = ConvertUtils.GetDictStringNotNull("battalionSaverId", jsonData);
        }

        /// <summary>
        /// Empty, so the i18n argument has no effect.
        /// </summary>
        private void _initI18n(JsonData jsonDataI18n)
        {
        }
    }
}
