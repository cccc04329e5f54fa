/*
 * Holds the game's configuration tables in one process-wide instance reached through Inst. Read
 * parses a main JSON text and a localized JSON text with LitJson and hands each named top-level
 * section to an Ids object, a ConfigHash, a ConfigHashList or a ConfigList; a section that cannot
 * be looked up becomes an empty JsonData. InitCustom then walks those tables and builds the public
 * lookup dictionaries, such as lands per building, goods by resource or use, soldiers by type,
 * armor groupings, event awards by castle level and challenge stages by chapter. Call Inst.Read
 * before Inst.InitCustom, because the Init methods read the tables through Inst and every
 * dictionary stays null until built. Clear drops the instance, so the next Inst access returns an
 * empty Config that needs both calls again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

namespace config {
    public class Config {

        /// <summary>
        /// Backing field for Inst. It is null before the first Inst access and again after Clear,
        /// and Inst replaces null with a fresh Config.
        /// </summary>
        private static Config _instance;

        /// <summary>
        /// Filled by InitLand: building id to the ids of the lands whose AllowBuildings lists it,
        /// sorted by land Priority in ascending order. Null until InitCustom runs.
        /// </summary>
        public Dictionary<string, List<string>> landBuildingDict;

        /// <summary>
        /// Filled by InitGoods with exactly five keys, the food, wood, rock, iron and crystal ids
        /// from ResourceIds. Each key maps to the goods whose DirectUseType is "thing" and whose
        /// EffectHash equals that id. A list may be empty, but the key is still present.
        /// </summary>
        public Dictionary<string, List<Goods>> resourceGoodsDict;

        /// <summary>
        /// Filled by InitGoods with one key, "speedup". Its list holds every goods whose
        /// IndirectUseType is "speedup", sorted by EffectValue from largest to smallest.
        /// </summary>
        public Dictionary<string, List<Goods>> speedUpGoodsDict;

        /// <summary>
        /// Filled by InitGoods with four keys: "unSuitMaterialChest", "suitMaterialChest",
        /// "gemChest" and "jewelryChest". Each key holds the goods whose IndirectUseType equals it,
        /// in GoodsHash enumeration order, and is present even when its list is empty.
        /// </summary>
        public Dictionary<string, List<Goods>> chestGoodsDict;

        /// <summary>
        /// Filled by InitGoods from LockedPackList: PackGoodsId to KeyGoodsId, only for packs with
        /// a non-empty PackGoodsId.
        /// </summary>
        public Dictionary<string, string> lockedPackGoodsDict;

        /// <summary>
        /// Filled by InitSoldiers with the keys "infantry", "cavalry", "master" and "siege". Each
        /// list is sorted by Star in ascending order. Soldiers of any other Type are not stored
        /// here.
        /// </summary>
        public Dictionary<string, List<Soldier>> soldierTypeDict;

        /// <summary>
        /// Filled by InitUserUpgrade: a string of the form AttackValue followed by "%", mapped to
        /// the level or level range ("3" or "1~2") that has that value.
        /// </summary>
        public Dictionary<string, string> prisonerAtkBoostDict;

        /// <summary>
        /// Filled by InitHeros: hero id to the hero's SkillId followed by the ids from
        /// UnlockSkillIds, in that order.
        /// </summary>
        public Dictionary<string, List<string>> heroSkillsDict;

        /// <summary>
        /// Filled by InitTechnologyTypes: tech id to the TechnologyLineHashList key of the line
        /// group that lists it.
        /// </summary>
        public Dictionary<string, string> technologyTypeDict;

        /// <summary>
        /// Keyed by a material's NextMaterial id, and the value is the material that names it. For
        /// example, m1 with NextMaterial "m2" gives nextMaterialDict["m2"] = m1.
        /// </summary>
        public Dictionary<string, Material> nextMaterialDict;

        /// <summary>
        /// Keyed by a gem's NextGemId, and the value is the gem that names it, in the same way as
        /// nextMaterialDict.
        /// </summary>
        public Dictionary<string, Gem> nextGemDict;

        /// <summary>
        /// Filled by InitArmors. The three list dictionaries group armors by Position, SuitId and
        /// Quality, and each list is ordered by armor Id. nextArmorDict is keyed by ForgeArmor and
        /// its value is the armor that names it.
        /// </summary>
        public Dictionary<string, List<Armor>> armorPartListDict;
        public Dictionary<string, List<Armor>> armorSuitListDict;
        public Dictionary<string, List<Armor>> armorQualityListDict;
        public Dictionary<string, Armor> nextArmorDict;

        /// <summary>
        /// Filled by InitHeros: buff id to a skill whose Buffs list contains it. When several
        /// skills share a buff, the one enumerated last wins.
        /// </summary>
        public Dictionary<string, Skill> buffToSkillDict;

        /// <summary>
        /// Filled by InitEvents: event award key, then castle level (CastleLevel for point awards,
        /// StartCastleLevel for rank awards), then the awards with that level in their source
        /// order.
        /// </summary>
        public Dictionary<string, Dictionary<int, List<EventPointAward>>> pointAwardListDict;
        public Dictionary<string, Dictionary<int, List<EventRankAward>>> rankAwardListDict;

        /// <summary>
        /// Filled by InitChallenges: chapter id to its stages, in the order reached by following
        /// NextStage from Constants.ChallengeInitialStageId.
        /// </summary>
        public Dictionary<string, List<ChallengeStage>> challengeChapterDict;

        /// <summary>
        /// Creates the instance on first access and returns the same object until Clear nulls the
        /// field.
        /// </summary>
        public static Config Inst
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new Config();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Nulls only the static field. Callers that still hold this object keep its data, while
        /// Inst hands out a new, empty Config whose tables and dictionaries stay null until Read
        /// and InitCustom run on it.
        /// </summary>
        public void Clear()
        {
            _instance = null;
        }

        /// <summary>
        /// Root parsed from the main JSON passed to Read, kept as is after the typed tables are
        /// built from it. It is an empty JsonData when that text was null or empty.
        /// </summary>
        public JsonData JsonData
        {
            get;
            private set;
        }

        /// <summary>
        /// Root parsed from the localized JSON passed to Read. Tables constructed with two
        /// arguments receive their same-named section from here.
        /// </summary>
        public JsonData JsonDataI18n
        {
            get;
            private set;
        }

        /// <summary>
        /// Built from the "Constants" section. InitChallenges reads ChallengeInitialStageId from
        /// it.
        /// </summary>
        public Constants Constants
        {
            get;
            private set;
        }

        /// <summary>
        /// The Ids objects, from here through UnionDailyIds, are each built from the section named
        /// after the type. All have private setters, so only Read assigns them, and all are null on
        /// a Config that has not been read.
        /// </summary>
        public ResourceIds ResourceIds
        {
            get;
            private set;
        }

        public PurchaseGroupIds PurchaseGroupIds
        {
            get;
            private set;
        }

        public GoodsIds GoodsIds
        {
            get;
            private set;
        }

        public MenuIds MenuIds
        {
            get;
            private set;
        }

        public NPCTipIds NPCTipIds
        {
            get;
            private set;
        }

        public SystemMailIds SystemMailIds
        {
            get;
            private set;
        }

        public ReportIds ReportIds
        {
            get;
            private set;
        }

        public PersonMailIds PersonMailIds
        {
            get;
            private set;
        }

        public MarqueeIds MarqueeIds
        {
            get;
            private set;
        }

        public NotificationIds NotificationIds
        {
            get;
            private set;
        }

        public BuffIds BuffIds
        {
            get;
            private set;
        }

        public VIPUnlockIds VIPUnlockIds
        {
            get;
            private set;
        }

        public UserDataStatisticsIds UserDataStatisticsIds
        {
            get;
            private set;
        }

        public UserBuffStatisticsIds UserBuffStatisticsIds
        {
            get;
            private set;
        }

        public CityBoostIds CityBoostIds
        {
            get;
            private set;
        }

        public TaskIds TaskIds
        {
            get;
            private set;
        }

        public TaskFinishHashIds TaskFinishHashIds
        {
            get;
            private set;
        }

        public TalentLineIds TalentLineIds
        {
            get;
            private set;
        }
       
        public EventPointRuleIds EventPointRuleIds
        {
            get;
            private set;
        }

        public EventIds EventIds
        {
            get;
            private set;
        }

        public BuildingIds BuildingIds
        {
            get;
            private set;
        }

        public CastleUnlockIds CastleUnlockIds
        {
            get;
            private set;
        }

        public TechnologyIds TechnologyIds
        {
            get;
            private set;
        }

        public BuildingDetailFuncIds BuildingDetailFuncIds
        {
            get;
            private set;
        }

        public WorldMenuIds WorldMenuIds
        {
            get;
            private set;
        }

        public VassalTitleIds VassalTitleIds
        {
            get;
            private set;
        }

        public TempleIds TempleIds
        {
            get;
            private set;
        }

        public TempleDecreeIds TempleDecreeIds
        {
            get;
            private set;
        }

        public UnionPrivilegeIds UnionPrivilegeIds
        {
            get;
            private set;
        }

        public UnionTechnologyIds UnionTechnologyIds
        {
            get;
            private set;
        }

        public UnionFlagIds UnionFlagIds
        {
            get;
            private set;
        }

        public UnionDailyIds UnionDailyIds
        {
            get;
            private set;
        }

        /// <summary>
        /// The ConfigHash tables, from here through UnionDailyHash, are set by Read. The Init
        /// methods use Values() and the string indexer, for example LandHash[id] when sorting
        /// lands.
        /// </summary>
        public ConfigHash<SystemLanguage> SystemLanguageHash
        {
            get;
            private set;
        }

        public ConfigHash<NotificationType> NotificationTypeHash
        {
            get;
            private set;
        }

        public ConfigHash<NotificationSettings> NotificationSettingsHash
        {
            get;
            private set;
        }

        public ConfigHash<Notification> NotificationHash
        {
            get;
            private set;
        }

        public ConfigHash<Resource> ResourceHash
        {
            get;
            private set;
        }

        public ConfigHash<Menu> MenuHash
        {
            get;
            private set;
        }

        public ConfigHash<PurchaseGroup> PurchaseGroupHash
        {
            get;
            private set;
        }

        public ConfigHash<Goods> GoodsHash
        {
            get;
            private set;
        }

        public ConfigHash<Shop> ShopHash
        {
            get;
            private set;
        }

        public ConfigHash<SuccessTip> SuccessTipHash
        {
            get;
            private set;
        }

        public ConfigHash<FailTip> FailTipHash
        {
            get;
            private set;
        }

        public ConfigHash<MessageText> MessageTextHash
        {
            get;
            private set;
        }

        public ConfigHash<PopupText> PopupTextHash
        {
            get;
            private set;
        }

        public ConfigHash<LocaleText> LocaleTextHash
        {
            get;
            private set;
        }

        public ConfigHash<NPCTip> NPCTipHash
        {
            get;
            private set;
        }

        public ConfigHash<SystemMail> SystemMailHash
        {
            get;
            private set;
        }

        public ConfigHash<Report> ReportHash
        {
            get;
            private set;
        }

        public ConfigHash<Marquee> MarqueeHash
        {
            get;
            private set;
        }

        public ConfigHash<UserBuff> UserBuffHash
        {
            get;
            private set;
        }

        public ConfigHash<UserBuffCategory> UserBuffCategoryHash
        {
            get;
            private set;
        }

        public ConfigHash<VIPUnlock> VIPUnlockHash
        {
            get;
            private set;
        }

        public ConfigHash<Talent> TalentHash
        {
            get;
            private set;
        }

        public ConfigHash<Nobility> NobilityHash
        {
            get;
            private set;
        }

        public ConfigHash<TaskCategory> TaskCategoryHash
        {
            get;
            private set;
        }

        public ConfigHash<Task> TaskHash
        {
            get;
            private set;
        }

        public ConfigHash<DailyTask> DailyTaskHash
        {
            get;
            private set;
        }

        public ConfigHash<TimeTask> TimeTaskHash
        {
            get;
            private set;
        }

        public ConfigHash<LockedUserFigure> LockedUserFigureHash
        {
            get;
            private set;
        }

        public ConfigHash<UserDataStatisticsCategory> UserDataStatisticsCategoryHash
        {
            get;
            private set;
        }

        public ConfigHash<CityBoostCategory> CityBoostCategoryHash
        {
            get;
            private set;
        }

        public ConfigHash<SignRound> SignRoundHash
        {
            get;
            private set;
        }

        public ConfigHash<Event> EventHash
        {
            get;
            private set;
        }

        public ConfigHash<EventPointCategory> EventPointCategoryHash
        {
            get;
            private set;
        }

        public ConfigHash<EventPointRule> EventPointRuleHash
        {
            get;
            private set;
        }

        public ConfigHash<Land> LandHash
        {
            get;
            private set;
        }

        public ConfigHash<Appearance> AppearanceHash
        {
            get;
            private set;
        }

        public ConfigHash<Building> BuildingHash
        {
            get;
            private set;
        }

        public ConfigHash<StaticBuilding> StaticBuildingHash
        {
            get;
            private set;
        }

        public ConfigHash<CastleUnlock> CastleUnlockHash
        {
            get;
            private set;
        }

        public ConfigHash<CastlePosition> CastlePositionHash
        {
            get;
            private set;
        }

        public ConfigHash<CastlePositionUnlock> CastlePositionUnlockHash
        {
            get;
            private set;
        }

        public ConfigHash<BuildingUpgradeKey> BuildingUpgradeKeyHash
        {
            get;
            private set;
        }

        public ConfigHash<TechnologyType> TechnologyTypeHash
        {
            get;
            private set;
        }

        public ConfigHash<Technology> TechnologyHash
        {
            get;
            private set;
        }

        public ConfigHash<Soldier> SoldierHash
        {
            get;
            private set;
        }

        public ConfigHash<SoldierCounters> SoldierCountersHash
        {
            get;
            private set;
        }

        public ConfigHash<SoldierBuff> SoldierBuffHash
        {
            get;
            private set;
        }

        public ConfigHash<Hero> HeroHash
        {
            get;
            private set;
        }

        public ConfigHash<Skill> SkillHash
        {
            get;
            private set;
        }

        public ConfigHash<Armor> ArmorHash
        {
            get;
            private set;
        }

        public ConfigHash<ArmorSuit> ArmorSuitHash
        {
            get;
            private set;
        }

        public ConfigHash<Material> MaterialHash
        {
            get;
            private set;
        }

        public ConfigHash<Gem> GemHash
        {
            get;
            private set;
        }

        public ConfigHash<Dragon> DragonHash
        {
            get;
            private set;
        }

        public ConfigHash<DragonTalent> DragonTalentHash
        {
            get;
            private set;
        }

        public ConfigHash<DragonAura> DragonAuraHash
        {
            get;
            private set;
        }

        public ConfigHash<DragonTributeGoods> DragonTributeGoodsHash
        {
            get;
            private set;
        }

        public ConfigHash<ChallengeChapter> ChallengeChapterHash
        {
            get;
            private set;
        }

        public ConfigHash<ChallengeStage> ChallengeStageHash
        {
            get;
            private set;
        }

        public ConfigHash<Temple> TempleHash
        {
            get;
            private set;
        }

        public ConfigHash<VassalTitle> VassalTitleHash
        {
            get;
            private set;
        }

        public ConfigHash<LargessGoods> LargessGoodsHash
        {
            get;
            private set;
        }

        public ConfigHash<TempleDecree> TempleDecreeHash
        {
            get;
            private set;
        }

        public ConfigHash<WorldMenu> WorldMenuHash
        {
            get;
            private set;
        }

        public ConfigHash<Monster> MonsterHash
        {
            get;
            private set;
        }

        public ConfigHash<WorldResourceName> WorldResourceNameHash
        {
            get;
            private set;
        }

        public ConfigHash<Treasure> TreasureHash
        {
            get;
            private set;
        }

        public ConfigHash<RallyTime> RallyTimeHash
        {
            get;
            private set;
        }

        public ConfigHash<MapTypeName> MapTypeNameHash
        {
            get;
            private set;
        }

        public ConfigHash<UnionPrivilege> UnionPrivilegeHash
        {
            get;
            private set;
        }

        public ConfigHash<UnionOfficerBuff> UnionOfficerBuffHash
        {
            get;
            private set;
        }

        public ConfigHash<UnionLanguage> UnionLanguageHash
        {
            get;
            private set;
        }

        public ConfigHash<UnionGift> UnionGiftHash
        {
            get;
            private set;
        }

        public ConfigHash<UnionBigGift> UnionBigGiftHash
        {
            get;
            private set;
        }

        public ConfigHash<UnionShop> UnionShopHash
        {
            get;
            private set;
        }

        public ConfigHash<BarbarianGoods> BarbarianGoodsHash
        {
            get;
            private set;
        }

        public ConfigHash<UnionTechnology> UnionTechnologyHash
        {
            get;
            private set;
        }

        public ConfigHash<UnionCastleBuff> UnionCastleBuffHash
        {
            get;
            private set;
        }

        public ConfigHash<UnionDaily> UnionDailyHash
        {
            get;
            private set;
        }

        /// <summary>
        /// The ConfigHashList tables, from here through UnionTechnologyUpgradeHashList, are set by
        /// Read. InitTechnologyTypes and InitEvents use them as key to ConfigList, through
        /// ListDict, Keys() and the indexer, and walk each group's Array.
        /// </summary>
        public ConfigHashList<Purchase> PurchaseHashList
        {
            get;
            private set;
        }

        public ConfigHashList<TreasurePack> TreasurePackHashList
        {
            get;
            private set;
        }

        public ConfigHashList<UserBuffStatistics> UserBuffStatisticsHashList
        {
            get;
            private set;
        }

        public ConfigHashList<TalentUpgrade> TalentUpgradeHashList
        {
            get;
            private set;
        }

        public ConfigHashList<TalentLine> TalentLineHashList
        {
            get;
            private set;
        }

        public ConfigHashList<NobilityUpgrade> NobilityUpgradeHashList
        {
            get;
            private set;
        }

        public ConfigHashList<NobilityBuff> NobilityBuffHashList
        {
            get;
            private set;
        }

        public ConfigHashList<TaskAward> TaskAwardHashList
        {
            get;
            private set;
        }

        public ConfigHashList<TimeTaskResourceAward> TimeTaskResourceAwardHashList
        {
            get;
            private set;
        }

        public ConfigHashList<TimeTaskThingAward> TimeTaskThingAwardHashList
        {
            get;
            private set;
        }

        public ConfigHashList<DailyTaskAward> DailyTaskAwardHashList
        {
            get;
            private set;
        }

        public ConfigHashList<UserDataStatistics> UserDataStatisticsHashList
        {
            get;
            private set;
        }

        public ConfigHashList<CityBoost> CityBoostHashList
        {
            get;
            private set;
        }

        public ConfigHashList<Wheel> WheelHashList
        {
            get;
            private set;
        }

        public ConfigHashList<SignRoundAward> SignRoundAwardHashList
        {
            get;
            private set;
        }

        public ConfigHashList<EventPointAward> EventPointAwardHashList
        {
            get;
            private set;
        }

        public ConfigHashList<EventRankAward> EventRankAwardHashList
        {
            get;
            private set;
        }

        public ConfigHashList<NobilityEventAward> NobilityEventAwardHashList
        {
            get;
            private set;
        }

        public ConfigHashList<CastleFundEventAward> CastleFundEventAwardHashList
        {
            get;
            private set;
        }

        public ConfigHashList<BuildingUpgrade> BuildingUpgradeHashList
        {
            get;
            private set;
        }

        public ConfigHashList<CastleUpgradeAward> CastleUpgradeAwardHashList
        {
            get;
            private set;
        }

        public ConfigHashList<TechnologyLine> TechnologyLineHashList
        {
            get;
            private set;
        }

        public ConfigHashList<TechnologyUpgrade> TechnologyUpgradeHashList
        {
            get;
            private set;
        }

        public ConfigHashList<HeroUpgrade> HeroUpgradeHashList
        {
            get;
            private set;
        }

        public ConfigHashList<HeroUpStar> HeroUpStarHashList
        {
            get;
            private set;
        }

        public ConfigHashList<HeroUpSubStar> HeroUpSubStarHashList
        {
            get;
            private set;
        }

        public ConfigHashList<ArmorAddon> ArmorAddonHashList
        {
            get;
            private set;
        }

        public ConfigHashList<ArmorForge> ArmorForgeHashList
        {
            get;
            private set;
        }

        public ConfigHashList<ArmorSuitAddon> ArmorSuitAddonHashList
        {
            get;
            private set;
        }

        public ConfigHashList<DragonUpgrade> DragonUpgradeHashList
        {
            get;
            private set;
        }

        public ConfigHashList<DragonAuraUpgrade> DragonAuraUpgradeHashList
        {
            get;
            private set;
        }

        public ConfigHashList<ChallengeStageTroops> ChallengeStageTroopsHashList
        {
            get;
            private set;
        }

        public ConfigHashList<TempleOccupationTime> TempleOccupationTimeHashList
        {
            get;
            private set;
        }

        public ConfigHashList<WorldMonster> WorldMonsterHashList
        {
            get;
            private set;
        }

        public ConfigHashList<WorldResource> WorldResourceHashList
        {
            get;
            private set;
        }

        public ConfigHashList<WorldResourceDrop> WorldResourceDropHashList
        {
            get;
            private set;
        }

        public ConfigHashList<UnionFlag> UnionFlagHashList
        {
            get;
            private set;
        }

        public ConfigHashList<UnionPrivilegePos> UnionPrivilegePosHashList
        {
            get;
            private set;
        }

        public ConfigHashList<UnionTechnologyUpgrade> UnionTechnologyUpgradeHashList
        {
            get;
            private set;
        }

        /// <summary>
        /// The ConfigList tables, from here to the end of the properties, are set by Read.
        /// InitUserUpgrade reads UserUpgradeList both by Array.Count and by index, and InitGoods
        /// iterates LockedPackList.Array.
        /// </summary>
        public ConfigList<LockedPack> LockedPackList
        {
            get;
            private set;
        }

        public ConfigList<UserUpgrade> UserUpgradeList
        {
            get;
            private set;
        }

        public ConfigList<UserVipLevel> UserVipLevelList
        {
            get;
            private set;
        }

        public ConfigList<TimeTaskCastleLevelRate> TimeTaskCastleLevelRateList
        {
            get;
            private set;
        }

        public ConfigList<GoodsNeedWithRank> GoodsNeedWithRankList
        {
            get;
            private set;
        }

        public ConfigList<FuryLastTime> FuryLastTimeList
        {
            get;
            private set;
        }

        public ConfigList<CastleUpgrade> CastleUpgradeList
        {
            get;
            private set;
        }

        public ConfigList<ResourceWoodUpgrade> ResourceWoodUpgradeList
        {
            get;
            private set;
        }

        public ConfigList<ResourceRockUpgrade> ResourceRockUpgradeList
        {
            get;
            private set;
        }

        public ConfigList<ResourceIronUpgrade> ResourceIronUpgradeList
        {
            get;
            private set;
        }

        public ConfigList<ResourceFoodUpgrade> ResourceFoodUpgradeList
        {
            get;
            private set;
        }

        public ConfigList<ResourceCrystalUpgrade> ResourceCrystalUpgradeList
        {
            get;
            private set;
        }

        public ConfigList<AcademyUpgrade> AcademyUpgradeList
        {
            get;
            private set;
        }

        public ConfigList<BarrackUpgrade> BarrackUpgradeList
        {
            get;
            private set;
        }

        public ConfigList<BlacksmithUpgrade> BlacksmithUpgradeList
        {
            get;
            private set;
        }

        public ConfigList<HospitalUpgrade> HospitalUpgradeList
        {
            get;
            private set;
        }

        public ConfigList<WarehouseUpgrade> WarehouseUpgradeList
        {
            get;
            private set;
        }

        public ConfigList<WallUpgrade> WallUpgradeList
        {
            get;
            private set;
        }

        public ConfigList<BatteryUpgrade> BatteryUpgradeList
        {
            get;
            private set;
        }

        public ConfigList<AltarUpgrade> AltarUpgradeList
        {
            get;
            private set;
        }

        public ConfigList<EmbassyUpgrade> EmbassyUpgradeList
        {
            get;
            private set;
        }

        public ConfigList<MassUpgrade> MassUpgradeList
        {
            get;
            private set;
        }

        public ConfigList<PrisonUpgrade> PrisonUpgradeList
        {
            get;
            private set;
        }

        public ConfigList<WatchTowerUpgrade> WatchTowerUpgradeList
        {
            get;
            private set;
        }

        public ConfigList<TechnologyRecommend> TechnologyRecommendList
        {
            get;
            private set;
        }

        public ConfigList<NormalHeroProbability> NormalHeroProbabilityList
        {
            get;
            private set;
        }

        public ConfigList<AdvanceHeroProbability> AdvanceHeroProbabilityList
        {
            get;
            private set;
        }

        public ConfigList<SkillUnlock> SkillUnlockList
        {
            get;
            private set;
        }

        public ConfigList<DragonAuraUnlock> DragonAuraUnlockList
        {
            get;
            private set;
        }

        public ConfigList<ResourceDistribution> ResourceDistributionList
        {
            get;
            private set;
        }

        public ConfigList<MonsterRefresh> MonsterRefreshList
        {
            get;
            private set;
        }

        public ConfigList<WorldMonsterUnlock> WorldMonsterUnlockList
        {
            get;
            private set;
        }

        public ConfigList<WorldMonsterAwardProbability> WorldMonsterAwardProbabilityList
        {
            get;
            private set;
        }

        public ConfigList<UnionGiftLevel> UnionGiftLevelList
        {
            get;
            private set;
        }

        public ConfigList<UnionTechnologyStageUnlock> UnionTechnologyStageUnlockList
        {
            get;
            private set;
        }

        public ConfigList<UnionCastleLevel> UnionCastleLevelList
        {
            get;
            private set;
        }

        public ConfigList<Vortex> VortexList
        {
            get;
            private set;
        }

        /// <summary>
        /// Returns the section stored under key, or a new empty JsonData when the lookup throws, as
        /// LitJson's indexer does for a key the object lacks. Key and exception message go to
        /// LogUtils.D. Every table constructor therefore receives a non-null JsonData, and one
        /// missing section does not stop Read from building the rest.
        /// </summary>
        private JsonData ReadJson(JsonData jsonData, string key)
        {
            try
            {
                return jsonData[key];
            }
            catch (Exception e)
            {
                LogUtils.D(key + ":" + e.Message);
                return new JsonData();
            }
        }

        /// <summary>
        /// Parses both texts, stores the roots, then replaces every table property in a fixed
        /// sequence. It does not build the derived dictionaries, so InitCustom must follow.
        /// </summary>
        public void Read(string json, string jsonI18n) {
			JsonData jsonData;
            // A null or empty text gives an empty JsonData root instead of reaching JsonMapper.
            // Malformed JSON makes ToObject throw before any property below is assigned, so an
            // earlier Read's data stays in place.
            if (json != null && !json.Equals(string.Empty))
            {
                jsonData = JsonMapper.ToObject(json);
            }
            else {
                jsonData = new JsonData();
            }
            JsonData jsonDataI18n;
            if (jsonI18n != null && !jsonI18n.Equals(string.Empty))
            {
                jsonDataI18n = JsonMapper.ToObject(jsonI18n);
            }
            else
            {
                jsonDataI18n = new JsonData();
            }
            // The roots are assigned only after both texts parse, so JsonData and JsonDataI18n
            // always come from the same call.
            JsonData = jsonData;
            JsonDataI18n = jsonDataI18n;
            // Each Ids object and Constants gets only its section from the main JSON. None of them
            // is given i18n data.
            Constants = new Constants(ReadJson(jsonData, "Constants"));
            ResourceIds = new ResourceIds(ReadJson(jsonData, "ResourceIds"));
            PurchaseGroupIds = new PurchaseGroupIds(ReadJson(jsonData, "PurchaseGroupIds"));
            GoodsIds = new GoodsIds(ReadJson(jsonData, "GoodsIds"));
            MenuIds = new MenuIds(ReadJson(jsonData, "MenuIds"));
            NPCTipIds = new NPCTipIds(ReadJson(jsonData, "NPCTipIds"));
            SystemMailIds = new SystemMailIds(ReadJson(jsonData, "SystemMailIds"));
            ReportIds = new ReportIds(ReadJson(jsonData, "ReportIds"));
            PersonMailIds = new PersonMailIds(ReadJson(jsonData, "PersonMailIds"));
            MarqueeIds = new MarqueeIds(ReadJson(jsonData, "MarqueeIds"));
            NotificationIds = new NotificationIds(ReadJson(jsonData, "NotificationIds"));
            BuffIds = new BuffIds(ReadJson(jsonData, "BuffIds"));
            VIPUnlockIds = new VIPUnlockIds(ReadJson(jsonData, "VIPUnlockIds"));
            UserDataStatisticsIds = new UserDataStatisticsIds(ReadJson(jsonData, "UserDataStatisticsIds"));
            UserBuffStatisticsIds = new UserBuffStatisticsIds(ReadJson(jsonData, "UserBuffStatisticsIds"));
            CityBoostIds = new CityBoostIds(ReadJson(jsonData, "CityBoostIds"));
            TaskIds = new TaskIds(ReadJson(jsonData, "TaskIds"));
            TaskFinishHashIds = new TaskFinishHashIds(ReadJson(jsonData, "TaskFinishHashIds"));
            TalentLineIds = new TalentLineIds(ReadJson(jsonData, "TalentLineIds"));
            EventPointRuleIds = new EventPointRuleIds(ReadJson(jsonData, "EventPointRuleIds"));
            EventIds = new EventIds(ReadJson(jsonData, "EventIds"));
            BuildingIds = new BuildingIds(ReadJson(jsonData, "BuildingIds"));
            CastleUnlockIds = new CastleUnlockIds(ReadJson(jsonData, "CastleUnlockIds"));
            TechnologyIds = new TechnologyIds(ReadJson(jsonData, "TechnologyIds"));
            BuildingDetailFuncIds = new BuildingDetailFuncIds(ReadJson(jsonData, "BuildingDetailFuncIds"));
            WorldMenuIds = new WorldMenuIds(ReadJson(jsonData, "WorldMenuIds"));
            VassalTitleIds = new VassalTitleIds(ReadJson(jsonData, "VassalTitleIds"));
            TempleIds = new TempleIds(ReadJson(jsonData, "TempleIds"));
            TempleDecreeIds = new TempleDecreeIds(ReadJson(jsonData, "TempleDecreeIds"));
            UnionPrivilegeIds = new UnionPrivilegeIds(ReadJson(jsonData, "UnionPrivilegeIds"));
            UnionTechnologyIds = new UnionTechnologyIds(ReadJson(jsonData, "UnionTechnologyIds"));
            UnionFlagIds = new UnionFlagIds(ReadJson(jsonData, "UnionFlagIds"));
            UnionDailyIds = new UnionDailyIds(ReadJson(jsonData, "UnionDailyIds"));
            // Where two arguments are passed, the second is the section with the same key from the
            // localized JSON. SystemLanguage, Shop, LockedUserFigure, SignRound and the other
            // single-argument tables read the main JSON only.
            SystemLanguageHash = new ConfigHash<SystemLanguage>(ReadJson(jsonData, "SystemLanguage"));
            NotificationTypeHash = new ConfigHash<NotificationType>(ReadJson(jsonData, "NotificationType"), ReadJson(jsonDataI18n, "NotificationType"));
            NotificationSettingsHash = new ConfigHash<NotificationSettings>(ReadJson(jsonData, "NotificationSettings"), ReadJson(jsonDataI18n, "NotificationSettings"));
            NotificationHash = new ConfigHash<Notification>(ReadJson(jsonData, "Notification"), ReadJson(jsonDataI18n, "Notification"));
            ResourceHash = new ConfigHash<Resource>(ReadJson(jsonData, "Resource"), ReadJson(jsonDataI18n, "Resource"));
            MenuHash = new ConfigHash<Menu>(ReadJson(jsonData, "Menu"), ReadJson(jsonDataI18n, "Menu"));
            PurchaseGroupHash = new ConfigHash<PurchaseGroup>(ReadJson(jsonData, "PurchaseGroup"), ReadJson(jsonDataI18n, "PurchaseGroup"));
            GoodsHash = new ConfigHash<Goods>(ReadJson(jsonData, "Goods"), ReadJson(jsonDataI18n, "Goods"));
            ShopHash = new ConfigHash<Shop>(ReadJson(jsonData, "Shop"));
            SuccessTipHash = new ConfigHash<SuccessTip>(ReadJson(jsonData, "SuccessTip"), ReadJson(jsonDataI18n, "SuccessTip"));
            FailTipHash = new ConfigHash<FailTip>(ReadJson(jsonData, "FailTip"), ReadJson(jsonDataI18n, "FailTip"));
            MessageTextHash = new ConfigHash<MessageText>(ReadJson(jsonData, "MessageText"), ReadJson(jsonDataI18n, "MessageText"));
            PopupTextHash = new ConfigHash<PopupText>(ReadJson(jsonData, "PopupText"), ReadJson(jsonDataI18n, "PopupText"));
            LocaleTextHash = new ConfigHash<LocaleText>(ReadJson(jsonData, "LocaleText"), ReadJson(jsonDataI18n, "LocaleText"));
            NPCTipHash = new ConfigHash<NPCTip>(ReadJson(jsonData, "NPCTip"), ReadJson(jsonDataI18n, "NPCTip"));
            SystemMailHash = new ConfigHash<SystemMail>(ReadJson(jsonData, "SystemMail"), ReadJson(jsonDataI18n, "SystemMail"));
            ReportHash = new ConfigHash<Report>(ReadJson(jsonData, "Report"), ReadJson(jsonDataI18n, "Report"));
            MarqueeHash = new ConfigHash<Marquee>(ReadJson(jsonData, "Marquee"), ReadJson(jsonDataI18n, "Marquee"));
            UserBuffHash = new ConfigHash<UserBuff>(ReadJson(jsonData, "UserBuff"), ReadJson(jsonDataI18n, "UserBuff"));
            UserBuffCategoryHash = new ConfigHash<UserBuffCategory>(ReadJson(jsonData, "UserBuffCategory"), ReadJson(jsonDataI18n, "UserBuffCategory"));
            VIPUnlockHash = new ConfigHash<VIPUnlock>(ReadJson(jsonData, "VIPUnlock"), ReadJson(jsonDataI18n, "VIPUnlock"));
            TalentHash = new ConfigHash<Talent>(ReadJson(jsonData, "Talent"), ReadJson(jsonDataI18n, "Talent"));
            NobilityHash = new ConfigHash<Nobility>(ReadJson(jsonData, "Nobility"), ReadJson(jsonDataI18n, "Nobility"));
            TaskCategoryHash = new ConfigHash<TaskCategory>(ReadJson(jsonData, "TaskCategory"), ReadJson(jsonDataI18n, "TaskCategory"));
            TaskHash = new ConfigHash<Task>(ReadJson(jsonData, "Task"), ReadJson(jsonDataI18n, "Task"));
            DailyTaskHash = new ConfigHash<DailyTask>(ReadJson(jsonData, "DailyTask"), ReadJson(jsonDataI18n, "DailyTask"));
            TimeTaskHash = new ConfigHash<TimeTask>(ReadJson(jsonData, "TimeTask"), ReadJson(jsonDataI18n, "TimeTask"));
            LockedUserFigureHash = new ConfigHash<LockedUserFigure>(ReadJson(jsonData, "LockedUserFigure"));
            UserDataStatisticsCategoryHash = new ConfigHash<UserDataStatisticsCategory>(ReadJson(jsonData, "UserDataStatisticsCategory"), ReadJson(jsonDataI18n, "UserDataStatisticsCategory"));
            CityBoostCategoryHash = new ConfigHash<CityBoostCategory>(ReadJson(jsonData, "CityBoostCategory"), ReadJson(jsonDataI18n, "CityBoostCategory"));
            SignRoundHash = new ConfigHash<SignRound>(ReadJson(jsonData, "SignRound"));
            EventHash = new ConfigHash<Event>(ReadJson(jsonData, "Event"), ReadJson(jsonDataI18n, "Event"));
            EventPointCategoryHash = new ConfigHash<EventPointCategory>(ReadJson(jsonData, "EventPointCategory"), ReadJson(jsonDataI18n, "EventPointCategory"));
            EventPointRuleHash = new ConfigHash<EventPointRule>(ReadJson(jsonData, "EventPointRule"), ReadJson(jsonDataI18n, "EventPointRule"));
            LandHash = new ConfigHash<Land>(ReadJson(jsonData, "Land"));
            AppearanceHash = new ConfigHash<Appearance>(ReadJson(jsonData, "Appearance"));
            BuildingHash = new ConfigHash<Building>(ReadJson(jsonData, "Building"), ReadJson(jsonDataI18n, "Building"));
            StaticBuildingHash = new ConfigHash<StaticBuilding>(ReadJson(jsonData, "StaticBuilding"), ReadJson(jsonDataI18n, "StaticBuilding"));
            CastleUnlockHash = new ConfigHash<CastleUnlock>(ReadJson(jsonData, "CastleUnlock"), ReadJson(jsonDataI18n, "CastleUnlock"));
            CastlePositionHash = new ConfigHash<CastlePosition>(ReadJson(jsonData, "CastlePosition"), ReadJson(jsonDataI18n, "CastlePosition"));
            CastlePositionUnlockHash = new ConfigHash<CastlePositionUnlock>(ReadJson(jsonData, "CastlePositionUnlock"));
            BuildingUpgradeKeyHash = new ConfigHash<BuildingUpgradeKey>(ReadJson(jsonData, "BuildingUpgradeKey"), ReadJson(jsonDataI18n, "BuildingUpgradeKey"));
            TechnologyTypeHash = new ConfigHash<TechnologyType>(ReadJson(jsonData, "TechnologyType"), ReadJson(jsonDataI18n, "TechnologyType"));
            TechnologyHash = new ConfigHash<Technology>(ReadJson(jsonData, "Technology"), ReadJson(jsonDataI18n, "Technology"));
            SoldierHash = new ConfigHash<Soldier>(ReadJson(jsonData, "Soldier"), ReadJson(jsonDataI18n, "Soldier"));
            SoldierCountersHash = new ConfigHash<SoldierCounters>(ReadJson(jsonData, "SoldierCounters"));
            SoldierBuffHash = new ConfigHash<SoldierBuff>(ReadJson(jsonData, "SoldierBuff"));
            HeroHash = new ConfigHash<Hero>(ReadJson(jsonData, "Hero"), ReadJson(jsonDataI18n, "Hero"));
            SkillHash = new ConfigHash<Skill>(ReadJson(jsonData, "Skill"), ReadJson(jsonDataI18n, "Skill"));
            ArmorHash = new ConfigHash<Armor>(ReadJson(jsonData, "Armor"), ReadJson(jsonDataI18n, "Armor"));
            ArmorSuitHash = new ConfigHash<ArmorSuit>(ReadJson(jsonData, "ArmorSuit"), ReadJson(jsonDataI18n, "ArmorSuit"));
            MaterialHash = new ConfigHash<Material>(ReadJson(jsonData, "Material"), ReadJson(jsonDataI18n, "Material"));
            GemHash = new ConfigHash<Gem>(ReadJson(jsonData, "Gem"), ReadJson(jsonDataI18n, "Gem"));
            DragonHash = new ConfigHash<Dragon>(ReadJson(jsonData, "Dragon"), ReadJson(jsonDataI18n, "Dragon"));
            DragonTalentHash = new ConfigHash<DragonTalent>(ReadJson(jsonData, "DragonTalent"), ReadJson(jsonDataI18n, "DragonTalent"));
            DragonAuraHash = new ConfigHash<DragonAura>(ReadJson(jsonData, "DragonAura"), ReadJson(jsonDataI18n, "DragonAura"));
            DragonTributeGoodsHash = new ConfigHash<DragonTributeGoods>(ReadJson(jsonData, "DragonTributeGoods"));
            ChallengeChapterHash = new ConfigHash<ChallengeChapter>(ReadJson(jsonData, "ChallengeChapter"), ReadJson(jsonDataI18n, "ChallengeChapter"));
            ChallengeStageHash = new ConfigHash<ChallengeStage>(ReadJson(jsonData, "ChallengeStage"), ReadJson(jsonDataI18n, "ChallengeStage"));
            TempleHash = new ConfigHash<Temple>(ReadJson(jsonData, "Temple"), ReadJson(jsonDataI18n, "Temple"));
            VassalTitleHash = new ConfigHash<VassalTitle>(ReadJson(jsonData, "VassalTitle"), ReadJson(jsonDataI18n, "VassalTitle"));
            LargessGoodsHash = new ConfigHash<LargessGoods>(ReadJson(jsonData, "LargessGoods"));
            TempleDecreeHash = new ConfigHash<TempleDecree>(ReadJson(jsonData, "TempleDecree"), ReadJson(jsonDataI18n, "TempleDecree"));
            WorldMenuHash = new ConfigHash<WorldMenu>(ReadJson(jsonData, "WorldMenu"));
            MonsterHash = new ConfigHash<Monster>(ReadJson(jsonData, "Monster"), ReadJson(jsonDataI18n, "Monster"));
            WorldResourceNameHash = new ConfigHash<WorldResourceName>(ReadJson(jsonData, "WorldResourceName"), ReadJson(jsonDataI18n, "WorldResourceName"));
            TreasureHash = new ConfigHash<Treasure>(ReadJson(jsonData, "Treasure"), ReadJson(jsonDataI18n, "Treasure"));
            RallyTimeHash = new ConfigHash<RallyTime>(ReadJson(jsonData, "RallyTime"), ReadJson(jsonDataI18n, "RallyTime"));
            MapTypeNameHash = new ConfigHash<MapTypeName>(ReadJson(jsonData, "MapTypeName"), ReadJson(jsonDataI18n, "MapTypeName"));
            UnionPrivilegeHash = new ConfigHash<UnionPrivilege>(ReadJson(jsonData, "UnionPrivilege"), ReadJson(jsonDataI18n, "UnionPrivilege"));
            UnionOfficerBuffHash = new ConfigHash<UnionOfficerBuff>(ReadJson(jsonData, "UnionOfficerBuff"));
            UnionLanguageHash = new ConfigHash<UnionLanguage>(ReadJson(jsonData, "UnionLanguage"), ReadJson(jsonDataI18n, "UnionLanguage"));
            UnionGiftHash = new ConfigHash<UnionGift>(ReadJson(jsonData, "UnionGift"), ReadJson(jsonDataI18n, "UnionGift"));
            UnionBigGiftHash = new ConfigHash<UnionBigGift>(ReadJson(jsonData, "UnionBigGift"), ReadJson(jsonDataI18n, "UnionBigGift"));
            UnionShopHash = new ConfigHash<UnionShop>(ReadJson(jsonData, "UnionShop"));
            BarbarianGoodsHash = new ConfigHash<BarbarianGoods>(ReadJson(jsonData, "BarbarianGoods"), ReadJson(jsonDataI18n, "BarbarianGoods"));
            UnionTechnologyHash = new ConfigHash<UnionTechnology>(ReadJson(jsonData, "UnionTechnology"), ReadJson(jsonDataI18n, "UnionTechnology"));
            UnionCastleBuffHash = new ConfigHash<UnionCastleBuff>(ReadJson(jsonData, "UnionCastleBuff"));
            UnionDailyHash = new ConfigHash<UnionDaily>(ReadJson(jsonData, "UnionDaily"), ReadJson(jsonDataI18n, "UnionDaily"));
            // Purchase, UserBuffStatistics, UserDataStatistics and CityBoost are the
            // ConfigHashList tables here that also receive a localized section.
            PurchaseHashList = new ConfigHashList<Purchase>(ReadJson(jsonData, "Purchase"), ReadJson(jsonDataI18n, "Purchase"));
            TreasurePackHashList = new ConfigHashList<TreasurePack>(ReadJson(jsonData, "TreasurePack"));
            UserBuffStatisticsHashList = new ConfigHashList<UserBuffStatistics>(ReadJson(jsonData, "UserBuffStatistics"), ReadJson(jsonDataI18n, "UserBuffStatistics"));
            TalentUpgradeHashList = new ConfigHashList<TalentUpgrade>(ReadJson(jsonData, "TalentUpgrade"));
            TalentLineHashList = new ConfigHashList<TalentLine>(ReadJson(jsonData, "TalentLine"));
            NobilityUpgradeHashList = new ConfigHashList<NobilityUpgrade>(ReadJson(jsonData, "NobilityUpgrade"));
            NobilityBuffHashList = new ConfigHashList<NobilityBuff>(ReadJson(jsonData, "NobilityBuff"));
            TaskAwardHashList = new ConfigHashList<TaskAward>(ReadJson(jsonData, "TaskAward"));
            TimeTaskResourceAwardHashList = new ConfigHashList<TimeTaskResourceAward>(ReadJson(jsonData, "TimeTaskResourceAward"));
            TimeTaskThingAwardHashList = new ConfigHashList<TimeTaskThingAward>(ReadJson(jsonData, "TimeTaskThingAward"));
            DailyTaskAwardHashList = new ConfigHashList<DailyTaskAward>(ReadJson(jsonData, "DailyTaskAward"));
            UserDataStatisticsHashList = new ConfigHashList<UserDataStatistics>(ReadJson(jsonData, "UserDataStatistics"), ReadJson(jsonDataI18n, "UserDataStatistics"));
            CityBoostHashList = new ConfigHashList<CityBoost>(ReadJson(jsonData, "CityBoost"), ReadJson(jsonDataI18n, "CityBoost"));
            WheelHashList = new ConfigHashList<Wheel>(ReadJson(jsonData, "Wheel"));
            SignRoundAwardHashList = new ConfigHashList<SignRoundAward>(ReadJson(jsonData, "SignRoundAward"));
            EventPointAwardHashList = new ConfigHashList<EventPointAward>(ReadJson(jsonData, "EventPointAward"));
            EventRankAwardHashList = new ConfigHashList<EventRankAward>(ReadJson(jsonData, "EventRankAward"));
            NobilityEventAwardHashList = new ConfigHashList<NobilityEventAward>(ReadJson(jsonData, "NobilityEventAward"));
            CastleFundEventAwardHashList = new ConfigHashList<CastleFundEventAward>(ReadJson(jsonData, "CastleFundEventAward"));
            BuildingUpgradeHashList = new ConfigHashList<BuildingUpgrade>(ReadJson(jsonData, "BuildingUpgrade"));
            CastleUpgradeAwardHashList = new ConfigHashList<CastleUpgradeAward>(ReadJson(jsonData, "CastleUpgradeAward"));
            TechnologyLineHashList = new ConfigHashList<TechnologyLine>(ReadJson(jsonData, "TechnologyLine"));
            TechnologyUpgradeHashList = new ConfigHashList<TechnologyUpgrade>(ReadJson(jsonData, "TechnologyUpgrade"));
            HeroUpgradeHashList = new ConfigHashList<HeroUpgrade>(ReadJson(jsonData, "HeroUpgrade"));
            HeroUpStarHashList = new ConfigHashList<HeroUpStar>(ReadJson(jsonData, "HeroUpStar"));
            HeroUpSubStarHashList = new ConfigHashList<HeroUpSubStar>(ReadJson(jsonData, "HeroUpSubStar"));
            ArmorAddonHashList = new ConfigHashList<ArmorAddon>(ReadJson(jsonData, "ArmorAddon"));
            ArmorForgeHashList = new ConfigHashList<ArmorForge>(ReadJson(jsonData, "ArmorForge"));
            ArmorSuitAddonHashList = new ConfigHashList<ArmorSuitAddon>(ReadJson(jsonData, "ArmorSuitAddon"));
            DragonUpgradeHashList = new ConfigHashList<DragonUpgrade>(ReadJson(jsonData, "DragonUpgrade"));
            DragonAuraUpgradeHashList = new ConfigHashList<DragonAuraUpgrade>(ReadJson(jsonData, "DragonAuraUpgrade"));
            ChallengeStageTroopsHashList = new ConfigHashList<ChallengeStageTroops>(ReadJson(jsonData, "ChallengeStageTroops"));
            TempleOccupationTimeHashList = new ConfigHashList<TempleOccupationTime>(ReadJson(jsonData, "TempleOccupationTime"));
            WorldMonsterHashList = new ConfigHashList<WorldMonster>(ReadJson(jsonData, "WorldMonster"));
            WorldResourceHashList = new ConfigHashList<WorldResource>(ReadJson(jsonData, "WorldResource"));
            WorldResourceDropHashList = new ConfigHashList<WorldResourceDrop>(ReadJson(jsonData, "WorldResourceDrop"));
            UnionFlagHashList = new ConfigHashList<UnionFlag>(ReadJson(jsonData, "UnionFlag"));
            UnionPrivilegePosHashList = new ConfigHashList<UnionPrivilegePos>(ReadJson(jsonData, "UnionPrivilegePos"));
            UnionTechnologyUpgradeHashList = new ConfigHashList<UnionTechnologyUpgrade>(ReadJson(jsonData, "UnionTechnologyUpgrade"));
            // All ConfigList tables read only the main JSON, except WatchTowerUpgrade.
            LockedPackList = new ConfigList<LockedPack>(ReadJson(jsonData, "LockedPack"));
            UserUpgradeList = new ConfigList<UserUpgrade>(ReadJson(jsonData, "UserUpgrade"));
            UserVipLevelList = new ConfigList<UserVipLevel>(ReadJson(jsonData, "UserVipLevel"));
            TimeTaskCastleLevelRateList = new ConfigList<TimeTaskCastleLevelRate>(ReadJson(jsonData, "TimeTaskCastleLevelRate"));
            GoodsNeedWithRankList = new ConfigList<GoodsNeedWithRank>(ReadJson(jsonData, "GoodsNeedWithRank"));
            FuryLastTimeList = new ConfigList<FuryLastTime>(ReadJson(jsonData, "FuryLastTime"));
            CastleUpgradeList = new ConfigList<CastleUpgrade>(ReadJson(jsonData, "CastleUpgrade"));
            ResourceWoodUpgradeList = new ConfigList<ResourceWoodUpgrade>(ReadJson(jsonData, "ResourceWoodUpgrade"));
            ResourceRockUpgradeList = new ConfigList<ResourceRockUpgrade>(ReadJson(jsonData, "ResourceRockUpgrade"));
            ResourceIronUpgradeList = new ConfigList<ResourceIronUpgrade>(ReadJson(jsonData, "ResourceIronUpgrade"));
            ResourceFoodUpgradeList = new ConfigList<ResourceFoodUpgrade>(ReadJson(jsonData, "ResourceFoodUpgrade"));
            ResourceCrystalUpgradeList = new ConfigList<ResourceCrystalUpgrade>(ReadJson(jsonData, "ResourceCrystalUpgrade"));
            AcademyUpgradeList = new ConfigList<AcademyUpgrade>(ReadJson(jsonData, "AcademyUpgrade"));
            BarrackUpgradeList = new ConfigList<BarrackUpgrade>(ReadJson(jsonData, "BarrackUpgrade"));
            BlacksmithUpgradeList = new ConfigList<BlacksmithUpgrade>(ReadJson(jsonData, "BlacksmithUpgrade"));
            HospitalUpgradeList = new ConfigList<HospitalUpgrade>(ReadJson(jsonData, "HospitalUpgrade"));
            WarehouseUpgradeList = new ConfigList<WarehouseUpgrade>(ReadJson(jsonData, "WarehouseUpgrade"));
            WallUpgradeList = new ConfigList<WallUpgrade>(ReadJson(jsonData, "WallUpgrade"));
            BatteryUpgradeList = new ConfigList<BatteryUpgrade>(ReadJson(jsonData, "BatteryUpgrade"));
            AltarUpgradeList = new ConfigList<AltarUpgrade>(ReadJson(jsonData, "AltarUpgrade"));
            EmbassyUpgradeList = new ConfigList<EmbassyUpgrade>(ReadJson(jsonData, "EmbassyUpgrade"));
            MassUpgradeList = new ConfigList<MassUpgrade>(ReadJson(jsonData, "MassUpgrade"));
            PrisonUpgradeList = new ConfigList<PrisonUpgrade>(ReadJson(jsonData, "PrisonUpgrade"));
            // The only ConfigList in Read given a localized section as well.
            WatchTowerUpgradeList = new ConfigList<WatchTowerUpgrade>(ReadJson(jsonData, "WatchTowerUpgrade"), ReadJson(jsonDataI18n, "WatchTowerUpgrade"));
            TechnologyRecommendList = new ConfigList<TechnologyRecommend>(ReadJson(jsonData, "TechnologyRecommend"));
            NormalHeroProbabilityList = new ConfigList<NormalHeroProbability>(ReadJson(jsonData, "NormalHeroProbability"));
            AdvanceHeroProbabilityList = new ConfigList<AdvanceHeroProbability>(ReadJson(jsonData, "AdvanceHeroProbability"));
            SkillUnlockList = new ConfigList<SkillUnlock>(ReadJson(jsonData, "SkillUnlock"));
            DragonAuraUnlockList = new ConfigList<DragonAuraUnlock>(ReadJson(jsonData, "DragonAuraUnlock"));
            ResourceDistributionList = new ConfigList<ResourceDistribution>(ReadJson(jsonData, "ResourceDistribution"));
            MonsterRefreshList = new ConfigList<MonsterRefresh>(ReadJson(jsonData, "MonsterRefresh"));
            WorldMonsterUnlockList = new ConfigList<WorldMonsterUnlock>(ReadJson(jsonData, "WorldMonsterUnlock"));
            WorldMonsterAwardProbabilityList = new ConfigList<WorldMonsterAwardProbability>(ReadJson(jsonData, "WorldMonsterAwardProbability"));
            UnionGiftLevelList = new ConfigList<UnionGiftLevel>(ReadJson(jsonData, "UnionGiftLevel"));
            UnionTechnologyStageUnlockList = new ConfigList<UnionTechnologyStageUnlock>(ReadJson(jsonData, "UnionTechnologyStageUnlock"));
            UnionCastleLevelList = new ConfigList<UnionCastleLevel>(ReadJson(jsonData, "UnionCastleLevel"));
            VortexList = new ConfigList<Vortex>(ReadJson(jsonData, "Vortex"));
        }

        /// <summary>
        /// Rebuilds every derived dictionary from the current tables. Each Init method allocates
        /// its dictionaries anew, so calling this again after a second Read leaves no entries from
        /// the earlier data. The order is independent except that all steps need Read to have run
        /// on Inst.
        /// </summary>
        public void InitCustom()
        {
            InitLand();
            InitUserUpgrade();
            InitGoods();
            InitSoldiers();
            InitHeros();
            InitTechnologyTypes();
            InitMaterialAndGem();
            InitArmors();
            InitEvents();
            InitChallenges();
        }

        /// <summary>
        /// For example, land A with AllowBuildings "b1,b2" and Priority 2 plus land B with "b1" and
        /// Priority 1 give b1 → [B, A] and b2 → [A].
        /// </summary>
        private void InitLand()
        {
            landBuildingDict = new Dictionary<string, List<string>>();
            // landBuildingDict
            foreach (Land land in Inst.LandHash.Values())
            {
                // AllowBuildings must be non-null. Entries are not trimmed, so "b1, b2" yields the
                // key " b2". An empty AllowBuildings yields one empty-string key, because Split
                // returns a single empty element.
                string[] buildings = land.AllowBuildings.Split(',');
                foreach (string building in buildings)
                {
                    List<string> lands;
                    if (landBuildingDict.TryGetValue(building, out lands))
                    {
                        lands.Add(land.Id);
                    }
                    else
                    {
                        lands = new List<string>();
                        lands.Add(land.Id);
                        landBuildingDict[building] = lands;
                    }
                }
            }
            // Sorting after grouping puts each list in ascending land Priority. List.Sort is not
            // stable, so lands with equal Priority can come out in either order.
            foreach (List<string> lands in landBuildingDict.Values)
            {
                lands.Sort(delegate (string l1, string l2)
                {
                    return Inst.LandHash[l1].Priority.CompareTo(Inst.LandHash[l2].Priority);
                });
            }
        }

        /// <summary>
        /// Entry i of UserUpgradeList is treated as level i + 1, and runs of equal AttackValue are
        /// collapsed into a range. For example, values 5, 5, 10 give "5%" → "1~2" and "10%" → "3".
        /// </summary>
        private void InitUserUpgrade()
        {
            // prisonerAtkBoostDict
            prisonerAtkBoostDict = new Dictionary<string, string>();
            int minLv = 1;
            int maxLv = 1;
            for (int i = 0; i < Inst.UserUpgradeList.Array.Count; i++)
            {
                // Because i + 1 only grows, minLv keeps the start of the current run and maxLv
                // moves to the current level.
                minLv = Mathf.Min(i + 1, minLv);
                maxLv = Mathf.Max(i + 1, maxLv);
                UserUpgrade userUpgrade = Inst.UserUpgradeList[i];
                string boost = userUpgrade.AttackValue + "%";
                // A boost string not seen before starts a new run at this level. A value seen
                // earlier, even if other values came between, extends the current run instead. So
                // 5, 10, 5 ends with "5%" → "2~3", overwriting the earlier "1".
                if (!prisonerAtkBoostDict.ContainsKey(boost))
                {
                    minLv = i + 1;
                    maxLv = i + 1;
                }
                // A single-level run is written as the bare level. A longer run is written as
                // "min~max", and each later level of the run overwrites the entry.
                if (minLv == maxLv)
                {
                    prisonerAtkBoostDict[boost] = minLv.ToString();
                }
                else
                {
                    prisonerAtkBoostDict[boost] = minLv + "~" + maxLv;
                }

            }
        }

        /// <summary>
        /// Sorts every goods into the resource, speedup and chest lists, then stores them under
        /// fixed keys. A goods can appear in both a resource list and an indirect-use list, because
        /// the two checks are independent.
        /// </summary>
        private void InitGoods()
        {
            // resourceGoodsDict, speedUpGoodsDict, chestGoodsDict, lockedPackGoodsDict
            resourceGoodsDict = new Dictionary<string, List<Goods>>();
            speedUpGoodsDict = new Dictionary<string, List<Goods>>();
            chestGoodsDict = new Dictionary<string, List<Goods>>();
            lockedPackGoodsDict = new Dictionary<string, string>();
            List<Goods> foodGoodsList = new List<Goods>();
            List<Goods> woodGoodsList = new List<Goods>();
            List<Goods> rockGoodsList = new List<Goods>();
            List<Goods> ironGoodsList = new List<Goods>();
            List<Goods> crystalGoodsList = new List<Goods>();
            List<Goods> speedUpGoodsList = new List<Goods>();
            List<Goods> unSuitMaterialChest = new List<Goods>();
            List<Goods> suitMaterialChest = new List<Goods>();
            List<Goods> gemChest = new List<Goods>();
            List<Goods> jewelryChest = new List<Goods>();
            foreach (Goods goods in Inst.GoodsHash.Values())
            {
                // Only DirectUseType "thing" counts, with an ordinal, case-sensitive match. The
                // EffectHash is then compared with each of the five resource ids in turn, and a
                // goods matching none of them is not stored in resourceGoodsDict.
                if (!string.IsNullOrEmpty(goods.DirectUseType) && goods.DirectUseType.Equals("thing") && !string.IsNullOrEmpty(goods.EffectHash))
                {
                    if (goods.EffectHash.Equals(Inst.ResourceIds.FoodId))
                    {
                        foodGoodsList.Add(goods);
                    }
                    else if (goods.EffectHash.Equals(Inst.ResourceIds.WoodId))
                    {
                        woodGoodsList.Add(goods);
                    }
                    else if (goods.EffectHash.Equals(Inst.ResourceIds.RockId))
                    {
                        rockGoodsList.Add(goods);
                    }
                    else if (goods.EffectHash.Equals(Inst.ResourceIds.IronId))
                    {
                        ironGoodsList.Add(goods);
                    }
                    else if (goods.EffectHash.Equals(Inst.ResourceIds.CrystalId))
                    {
                        crystalGoodsList.Add(goods);
                    }
                }
                // IndirectUseType is matched exactly against five names. Goods with any other
                // value are skipped here.
                if (!string.IsNullOrEmpty(goods.IndirectUseType))
                {
                    if (goods.IndirectUseType.Equals("speedup"))
                    {
                        speedUpGoodsList.Add(goods);
                    }
                    else if (goods.IndirectUseType.Equals("unSuitMaterialChest"))
                    {
                        unSuitMaterialChest.Add(goods);
                    }
                    else if (goods.IndirectUseType.Equals("suitMaterialChest"))
                    {
                        suitMaterialChest.Add(goods);
                    }
                    else if (goods.IndirectUseType.Equals("gemChest"))
                    {
                        gemChest.Add(goods);
                    }
                    else if (goods.IndirectUseType.Equals("jewelryChest"))
                    {
                        jewelryChest.Add(goods);
                    }
                }
            }
            // Dictionary.Add throws on a repeated key, so each non-empty PackGoodsId must occur
            // once in LockedPackList. Packs with a null or empty PackGoodsId are left out.
            foreach (LockedPack lockedPack in Inst.LockedPackList.Array)
            {
                if(!string.IsNullOrEmpty(lockedPack.PackGoodsId))
                {
                    lockedPackGoodsDict.Add(lockedPack.PackGoodsId, lockedPack.KeyGoodsId);
                }
            }
            // Writing all five keys here makes every resource id present, even with an empty list.
            // If two resource ids were equal, the later assignment would replace the earlier list.
            resourceGoodsDict[Inst.ResourceIds.FoodId] = foodGoodsList;
            resourceGoodsDict[Inst.ResourceIds.WoodId] = woodGoodsList;
            resourceGoodsDict[Inst.ResourceIds.RockId] = rockGoodsList;
            resourceGoodsDict[Inst.ResourceIds.IronId] = ironGoodsList;
            resourceGoodsDict[Inst.ResourceIds.CrystalId] = crystalGoodsList;
            // Sorts in descending EffectValue, and a null EffectValue counts as 0. For example,
            // 300, null and 60 end up as [300, 60, null].
            speedUpGoodsList.Sort(delegate (Goods a, Goods b)
            {
                int aEffectValue = a.EffectValue ?? 0;
                int bEffectValue = b.EffectValue ?? 0;
                return bEffectValue - aEffectValue;
            });
            speedUpGoodsDict["speedup"] = speedUpGoodsList;
            chestGoodsDict["unSuitMaterialChest"] = unSuitMaterialChest;
            chestGoodsDict["suitMaterialChest"] = suitMaterialChest;
            chestGoodsDict["gemChest"] = gemChest;
            chestGoodsDict["jewelryChest"] = jewelryChest;
        }

        /// <summary>
        /// Buckets soldiers by Type, then orders each bucket by Star so index 0 has the lowest
        /// Star.
        /// </summary>
        private void InitSoldiers()
        {
            // soldiers
            soldierTypeDict = new Dictionary<string, List<Soldier>>();
            List<Soldier> infantrys = new List<Soldier>();
            List<Soldier> cavalrys = new List<Soldier>();
            List<Soldier> masters = new List<Soldier>();
            List<Soldier> siges = new List<Soldier>();
            foreach (Soldier soldier in Inst.SoldierHash.Values())
            {
                // Type must be non-null, because Equals is called on it. Values other than the
                // four names are ignored.
                if (soldier.Type.Equals("infantry"))
                {
                    infantrys.Add(soldier);
                }
                else if (soldier.Type.Equals("cavalry"))
                {
                    cavalrys.Add(soldier);
                }
                else if (soldier.Type.Equals("master"))
                {
                    masters.Add(soldier);
                }
                else if (soldier.Type.Equals("siege"))
                {
                    siges.Add(soldier);
                }
            }
            // The four sorts are the same ascending Star comparison. List.Sort is not stable, so
            // soldiers with equal Star keep no fixed order.
            infantrys.Sort(delegate (Soldier a, Soldier b)
            {
                return a.Star.CompareTo(b.Star);
            });
            cavalrys.Sort(delegate (Soldier a, Soldier b)
            {
                return a.Star.CompareTo(b.Star);
            });
            masters.Sort(delegate (Soldier a, Soldier b)
            {
                return a.Star.CompareTo(b.Star);
            });
            siges.Sort(delegate (Soldier a, Soldier b)
            {
                return a.Star.CompareTo(b.Star);
            });
            // All four keys are set even when a bucket is empty, so lookups by these names find a
            // list.
            soldierTypeDict["infantry"] = infantrys;
            soldierTypeDict["cavalry"] = cavalrys;
            soldierTypeDict["master"] = masters;
            soldierTypeDict["siege"] = siges;
        }

        /// <summary>
        /// Builds the per-hero skill lists, then the reverse map from buff id to skill.
        /// </summary>
        private void InitHeros()
        {
            // skills
            heroSkillsDict = new Dictionary<string, List<string>>();
            foreach (Hero hero in Inst.HeroHash.Values())
            {
                List<string> skillList = new List<string>();
                // The first element is always SkillId, even when it is null or empty.
                // UnlockSkillIds "s2,s3" with SkillId "s1" gives [s1, s2, s3].
                skillList.Add(hero.SkillId);
                if (!string.IsNullOrEmpty(hero.UnlockSkillIds))
                {
                    string[] unlockSkillArray = hero.UnlockSkillIds.Split(',');
                    foreach (string unlockSkill in unlockSkillArray)
                    {
                        skillList.Add(unlockSkill);
                    }
                }
                heroSkillsDict[hero.Id] = skillList;
            }
            // buffToSkillDict
            buffToSkillDict = new Dictionary<string, Skill>();
            // Buffs must be non-null for Split. An empty Buffs adds an empty-string key.
            foreach (Skill skill in Inst.SkillHash.Values())
            {
                string[] buffIds = skill.Buffs.Split(',');
                foreach (string buffId in buffIds)
                {
                    Skill temp;
                    // Whether the buff id is new or already mapped, it ends up pointing to the
                    // current skill. The last skill in SkillHash.Values() order that lists the
                    // buff wins.
                    buffToSkillDict.TryGetValue(buffId, out temp);
                    if (temp != null)
                    {
                        buffToSkillDict[buffId] = skill;
                    }
                    else
                    {
                        buffToSkillDict.Add(buffId, skill);
                    }
                }
            }
        }

        /// <summary>
        /// For each ConfigHashList group, every tech id in every line's TechIds is mapped to the
        /// group key. For example, group "k1" with TechIds "a,0,b" gives a → k1 and b → k1.
        /// </summary>
        private void InitTechnologyTypes()
        {
            // technologyTypeDict
            technologyTypeDict = new Dictionary<string, string>();
            foreach (KeyValuePair<string, ConfigList<TechnologyLine>> pair in Inst.TechnologyLineHashList.ListDict)
            {
                foreach (TechnologyLine technologyLine in pair.Value.Array)
                {
                    if (!string.IsNullOrEmpty(technologyLine.TechIds))
                    {
                        string[] techIds = technologyLine.TechIds.Split(',');
                        foreach (string techId in techIds)
                        {
                            // The entry "0" is skipped. A tech id listed under several groups
                            // keeps the group visited last.
                            if (!techId.Equals("0"))
                            {
                                technologyTypeDict[techId] = pair.Key;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds two reverse maps from the next-id fields, so the material or gem that names a
        /// given id can be found by that id. Items with an empty next id are left out.
        /// </summary>
        private void InitMaterialAndGem()
        {
            // nextGemDict, nextMaterialDict
            nextMaterialDict = new Dictionary<string, Material>();
            foreach (Material material in Inst.MaterialHash.Values())
            {
                if (!string.IsNullOrEmpty(material.NextMaterial))
                {
                    // If two materials name the same NextMaterial, the one enumerated later
                    // replaces the earlier one.
                    nextMaterialDict[material.NextMaterial] = material;
                }
            }
            nextGemDict = new Dictionary<string, Gem>();
            foreach (Gem gem in Inst.GemHash.Values())
            {
                if (!string.IsNullOrEmpty(gem.NextGemId))
                {
                    // As with materials, the last gem enumerated for a NextGemId wins.
                    nextGemDict[gem.NextGemId] = gem;
                }
            }
        }

        /// <summary>
        /// Copies the armors into a list sorted by Id before grouping, so every group list and the
        /// nextArmorDict winner follow Id order rather than ArmorHash enumeration order.
        /// </summary>
        private void InitArmors()
        {
            armorPartListDict = new Dictionary<string, List<Armor>>();
            armorSuitListDict = new Dictionary<string, List<Armor>>();
            armorQualityListDict = new Dictionary<string, List<Armor>>();
            nextArmorDict = new Dictionary<string, Armor>();
            List<Armor> armorList = new List<Armor>();
            foreach (Armor armor in Inst.ArmorHash.Values())
            {
                armorList.Add(armor);
            }
            // string.Compare with two arguments uses the current culture's rules, so the Id order
            // can depend on the device culture.
            armorList.Sort(delegate (Armor a, Armor b)
            {
                return string.Compare(a.Id, b.Id);
            });
            foreach (Armor armor in armorList)
            {
                if (!string.IsNullOrEmpty(armor.ForgeArmor))
                {
                    // With Id order, an ForgeArmor shared by several armors ends with the one of
                    // greatest Id. For example, a1 and a2 both naming "a9" give
                    // nextArmorDict["a9"] = a2.
                    nextArmorDict[armor.ForgeArmor] = armor;
                }
                List<Armor> partList;
                // Position is used as a dictionary key, so it must be non-null. Every armor joins
                // exactly one part list.
                if (armorPartListDict.TryGetValue(armor.Position, out partList))
                {
                    partList.Add(armor);
                }
                else
                {
                    partList = new List<Armor>();
                    partList.Add(armor);
                    armorPartListDict[armor.Position] = partList;
                }
                // Armors without a SuitId are not in any suit list.
                if (!string.IsNullOrEmpty(armor.SuitId))
                {
                    List<Armor> suitList;
                    if (armorSuitListDict.TryGetValue(armor.SuitId, out suitList))
                    {
                        suitList.Add(armor);
                    }
                    else
                    {
                        suitList = new List<Armor>();
                        suitList.Add(armor);
                        armorSuitListDict[armor.SuitId] = suitList;
                    }
                }
                List<Armor> qualityList;
                // Quality is a dictionary key, so it must be non-null. Every armor joins exactly
                // one quality list.
                if (armorQualityListDict.TryGetValue(armor.Quality, out qualityList))
                {
                    qualityList.Add(armor);
                }
                else
                {
                    qualityList = new List<Armor>();
                    qualityList.Add(armor);
                    armorQualityListDict[armor.Quality] = qualityList;
                }
            }
        }

        /// <summary>
        /// Groups each event key's point awards by CastleLevel and rank awards by StartCastleLevel,
        /// keeping each award's order from its source Array within a level.
        /// </summary>
        private void InitEvents()
        {
            // pointAward
            pointAwardListDict = new Dictionary<string, Dictionary<int, List<EventPointAward>>>();
            foreach (string key in Inst.EventPointAwardHashList.Keys())
            {
                Dictionary<int, List<EventPointAward>> eventPointAwardListDict = new Dictionary<int, List<EventPointAward>>();
                foreach (EventPointAward award in Inst.EventPointAwardHashList[key].Array)
                {
                    List<EventPointAward> awards;
                    // For example, awards under key "e1" with CastleLevel 5, 5 and 10 give {5:
                    // [first, second], 10: [third]}.
                    if (eventPointAwardListDict.TryGetValue(award.CastleLevel, out awards))
                    {
                        awards.Add(award);
                    }
                    else
                    {
                        awards = new List<EventPointAward>();
                        awards.Add(award);
                        eventPointAwardListDict[award.CastleLevel] = awards;
                    }
                }
                pointAwardListDict[key] = eventPointAwardListDict;
            }
            // rankAward
            rankAwardListDict = new Dictionary<string, Dictionary<int, List<EventRankAward>>>();
            foreach (string key in Inst.EventRankAwardHashList.Keys())
            {
                Dictionary<int, List<EventRankAward>> eventRankAwardListDict = new Dictionary<int, List<EventRankAward>>();
                foreach (EventRankAward award in Inst.EventRankAwardHashList[key].Array)
                {
                    List<EventRankAward> awards;
                    // Rank awards are grouped by their starting castle level only. Other fields of
                    // EventRankAward play no part in the grouping.
                    if (eventRankAwardListDict.TryGetValue(award.StartCastleLevel, out awards))
                    {
                        awards.Add(award);
                    }
                    else
                    {
                        awards = new List<EventRankAward>();
                        awards.Add(award);
                        eventRankAwardListDict[award.StartCastleLevel] = awards;
                    }
                }
                rankAwardListDict[key] = eventRankAwardListDict;
            }
        }

        /// <summary>
        /// Follows the stage chain from Constants.ChallengeInitialStageId and groups the visited
        /// stages by Chapter. For example, s1 (ch1) → s2 (ch1) → s3 (ch2) → "" gives {ch1: [s1,
        /// s2], ch2: [s3]}.
        /// </summary>
        private void InitChallenges() {
            challengeChapterDict = new Dictionary<string, List<ChallengeStage>>();
            string stage = Constants.ChallengeInitialStageId;
            // The walk ends only at a null or empty id, so the chain must end with an empty
            // NextStage. A NextStage that points back to an earlier stage keeps this loop running.
            // Stages that cannot be reached from the initial id are left out.
            while (!string.IsNullOrEmpty(stage))
            {
                ChallengeStage challengeStage = ChallengeStageHash[stage];
                string chapter = challengeStage.Chapter;
                List<ChallengeStage> challengeStages;
                // A chapter's list is created the first time one of its stages is reached. Stages
                // of one chapter that are not consecutive in the chain still share one list, in
                // visit order.
                if (!challengeChapterDict.TryGetValue(chapter, out challengeStages))
                {
                    challengeStages = new List<ChallengeStage>();
                    challengeChapterDict[chapter] = challengeStages;
                }
            challengeStages.Add(challengeStage);
                // Advancing here means each stage is visited at most once along a chain that does
                // not loop.
                stage = challengeStage.NextStage;
            }
        }
    }
}
