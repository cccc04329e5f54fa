/*
 * Reads two string identifiers, KingId and QueenId, from the keys "kingId" and "queenId" of a
 * JsonData object. _init uses ConvertUtils.GetDictStringNotNull, and every constructor calls it.
 * The parameterless and two-argument forms also run the empty _initI18n.
 */
#region Using

using LitJson;

#endregion


// ReSharper disable InconsistentNaming
// ReSharper disable PartialTypeWithSinglePart
namespace config
{
    public sealed partial class VassalTitleIds : BaseConfig
    {
        /// <summary>
        /// Both properties come from a null source here, so their values depend only on the helper.
        /// </summary>
        public VassalTitleIds()
        {
            _init(null);
            _initI18n(null);
        }

        public VassalTitleIds(JsonData jsonData)
        {
            _init(jsonData);
        }

        public VassalTitleIds(JsonData jsonData, JsonData jsonDataI18n)
        {
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        public string KingId { get; private set; }
        public string QueenId { get; private set; }

        /// <summary>
        /// The two reads are independent, and their order does not matter.
        /// </summary>
        private void _init(JsonData jsonData)
        {
            KingId = ConvertUtils.GetDictStringNotNull("kingId", jsonData);
            QueenId = ConvertUtils.GetDictStringNotNull("queenId", jsonData);
        }

        private void _initI18n(JsonData jsonDataI18n)
        {
        }
    }
}
