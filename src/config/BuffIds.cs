/*
 * Holds 106 string ids read from a LitJson JsonData object when the object is built. Every
 * constructor runs _init, which sets each property by calling ConvertUtils.GetDictStringNotNull
 * with a key that is the property name with a lower-case first letter, so ArmyATKRateId comes from
 * "armyATKRateId". The setters are private and only _init assigns them, so the values are fixed
 * once a constructor returns. _initI18n has an empty body. It runs after _init, but only from the
 * parameterless and two-argument constructors.
 */
using LitJson;

namespace config
{
    /// <summary>
    /// The implicit BaseConfig constructor runs before each constructor body below. No member of
    /// this class calls or overrides anything on the base.
    /// </summary>
    public sealed class BuffIds : BaseConfig
    {
        /// <summary>
        /// Passes null to both init steps, so each property gets whatever GetDictStringNotNull
        /// returns for a null source. This lets an instance be made with no JSON at hand.
        /// </summary>
        public BuffIds()
        {
            _init(null);
            _initI18n(null);
        }

        /// <summary>
        /// Runs only _init. While _initI18n stays empty, this gives the same values as the
        /// two-argument form, but any code later put in _initI18n would not run on this path.
        /// </summary>
        public BuffIds(JsonData jsonData)
        {
            _init(jsonData);
        }

        /// <summary>
        /// _init runs first so that _initI18n, once it has a body, can read ids that are already
        /// set. Swapping the two calls would leave every string property still null while _initI18n
        /// runs.
        /// </summary>
        public BuffIds(JsonData jsonData, JsonData jsonDataI18n)
        {
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        /// <summary>
        /// Only _init sets the properties below, each from the literal key written beside it.
        /// Renaming a property does not change the key it reads, so a changed data key must also be
        /// changed in the string in _init.
        /// </summary>
        public string BuildingSpeedRateId { get; private set; }
        /// <summary>
        /// A rate id and its reduce counterpart are read from separate keys, so they can hold
        /// unrelated values, and a missing key for one does not affect the other.
        /// </summary>
        public string BuildingSpeedReduceRateId { get; private set; }
        /// <summary>
        /// The five produce-rate ids come in the order food, wood, rock, iron, crystal, and the
        /// reduce group that follows keeps the same order.
        /// </summary>
        public string FoodProduceRateId { get; private set; }
        public string WoodProduceRateId { get; private set; }
        public string RockProduceRateId { get; private set; }
        public string IronProduceRateId { get; private set; }
        public string CrystalProduceRateId { get; private set; }
        public string FoodProduceReduceRateId { get; private set; }
        public string WoodProduceReduceRateId { get; private set; }
        public string RockProduceReduceRateId { get; private set; }
        public string IronProduceReduceRateId { get; private set; }
        public string CrystalProduceReduceRateId { get; private set; }
        /// <summary>
        /// WallHealthValueRateId and WallHealthRateId read the distinct keys
        /// "wallHealthValueRateId" and "wallHealthRateId". They are separate values despite their
        /// similar names.
        /// </summary>
        public string WallHealthValueRateId { get; private set; }
        public string WallHealthRateId { get; private set; }
        public string WallFireSpeedRateId { get; private set; }
        public string WallFireSpeedWeakRateId { get; private set; }
        public string WallRepairSpeedRateId { get; private set; }
        /// <summary>
        /// The recruit, heal, forge armor and technology ids each read their own speed-rate key.
        /// Only recruit and technology also have a reduce key.
        /// </summary>
        public string RecruitSpeedRateId { get; private set; }
        public string RecruitSpeedReduceRateId { get; private set; }
        public string HealSpeedRateId { get; private set; }
        public string ForgeArmorSpeedRateId { get; private set; }
        public string TechnologySpeedRateId { get; private set; }
        public string TechnologySpeedReduceRateId { get; private set; }
        /// <summary>
        /// These three ids have no Rate in their keys, unlike most of their neighbours. The suffix
        /// is only part of the key text, and this class gives it no meaning.
        /// </summary>
        public string TalentPointId { get; private set; }
        public string InteriorTaskNumberId { get; private set; }
        public string UnionTaskNumberId { get; private set; }
        public string LordExpRateId { get; private set; }
        /// <summary>
        /// The army keys keep the upper-case ATK, DEF and HP, so only the first letter differs from
        /// the property name, as in "armyCritRateId".
        /// </summary>
        public string ArmyATKRateId { get; private set; }
        public string ArmyDEFRateId { get; private set; }
        public string ArmyHPRateId { get; private set; }
        public string ArmyCritRateId { get; private set; }
        /// <summary>
        /// The Enemy...ReduceRate ids and the Army...ReduceRate ids after them read different keys,
        /// for example "enemyATKReduceRateId" versus "armyATKReduceRateId", and must not be
        /// swapped.
        /// </summary>
        public string EnemyATKReduceRateId { get; private set; }
        public string EnemyDEFReduceRateId { get; private set; }
        public string EnemyHPReduceRateId { get; private set; }
        public string EnemyCritReduceRateId { get; private set; }
        public string ArmyATKReduceRateId { get; private set; }
        public string ArmyDEFReduceRateId { get; private set; }
        public string ArmyHPReduceRateId { get; private set; }
        /// <summary>
        /// The wall damage pair puts its reduce word first, in "reduceDamageToWallRateId", unlike
        /// the reduce keys elsewhere, which put it after the subject.
        /// </summary>
        public string MostArmyBoostRateId { get; private set; }
        public string DamageToWallRateId { get; private set; }
        public string ReduceDamageToWallRateId { get; private set; }
        /// <summary>
        /// The battery attack rate and its reduce rate are two keys, read independently like the
        /// other pairs.
        /// </summary>
        public string BatteryATKRateId { get; private set; }
        public string BatteryATKReduceRateId { get; private set; }
        /// <summary>
        /// HuntBeATKDamageId has no Rate suffix and reads "huntBeATKDamageId" exactly as written.
        /// </summary>
        public string HuntATKRateId { get; private set; }
        public string HuntDEFRateId { get; private set; }
        public string HuntHPRateId { get; private set; }
        public string HuntDamageRateId { get; private set; }
        public string HuntBeATKDamageId { get; private set; }
        /// <summary>
        /// AttackBarbarianCritId sits here, while the barbarian ATK, DEF and HP rate ids come near
        /// the end. Declaration order has no effect on lookup, because each key is read by name.
        /// </summary>
        public string AttackBarbarianCritId { get; private set; }
        public string RallyATKRateId { get; private set; }
        public string RallyDEFRateId { get; private set; }
        public string RallyHPRateId { get; private set; }
        /// <summary>
        /// The march speed ids are a general rate and a reduce rate, then separate rates for
        /// gather, treasure, hunt, rally, join rally and reinforce, each with its own key.
        /// </summary>
        public string MarchSpeedRateId { get; private set; }
        public string MarchSpeedReduceRateId { get; private set; }
        public string GatherMarchSpeedRateId { get; private set; }
        public string TreasureMarchSpeedRateId { get; private set; }
        public string HuntMarchSpeedRateId { get; private set; }
        public string RallyMarchSpeedRateId { get; private set; }
        public string JoinRallyMarchSpeedRateId { get; private set; }
        public string ReinforceMarchSpeedRateId { get; private set; }
        /// <summary>
        /// TransportSpeedRateId reads "transportSpeedRateId", which is separate from the transport
        /// capacity key further down.
        /// </summary>
        public string TransportSpeedRateId { get; private set; }
        /// <summary>
        /// MaxReinforceSoldiersId and MaxReinforceSoldiersRateId are two keys. The same Id and
        /// RateId split appears below for marching capacity and rally capacity.
        /// </summary>
        public string MaxReinforceSoldiersId { get; private set; }
        public string MaxReinforceSoldiersRateId { get; private set; }
        public string UnionHelpId { get; private set; }
        /// <summary>
        /// Only warehouse and transport capacity carry Rate in their keys here. Gathering, hospital
        /// and marching capacity read plain Id keys.
        /// </summary>
        public string WarehouseCapacityRateId { get; private set; }
        public string TransportCapacityRateId { get; private set; }
        /// <summary>
        /// GatheringCapacityId, HospitalCapacityId, MarchingCapacityId and StaminaLimitId use the
        /// same key strings as the same-named properties in UserBuffStatisticsIds. Each class reads
        /// its own JsonData, though, so the values need not agree.
        /// </summary>
        public string GatheringCapacityId { get; private set; }
        public string HospitalCapacityId { get; private set; }
        public string MarchingCapacityId { get; private set; }
        public string MarchingCapacityRateId { get; private set; }
        /// <summary>
        /// The three stamina ids read "staminaLimitId", "staminaRecoverRateId" and
        /// "staminaNeedReduceId".
        /// </summary>
        public string StaminaLimitId { get; private set; }
        public string StaminaRecoverRateId { get; private set; }
        public string StaminaNeedReduceId { get; private set; }
        /// <summary>
        /// ReinforcementsNumberId, HuntBatterTimesId, RallyCapacityId, RallyNumberId and
        /// AltarActiveTimeId also share key strings with UserBuffStatisticsIds. RallyCapacityRateId
        /// has no counterpart there.
        /// </summary>
        public string ReinforcementsNumberId { get; private set; }
        public string HuntBatterTimesId { get; private set; }
        public string RallyCapacityId { get; private set; }
        public string RallyCapacityRateId { get; private set; }
        public string RallyNumberId { get; private set; }
        public string AltarActiveTimeId { get; private set; }
        /// <summary>
        /// Army weight and plunder weight are two rate keys, read independently.
        /// </summary>
        public string ArmyWeightRateId { get; private set; }
        public string PlunderWeightRateId { get; private set; }
        /// <summary>
        /// GatherSpeedRateId is separate from GatherMarchSpeedRateId above and from the
        /// per-resource gathering ids below.
        /// </summary>
        public string GatherSpeedRateId { get; private set; }
        public string FakeArmyRateId { get; private set; }
        /// <summary>
        /// The fury ids mirror the army ATK, DEF and HP trio but read their own "fury..." keys.
        /// </summary>
        public string FuryATKRateId { get; private set; }
        public string FuryDEFRateId { get; private set; }
        public string FuryHPRateId { get; private set; }
        /// <summary>
        /// FlameRefiningId, UndeadArmyId and TrainingLimitId read plain Id keys with no Rate
        /// suffix.
        /// </summary>
        public string FlameRefiningId { get; private set; }
        public string UndeadArmyId { get; private set; }
        public string TrainingLimitId { get; private set; }
        /// <summary>
        /// The gathering ids list iron before rock, unlike the produce group. This changes nothing,
        /// because each key is read by name.
        /// </summary>
        public string JewelryGatheringId { get; private set; }
        public string FoodGatheringId { get; private set; }
        public string WoodGatheringId { get; private set; }
        public string IronGatheringId { get; private set; }
        public string RockGatheringId { get; private set; }
        public string DiggingSpeedId { get; private set; }
        /// <summary>
        /// ReliefResourceId and PlunderSkillId each read a single key of the same spelling.
        /// </summary>
        public string ReliefResourceId { get; private set; }
        public string PlunderSkillId { get; private set; }
        /// <summary>
        /// The two afk ids read "afkHeroSoulId" and "afkCrystalId".
        /// </summary>
        public string AfkHeroSoulId { get; private set; }
        public string AfkCrystalId { get; private set; }
        /// <summary>
        /// IdentifyRateId and HealResourceReduceId are single keys with no paired counterpart in
        /// this class.
        /// </summary>
        public string IdentifyRateId { get; private set; }
        public string HealResourceReduceId { get; private set; }
        /// <summary>
        /// This barbarian trio joins AttackBarbarianCritId above. The four ids are read separately.
        /// </summary>
        public string AttackBarbarianATKRateId { get; private set; }
        public string AttackBarbarianDEFRateId { get; private set; }
        public string AttackBarbarianHPRateId { get; private set; }
        /// <summary>
        /// HuntLordExpRateId is its own key, apart from LordExpRateId above.
        /// </summary>
        public string HuntLordExpRateId { get; private set; }
        public string ResourceGoodsGatheringId { get; private set; }

        /// <summary>
        /// Assigns all 106 properties in declaration order, one GetDictStringNotNull call per
        /// property, each with a literal key and the same jsonData. jsonData is null when called
        /// from the parameterless constructor, and how a null source or a missing key resolves is
        /// left entirely to ConvertUtils. A property added above without a matching line here stays
        /// null.
        /// </summary>
        private void _init(JsonData jsonData)
        {
            // No assignment here reads another property. Each depends only on its key and the
            // shared jsonData.
            BuildingSpeedRateId = ConvertUtils.GetDictStringNotNull("buildingSpeedRateId", jsonData);
            BuildingSpeedReduceRateId = ConvertUtils.GetDictStringNotNull("buildingSpeedReduceRateId", jsonData);
            FoodProduceRateId = ConvertUtils.GetDictStringNotNull("foodProduceRateId", jsonData);
            WoodProduceRateId = ConvertUtils.GetDictStringNotNull("woodProduceRateId", jsonData);
            RockProduceRateId = ConvertUtils.GetDictStringNotNull("rockProduceRateId", jsonData);
            IronProduceRateId = ConvertUtils.GetDictStringNotNull("ironProduceRateId", jsonData);
            CrystalProduceRateId = ConvertUtils.GetDictStringNotNull("crystalProduceRateId", jsonData);
            FoodProduceReduceRateId = ConvertUtils.GetDictStringNotNull("foodProduceReduceRateId", jsonData);
            WoodProduceReduceRateId = ConvertUtils.GetDictStringNotNull("woodProduceReduceRateId", jsonData);
            RockProduceReduceRateId = ConvertUtils.GetDictStringNotNull("rockProduceReduceRateId", jsonData);
            IronProduceReduceRateId = ConvertUtils.GetDictStringNotNull("ironProduceReduceRateId", jsonData);
            CrystalProduceReduceRateId = ConvertUtils.GetDictStringNotNull("crystalProduceReduceRateId", jsonData);
            WallHealthValueRateId = ConvertUtils.GetDictStringNotNull("wallHealthValueRateId", jsonData);
            WallHealthRateId = ConvertUtils.GetDictStringNotNull("wallHealthRateId", jsonData);
            WallFireSpeedRateId = ConvertUtils.GetDictStringNotNull("wallFireSpeedRateId", jsonData);
            WallFireSpeedWeakRateId = ConvertUtils.GetDictStringNotNull("wallFireSpeedWeakRateId", jsonData);
            WallRepairSpeedRateId = ConvertUtils.GetDictStringNotNull("wallRepairSpeedRateId", jsonData);
            RecruitSpeedRateId = ConvertUtils.GetDictStringNotNull("recruitSpeedRateId", jsonData);
            RecruitSpeedReduceRateId = ConvertUtils.GetDictStringNotNull("recruitSpeedReduceRateId", jsonData);
            HealSpeedRateId = ConvertUtils.GetDictStringNotNull("healSpeedRateId", jsonData);
            ForgeArmorSpeedRateId = ConvertUtils.GetDictStringNotNull("forgeArmorSpeedRateId", jsonData);
            TechnologySpeedRateId = ConvertUtils.GetDictStringNotNull("technologySpeedRateId", jsonData);
            TechnologySpeedReduceRateId = ConvertUtils.GetDictStringNotNull("technologySpeedReduceRateId", jsonData);
            TalentPointId = ConvertUtils.GetDictStringNotNull("talentPointId", jsonData);
            InteriorTaskNumberId = ConvertUtils.GetDictStringNotNull("interiorTaskNumberId", jsonData);
            UnionTaskNumberId = ConvertUtils.GetDictStringNotNull("unionTaskNumberId", jsonData);
            LordExpRateId = ConvertUtils.GetDictStringNotNull("lordExpRateId", jsonData);
            ArmyATKRateId = ConvertUtils.GetDictStringNotNull("armyATKRateId", jsonData);
            ArmyDEFRateId = ConvertUtils.GetDictStringNotNull("armyDEFRateId", jsonData);
            ArmyHPRateId = ConvertUtils.GetDictStringNotNull("armyHPRateId", jsonData);
            ArmyCritRateId = ConvertUtils.GetDictStringNotNull("armyCritRateId", jsonData);
            EnemyATKReduceRateId = ConvertUtils.GetDictStringNotNull("enemyATKReduceRateId", jsonData);
            EnemyDEFReduceRateId = ConvertUtils.GetDictStringNotNull("enemyDEFReduceRateId", jsonData);
            EnemyHPReduceRateId = ConvertUtils.GetDictStringNotNull("enemyHPReduceRateId", jsonData);
            EnemyCritReduceRateId = ConvertUtils.GetDictStringNotNull("enemyCritReduceRateId", jsonData);
            ArmyATKReduceRateId = ConvertUtils.GetDictStringNotNull("armyATKReduceRateId", jsonData);
            ArmyDEFReduceRateId = ConvertUtils.GetDictStringNotNull("armyDEFReduceRateId", jsonData);
            ArmyHPReduceRateId = ConvertUtils.GetDictStringNotNull("armyHPReduceRateId", jsonData);
            MostArmyBoostRateId = ConvertUtils.GetDictStringNotNull("mostArmyBoostRateId", jsonData);
            DamageToWallRateId = ConvertUtils.GetDictStringNotNull("damageToWallRateId", jsonData);
            ReduceDamageToWallRateId = ConvertUtils.GetDictStringNotNull("reduceDamageToWallRateId", jsonData);
            BatteryATKRateId = ConvertUtils.GetDictStringNotNull("batteryATKRateId", jsonData);
            BatteryATKReduceRateId = ConvertUtils.GetDictStringNotNull("batteryATKReduceRateId", jsonData);
            HuntATKRateId = ConvertUtils.GetDictStringNotNull("huntATKRateId", jsonData);
            HuntDEFRateId = ConvertUtils.GetDictStringNotNull("huntDEFRateId", jsonData);
            HuntHPRateId = ConvertUtils.GetDictStringNotNull("huntHPRateId", jsonData);
            HuntDamageRateId = ConvertUtils.GetDictStringNotNull("huntDamageRateId", jsonData);
            HuntBeATKDamageId = ConvertUtils.GetDictStringNotNull("huntBeATKDamageId", jsonData);
            AttackBarbarianCritId = ConvertUtils.GetDictStringNotNull("attackBarbarianCritId", jsonData);
            RallyATKRateId = ConvertUtils.GetDictStringNotNull("rallyATKRateId", jsonData);
            RallyDEFRateId = ConvertUtils.GetDictStringNotNull("rallyDEFRateId", jsonData);
            RallyHPRateId = ConvertUtils.GetDictStringNotNull("rallyHPRateId", jsonData);
            MarchSpeedRateId = ConvertUtils.GetDictStringNotNull("marchSpeedRateId", jsonData);
            MarchSpeedReduceRateId = ConvertUtils.GetDictStringNotNull("marchSpeedReduceRateId", jsonData);
            GatherMarchSpeedRateId = ConvertUtils.GetDictStringNotNull("gatherMarchSpeedRateId", jsonData);
            TreasureMarchSpeedRateId = ConvertUtils.GetDictStringNotNull("treasureMarchSpeedRateId", jsonData);
            HuntMarchSpeedRateId = ConvertUtils.GetDictStringNotNull("huntMarchSpeedRateId", jsonData);
            RallyMarchSpeedRateId = ConvertUtils.GetDictStringNotNull("rallyMarchSpeedRateId", jsonData);
            JoinRallyMarchSpeedRateId = ConvertUtils.GetDictStringNotNull("joinRallyMarchSpeedRateId", jsonData);
            ReinforceMarchSpeedRateId = ConvertUtils.GetDictStringNotNull("reinforceMarchSpeedRateId", jsonData);
            TransportSpeedRateId = ConvertUtils.GetDictStringNotNull("transportSpeedRateId", jsonData);
            MaxReinforceSoldiersId = ConvertUtils.GetDictStringNotNull("maxReinforceSoldiersId", jsonData);
            MaxReinforceSoldiersRateId = ConvertUtils.GetDictStringNotNull("maxReinforceSoldiersRateId", jsonData);
            UnionHelpId = ConvertUtils.GetDictStringNotNull("unionHelpId", jsonData);
            WarehouseCapacityRateId = ConvertUtils.GetDictStringNotNull("warehouseCapacityRateId", jsonData);
            TransportCapacityRateId = ConvertUtils.GetDictStringNotNull("transportCapacityRateId", jsonData);
            GatheringCapacityId = ConvertUtils.GetDictStringNotNull("gatheringCapacityId", jsonData);
            HospitalCapacityId = ConvertUtils.GetDictStringNotNull("hospitalCapacityId", jsonData);
            MarchingCapacityId = ConvertUtils.GetDictStringNotNull("marchingCapacityId", jsonData);
            MarchingCapacityRateId = ConvertUtils.GetDictStringNotNull("marchingCapacityRateId", jsonData);
            StaminaLimitId = ConvertUtils.GetDictStringNotNull("staminaLimitId", jsonData);
            StaminaRecoverRateId = ConvertUtils.GetDictStringNotNull("staminaRecoverRateId", jsonData);
            StaminaNeedReduceId = ConvertUtils.GetDictStringNotNull("staminaNeedReduceId", jsonData);
            ReinforcementsNumberId = ConvertUtils.GetDictStringNotNull("reinforcementsNumberId", jsonData);
            HuntBatterTimesId = ConvertUtils.GetDictStringNotNull("huntBatterTimesId", jsonData);
            RallyCapacityId = ConvertUtils.GetDictStringNotNull("rallyCapacityId", jsonData);
            RallyCapacityRateId = ConvertUtils.GetDictStringNotNull("rallyCapacityRateId", jsonData);
            RallyNumberId = ConvertUtils.GetDictStringNotNull("rallyNumberId", jsonData);
            AltarActiveTimeId = ConvertUtils.GetDictStringNotNull("altarActiveTimeId", jsonData);
            ArmyWeightRateId = ConvertUtils.GetDictStringNotNull("armyWeightRateId", jsonData);
            PlunderWeightRateId = ConvertUtils.GetDictStringNotNull("plunderWeightRateId", jsonData);
            GatherSpeedRateId = ConvertUtils.GetDictStringNotNull("gatherSpeedRateId", jsonData);
            FakeArmyRateId = ConvertUtils.GetDictStringNotNull("fakeArmyRateId", jsonData);
            FuryATKRateId = ConvertUtils.GetDictStringNotNull("furyATKRateId", jsonData);
            FuryDEFRateId = ConvertUtils.GetDictStringNotNull("furyDEFRateId", jsonData);
            FuryHPRateId = ConvertUtils.GetDictStringNotNull("furyHPRateId", jsonData);
            FlameRefiningId = ConvertUtils.GetDictStringNotNull("flameRefiningId", jsonData);
            UndeadArmyId = ConvertUtils.GetDictStringNotNull("undeadArmyId", jsonData);
            TrainingLimitId = ConvertUtils.GetDictStringNotNull("trainingLimitId", jsonData);
            JewelryGatheringId = ConvertUtils.GetDictStringNotNull("jewelryGatheringId", jsonData);
            FoodGatheringId = ConvertUtils.GetDictStringNotNull("foodGatheringId", jsonData);
            WoodGatheringId = ConvertUtils.GetDictStringNotNull("woodGatheringId", jsonData);
            IronGatheringId = ConvertUtils.GetDictStringNotNull("ironGatheringId", jsonData);
            RockGatheringId = ConvertUtils.GetDictStringNotNull("rockGatheringId", jsonData);
            DiggingSpeedId = ConvertUtils.GetDictStringNotNull("diggingSpeedId", jsonData);
            ReliefResourceId = ConvertUtils.GetDictStringNotNull("reliefResourceId", jsonData);
            PlunderSkillId = ConvertUtils.GetDictStringNotNull("plunderSkillId", jsonData);
            AfkHeroSoulId = ConvertUtils.GetDictStringNotNull("afkHeroSoulId", jsonData);
            AfkCrystalId = ConvertUtils.GetDictStringNotNull("afkCrystalId", jsonData);
            IdentifyRateId = ConvertUtils.GetDictStringNotNull("identifyRateId", jsonData);
            HealResourceReduceId = ConvertUtils.GetDictStringNotNull("healResourceReduceId", jsonData);
            AttackBarbarianATKRateId = ConvertUtils.GetDictStringNotNull("attackBarbarianATKRateId", jsonData);
            AttackBarbarianDEFRateId = ConvertUtils.GetDictStringNotNull("attackBarbarianDEFRateId", jsonData);
            AttackBarbarianHPRateId = ConvertUtils.GetDictStringNotNull("attackBarbarianHPRateId", jsonData);
            HuntLordExpRateId = ConvertUtils.GetDictStringNotNull("huntLordExpRateId", jsonData);
            ResourceGoodsGatheringId = ConvertUtils.GetDictStringNotNull("resourceGoodsGatheringId", jsonData);
        }

        /// <summary>
        /// Empty, so the i18n JsonData given to the two-argument constructor sets nothing.
        /// </summary>
        private void _initI18n(JsonData jsonDataI18n)
        {
        }
    }
}
