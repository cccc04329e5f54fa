/*
 * Reads a single string identifier, AmnestyId, from the "amnestyId" key of a JsonData object. It
 * goes through ConvertUtils.GetDictStringNotNull in _init, which every constructor calls.
 */
#region Using

using LitJson;

#endregion


// ReSharper disable InconsistentNaming
// ReSharper disable PartialTypeWithSinglePart
namespace config
{
    public sealed partial class TempleDecreeIds : BaseConfig
    {
        /// <summary>
        /// Passes null to both init steps, so AmnestyId holds the helper's result for a null
        /// source.
        /// </summary>
        public TempleDecreeIds()
        {
            _init(null);
            _initI18n(null);
        }

        public TempleDecreeIds(JsonData jsonData)
        {
            _init(jsonData);
        }

        public TempleDecreeIds(JsonData jsonData, JsonData jsonDataI18n)
        {
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        public string AmnestyId { get; private set; }

        private void _init(JsonData jsonData)
        {
            AmnestyId = ConvertUtils.GetDictStringNotNull("amnestyId", jsonData);
        }

        /// <summary>
        /// Has no body, so AmnestyId is never localized.
        /// </summary>
        private void _initI18n(JsonData jsonDataI18n)
        {
        }
    }
}
