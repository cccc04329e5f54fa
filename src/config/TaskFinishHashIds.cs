/*
 * Collects thirty-one string identifiers from one JsonData object into properties whose setters
 * are private. _init reads each one with ConvertUtils.GetDictStringNotNull under a key that is the
 * property name with its first letter lowered. Every constructor calls _init, and the
 * parameterless and two-argument ones then call _initI18n, which does nothing. After construction
 * no member of this type changes any value.
 */
#region Using

using LitJson;

#endregion


// ReSharper disable InconsistentNaming
// ReSharper disable PartialTypeWithSinglePart
namespace config
{
    public sealed partial class TaskFinishHashIds : BaseConfig
    {
        /// <summary>
        /// Calls both init methods with null, so no JSON is required. The thirty-one properties
        /// then hold the helper's result for a null object.
        /// </summary>
        public TaskFinishHashIds()
        {
            _init(null);
            _initI18n(null);
        }

        /// <summary>
        /// Omits _initI18n. That is harmless while it is empty, but it is the one path where a
        /// future localized field would stay unset.
        /// </summary>
        public TaskFinishHashIds(JsonData jsonData)
        {
            _init(jsonData);
        }

        /// <summary>
        /// Runs _init before _initI18n, so localized handling added later could read the plain
        /// properties.
        /// </summary>
        public TaskFinishHashIds(JsonData jsonData, JsonData jsonDataI18n)
        {
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        /// <summary>
        /// The properties are grouped loosely by prefix, such as Hero, Forge, Resource and
        /// Treasure. The names carry no ordering or numeric meaning that the code relies on.
        /// </summary>
        public string HuntTimesId { get; private set; }
        public string KilledMonsterId { get; private set; }
        public string ScoutPlayerId { get; private set; }
        public string AttackPlayerId { get; private set; }
        public string AttackBarbarianId { get; private set; }
        public string OpenBarbarianGoodsId { get; private set; }
        public string HealSoldierId { get; private set; }
        public string AfkHeroSoulId { get; private set; }
        /// <summary>
        /// UserLevelId through HeroLevelId, and ForgeQualityId and ForgeLevelId, are separate
        /// string properties. Nothing here links one to another.
        /// </summary>
        public string UserLevelId { get; private set; }
        public string HeroNumberId { get; private set; }
        public string HeroStarId { get; private set; }
        public string HeroQualityId { get; private set; }
        public string HeroLevelId { get; private set; }
        public string ForgeQualityId { get; private set; }
        public string ForgeLevelId { get; private set; }
        public string DragonNumberId { get; private set; }
        public string GetResourceId { get; private set; }
        public string CollectResourceId { get; private set; }
        public string TransportResourceId { get; private set; }
        public string CallHeroId { get; private set; }
        public string HelpId { get; private set; }
        public string FuseGemId { get; private set; }
        public string InteriorTimeTaskId { get; private set; }
        public string UnionTimeTaskId { get; private set; }
        public string FuseTreasureId { get; private set; }
        public string DigTreasureId { get; private set; }
        public string DonationId { get; private set; }
        public string BuildingsId { get; private set; }
        public string AppointPositionId { get; private set; }
        public string ScoutBarbarianId { get; private set; }
        public string AttackVortexId { get; private set; }

        /// <summary>
        /// Each line maps one key to one property. For example, "killedMonsterId" fills
        /// KilledMonsterId and "buildingsId" fills BuildingsId, with the plural kept as written.
        /// Renaming a key in the JSON means changing only its literal here.
        /// </summary>
        private void _init(JsonData jsonData)
        {
            HuntTimesId = ConvertUtils.GetDictStringNotNull("huntTimesId", jsonData);
            KilledMonsterId = ConvertUtils.GetDictStringNotNull("killedMonsterId", jsonData);
            ScoutPlayerId = ConvertUtils.GetDictStringNotNull("scoutPlayerId", jsonData);
            AttackPlayerId = ConvertUtils.GetDictStringNotNull("attackPlayerId", jsonData);
            AttackBarbarianId = ConvertUtils.GetDictStringNotNull("attackBarbarianId", jsonData);
            OpenBarbarianGoodsId = ConvertUtils.GetDictStringNotNull("openBarbarianGoodsId", jsonData);
            HealSoldierId = ConvertUtils.GetDictStringNotNull("healSoldierId", jsonData);
            AfkHeroSoulId = ConvertUtils.GetDictStringNotNull("afkHeroSoulId", jsonData);
            UserLevelId = ConvertUtils.GetDictStringNotNull("userLevelId", jsonData);
            HeroNumberId = ConvertUtils.GetDictStringNotNull("heroNumberId", jsonData);
            HeroStarId = ConvertUtils.GetDictStringNotNull("heroStarId", jsonData);
            HeroQualityId = ConvertUtils.GetDictStringNotNull("heroQualityId", jsonData);
            HeroLevelId = ConvertUtils.GetDictStringNotNull("heroLevelId", jsonData);
            ForgeQualityId = ConvertUtils.GetDictStringNotNull("forgeQualityId", jsonData);
            ForgeLevelId = ConvertUtils.GetDictStringNotNull("forgeLevelId", jsonData);
            DragonNumberId = ConvertUtils.GetDictStringNotNull("dragonNumberId", jsonData);
            // GetResourceId, CollectResourceId and TransportResourceId come from three distinct
            // keys and are not derived from each other.
            GetResourceId = ConvertUtils.GetDictStringNotNull("getResourceId", jsonData);
            CollectResourceId = ConvertUtils.GetDictStringNotNull("collectResourceId", jsonData);
            TransportResourceId = ConvertUtils.GetDictStringNotNull("transportResourceId", jsonData);
            CallHeroId = ConvertUtils.GetDictStringNotNull("callHeroId", jsonData);
            HelpId = ConvertUtils.GetDictStringNotNull("helpId", jsonData);
            FuseGemId = ConvertUtils.GetDictStringNotNull("fuseGemId", jsonData);
            InteriorTimeTaskId = ConvertUtils.GetDictStringNotNull("interiorTimeTaskId", jsonData);
            UnionTimeTaskId = ConvertUtils.GetDictStringNotNull("unionTimeTaskId", jsonData);
            FuseTreasureId = ConvertUtils.GetDictStringNotNull("fuseTreasureId", jsonData);
            DigTreasureId = ConvertUtils.GetDictStringNotNull("digTreasureId", jsonData);
            DonationId = ConvertUtils.GetDictStringNotNull("donationId", jsonData);
            BuildingsId = ConvertUtils.GetDictStringNotNull("buildingsId", jsonData);
            AppointPositionId = ConvertUtils.GetDictStringNotNull("appointPositionId", jsonData);
            ScoutBarbarianId = ConvertUtils.GetDictStringNotNull("scoutBarbarianId", jsonData);
            // This is the last of the thirty-one reads. A property added to the list above needs a
            // line like this, or it stays at the string default of null.
            AttackVortexId = ConvertUtils.GetDictStringNotNull("attackVortexId", jsonData);
        }

        /// <summary>
        /// Empty, so the localized JSON argument is discarded.
        /// </summary>
        private void _initI18n(JsonData jsonDataI18n)
        {
        }
    }
}
