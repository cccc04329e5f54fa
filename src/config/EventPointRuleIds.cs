/*
 * Turns one JsonData object into twenty-five string identifiers, most of them numbered series.
 * SoldierStar runs from 1 to 5, and KillMonster and HitMonster each run from 1 to 6. The
 * constructors all feed _init, which reads each key through ConvertUtils.GetDictStringNotNull and
 * stores it behind a private setter. _initI18n runs only for the parameterless and two-argument
 * constructors and has an empty body.
 */
#region Using

using LitJson;

#endregion


// ReSharper disable InconsistentNaming
// ReSharper disable PartialTypeWithSinglePart
namespace config
{
    public sealed partial class EventPointRuleIds : BaseConfig
    {
        /// <summary>
        /// With no JSON supplied, null goes to both init methods, and every property gets the
        /// helper's result for a null object.
        /// </summary>
        public EventPointRuleIds()
        {
            _init(null);
            _initI18n(null);
        }

        /// <summary>
        /// Runs _init without _initI18n. Because the latter is empty, the result matches the
        /// two-argument form.
        /// </summary>
        public EventPointRuleIds(JsonData jsonData)
        {
            _init(jsonData);
        }

        public EventPointRuleIds(JsonData jsonData, JsonData jsonDataI18n)
        {
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        public string BuildingPowerId { get; private set; }
        public string TechnologyPowerId { get; private set; }
        /// <summary>
        /// The numbered series are separate properties, not a collection. Code cannot loop over
        /// them by index, and a sixth SoldierStar entry would need its own property and _init line.
        /// </summary>
        public string SoldierStar1Id { get; private set; }
        public string SoldierStar2Id { get; private set; }
        public string SoldierStar3Id { get; private set; }
        public string SoldierStar4Id { get; private set; }
        public string SoldierStar5Id { get; private set; }
        /// <summary>
        /// KillMonster and HitMonster both run from 1 to 6 with matching suffixes, so
        /// KillMonster3Id and HitMonster3Id share the same number.
        /// </summary>
        public string KillMonster1Id { get; private set; }
        public string KillMonster2Id { get; private set; }
        public string KillMonster3Id { get; private set; }
        public string KillMonster4Id { get; private set; }
        public string KillMonster5Id { get; private set; }
        public string KillMonster6Id { get; private set; }
        public string HitMonster1Id { get; private set; }
        public string HitMonster2Id { get; private set; }
        public string HitMonster3Id { get; private set; }
        public string HitMonster4Id { get; private set; }
        public string HitMonster5Id { get; private set; }
        public string HitMonster6Id { get; private set; }
        /// <summary>
        /// The Collect group has four entries: Food, Wood, Rock and Iron.
        /// </summary>
        public string CollectFoodId { get; private set; }
        public string CollectWoodId { get; private set; }
        public string CollectRockId { get; private set; }
        public string CollectIronId { get; private set; }
        public string DailyPurchaseId { get; private set; }
        public string PurchasePriceId { get; private set; }

        /// <summary>
        /// Each key is the property name with its first letter lowered, digits included, for
        /// example SoldierStar1Id with "soldierStar1Id". A typo in a numbered key is not caught
        /// here and affects only its own property.
        /// </summary>
        private void _init(JsonData jsonData)
        {
            BuildingPowerId = ConvertUtils.GetDictStringNotNull("buildingPowerId", jsonData);
            TechnologyPowerId = ConvertUtils.GetDictStringNotNull("technologyPowerId", jsonData);
            SoldierStar1Id = ConvertUtils.GetDictStringNotNull("soldierStar1Id", jsonData);
            SoldierStar2Id = ConvertUtils.GetDictStringNotNull("soldierStar2Id", jsonData);
            SoldierStar3Id = ConvertUtils.GetDictStringNotNull("soldierStar3Id", jsonData);
            SoldierStar4Id = ConvertUtils.GetDictStringNotNull("soldierStar4Id", jsonData);
            SoldierStar5Id = ConvertUtils.GetDictStringNotNull("soldierStar5Id", jsonData);
            KillMonster1Id = ConvertUtils.GetDictStringNotNull("killMonster1Id", jsonData);
            KillMonster2Id = ConvertUtils.GetDictStringNotNull("killMonster2Id", jsonData);
            KillMonster3Id = ConvertUtils.GetDictStringNotNull("killMonster3Id", jsonData);
            KillMonster4Id = ConvertUtils.GetDictStringNotNull("killMonster4Id", jsonData);
            KillMonster5Id = ConvertUtils.GetDictStringNotNull("killMonster5Id", jsonData);
            KillMonster6Id = ConvertUtils.GetDictStringNotNull("killMonster6Id", jsonData);
            HitMonster1Id = ConvertUtils.GetDictStringNotNull("hitMonster1Id", jsonData);
            HitMonster2Id = ConvertUtils.GetDictStringNotNull("hitMonster2Id", jsonData);
            HitMonster3Id = ConvertUtils.GetDictStringNotNull("hitMonster3Id", jsonData);
            HitMonster4Id = ConvertUtils.GetDictStringNotNull("hitMonster4Id", jsonData);
            HitMonster5Id = ConvertUtils.GetDictStringNotNull("hitMonster5Id", jsonData);
            HitMonster6Id = ConvertUtils.GetDictStringNotNull("hitMonster6Id", jsonData);
            CollectFoodId = ConvertUtils.GetDictStringNotNull("collectFoodId", jsonData);
            CollectWoodId = ConvertUtils.GetDictStringNotNull("collectWoodId", jsonData);
            CollectRockId = ConvertUtils.GetDictStringNotNull("collectRockId", jsonData);
            CollectIronId = ConvertUtils.GetDictStringNotNull("collectIronId", jsonData);
            DailyPurchaseId = ConvertUtils.GetDictStringNotNull("dailyPurchaseId", jsonData);
            PurchasePriceId = ConvertUtils.GetDictStringNotNull("purchasePriceId", jsonData);
        }

        /// <summary>
        /// Empty, so jsonDataI18n has no effect on any of the twenty-five values.
        /// </summary>
        private void _initI18n(JsonData jsonDataI18n)
        {
        }
    }
}
