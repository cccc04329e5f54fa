/*
 * Turns one JSON object into a fixed set of typed tuning values. The constructor passes its
 * JsonData straight to _init. For each value, _init calls one of three ConvertUtils readers with a
 * string key, picking the reader that matches the property type (int, float or string), and stores
 * the result in a property with a private setter. No state is shared outside the instance. Once
 * the constructor returns, code outside the class can only read the values.
 */
#region Using

using LitJson;

#endregion


// ReSharper disable InconsistentNaming
namespace config
{
    /// <summary>
    /// Game-wide tuning values: the single object under "Constants" in the config document.
    /// </summary>
    public sealed class Constants : BaseConfig
    {
        /// <summary>
        /// All reading happens during construction, so outside code never holds an instance whose
        /// properties have not gone through _init. The constructor has no try or catch, so anything
        /// a reader throws on a bad document propagates out of this constructor and no instance is
        /// produced.
        /// </summary>
        public Constants(JsonData jsonData)
        {
            // _init is the only place in the class that writes these properties. Calling it a
            // second time would overwrite every value, but nothing in the class does so.
            _init(jsonData);
        }

        /// <summary>
        /// Every property below is public to read and private to write, so after construction only
        /// code inside this class could change a value. They are listed in the same order as the
        /// reads in _init, which makes it easy to check each property against its key.
        /// </summary>
        public int ActiveAltarTime { get; private set; }
        public int AdvMktRefreshAddDiamond { get; private set; }
        public int AdvMktRefreshInitialDiamondTimes { get; private set; }
        public int AdvMktRefreshMaxTimes { get; private set; }
        public int AfkAwardFullTime { get; private set; }
        public int AlertFilterOpenLevel { get; private set; }
        public int AttackEvilDragonArrowNumber { get; private set; }
        public int BarbarianGoodsInitialField { get; private set; }
        public int BattleOneRoundTime { get; private set; }
        public int BuildingQueueNum { get; private set; }
        public int BuyExtraBuildingQueueDiamond { get; private set; }
        public int BuyExtraBuildingQueueTime { get; private set; }
        public int CallHeroMaxLuck { get; private set; }
        public int CaptureMinCastleLevel { get; private set; }
        /// <summary>
        /// Kept as the raw string from the document. This class does not parse it or check that it
        /// refers to any existing entry.
        /// </summary>
        public string ChallengeInitialStageId { get; private set; }
        public int ChangeUnionFlagDiamond { get; private set; }
        public int CreateUnionCastleNeedMember { get; private set; }
        public int CreateUnionCastleNeedPower { get; private set; }
        /// <summary>
        /// Stored as a float while the neighbouring diamond amounts are ints. When C# compares or
        /// combines it with an int, the int is promoted to float; for example, a document value of
        /// 500 is held as 500f.
        /// </summary>
        public float CreateUnionDiamond { get; private set; }
        public int DangerAreaMinLevel { get; private set; }
        public int DonationIncreaseDiamond { get; private set; }
        public int DonationInitialDiamond { get; private set; }
        public int DonationRecoverTime { get; private set; }
        public int DonationResetDiamond { get; private set; }
        public int DonationResourceTimes { get; private set; }
        public int DonationUnionCoins { get; private set; }
        public int EditUnionNameAndTagDiamond { get; private set; }
        public int EvilDragonFreeTimes { get; private set; }
        public int FindMailPageNumber { get; private set; }
        public string FirstCallHero { get; private set; }
        public int FirstEnterUnionDiamond { get; private set; }
        /// <summary>
        /// A float, so a fractional document value such as 0.25 is held as given rather than being
        /// forced to a whole number.
        /// </summary>
        public float FuryInitialATKRate { get; private set; }
        public int GemOpenLevel { get; private set; }
        public float HealResourceRate { get; private set; }
        public int HealTimeRate { get; private set; }
        /// <summary>
        /// The four hero rates are read independently as floats. _init does not check that they add
        /// up to any total or lie within a range, so a document giving 0.5, 0.3, 0.15, 0.05 and one
        /// giving 5, 3, 1.5, 0.5 both load unchanged.
        /// </summary>
        public float HeroBlueRate { get; private set; }
        public float HeroGoldRate { get; private set; }
        public float HeroGreenRate { get; private set; }
        public float HeroPurpleRate { get; private set; }
        public int HuntBatterDamageBonus { get; private set; }
        public int HuntBatterIncreaseDamageBonus { get; private set; }
        public int HuntBatterInitialDamageBonus { get; private set; }
        public int HuntBatterLastTime { get; private set; }
        public int HuntBatterTimes { get; private set; }
        public int HuntOriginalStamina { get; private set; }
        /// <summary>
        /// InitHero and InitNobility are raw strings. No id in this class is resolved against
        /// another table here.
        /// </summary>
        public string InitHero { get; private set; }
        public string InitNobility { get; private set; }
        public string InitialUnionBigGift { get; private set; }
        public int InteriorTaskOriginNumber { get; private set; }
        public int KillMinCastleLevel { get; private set; }
        public int LuckCallHeroVip { get; private set; }
        public float MarchTimeRate { get; private set; }
        /// <summary>
        /// Stored as a float. Code that needs a whole count has to convert it, and an explicit
        /// (int) cast in C# truncates toward zero, so 3.9 becomes 3.
        /// </summary>
        public float MarketThingNumber { get; private set; }
        public int MaxBookmarkNumber { get; private set; }
        public int MaxBookmarkTitleLength { get; private set; }
        public int MaxDonationDiamond { get; private set; }
        public int MaxKingdomAnnouncementLength { get; private set; }
        public int MaxMailContentLength { get; private set; }
        public int MaxMailTitleLength { get; private set; }
        /// <summary>
        /// A float, unlike the integer limits around it, so a distance such as 12.5 keeps its
        /// fraction.
        /// </summary>
        public float MaxMarchDistance { get; private set; }
        public int MaxUnionAnnouncementLength { get; private set; }
        public int MaxUnionDiplomacyLength { get; private set; }
        public int MaxUnionGiftNumber { get; private set; }
        public int MaxUnionIntroLength { get; private set; }
        public int MaxUnionNameLength { get; private set; }
        public int MaxUnionTagLength { get; private set; }
        public int MaxUserNameLength { get; private set; }
        public string MilitaryBuffCategoryId { get; private set; }
        public int MinRansom { get; private set; }
        public int MinResourceTime { get; private set; }
        /// <summary>
        /// Each minimum length is read separately from its maximum counterpart. Nothing here checks
        /// that minimum is not greater than maximum, so a document with minUnionNameLength 10 and
        /// maxUnionNameLength 3 loads without error.
        /// </summary>
        public int MinUnionNameLength { get; private set; }
        public int MinUnionTagLength { get; private set; }
        public int MinUserNameLength { get; private set; }
        public int NormalCallCoolDown { get; private set; }
        public int NormalCallTimes { get; private set; }
        public int NoviceCastleLevel { get; private set; }
        public int NoviceTeleportExpiredTime { get; private set; }
        public int OnlinePackCritFrequency { get; private set; }
        public int OnlinePackCritRate { get; private set; }
        public int OriginalStaminaRecover { get; private set; }
        /// <summary>
        /// Held as a raw string, like the other id-style values. This class does not check its
        /// content.
        /// </summary>
        public string PowerId { get; private set; }
        public int RallyNoUnionCastleLimit { get; private set; }
        public int RallyPlayerNum { get; private set; }
        public int RansomTax { get; private set; }
        public int RefreshAdvanceMarketCoolDown { get; private set; }
        public int RefreshAdvanceMarketDiamond { get; private set; }
        public int RefreshMarketCoolDown { get; private set; }
        public int ReinforcePlayerNum { get; private set; }
        public int ResourceFullTime { get; private set; }
        public int ResourceNeedExpiredTime { get; private set; }
        public int RoleSuicideTime { get; private set; }
        public int ScoreDiamond { get; private set; }
        public float ScoutTimeRate { get; private set; }
        public int SearchUnionPageNumber { get; private set; }
        public int ShareUnionCoolDown { get; private set; }
        public int ShowNPCTipCastleLevel { get; private set; }
        public string SignInitialRound { get; private set; }
        /// <summary>
        /// The five stop-return ratios are ints. If a caller divides one of them by another int, C#
        /// integer division truncates, so 50 / 100 yields 0 unless one side is made floating point
        /// first.
        /// </summary>
        public int StopBuildReturnRatio { get; private set; }
        public int StopForgeReturnRatio { get; private set; }
        public int StopHealReturnRatio { get; private set; }
        public int StopRecruitReturnRatio { get; private set; }
        public int StopResearchReturnRatio { get; private set; }
        public int SummonNeedFragmentNum { get; private set; }
        public int SummonVortexPoint { get; private set; }
        public int TimeTaskCoolDown { get; private set; }
        public float TransportTimeRate { get; private set; }
        public int UnionBigGiftKeyEnergy { get; private set; }
        /// <summary>
        /// Callers use this property name as written. Renaming it does not touch the key string in
        /// _init, so property and key have to be changed separately.
        /// </summary>
        public int UnionCastleHeatlh { get; private set; }
        public int UnionCastleReinforcePlayers { get; private set; }
        public int UnionHelpUnionCoins { get; private set; }
        public int UnionHelpUnionCoinsLimit { get; private set; }
        public int UnionTaskOriginNumber { get; private set; }
        public int WallRepairHourRate { get; private set; }
        public int WheelBatchNeedCoins { get; private set; }
        public int WheelBatchTimes { get; private set; }
        public int WheelRefreshAddDiamond { get; private set; }
        public int WheelRefreshInitialDiamond { get; private set; }
        public int WorshipCastleLimit { get; private set; }

        /// <summary>
        /// Each key is the property name in camelCase; a missing key reads as 0 or "".
        /// </summary>
        private void _init(JsonData jsonData)
        {
            // Each line passes a key and the whole object, and no line reads another property.
            // Adding a value therefore needs only a matching property above and the reader that
            // fits its type.
            ActiveAltarTime = ConvertUtils.GetDictIntNotNull("activeAltarTime", jsonData);
            AdvMktRefreshAddDiamond = ConvertUtils.GetDictIntNotNull("advMktRefreshAddDiamond", jsonData);
            AdvMktRefreshInitialDiamondTimes = ConvertUtils.GetDictIntNotNull("advMktRefreshInitialDiamondTimes", jsonData);
            AdvMktRefreshMaxTimes = ConvertUtils.GetDictIntNotNull("advMktRefreshMaxTimes", jsonData);
            AfkAwardFullTime = ConvertUtils.GetDictIntNotNull("afkAwardFullTime", jsonData);
            AlertFilterOpenLevel = ConvertUtils.GetDictIntNotNull("alertFilterOpenLevel", jsonData);
            AttackEvilDragonArrowNumber = ConvertUtils.GetDictIntNotNull("attackEvilDragonArrowNumber", jsonData);
            BarbarianGoodsInitialField = ConvertUtils.GetDictIntNotNull("barbarianGoodsInitialField", jsonData);
            BattleOneRoundTime = ConvertUtils.GetDictIntNotNull("battleOneRoundTime", jsonData);
            BuildingQueueNum = ConvertUtils.GetDictIntNotNull("buildingQueueNum", jsonData);
            BuyExtraBuildingQueueDiamond = ConvertUtils.GetDictIntNotNull("buyExtraBuildingQueueDiamond", jsonData);
            BuyExtraBuildingQueueTime = ConvertUtils.GetDictIntNotNull("buyExtraBuildingQueueTime", jsonData);
            CallHeroMaxLuck = ConvertUtils.GetDictIntNotNull("callHeroMaxLuck", jsonData);
            CaptureMinCastleLevel = ConvertUtils.GetDictIntNotNull("captureMinCastleLevel", jsonData);
            // String properties use GetDictStringNotNull. A property declared string needs this
            // reader, because assigning the int or float readers' results to it would not compile.
            ChallengeInitialStageId = ConvertUtils.GetDictStringNotNull("challengeInitialStageId", jsonData);
            ChangeUnionFlagDiamond = ConvertUtils.GetDictIntNotNull("changeUnionFlagDiamond", jsonData);
            CreateUnionCastleNeedMember = ConvertUtils.GetDictIntNotNull("createUnionCastleNeedMember", jsonData);
            CreateUnionCastleNeedPower = ConvertUtils.GetDictIntNotNull("createUnionCastleNeedPower", jsonData);
            // Float properties use GetDictFloatNotNull. If a property changes from int to float
            // but its line still calls GetDictIntNotNull, the code still compiles because C#
            // converts int to float implicitly, yet the value stays whatever the int reader
            // returned. The reverse change, from float to int, does not compile.
            CreateUnionDiamond = ConvertUtils.GetDictFloatNotNull("createUnionDiamond", jsonData);
            DangerAreaMinLevel = ConvertUtils.GetDictIntNotNull("dangerAreaMinLevel", jsonData);
            DonationIncreaseDiamond = ConvertUtils.GetDictIntNotNull("donationIncreaseDiamond", jsonData);
            DonationInitialDiamond = ConvertUtils.GetDictIntNotNull("donationInitialDiamond", jsonData);
            DonationRecoverTime = ConvertUtils.GetDictIntNotNull("donationRecoverTime", jsonData);
            DonationResetDiamond = ConvertUtils.GetDictIntNotNull("donationResetDiamond", jsonData);
            DonationResourceTimes = ConvertUtils.GetDictIntNotNull("donationResourceTimes", jsonData);
            DonationUnionCoins = ConvertUtils.GetDictIntNotNull("donationUnionCoins", jsonData);
            EditUnionNameAndTagDiamond = ConvertUtils.GetDictIntNotNull("editUnionNameAndTagDiamond", jsonData);
            EvilDragonFreeTimes = ConvertUtils.GetDictIntNotNull("evilDragonFreeTimes", jsonData);
            FindMailPageNumber = ConvertUtils.GetDictIntNotNull("findMailPageNumber", jsonData);
            FirstCallHero = ConvertUtils.GetDictStringNotNull("firstCallHero", jsonData);
            FirstEnterUnionDiamond = ConvertUtils.GetDictIntNotNull("firstEnterUnionDiamond", jsonData);
            FuryInitialATKRate = ConvertUtils.GetDictFloatNotNull("furyInitialATKRate", jsonData);
            GemOpenLevel = ConvertUtils.GetDictIntNotNull("gemOpenLevel", jsonData);
            HealResourceRate = ConvertUtils.GetDictFloatNotNull("healResourceRate", jsonData);
            // Read as an int, while HealResourceRate just above is a float. A document value such
            // as 1.5 can only keep its fraction in the float property, because an int property
            // cannot hold one.
            HealTimeRate = ConvertUtils.GetDictIntNotNull("healTimeRate", jsonData);
            HeroBlueRate = ConvertUtils.GetDictFloatNotNull("heroBlueRate", jsonData);
            HeroGoldRate = ConvertUtils.GetDictFloatNotNull("heroGoldRate", jsonData);
            HeroGreenRate = ConvertUtils.GetDictFloatNotNull("heroGreenRate", jsonData);
            HeroPurpleRate = ConvertUtils.GetDictFloatNotNull("heroPurpleRate", jsonData);
            HuntBatterDamageBonus = ConvertUtils.GetDictIntNotNull("huntBatterDamageBonus", jsonData);
            HuntBatterIncreaseDamageBonus = ConvertUtils.GetDictIntNotNull("huntBatterIncreaseDamageBonus", jsonData);
            HuntBatterInitialDamageBonus = ConvertUtils.GetDictIntNotNull("huntBatterInitialDamageBonus", jsonData);
            HuntBatterLastTime = ConvertUtils.GetDictIntNotNull("huntBatterLastTime", jsonData);
            HuntBatterTimes = ConvertUtils.GetDictIntNotNull("huntBatterTimes", jsonData);
            HuntOriginalStamina = ConvertUtils.GetDictIntNotNull("huntOriginalStamina", jsonData);
            // Read with the string reader like the other id-style values. No lookup or format
            // check happens here.
            InitHero = ConvertUtils.GetDictStringNotNull("initHero", jsonData);
            InitNobility = ConvertUtils.GetDictStringNotNull("initNobility", jsonData);
            InitialUnionBigGift = ConvertUtils.GetDictStringNotNull("initialUnionBigGift", jsonData);
            InteriorTaskOriginNumber = ConvertUtils.GetDictIntNotNull("interiorTaskOriginNumber", jsonData);
            KillMinCastleLevel = ConvertUtils.GetDictIntNotNull("killMinCastleLevel", jsonData);
            LuckCallHeroVip = ConvertUtils.GetDictIntNotNull("luckCallHeroVip", jsonData);
            MarchTimeRate = ConvertUtils.GetDictFloatNotNull("marchTimeRate", jsonData);
            MarketThingNumber = ConvertUtils.GetDictFloatNotNull("marketThingNumber", jsonData);
            MaxBookmarkNumber = ConvertUtils.GetDictIntNotNull("maxBookmarkNumber", jsonData);
            MaxBookmarkTitleLength = ConvertUtils.GetDictIntNotNull("maxBookmarkTitleLength", jsonData);
            MaxDonationDiamond = ConvertUtils.GetDictIntNotNull("maxDonationDiamond", jsonData);
            MaxKingdomAnnouncementLength = ConvertUtils.GetDictIntNotNull("maxKingdomAnnouncementLength", jsonData);
            MaxMailContentLength = ConvertUtils.GetDictIntNotNull("maxMailContentLength", jsonData);
            MaxMailTitleLength = ConvertUtils.GetDictIntNotNull("maxMailTitleLength", jsonData);
            // Read with the float reader to match its float property. Switching this line to the
            // int reader would still compile but would lose the float reader's result.
            MaxMarchDistance = ConvertUtils.GetDictFloatNotNull("maxMarchDistance", jsonData);
            MaxUnionAnnouncementLength = ConvertUtils.GetDictIntNotNull("maxUnionAnnouncementLength", jsonData);
            MaxUnionDiplomacyLength = ConvertUtils.GetDictIntNotNull("maxUnionDiplomacyLength", jsonData);
            MaxUnionGiftNumber = ConvertUtils.GetDictIntNotNull("maxUnionGiftNumber", jsonData);
            MaxUnionIntroLength = ConvertUtils.GetDictIntNotNull("maxUnionIntroLength", jsonData);
            MaxUnionNameLength = ConvertUtils.GetDictIntNotNull("maxUnionNameLength", jsonData);
            MaxUnionTagLength = ConvertUtils.GetDictIntNotNull("maxUnionTagLength", jsonData);
            MaxUserNameLength = ConvertUtils.GetDictIntNotNull("maxUserNameLength", jsonData);
            MilitaryBuffCategoryId = ConvertUtils.GetDictStringNotNull("militaryBuffCategoryId", jsonData);
            MinRansom = ConvertUtils.GetDictIntNotNull("minRansom", jsonData);
            MinResourceTime = ConvertUtils.GetDictIntNotNull("minResourceTime", jsonData);
            MinUnionNameLength = ConvertUtils.GetDictIntNotNull("minUnionNameLength", jsonData);
            MinUnionTagLength = ConvertUtils.GetDictIntNotNull("minUnionTagLength", jsonData);
            MinUserNameLength = ConvertUtils.GetDictIntNotNull("minUserNameLength", jsonData);
            NormalCallCoolDown = ConvertUtils.GetDictIntNotNull("normalCallCoolDown", jsonData);
            NormalCallTimes = ConvertUtils.GetDictIntNotNull("normalCallTimes", jsonData);
            NoviceCastleLevel = ConvertUtils.GetDictIntNotNull("noviceCastleLevel", jsonData);
            NoviceTeleportExpiredTime = ConvertUtils.GetDictIntNotNull("noviceTeleportExpiredTime", jsonData);
            OnlinePackCritFrequency = ConvertUtils.GetDictIntNotNull("onlinePackCritFrequency", jsonData);
            // OnlinePackCritRate is an int while several other rates in this class are floats.
            // Consumers should treat its scale by its own type and not assume it matches the float
            // rates.
            OnlinePackCritRate = ConvertUtils.GetDictIntNotNull("onlinePackCritRate", jsonData);
            OriginalStaminaRecover = ConvertUtils.GetDictIntNotNull("originalStaminaRecover", jsonData);
            // PowerId comes back as a plain string. An id that matches nothing elsewhere still
            // loads here without complaint.
            PowerId = ConvertUtils.GetDictStringNotNull("powerId", jsonData);
            RallyNoUnionCastleLimit = ConvertUtils.GetDictIntNotNull("rallyNoUnionCastleLimit", jsonData);
            RallyPlayerNum = ConvertUtils.GetDictIntNotNull("rallyPlayerNum", jsonData);
            RansomTax = ConvertUtils.GetDictIntNotNull("ransomTax", jsonData);
            RefreshAdvanceMarketCoolDown = ConvertUtils.GetDictIntNotNull("refreshAdvanceMarketCoolDown", jsonData);
            RefreshAdvanceMarketDiamond = ConvertUtils.GetDictIntNotNull("refreshAdvanceMarketDiamond", jsonData);
            RefreshMarketCoolDown = ConvertUtils.GetDictIntNotNull("refreshMarketCoolDown", jsonData);
            ReinforcePlayerNum = ConvertUtils.GetDictIntNotNull("reinforcePlayerNum", jsonData);
            ResourceFullTime = ConvertUtils.GetDictIntNotNull("resourceFullTime", jsonData);
            ResourceNeedExpiredTime = ConvertUtils.GetDictIntNotNull("resourceNeedExpiredTime", jsonData);
            RoleSuicideTime = ConvertUtils.GetDictIntNotNull("roleSuicideTime", jsonData);
            ScoreDiamond = ConvertUtils.GetDictIntNotNull("scoreDiamond", jsonData);
            ScoutTimeRate = ConvertUtils.GetDictFloatNotNull("scoutTimeRate", jsonData);
            SearchUnionPageNumber = ConvertUtils.GetDictIntNotNull("searchUnionPageNumber", jsonData);
            ShareUnionCoolDown = ConvertUtils.GetDictIntNotNull("shareUnionCoolDown", jsonData);
            ShowNPCTipCastleLevel = ConvertUtils.GetDictIntNotNull("showNPCTipCastleLevel", jsonData);
            // SignInitialRound is read as a string rather than a number, so any numeric meaning
            // has to be parsed by whoever uses it.
            SignInitialRound = ConvertUtils.GetDictStringNotNull("signInitialRound", jsonData);
            StopBuildReturnRatio = ConvertUtils.GetDictIntNotNull("stopBuildReturnRatio", jsonData);
            StopForgeReturnRatio = ConvertUtils.GetDictIntNotNull("stopForgeReturnRatio", jsonData);
            StopHealReturnRatio = ConvertUtils.GetDictIntNotNull("stopHealReturnRatio", jsonData);
            StopRecruitReturnRatio = ConvertUtils.GetDictIntNotNull("stopRecruitReturnRatio", jsonData);
            StopResearchReturnRatio = ConvertUtils.GetDictIntNotNull("stopResearchReturnRatio", jsonData);
            SummonNeedFragmentNum = ConvertUtils.GetDictIntNotNull("summonNeedFragmentNum", jsonData);
            SummonVortexPoint = ConvertUtils.GetDictIntNotNull("summonVortexPoint", jsonData);
            TimeTaskCoolDown = ConvertUtils.GetDictIntNotNull("timeTaskCoolDown", jsonData);
            TransportTimeRate = ConvertUtils.GetDictFloatNotNull("transportTimeRate", jsonData);
            UnionBigGiftKeyEnergy = ConvertUtils.GetDictIntNotNull("unionBigGiftKeyEnergy", jsonData);
            // Keys are plain string literals, so the compiler cannot catch a key that differs from
            // the document's spelling. A mismatch only shows up in the value the reader returns,
            // so this key must match the document character for character.
            UnionCastleHeatlh = ConvertUtils.GetDictIntNotNull("unionCastleHeatlh", jsonData);
            UnionCastleReinforcePlayers = ConvertUtils.GetDictIntNotNull("unionCastleReinforcePlayers", jsonData);
            UnionHelpUnionCoins = ConvertUtils.GetDictIntNotNull("unionHelpUnionCoins", jsonData);
            UnionHelpUnionCoinsLimit = ConvertUtils.GetDictIntNotNull("unionHelpUnionCoinsLimit", jsonData);
            UnionTaskOriginNumber = ConvertUtils.GetDictIntNotNull("unionTaskOriginNumber", jsonData);
            WallRepairHourRate = ConvertUtils.GetDictIntNotNull("wallRepairHourRate", jsonData);
            WheelBatchNeedCoins = ConvertUtils.GetDictIntNotNull("wheelBatchNeedCoins", jsonData);
            WheelBatchTimes = ConvertUtils.GetDictIntNotNull("wheelBatchTimes", jsonData);
            WheelRefreshAddDiamond = ConvertUtils.GetDictIntNotNull("wheelRefreshAddDiamond", jsonData);
            WheelRefreshInitialDiamond = ConvertUtils.GetDictIntNotNull("wheelRefreshInitialDiamond", jsonData);
            // Any property added to the class needs its own line here. A property with no line
            // keeps the C# default, 0 for int and float or null for string, because nothing else
            // in the class sets it.
            WorshipCastleLimit = ConvertUtils.GetDictIntNotNull("worshipCastleLimit", jsonData);
        }
    }
}
