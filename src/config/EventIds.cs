/*
 * Holds six event identifiers, each copied as a string from one JsonData object by _init using a
 * key in lower camelCase. The constructors decide whether the source is null and whether
 * _initI18n, which is empty, also runs. The setters are private, so the values stay fixed after
 * construction.
 */
#region Using

using LitJson;

#endregion


// ReSharper disable InconsistentNaming
// ReSharper disable PartialTypeWithSinglePart
namespace config
{
    public sealed partial class EventIds : BaseConfig
    {
        /// <summary>
        /// Builds an instance without JSON. Each property then holds what
        /// ConvertUtils.GetDictStringNotNull returns for null data.
        /// </summary>
        public EventIds()
        {
            _init(null);
            _initI18n(null);
        }

        public EventIds(JsonData jsonData)
        {
            _init(jsonData);
        }

        public EventIds(JsonData jsonData, JsonData jsonDataI18n)
        {
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        public string SoloEventId { get; private set; }
        public string HellEventId { get; private set; }
        public string NobilityEventId { get; private set; }
        public string CastleFundEventId { get; private set; }
        public string ContinuousRechargingEventId { get; private set; }
        public string CumulativeChargeEventId { get; private set; }

        /// <summary>
        /// The six reads do not depend on one another. Adding an event means adding a property and
        /// one line here with its camelCase key.
        /// </summary>
        private void _init(JsonData jsonData)
        {
            SoloEventId = ConvertUtils.GetDictStringNotNull("soloEventId", jsonData);
            HellEventId = ConvertUtils.GetDictStringNotNull("hellEventId", jsonData);
            NobilityEventId = ConvertUtils.GetDictStringNotNull("nobilityEventId", jsonData);
            CastleFundEventId = ConvertUtils.GetDictStringNotNull("castleFundEventId", jsonData);
            ContinuousRechargingEventId = ConvertUtils.GetDictStringNotNull("continuousRechargingEventId", jsonData);
            CumulativeChargeEventId = ConvertUtils.GetDictStringNotNull("cumulativeChargeEventId", jsonData);
        }

        private void _initI18n(JsonData jsonDataI18n)
        {
        }
    }
}
