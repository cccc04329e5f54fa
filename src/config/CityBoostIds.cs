/*
 * Reads five string ids from a JsonData object through ConvertUtils.GetDictStringNotNull. Its
 * three constructors work like those of the other id classes: a null source, data only, or data
 * plus an i18n object that the empty _initI18n ignores.
 */
using LitJson;

namespace config
{
    public sealed class CityBoostIds : BaseConfig
    {
        public CityBoostIds()
        {
            _init(null);
            _initI18n(null);
        }

        public CityBoostIds(JsonData jsonData)
        {
            _init(jsonData);
        }

        public CityBoostIds(JsonData jsonData, JsonData jsonDataI18n)
        {
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        public string FuryId { get; private set; }
        public string ProtectId { get; private set; }
        public string AntiScoutId { get; private set; }
        public string VassalBuffId { get; private set; }
        public string ResourceProtectId { get; private set; }

        /// <summary>
        /// Each key is the property name with a lower-case first letter. The properties are fixed
        /// once a constructor returns.
        /// </summary>
        private void _init(JsonData jsonData)
        {
            FuryId = ConvertUtils.GetDictStringNotNull("furyId", jsonData);
            ProtectId = ConvertUtils.GetDictStringNotNull("protectId", jsonData);
            AntiScoutId = ConvertUtils.GetDictStringNotNull("antiScoutId", jsonData);
            VassalBuffId = ConvertUtils.GetDictStringNotNull("vassalBuffId", jsonData);
            ResourceProtectId = ConvertUtils.GetDictStringNotNull("resourceProtectId", jsonData);
        }

        private void _initI18n(JsonData jsonDataI18n)
        {
        }
    }
}
