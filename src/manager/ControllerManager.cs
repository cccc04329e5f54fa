/*
 * Routes game commands, each identified by a CommandType value, to methods on controller objects
 * that are created once and reused, and also hands out reused proxy objects. When Unity calls
 * Awake, Init builds four dictionaries and then fills the two command tables. It does this by
 * binding each CommandType to a method of a controller fetched through GetController. Callers then
 * use SendCommand with or without a Params argument, and that choice decides which table is
 * searched. A command must therefore be sent the same way it was registered. Other code reaches
 * the instance through Inst, which asks GameSystem for the registered manager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using controller;
using proxy;

namespace manager
{
    /// <summary>
    /// Unity component that must receive Awake before any caller uses GetController, GetProxy or
    /// SendCommand, because every dictionary stays null until Init runs.
    /// </summary>
    public class ControllerManager : Manager
    {
        /// <summary>
        /// Commands whose handler takes a Params argument. RegisterCommand puts an entry here only
        /// when C# overload resolution converts the bound method to the Command delegate.
        /// </summary>
        private Dictionary<CommandType, Command> commandDict;
        /// <summary>
        /// Commands whose handler takes no arguments, filled through the Command1 overload. A
        /// CommandType appears in this table or in commandDict depending only on the handler's
        /// signature.
        /// </summary>
        private Dictionary<CommandType, Command1> commandDict1;
        /// <summary>
        /// Cache of controller instances keyed by the short type name, without namespace. Entries
        /// are added and never removed, so each controller type has exactly one instance for the
        /// life of this manager.
        /// </summary>
        private Dictionary<string, IController> controllerDict;
        /// <summary>
        /// Cache of proxy instances, kept apart from controllerDict, so a proxy and a controller
        /// whose types share a short name do not collide.
        /// </summary>
        private Dictionary<String, IProxy> proxyDict;

        /// <summary>
        /// Not cached here: every access repeats the GameSystem lookup, so it returns whatever
        /// manager GameSystem holds at that moment.
        /// </summary>
        public static ControllerManager Inst
        {
            get
            {
                return GameSystem.Inst.GetManager<ControllerManager>();
            }
        }

        /// <summary>
        /// Binds every supported CommandType to a handler method on a specific controller instance.
        /// Each GetController call either constructs that controller or returns the cached one, so
        /// this method also creates every controller it mentions, in order of first appearance.
        /// Registering the same CommandType twice does not throw; the dictionary indexer keeps the
        /// later delegate.
        /// </summary>
        private void RegisterCommands()
        {
            // The first GetController<CommonController>() constructs the instance and stores it.
            // The six calls that follow get the same object back, so all seven delegates in this
            // group share one target and any state it holds.
            RegisterCommand(CommandType.GIVE_THING, GetController<CommonController>().GiveThing);
            RegisterCommand(CommandType.CREATE_EVENT, GetController<CommonController>().CreateEventsFunc);
            RegisterCommand(CommandType.INIT_TEMPLE, GetController<CommonController>().InitTempleFunc);
            RegisterCommand(CommandType.START_CHALLENGE, GetController<CommonController>().StartChallengeFunc);
            RegisterCommand(CommandType.COLLECT_AFK_AWARD, GetController<CommonController>().CollectAFKAwardFunc);
            RegisterCommand(CommandType.START_GUIDE, GetController<CommonController>().StartGuide);
            RegisterCommand(CommandType.COMPLETE_GUIDE, GetController<CommonController>().CompleteGuide);

            // Same pattern for BuildingController: one instance is created here and captured by
            // all seven building delegates, including the speed-up and extra-queue handlers.
            RegisterCommand(CommandType.START_BUILDING, GetController<BuildingController>().StartBuilding);
            RegisterCommand(CommandType.UPGRADE, GetController<BuildingController>().Upgrade);
            RegisterCommand(CommandType.UPGRADE_COMPLETE, GetController<BuildingController>().UpgradeComplete);
            RegisterCommand(CommandType.CANCEL_BUILDING, GetController<BuildingController>().CancelBuilding);
            RegisterCommand(CommandType.SPEEDUP_BUILDING, GetController<BuildingController>().SpeedUpBuildingFunc);
            RegisterCommand(CommandType.SPEEDUP_BUILDING_WITH_BUY, GetController<BuildingController>().SpeedUpBuildingWithBuyFunc);
            RegisterCommand(CommandType.ACTIVE_EXTRA_BUILDING_QUEUE, GetController<BuildingController>().ActiveExtraBuildingQueue);

            // A single registration, but it still creates the ResourceController instance as a
            // side effect.
            RegisterCommand(CommandType.GET_RESOURCE_PRODUCE, GetController<ResourceController>().GetResourceProduce);

            RegisterCommand(CommandType.RECRUIT_SOLDIER, GetController<BarracksController>().RecruitSoldierFunc);
            RegisterCommand(CommandType.DISMISS_SOLDIER, GetController<BarracksController>().DismissSoldierFunc);
            RegisterCommand(CommandType.CANCEL_RECRUIT, GetController<BarracksController>().CancelRecruitFunc);
            RegisterCommand(CommandType.COMPLETE_RECRUIT, GetController<BarracksController>().CompleteRecruitFunc);
            RegisterCommand(CommandType.GET_SOLDIER, GetController<BarracksController>().GetSoldierFunc);
            RegisterCommand(CommandType.SPEEDUP_RECRUIT, GetController<BarracksController>().SpeedUpRecruitFunc);
            RegisterCommand(CommandType.SPEEDUP_RECRUIT_WITH_BUY, GetController<BarracksController>().SpeedUpRecruitWithBuyFunc);

            RegisterCommand(CommandType.APPOINT, GetController<CastleController>().AppointFunc);
            RegisterCommand(CommandType.CANCEL_APPOINT, GetController<CastleController>().CancelAppointFunc);
            RegisterCommand(CommandType.AUTO_APPOINT, GetController<CastleController>().AutoAppointFunc);
            RegisterCommand(CommandType.BUY_CASTLE_APPEARANCE, GetController<CastleController>().BuyCastleAppearanceFunc);
            RegisterCommand(CommandType.CASTLE_APPEARANCE, GetController<CastleController>().CastleAppearanceFunc);

            RegisterCommand(CommandType.START_TECHNOLOGY, GetController<AcademyController>().StartTechnologyFunc);
            RegisterCommand(CommandType.UPGRADE_TECHNOLOGY, GetController<AcademyController>().UpgradeTechnologyFunc);
            RegisterCommand(CommandType.COMPLETE_TECHNOLOGY, GetController<AcademyController>().CompleteTechnologyFunc);
            RegisterCommand(CommandType.CANCEL_TECHNOLOGY, GetController<AcademyController>().CancelTechnologyFunc);
            RegisterCommand(CommandType.SPEEDUP_TECHNOLOGY, GetController<AcademyController>().SpeedUpTechnologyFunc);
            RegisterCommand(CommandType.SPEEDUP_TECHNOLOGY_WITH_BUY, GetController<AcademyController>().SpeedUpTechnologyWithBuyFunc);

            // The single and ten-pull summon variants are separate CommandTypes bound to separate
            // methods on one SummonController instance.
            RegisterCommand(CommandType.NORMAL_CALL_HERO, GetController<SummonController>().NormalCallHeroFunc);
            RegisterCommand(CommandType.TEN_NORMAL_CALL_HERO, GetController<SummonController>().TenNormalCallHeroFunc);
            RegisterCommand(CommandType.ADVANCE_CALL_HERO, GetController<SummonController>().AdvanceCallHeroFunc);
            RegisterCommand(CommandType.TEN_ADVANCE_CALL_HERO, GetController<SummonController>().TenAdvanceCallHeroFunc);
            RegisterCommand(CommandType.GET_LUCK_HERO, GetController<SummonController>().GetLuckHeroFunc);

            RegisterCommand(CommandType.GET_HERO, GetController<HeroController>().GetHero);
            RegisterCommand(CommandType.UPGRADE_HERO, GetController<HeroController>().UpgradeHeroFunc);
            RegisterCommand(CommandType.UPGRADE_HERO_STAR, GetController<HeroController>().UpgradeHeroStarFunc);
            RegisterCommand(CommandType.UPGRADE_HERO_QUALITY, GetController<HeroController>().UpgradeHeroQualityFunc);

            RegisterCommand(CommandType.HEAL_SOLDIER, GetController<HospitalController>().HealSoldierFunc);
            RegisterCommand(CommandType.DISMISS_WOUNDED_SOLDIER, GetController<HospitalController>().DismissWoundedFunc);
            RegisterCommand(CommandType.COMPLETE_HEAL_SOLDIER, GetController<HospitalController>().CompleteHealFunc);
            RegisterCommand(CommandType.CANCEL_HEAL_SOLDIER, GetController<HospitalController>().CancelHealFunc);
            RegisterCommand(CommandType.GET_WOUNDED_SOLDIER, GetController<HospitalController>().GetWoundedFunc);
            RegisterCommand(CommandType.SPEEDUP_HEAL, GetController<HospitalController>().SpeedUpHealFunc);
            RegisterCommand(CommandType.SPEEDUP_HEAL_WITH_BUY, GetController<HospitalController>().SpeedUpHealWithBuyFunc);

            RegisterCommand(CommandType.FORGE_ARMOR, GetController<BlacksmithController>().ForgeArmorFunc);
            RegisterCommand(CommandType.COMPLETE_FORGE_ARMOR, GetController<BlacksmithController>().CompleteForgeArmorFunc);
            RegisterCommand(CommandType.CANCEL_FORGE, GetController<BlacksmithController>().CancelForgeFunc);
            RegisterCommand(CommandType.DISMANTLE_ARMOR, GetController<BlacksmithController>().DismantleArmorFunc);
            RegisterCommand(CommandType.FUSE_MATERIAL, GetController<BlacksmithController>().FuseMaterialFunc);
            RegisterCommand(CommandType.DIVIDE_MATERIAL, GetController<BlacksmithController>().DivideMaterialFunc);
            RegisterCommand(CommandType.FUSE_GEM, GetController<BlacksmithController>().FuseGemFunc);
            RegisterCommand(CommandType.DIVIDE_GEM, GetController<BlacksmithController>().DivideGemFunc);
            RegisterCommand(CommandType.INLAY_GEM, GetController<BlacksmithController>().InlayGemFunc);
            RegisterCommand(CommandType.EXTRACT_GEM, GetController<BlacksmithController>().ExtractGemFunc);
            RegisterCommand(CommandType.GET_FORGE_ARMOR, GetController<BlacksmithController>().GetForgeArmorFunc);
            RegisterCommand(CommandType.SPEEDUP_FORGE, GetController<BlacksmithController>().SpeedUpForgeFunc);
            RegisterCommand(CommandType.SPEEDUP_FORGE_WITH_BUY, GetController<BlacksmithController>().SpeedUpForgeWithBuyFunc);

            RegisterCommand(CommandType.FUSE_TREASURE, GetController<WarehouseController>().FuseTreasureFunc);
            RegisterCommand(CommandType.SPEED_UP_DIG_TREASURE, GetController<WarehouseController>().SpeedUpDigTreasureFunc);
            RegisterCommand(CommandType.SPEED_UP_DIG_TREASURE_WITH_BUY, GetController<WarehouseController>().SpeedUpDigTreasureWithBuyFunc);

            // This call creates the MarketController instance.
            RegisterCommand(CommandType.INIT_MARKET, GetController<MarketController>().InitMarketFunc);
            RegisterCommand(CommandType.REFRESH_MARKET, GetController<MarketController>().RefreshMarketFunc);
            RegisterCommand(CommandType.LOCK_MARKET_THING, GetController<MarketController>().LockMarketThingFunc);
            RegisterCommand(CommandType.BUY_MARKET_THING, GetController<MarketController>().BuyMarketThingFunc);

            // These advance-market handlers reuse the MarketController created for the normal
            // market group above, so both market groups run against the same object.
            RegisterCommand(CommandType.INIT_ADCANCE_MARKET, GetController<MarketController>().InitAdvanceMarketFunc);
            RegisterCommand(CommandType.REFRESH_ADVANCE_MARKET, GetController<MarketController>().RefreshAdvanceMarketFunc);
            RegisterCommand(CommandType.LOCK_ADVANCE_MARKET_THING, GetController<MarketController>().LockAdvanceMarketThingFunc);
            RegisterCommand(CommandType.BUY_ADVANCE_MARKET_THING, GetController<MarketController>().BuyAdvanceMarketThingFunc);

            RegisterCommand(CommandType.EXTINGUISH_FIRE, GetController<WallController>().ExtinguishFireFunc);
            RegisterCommand(CommandType.REPAIR_WALL, GetController<WallController>().RepairWallFunc);

            RegisterCommand(CommandType.RECRUIT_DRAGON, GetController<DragonController>().RecruitDragonFunc);
            RegisterCommand(CommandType.UPGRADE_DRAGON, GetController<DragonController>().UpgradeDragonFunc);
            RegisterCommand(CommandType.UPGRADE_DRAGON_AURA, GetController<DragonController>().UpgradeDragonAuraFunc);
            RegisterCommand(CommandType.DRAGON_PAY_TRIBUTE, GetController<DragonController>().DragonPayTributeFunc);
            RegisterCommand(CommandType.APPOINT_DRAGON, GetController<DragonController>().AppointDragonFunc);
            RegisterCommand(CommandType.ATTACK_EVIL_DRAGON, GetController<DragonController>().AttackEvilDragonFunc);
            RegisterCommand(CommandType.ACTIVE_DRAGON_AURA, GetController<DragonController>().ActiveDragonAuraFunc);

            RegisterCommand(CommandType.BUY_GOODS, GetController<BagController>().BuyGoodsFunc);
            RegisterCommand(CommandType.DIRECT_USE_GOODS, GetController<BagController>().DirectUseGoodsFunc);
            RegisterCommand(CommandType.BUY_AND_DIRECT_USE_GOODS, GetController<BagController>().BuyAndDirectUseGoodsFunc);
            RegisterCommand(CommandType.BUY_GOODS_FROM_UNION, GetController<BagController>().BuyGoodsFromUnionFunc);

            RegisterCommand(CommandType.KILL_PRISONER, GetController<PrisonController>().KillPrisonerFunc);
            RegisterCommand(CommandType.RELEASE_PRISONER, GetController<PrisonController>().ReleasePrisonerFunc);
            RegisterCommand(CommandType.SET_RANSOM, GetController<PrisonController>().SetRansomFunc);
            RegisterCommand(CommandType.LOCK_PRISONER_FIGURE, GetController<PrisonController>().LockPrisonerFigureFunc);

            // UserController is created here. The TRANSFER registration further down retrieves
            // this same cached instance.
            RegisterCommand(CommandType.LAZY_LOGIN_DATA, GetController<UserController>().LazyLoginDataFunc);
            RegisterCommand(CommandType.LOAD_USER_INFO, GetController<UserController>().LoadUserInfoFunc);
            RegisterCommand(CommandType.LOAD_USERS_INFO, GetController<UserController>().LoadUsersInfoFunc);
            RegisterCommand(CommandType.CATCH_USER_ROLE, GetController<UserController>().CatchUserRoleFunc);
            RegisterCommand(CommandType.GET_EVENT_AWARD, GetController<UserController>().GetEventAwardFunc);

            // The largest group: every union command is bound to the one UnionController instance
            // created by this call.
            RegisterCommand(CommandType.CREATE_UNION, GetController<UnionController>().CreateUnionFunc);
            RegisterCommand(CommandType.APPLY_JOIN, GetController<UnionController>().ApplyJoinUnionFunc);
            RegisterCommand(CommandType.LEAVE_UNION, GetController<UnionController>().LeaveUnionFunc);
            RegisterCommand(CommandType.DISBAND_UNION, GetController<UnionController>().DisbandUnionFunc);
            RegisterCommand(CommandType.LOAD_UNION_MEMBERS, GetController<UnionController>().LoadUnionMembersFunc);
            RegisterCommand(CommandType.PROMOTE_MEMBERS, GetController<UnionController>().PromoteMembersFunc);
            RegisterCommand(CommandType.DEMOTE_MEMBERS, GetController<UnionController>().DemoteMembersFunc);
            RegisterCommand(CommandType.KICK_MEMBERS, GetController<UnionController>().KickMembersFunc);
            RegisterCommand(CommandType.APPOINT_OFFICER, GetController<UnionController>().AppointOfficerFunc);
            RegisterCommand(CommandType.CANCEL_APPOINT_OFFICER, GetController<UnionController>().CancelAppointOfficerFunc);
            RegisterCommand(CommandType.EDIT_UNION_PRIVILEGE, GetController<UnionController>().EditUnionPrivilegeFunc);
            RegisterCommand(CommandType.EDIT_UNION_INFO, GetController<UnionController>().EditUnionInfoFunc);
            RegisterCommand(CommandType.EDIT_UNION_INTRO, GetController<UnionController>().EditUnionIntroFunc);
            RegisterCommand(CommandType.EDIT_UNION_ANNOUNCEMENT, GetController<UnionController>().EditUnionAnnouncementFunc);
            RegisterCommand(CommandType.EDIT_UNION_RECRUITMENT_LIMIT, GetController<UnionController>().EditUnionRecruitmentLimitFunc);
            RegisterCommand(CommandType.ACCEPT_APPLICATION, GetController<UnionController>().AcceptApplicationFunc);
            RegisterCommand(CommandType.REFUSE_APPLICATION, GetController<UnionController>().RefuseApplicationFunc);
            RegisterCommand(CommandType.WRITE_UNION_DIPLOMACY, GetController<UnionController>().WriteUnionDiplomacyFunc);
            RegisterCommand(CommandType.DELETE_UNION_DIPLOMACY, GetController<UnionController>().DeleteUnionDiplomacyFunc);
            RegisterCommand(CommandType.OPEN_UNION_GIFT, GetController<UnionController>().OpenUnionGiftFunc);
            RegisterCommand(CommandType.DELETE_UNION_GIFT, GetController<UnionController>().DeleteUnionGiftFunc);
            RegisterCommand(CommandType.DONATE_UNION_TECHNOLOGY, GetController<UnionController>().DonateUnionTechnologyFunc);
            RegisterCommand(CommandType.RESET_DONATION_TIMES, GetController<UnionController>().ResetDonationTimesFunc);
            RegisterCommand(CommandType.RECOMMEND_UNION_TECHNOLOGY, GetController<UnionController>().RecommendUnionTechnologyFunc);
            RegisterCommand(CommandType.CANCEL_RECOMMEND_UNION_TECHNOLOGY, GetController<UnionController>().CancelRecommendUnionTechnologyFunc);
            RegisterCommand(CommandType.RESEARCH_UNION_TECHNOLOGY, GetController<UnionController>().ResearchUnionTechnologyFunc);
            RegisterCommand(CommandType.ASK_UNION_HELP, GetController<UnionController>().AskUnionHelpFunc);
            RegisterCommand(CommandType.DO_UNION_HELP, GetController<UnionController>().DoUnionHelpFunc);
            RegisterCommand(CommandType.START_IDENTIFY_BARBARIAN_GOODS, GetController<UnionController>().StartIdentifyBarbarianGoodsFunc);
            RegisterCommand(CommandType.OPEN_BARBARIAN_GOODS, GetController<UnionController>().OpenBarbarianGoodsFunc);
            RegisterCommand(CommandType.SPEED_UP_BARBARIAN_GOODS, GetController<UnionController>().SpeedUpBarbarianGoodsFunc);
            RegisterCommand(CommandType.DELETE_BARBARIAN_GOODS, GetController<UnionController>().DeleteBarbarianGoodsFunc);
            RegisterCommand(CommandType.INVITE_TO_UNION, GetController<UnionController>().InviteToUnionFunc);
            RegisterCommand(CommandType.ACCEPT_INVITE, GetController<UnionController>().AcceptInviteFunc);
            RegisterCommand(CommandType.TRANSFER_LEADER, GetController<UnionController>().TransferLeaderFunc);
            RegisterCommand(CommandType.APPLY_OFFICER, GetController<UnionController>().ApplyOfficerFunc);
            RegisterCommand(CommandType.SEARCH_UNIONS, GetController<UnionController>().SearchUnionsFunc);
            RegisterCommand(CommandType.DEPLOY_UNION_CASTLE, GetController<UnionController>().DeployUnionCastle);
            RegisterCommand(CommandType.DESTROY_UNION_CASTLE, GetController<UnionController>().DestroyUnionCastleFunc);
            RegisterCommand(CommandType.REPLACE_UNION_CASTLE_COMMANDER, GetController<UnionController>().ReplaceUnionCastleCommanderFunc);
			RegisterCommand(CommandType.REFRESH_UNION_DAILY, GetController<UnionController>().refreshUnionDailyFunc);
			// A different spelling between the CommandType and the method name does not matter to
			// the lookup; only the enum value is used as the key.
			RegisterCommand (CommandType.SUMMON_VERTEX, GetController<UnionController>().summonVortexFunc);

            RegisterCommand(CommandType.GET_ALERT_DETAIL, GetController<WatchtowerController>().GetAlertDetailFunc);
            RegisterCommand(CommandType.SET_ALERT_FILTER, GetController<WatchtowerController>().SetAlertFilterFunc);

            RegisterCommand(CommandType.SEND_BACK_REINFORCE_TROOPS, GetController<EmbassyController>().SendBackReinforceTroopsFunc);
            RegisterCommand(CommandType.SEND_BACK_ALL_REINFORCE_TROOPS, GetController<EmbassyController>().SendBackAllReinforceTroopsFunc);
            RegisterCommand(CommandType.PUBLISH_RESOURCE_NEED, GetController<EmbassyController>().PublishResourceNeed);
            RegisterCommand(CommandType.CANCEL_RESOURCE_NEED, GetController<EmbassyController>().CancelResourceNeed);
            RegisterCommand(CommandType.TRANSPORT, GetController<EmbassyController>().Transport);

            RegisterCommand(CommandType.EQUIP_ARMOR, GetController<RoleController>().EquipArmorFunc);
            RegisterCommand(CommandType.UNEQUIP_ARMOR, GetController<RoleController>().UnequipArmorFunc);
            RegisterCommand(CommandType.SUICIDE, GetController<RoleController>().SuicideFunc);
            RegisterCommand(CommandType.COMPLETE_REVIVE, GetController<RoleController>().CompleteReviveFunc);
            RegisterCommand(CommandType.PAY_RANSOM, GetController<RoleController>().PayRansomFunc);
            RegisterCommand(CommandType.POST_REWARD, GetController<RoleController>().PostRewardFunc);
            RegisterCommand(CommandType.SET_TALENT_POINT, GetController<RoleController>().SetTalentPointFunc);
            RegisterCommand(CommandType.RESET_TALENT_POINT, GetController<RoleController>().ResetTalentPointFunc);
            RegisterCommand(CommandType.APPLY_TALENT, GetController<RoleController>().ApplyTalentFunc);
            RegisterCommand(CommandType.SET_TALENT_MEMORY_NAME, GetController<RoleController>().SetTalentMemoryNameFunc);
            RegisterCommand(CommandType.APPLY_ARMOR_MEMORY, GetController<RoleController>().ApplyArmorMemoryFunc);
            RegisterCommand(CommandType.CLEAR_ARMOR_MEMORY, GetController<RoleController>().ClearArmorMemoryFunc);
            RegisterCommand(CommandType.SET_ARMOR_MEMEORY, GetController<RoleController>().SetArmorMemoryFunc);
            RegisterCommand(CommandType.SET_ARMOR_MEMORY_NAME, GetController<RoleController>().SetArmorMemoryNameFunc);
            // This line binds to NobilityController, a separate cached instance, even though the
            // lines around it target RoleController. Registration order has no effect on
            // dictionary lookup.
            RegisterCommand(CommandType.UPGRADE_NOBILITY, GetController<NobilityController>().UpgradeNobilityFunc);
            RegisterCommand(CommandType.SET_USER_ROLE_HERO, GetController<RoleController>().SetUserRoleHeroFunc);
            RegisterCommand(CommandType.CHANGE_USER_NAME, GetController<RoleController>().ChangeUserNameFunc);
            RegisterCommand(CommandType.IN_BLACK_LIST, GetController<RoleController>().InBlackListFunc);
            RegisterCommand(CommandType.OUT_BLACK_LIST, GetController<RoleController>().OutBlackListFunc);
            RegisterCommand(CommandType.SET_BATTALION_SAVER, GetController<RoleController>().SetBattalionSaverFunc);
            RegisterCommand(CommandType.SET_BATTALION_SAVER_NAME, GetController<RoleController>().SetBattalionSaverNameFunc);

            RegisterCommand(CommandType.SEND_BACK_MY_TROOPS, GetController<MilitaryController>().SendBackMyTroops);
            RegisterCommand(CommandType.START_MARCH, GetController<MilitaryController>().StartMarch);
            RegisterCommand(CommandType.SCOUT, GetController<MilitaryController>().Scout);
            RegisterCommand(CommandType.END_DIGG, GetController<MilitaryController>().EndDigg);
            RegisterCommand(CommandType.END_COLLECT, GetController<MilitaryController>().EndCollect);
            RegisterCommand(CommandType.CANCEL_RALLY, GetController<MilitaryController>().CancelRally);
            RegisterCommand(CommandType.JOIN_RALLY, GetController<MilitaryController>().JoinRally);
            RegisterCommand(CommandType.LEAVE_MAP, GetController<MilitaryController>().LeaveMap);
            // This line binds to UserController, not MilitaryController, reusing the instance
            // created earlier in the user group.
            RegisterCommand(CommandType.TRANSFER, GetController<UserController>().Transfer);

            // Troop speed-up handlers are bound to the same MilitaryController instance as the
            // march and rally commands above.
            RegisterCommand(CommandType.SPEEDUP_TROOPS, GetController<MilitaryController>().SpeedUpTroops);
            RegisterCommand(CommandType.SPEEDUP_TROOPS_WITH_BUY, GetController<MilitaryController>().SpeedUpTroopsWithBuy);

            RegisterCommand(CommandType.REFRESH_TIME_TASK, GetController<QuestController>().RefreshTimeTaskFunc);
            RegisterCommand(CommandType.START_TIME_TASK, GetController<QuestController>().StartTimeTaskFunc);
            RegisterCommand(CommandType.GET_TIME_TASK_REWARD, GetController<QuestController>().GetTimeTaskRewardFunc);
            RegisterCommand(CommandType.GET_TASK_AWARD, GetController<QuestController>().GetTaskAwardFunc);
            RegisterCommand(CommandType.COMPLETE_TIME_TASK, GetController<QuestController>().CompleteTimeTaskFunc);
            RegisterCommand(CommandType.SPEEDUP_TIME_TASK, GetController<QuestController>().SpeedUpTimeTaskFunc);
            RegisterCommand(CommandType.SPEEDUP_TIME_TASK_WITH_BUY, GetController<QuestController>().SpeedUpTimeTaskWithBuyFunc);

            RegisterCommand(CommandType.SEND_PERSON_MAIL, GetController<MailController>().SendPersonMailFunc);
            RegisterCommand(CommandType.SEND_UNION_MAIL, GetController<MailController>().SendUnionMailFunc);
            RegisterCommand(CommandType.READ_MAIL_AND_GET_REWARD, GetController<MailController>().ReadMailAndGetReward);
            RegisterCommand(CommandType.REPLY_MAIL, GetController<MailController>().ReplyMailFunc);
            RegisterCommand(CommandType.DELETE_MAIL, GetController<MailController>().DeleteMail);
            RegisterCommand(CommandType.FAVOR_MAIL, GetController<MailController>().FavorMail);
            RegisterCommand(CommandType.TRANSLATE, GetController<MailController>().TranslateFunc);
            RegisterCommand(CommandType.BATTLE_DETAIL, GetController<MailController>().BattleDetail);

            RegisterCommand(CommandType.CREATE_BOOKMARK, GetController<WorldController>().CreateBookmarkFunc);
            RegisterCommand(CommandType.EDIT_BOOKMARK, GetController<WorldController>().EditBookmarkFunc);
            RegisterCommand(CommandType.DELETE_BOOKMARK, GetController<WorldController>().DeleteBookmarkFunc);
            RegisterCommand(CommandType.REMOVE_MINE, GetController<WorldController>().RemoveMineFunc);

            RegisterCommand(CommandType.PLAY_WHEEL, GetController<ActivityController>().PlayWheelFunc);
            RegisterCommand(CommandType.AUTO_REFRESH_WHEEL, GetController<ActivityController>().AutoRefreshWheelFunc);
            RegisterCommand(CommandType.RECEIVE_SIGLE_AWARD, GetController<ActivityController>().ReceiveSignAwardFunc);
            RegisterCommand(CommandType.GET_WHEEL_LATEST_LOG, GetController<ActivityController>().GetWheelLatestLogFunc);
            RegisterCommand(CommandType.REFRESH_WHEEL, GetController<ActivityController>().RefreshWheelFunc);
            RegisterCommand(CommandType.RECEIVE_ONLINE_PACK, GetController<ActivityController>().ReceiveOnlinePackFunc);

            // SetController is created here. Ranking, settings and notification requests all share
            // that one instance.
            RegisterCommand(CommandType.MODIFY_SETTINGS, GetController<SetController>().ModifySettingsFunc);
            RegisterCommand(CommandType.GET_RANK_LIST, GetController<SetController>().GetRankListFunc);
            RegisterCommand(CommandType.SET_NOTIFICATION, GetController<SetController>().SetNotificationFunc);

            RegisterCommand(CommandType.SEND_CHAT, GetController<MyChatController>().SendChatMsgFunc);
			
			// TempleController is first created here. Its six delegates share that instance.
			RegisterCommand(CommandType.AWARD_TITLE, GetController<TempleController>().AwardTitleFunc);
			RegisterCommand(CommandType.CANCEL_AWARD_TITLE, GetController<TempleController>().CancelAwardTitleFunc);
			RegisterCommand(CommandType.KINGDOM_ANNOUNCE, GetController<TempleController>().KingdomAnnounceFunc);
			RegisterCommand(CommandType.DECREE, GetController<TempleController>().DecreeFunc);
			RegisterCommand(CommandType.GIVE_LARGESS, GetController<TempleController>().GiveLargessFunc);
			RegisterCommand(CommandType.WORSHIP, GetController<TempleController>().WorshipFunc);

            // Last registration. Once it runs, every controller type named in this method exists
            // in controllerDict, and each delegate holds a reference to its cached instance.
            RegisterCommand(CommandType.PURCHARSE_CALLBACK, GetController<PurchaseController>().PurchaseCallbackFunc);
        }
        /// <summary>
        /// Unity message invoked once when the component is loaded. Initialisation is done here so
        /// the command tables are ready before other scripts' Start methods could send commands.
        /// </summary>
        private void Awake()
        {
            Init();
        }

        /// <summary>
        /// The order matters. RegisterCommands calls GetController and RegisterCommand, which index
        /// controllerDict, commandDict and commandDict1. Building the dictionaries first keeps
        /// those calls from hitting null fields. Calling Init again would replace all four
        /// dictionaries, discarding cached controllers and proxies and then recreating the
        /// controllers.
        /// </summary>
        private void Init()
        {
            commandDict = new Dictionary<CommandType, Command>();
            commandDict1 = new Dictionary<CommandType, Command1>();
            controllerDict = new Dictionary<string, IController>();
            proxyDict = new Dictionary<string, IProxy>();
 
            // Must stay after the dictionary assignments above.
            RegisterCommands();
        }

        /// <summary>
        /// Chosen by overload resolution when the method group fits the Command delegate, i.e. its
        /// handler accepts the Params argument. The indexer assignment overwrites any earlier
        /// delegate for the same type instead of throwing.
        /// </summary>
        private void RegisterCommand(CommandType commandType, Command command)
        {
            commandDict[commandType] = command;
        }

        /// <summary>
        /// Chosen when the handler takes no arguments. Its entries are reachable only through the
        /// one-argument SendCommand overload, never through the Params overload.
        /// </summary>
        private void RegisterCommand(CommandType commandType, Command1 command)
        {
            commandDict1[commandType] = command;
        }

        /// <summary>
        /// Returns the single instance of T, creating it with the parameterless constructor on
        /// first request. For example, the first GetController&lt;HeroController&gt;() misses,
        /// builds a HeroController and stores it under "HeroController". Every later call returns
        /// that stored object.
        /// </summary>
        public T GetController<T>() where T : IController, new()
        {
            // The key is the simple type name. Two controller types with the same name in
            // different namespaces would map to one entry.
            string name = typeof(T).Name;

            IController controller;
            // When the key is absent, TryGetValue sets controller to null, and that null is what
            // triggers creation below.
            controllerDict.TryGetValue(name, out controller);

            // A miss and a stored null are treated alike: both cause a new instance to be created
            // and cached.
            if (controller == null)
            {
                controller = new T();
                controllerDict[name] = controller;
            }

            // The cast succeeds because the entry under this name was created as T, given the
            // name-uniqueness rule noted above.
            return (T)controller;
        }

        /// <summary>
        /// Same lazy, one-per-type caching as GetController, applied to proxies. No proxy is
        /// created during Init, so each proxy is first constructed on its first GetProxy call.
        /// </summary>
        public T GetProxy<T>() where T : IProxy, new()
        {
            string name = typeof(T).Name;

            IProxy proxy;
            proxyDict.TryGetValue(name, out proxy);

            // A null entry is created once and then reused by every later caller, so proxy state
            // is shared program-wide through this manager.
            if (proxy == null)
            {
                proxy = new T();
                proxyDict[name] = proxy;
            }

            return (T)proxy;
        }

        /// <summary>
        /// Looks only in commandDict. A CommandType registered with a no-argument handler lives in
        /// commandDict1 and is not found here. In that case the call falls through to the log
        /// branch even though the type is registered.
        /// </summary>
        public void SendCommand(CommandType commandType, Params _params)
        {
            Command command;
            // A miss leaves command null, so no exception escapes for an unknown type.
            commandDict.TryGetValue(commandType, out command);

            if (command != null)
            {
                // Runs synchronously on the caller's thread. Any return value of the delegate is
                // discarded, and exceptions thrown by the handler propagate to the caller.
                command(_params);
            }
            else
            {
                // Not finding a command is only logged. The caller gets no error value, so a
                // mismatch between registration and the SendCommand overload silently does
                // nothing.
                LogUtils.D("no command find:controller未注册或多传了参数");
            }
        }

        /// <summary>
        /// The argument-free counterpart, searching commandDict1 only. Sending a type registered
        /// with a Params handler through this overload reaches the log branch.
        /// </summary>
        public void SendCommand(CommandType commandType)
        {
            Command1 command;
            commandDict1.TryGetValue(commandType, out command);

            if (command != null)
            {
                // Invoked with no arguments, matching the Command1 delegate shape that
                // RegisterCommand stored.
                command();
            }
            else
            {
                // As with the other overload, a miss is reported through LogUtils.D only and the
                // call returns normally.
                LogUtils.D("no command1 find:controller未注册或未传参数");
            }
        }
    }
}
