/*
 * Reads nine string identifiers, each from a camelCase key of a JsonData object, and holds them in
 * properties whose setters are private. All three constructors call _init, and the parameterless
 * and two-argument ones also call the empty _initI18n. Every value is fetched through
 * ConvertUtils.GetDictStringNotNull, so this type does no parsing of its own.
 */
#region Using

using LitJson;

#endregion


// ReSharper disable InconsistentNaming
// ReSharper disable PartialTypeWithSinglePart
namespace config
{
    public sealed partial class CastleUnlockIds : BaseConfig
    {
        /// <summary>
        /// Passes null to both init steps, so the values depend only on how ConvertUtils treats a
        /// null source.
        /// </summary>
        public CastleUnlockIds()
        {
            _init(null);
            _initI18n(null);
        }

        public CastleUnlockIds(JsonData jsonData)
        {
            _init(jsonData);
        }

        public CastleUnlockIds(JsonData jsonData, JsonData jsonDataI18n)
        {
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        public string ChangeAppearanceId { get; private set; }
        public string AppointId { get; private set; }
        public string OpenSummonId { get; private set; }
        public string OpenMarketId { get; private set; }
        public string OpenAdvanceMarketId { get; private set; }
        public string OpenDragonCaveId { get; private set; }
        public string OpenEvilCaveId { get; private set; }
        /// <summary>
        /// ExtraBuildingQueueId is the only property here whose name does not begin with Open,
        /// ChangeAppearance or Appoint. Its key is still formed by the same camelCase rule.
        /// </summary>
        public string ExtraBuildingQueueId { get; private set; }
        public string OpenEventsId { get; private set; }

        /// <summary>
        /// Keep the key strings in step with the JSON. A mismatch is not caught here, and the
        /// property simply takes whatever the helper returns for that key.
        /// </summary>
        private void _init(JsonData jsonData)
        {
            ChangeAppearanceId = ConvertUtils.GetDictStringNotNull("changeAppearanceId", jsonData);
            AppointId = ConvertUtils.GetDictStringNotNull("appointId", jsonData);
            OpenSummonId = ConvertUtils.GetDictStringNotNull("openSummonId", jsonData);
            OpenMarketId = ConvertUtils.GetDictStringNotNull("openMarketId", jsonData);
            OpenAdvanceMarketId = ConvertUtils.GetDictStringNotNull("openAdvanceMarketId", jsonData);
            OpenDragonCaveId = ConvertUtils.GetDictStringNotNull("openDragonCaveId", jsonData);
            OpenEvilCaveId = ConvertUtils.GetDictStringNotNull("openEvilCaveId", jsonData);
            ExtraBuildingQueueId = ConvertUtils.GetDictStringNotNull("extraBuildingQueueId", jsonData);
            OpenEventsId = ConvertUtils.GetDictStringNotNull("openEventsId", jsonData);
        }

        /// <summary>
        /// Has no body, so none of the nine properties is localized.
        /// </summary>
        private void _initI18n(JsonData jsonDataI18n)
        {
        }
    }
}
