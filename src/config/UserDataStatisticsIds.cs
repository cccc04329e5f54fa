/*
 * Reads 30 string ids from a LitJson JsonData object into properties that only this class can set.
 * Whichever constructor runs, _init assigns every property through
 * ConvertUtils.GetDictStringNotNull, using a key that is the property name with its first letter
 * lowered, so "troopsKilledId" fills TroopsKilledId. _initI18n is empty, and it runs after _init
 * only when the parameterless or two-argument constructor is used.
 */
using LitJson;

namespace config
{
    public sealed class UserDataStatisticsIds : BaseConfig
    {
        /// <summary>
        /// Passes null as the source, so each property is whatever GetDictStringNotNull yields for
        /// null.
        /// </summary>
        public UserDataStatisticsIds()
        {
            _init(null);
            _initI18n(null);
        }

        /// <summary>
        /// Runs only _init. Any code later placed in _initI18n would be skipped here.
        /// </summary>
        public UserDataStatisticsIds(JsonData jsonData)
        {
            _init(jsonData);
        }

        /// <summary>
        /// _init runs before _initI18n, so the ids are already set if _initI18n ever reads them.
        /// </summary>
        public UserDataStatisticsIds(JsonData jsonData, JsonData jsonDataI18n)
        {
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        /// <summary>
        /// The win, lose and win rate ids are three separate keys. Nothing here derives the rate
        /// from the other two.
        /// </summary>
        public string TroopsKilledId { get; private set; }
        public string WinId { get; private set; }
        public string LoseId { get; private set; }
        public string WinRateId { get; private set; }
        public string TroopsLostId { get; private set; }
        public string EnemyWoundedId { get; private set; }
        public string TroopsHealedId { get; private set; }
        /// <summary>
        /// The captured and killed ids come in enemy and own forms, and all four read distinct
        /// keys.
        /// </summary>
        public string EnemyRoleCapturedId { get; private set; }
        public string EnemyRoleKilledId { get; private set; }
        public string RoleCapturedId { get; private set; }
        public string RoleKilledId { get; private set; }
        public string RewardCollectedId { get; private set; }
        /// <summary>
        /// The sent ids follow the order food, wood, rock, iron, crystal, and the plundered group
        /// repeats it.
        /// </summary>
        public string FoodSentId { get; private set; }
        public string WoodSentId { get; private set; }
        public string RockSentId { get; private set; }
        public string IronSentId { get; private set; }
        public string CrystalSentId { get; private set; }
        public string FoodPlunderedId { get; private set; }
        public string WoodPlunderedId { get; private set; }
        public string RockPlunderedId { get; private set; }
        public string IronPlunderedId { get; private set; }
        public string CrystalPlunderedId { get; private set; }
        public string HelpSentId { get; private set; }
        /// <summary>
        /// The seven power ids end with RolePowerId. This class only stores their ids and computes
        /// no total from them.
        /// </summary>
        public string BuildPowerId { get; private set; }
        public string TechnologyPowerId { get; private set; }
        public string TaskPowerId { get; private set; }
        public string HeroPowerId { get; private set; }
        public string SoldierPowerId { get; private set; }
        public string DragonPowerId { get; private set; }
        public string RolePowerId { get; private set; }

        /// <summary>
        /// Makes one assignment per property, in declaration order, all from the same jsonData.
        /// There is no check afterwards, so an absent key leaves whatever the helper returns.
        /// </summary>
        private void _init(JsonData jsonData)
        {
            TroopsKilledId = ConvertUtils.GetDictStringNotNull("troopsKilledId", jsonData);
            WinId = ConvertUtils.GetDictStringNotNull("winId", jsonData);
            LoseId = ConvertUtils.GetDictStringNotNull("loseId", jsonData);
            WinRateId = ConvertUtils.GetDictStringNotNull("winRateId", jsonData);
            TroopsLostId = ConvertUtils.GetDictStringNotNull("troopsLostId", jsonData);
            EnemyWoundedId = ConvertUtils.GetDictStringNotNull("enemyWoundedId", jsonData);
            TroopsHealedId = ConvertUtils.GetDictStringNotNull("troopsHealedId", jsonData);
            EnemyRoleCapturedId = ConvertUtils.GetDictStringNotNull("enemyRoleCapturedId", jsonData);
            EnemyRoleKilledId = ConvertUtils.GetDictStringNotNull("enemyRoleKilledId", jsonData);
            RoleCapturedId = ConvertUtils.GetDictStringNotNull("roleCapturedId", jsonData);
            RoleKilledId = ConvertUtils.GetDictStringNotNull("roleKilledId", jsonData);
            RewardCollectedId = ConvertUtils.GetDictStringNotNull("rewardCollectedId", jsonData);
            FoodSentId = ConvertUtils.GetDictStringNotNull("foodSentId", jsonData);
            WoodSentId = ConvertUtils.GetDictStringNotNull("woodSentId", jsonData);
            RockSentId = ConvertUtils.GetDictStringNotNull("rockSentId", jsonData);
            IronSentId = ConvertUtils.GetDictStringNotNull("ironSentId", jsonData);
            CrystalSentId = ConvertUtils.GetDictStringNotNull("crystalSentId", jsonData);
            FoodPlunderedId = ConvertUtils.GetDictStringNotNull("foodPlunderedId", jsonData);
            WoodPlunderedId = ConvertUtils.GetDictStringNotNull("woodPlunderedId", jsonData);
            RockPlunderedId = ConvertUtils.GetDictStringNotNull("rockPlunderedId", jsonData);
            IronPlunderedId = ConvertUtils.GetDictStringNotNull("ironPlunderedId", jsonData);
            CrystalPlunderedId = ConvertUtils.GetDictStringNotNull("crystalPlunderedId", jsonData);
            HelpSentId = ConvertUtils.GetDictStringNotNull("helpSentId", jsonData);
            BuildPowerId = ConvertUtils.GetDictStringNotNull("buildPowerId", jsonData);
            TechnologyPowerId = ConvertUtils.GetDictStringNotNull("technologyPowerId", jsonData);
            TaskPowerId = ConvertUtils.GetDictStringNotNull("taskPowerId", jsonData);
            HeroPowerId = ConvertUtils.GetDictStringNotNull("heroPowerId", jsonData);
            SoldierPowerId = ConvertUtils.GetDictStringNotNull("soldierPowerId", jsonData);
            DragonPowerId = ConvertUtils.GetDictStringNotNull("dragonPowerId", jsonData);
            RolePowerId = ConvertUtils.GetDictStringNotNull("rolePowerId", jsonData);
        }

        /// <summary>
        /// Empty, so the i18n data given to the two-argument constructor affects no property.
        /// </summary>
        private void _initI18n(JsonData jsonDataI18n)
        {
        }
    }
}
