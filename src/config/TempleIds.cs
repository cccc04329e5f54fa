/*
 * Reads one string identifier, CapitalTempleId, from the "capitalTempleId" key of a JsonData
 * object. _init does the read through ConvertUtils.GetDictStringNotNull, and every constructor
 * calls _init.
 */
#region Using

using LitJson;

#endregion


// ReSharper disable InconsistentNaming
// ReSharper disable PartialTypeWithSinglePart
namespace config
{
    public sealed partial class TempleIds : BaseConfig
    {
        /// <summary>
        /// With no JSON, CapitalTempleId gets the helper's value for null data.
        /// </summary>
        public TempleIds()
        {
            _init(null);
            _initI18n(null);
        }

        public TempleIds(JsonData jsonData)
        {
            _init(jsonData);
        }

        public TempleIds(JsonData jsonData, JsonData jsonDataI18n)
        {
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        public string CapitalTempleId { get; private set; }

        private void _init(JsonData jsonData)
        {
            CapitalTempleId = ConvertUtils.GetDictStringNotNull("capitalTempleId", jsonData);
        }

        /// <summary>
        /// Empty, so no localized data is read.
        /// </summary>
        private void _initI18n(JsonData jsonDataI18n)
        {
        }
    }
}
