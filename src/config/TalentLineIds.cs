/*
 * Reads two string identifiers from a JsonData object in _init, through
 * ConvertUtils.GetDictStringNotNull under the keys "developTalentId" and "militaryTalentId". All
 * constructors call _init, and the empty _initI18n runs only for the parameterless and
 * two-argument forms.
 */
#region Using

using LitJson;

#endregion


// ReSharper disable InconsistentNaming
// ReSharper disable PartialTypeWithSinglePart
namespace config
{
    public sealed partial class TalentLineIds : BaseConfig
    {
        /// <summary>
        /// Passing null means both properties hold the helper's value for a missing source.
        /// </summary>
        public TalentLineIds()
        {
            _init(null);
            _initI18n(null);
        }

        public TalentLineIds(JsonData jsonData)
        {
            _init(jsonData);
        }

        public TalentLineIds(JsonData jsonData, JsonData jsonDataI18n)
        {
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        public string DevelopTalentId { get; private set; }
        public string MilitaryTalentId { get; private set; }

        /// <summary>
        /// The two reads are independent, and their order does not matter.
        /// </summary>
        private void _init(JsonData jsonData)
        {
            DevelopTalentId = ConvertUtils.GetDictStringNotNull("developTalentId", jsonData);
            MilitaryTalentId = ConvertUtils.GetDictStringNotNull("militaryTalentId", jsonData);
        }

        /// <summary>
        /// Has no body, so neither identifier is localized.
        /// </summary>
        private void _initI18n(JsonData jsonDataI18n)
        {
        }
    }
}
