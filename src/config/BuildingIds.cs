/*
 * Maps twenty-six camelCase keys of one JsonData object onto string properties, one key per
 * property. The constructors differ only in what they pass. The parameterless one hands null to
 * both init methods. The one-argument form runs _init alone. The two-argument form runs _init and
 * then _initI18n. Because _initI18n is empty, all three forms currently fill the same properties
 * in the same way, and only the source of the data differs.
 */
#region Using

using LitJson;

#endregion


// ReSharper disable InconsistentNaming
// ReSharper disable PartialTypeWithSinglePart
namespace config
{
    public sealed partial class BuildingIds : BaseConfig
    {
        /// <summary>
        /// With no JSON source, every property gets ConvertUtils.GetDictStringNotNull's result for
        /// a null object and the key in question.
        /// </summary>
        public BuildingIds()
        {
            _init(null);
            _initI18n(null);
        }

        /// <summary>
        /// This form skips _initI18n. That has no effect today because the method has no body, but
        /// it would matter if localized fields were added.
        /// </summary>
        public BuildingIds(JsonData jsonData)
        {
            _init(jsonData);
        }

        /// <summary>
        /// The order is _init first, then _initI18n. Any localized step added later could therefore
        /// rely on the plain properties already being set.
        /// </summary>
        public BuildingIds(JsonData jsonData, JsonData jsonDataI18n)
        {
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        /// <summary>
        /// Callers get these values only through getters. The private setters leave _init as the
        /// sole writer, so an instance does not change after it is built.
        /// </summary>
        public string CastleId { get; private set; }
        public string AcademyId { get; private set; }
        public string BarracksId { get; private set; }
        /// <summary>
        /// The five Resource properties here follow the same Food, Wood, Rock, Iron, Crystal order
        /// that their keys take in _init.
        /// </summary>
        public string ResourceFoodId { get; private set; }
        public string ResourceWoodId { get; private set; }
        public string ResourceRockId { get; private set; }
        public string ResourceIronId { get; private set; }
        public string ResourceCrystalId { get; private set; }
        public string HospitalId { get; private set; }
        public string BlacksmithId { get; private set; }
        public string SummonId { get; private set; }
        public string WallId { get; private set; }
        public string BatteryId { get; private set; }
        public string WatchTowerId { get; private set; }
        public string WarehouseId { get; private set; }
        public string MassId { get; private set; }
        public string MarketId { get; private set; }
        public string EmbassyId { get; private set; }
        public string PrisonId { get; private set; }
        public string AltarId { get; private set; }
        public string DragonCaveId { get; private set; }
        public string EvilCaveId { get; private set; }
        public string ActivityCenterId { get; private set; }
        public string GovernCenterId { get; private set; }
        public string RelicId { get; private set; }
        public string OnlineRewardId { get; private set; }

        /// <summary>
        /// Each assignment pairs a property with its name in lower camelCase, for example CastleId
        /// with "castleId". A renamed JSON key must be changed in the string literal here, not in
        /// the property name. Each line stands alone, so reordering them changes nothing.
        /// </summary>
        private void _init(JsonData jsonData)
        {
            CastleId = ConvertUtils.GetDictStringNotNull("castleId", jsonData);
            AcademyId = ConvertUtils.GetDictStringNotNull("academyId", jsonData);
            BarracksId = ConvertUtils.GetDictStringNotNull("barracksId", jsonData);
            ResourceFoodId = ConvertUtils.GetDictStringNotNull("resourceFoodId", jsonData);
            ResourceWoodId = ConvertUtils.GetDictStringNotNull("resourceWoodId", jsonData);
            ResourceRockId = ConvertUtils.GetDictStringNotNull("resourceRockId", jsonData);
            ResourceIronId = ConvertUtils.GetDictStringNotNull("resourceIronId", jsonData);
            ResourceCrystalId = ConvertUtils.GetDictStringNotNull("resourceCrystalId", jsonData);
            HospitalId = ConvertUtils.GetDictStringNotNull("hospitalId", jsonData);
            BlacksmithId = ConvertUtils.GetDictStringNotNull("blacksmithId", jsonData);
            SummonId = ConvertUtils.GetDictStringNotNull("summonId", jsonData);
            WallId = ConvertUtils.GetDictStringNotNull("wallId", jsonData);
            BatteryId = ConvertUtils.GetDictStringNotNull("batteryId", jsonData);
            WatchTowerId = ConvertUtils.GetDictStringNotNull("watchTowerId", jsonData);
            WarehouseId = ConvertUtils.GetDictStringNotNull("warehouseId", jsonData);
            MassId = ConvertUtils.GetDictStringNotNull("massId", jsonData);
            MarketId = ConvertUtils.GetDictStringNotNull("marketId", jsonData);
            EmbassyId = ConvertUtils.GetDictStringNotNull("embassyId", jsonData);
            PrisonId = ConvertUtils.GetDictStringNotNull("prisonId", jsonData);
            AltarId = ConvertUtils.GetDictStringNotNull("altarId", jsonData);
            DragonCaveId = ConvertUtils.GetDictStringNotNull("dragonCaveId", jsonData);
            EvilCaveId = ConvertUtils.GetDictStringNotNull("evilCaveId", jsonData);
            ActivityCenterId = ConvertUtils.GetDictStringNotNull("activityCenterId", jsonData);
            GovernCenterId = ConvertUtils.GetDictStringNotNull("governCenterId", jsonData);
            RelicId = ConvertUtils.GetDictStringNotNull("relicId", jsonData);
            OnlineRewardId = ConvertUtils.GetDictStringNotNull("onlineRewardId", jsonData);
        }

        /// <summary>
        /// Left empty, so jsonDataI18n is accepted but never read.
        /// </summary>
        private void _initI18n(JsonData jsonDataI18n)
        {
        }
    }
}
