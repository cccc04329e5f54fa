/*
 * Fills twenty-six string identifiers from one JsonData object. Most names follow a pattern of a
 * base with Self, Union or Other variants, such as Blank, Resource, Castle, Treasure, Bastion and
 * Temple. _init reads each value with ConvertUtils.GetDictStringNotNull under its lower-camelCase
 * key. Every constructor calls _init, and the parameterless and two-argument forms add a call to
 * the empty _initI18n. The private setters mean values only change during construction.
 */
#region Using

using LitJson;

#endregion


// ReSharper disable InconsistentNaming
// ReSharper disable PartialTypeWithSinglePart
namespace config
{
    public sealed partial class WorldMenuIds : BaseConfig
    {
        /// <summary>
        /// Supplies null to both init steps. Each of the twenty-six properties then holds the
        /// helper's result for a null object.
        /// </summary>
        public WorldMenuIds()
        {
            _init(null);
            _initI18n(null);
        }

        /// <summary>
        /// Runs only _init. This matches the two-argument form for as long as _initI18n stays
        /// empty.
        /// </summary>
        public WorldMenuIds(JsonData jsonData)
        {
            _init(jsonData);
        }

        public WorldMenuIds(JsonData jsonData, JsonData jsonDataI18n)
        {
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        /// <summary>
        /// Blank, Resource and Treasure each have a plain property plus Self, Union and Other
        /// variants. Castle has only the three variants. Each is a separate key, and none is
        /// derived from another.
        /// </summary>
        public string BlankId { get; private set; }
        public string SelfBlankId { get; private set; }
        public string UnionBlankId { get; private set; }
        public string OtherBlankId { get; private set; }
        public string ResourceId { get; private set; }
        public string SelfResourceId { get; private set; }
        public string UnionResourceId { get; private set; }
        public string OtherResourceId { get; private set; }
        public string SelfCastleId { get; private set; }
        public string UnionCastleId { get; private set; }
        public string OtherCastleId { get; private set; }
        public string BarbarianId { get; private set; }
        public string TreasureId { get; private set; }
        public string SelfTreasureId { get; private set; }
        public string UnionTreasureId { get; private set; }
        public string OtherTreasureId { get; private set; }
        /// <summary>
        /// From PlacementId on, the pattern is irregular. Bastion and Temple have Self and Other
        /// variants plus extra Self-only cases such as SelfBastionWithTroopsId and
        /// SelfTempleNoCommanderId, each with its own key.
        /// </summary>
        public string PlacementId { get; private set; }
        public string OtherBastionId { get; private set; }
        public string SelfBastionId { get; private set; }
        public string SelfBastionWithTroopsId { get; private set; }
        public string OtherTempleId { get; private set; }
        public string SelfTempleId { get; private set; }
        public string SelfTempleNoCommanderId { get; private set; }
        public string SelfMarchTroopId { get; private set; }
        public string SelfReturnTroopId { get; private set; }
        public string TerritoryResourceId { get; private set; }

        /// <summary>
        /// Every line lowers the first letter of the property name to form its key, for example
        /// SelfBastionWithTroopsId and "selfBastionWithTroopsId". A missing line here would leave
        /// its property null without any error from this method.
        /// </summary>
        private void _init(JsonData jsonData)
        {
            BlankId = ConvertUtils.GetDictStringNotNull("blankId", jsonData);
            SelfBlankId = ConvertUtils.GetDictStringNotNull("selfBlankId", jsonData);
            UnionBlankId = ConvertUtils.GetDictStringNotNull("unionBlankId", jsonData);
            OtherBlankId = ConvertUtils.GetDictStringNotNull("otherBlankId", jsonData);
            ResourceId = ConvertUtils.GetDictStringNotNull("resourceId", jsonData);
            SelfResourceId = ConvertUtils.GetDictStringNotNull("selfResourceId", jsonData);
            UnionResourceId = ConvertUtils.GetDictStringNotNull("unionResourceId", jsonData);
            OtherResourceId = ConvertUtils.GetDictStringNotNull("otherResourceId", jsonData);
            SelfCastleId = ConvertUtils.GetDictStringNotNull("selfCastleId", jsonData);
            UnionCastleId = ConvertUtils.GetDictStringNotNull("unionCastleId", jsonData);
            OtherCastleId = ConvertUtils.GetDictStringNotNull("otherCastleId", jsonData);
            BarbarianId = ConvertUtils.GetDictStringNotNull("barbarianId", jsonData);
            TreasureId = ConvertUtils.GetDictStringNotNull("treasureId", jsonData);
            SelfTreasureId = ConvertUtils.GetDictStringNotNull("selfTreasureId", jsonData);
            UnionTreasureId = ConvertUtils.GetDictStringNotNull("unionTreasureId", jsonData);
            OtherTreasureId = ConvertUtils.GetDictStringNotNull("otherTreasureId", jsonData);
            PlacementId = ConvertUtils.GetDictStringNotNull("placementId", jsonData);
            OtherBastionId = ConvertUtils.GetDictStringNotNull("otherBastionId", jsonData);
            SelfBastionId = ConvertUtils.GetDictStringNotNull("selfBastionId", jsonData);
            SelfBastionWithTroopsId = ConvertUtils.GetDictStringNotNull("selfBastionWithTroopsId", jsonData);
            OtherTempleId = ConvertUtils.GetDictStringNotNull("otherTempleId", jsonData);
            SelfTempleId = ConvertUtils.GetDictStringNotNull("selfTempleId", jsonData);
            SelfTempleNoCommanderId = ConvertUtils.GetDictStringNotNull("selfTempleNoCommanderId", jsonData);
            SelfMarchTroopId = ConvertUtils.GetDictStringNotNull("selfMarchTroopId", jsonData);
            SelfReturnTroopId = ConvertUtils.GetDictStringNotNull("selfReturnTroopId", jsonData);
            TerritoryResourceId = ConvertUtils.GetDictStringNotNull("territoryResourceId", jsonData);
        }

        /// <summary>
        /// Has no body, so none of the menu identifiers is localized.
        /// </summary>
        private void _initI18n(JsonData jsonDataI18n)
        {
        }
    }
}
