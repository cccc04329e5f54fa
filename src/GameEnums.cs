/// <summary>
/// Declares int-backed enumerations that give named constants for kinds of map element, kinds of
/// notification, and two separate key sets, one for localized text and one for messages. None of
/// them holds logic or flags. Only the first member or two have explicit values, so every later
/// member takes the previous value plus one. Inserting, removing or reordering a member therefore
/// renumbers everything after it. Renaming one changes only the string that ToString and Enum.Parse
/// work with.
/// </summary>
public enum MAP_TYPE
{
    /// <summary>
    /// BLANK is set below CASTLE so it sits outside the zero-based run. default(MAP_TYPE), and any
    /// unassigned field of this type, is CASTLE rather than BLANK, so code that means an empty cell
    /// has to assign BLANK explicitly.
    /// </summary>
    BLANK = -1,
    /// <summary>
    /// The explicit zero restarts counting: MINE is 1, MONSTER 2, BARBARIAN 3, TREASURE 4,
    /// OCCUPY_TROOPS 5, UNION_CASTLE 6, TEMPLE 7 and VORTEX 8.
    /// </summary>
    CASTLE = 0,
    MINE,
    MONSTER,
    BARBARIAN,
    TREASURE,
    OCCUPY_TROOPS,
    UNION_CASTLE,
    TEMPLE,
    /// <summary>
    /// VORTEX, as the last member, holds the highest value, 8. A cast from any int outside -1 to 8
    /// still compiles and yields a MAP_TYPE value that has no name.
    /// </summary>
    VORTEX
}

/// <summary>
/// Each member's value is its position after None, counting from 1: Attack is 1, Rally is 14 and
/// Votex is 27, for 28 members in all. Adding a member in the middle shifts the numbers of all
/// members below it.
/// </summary>
public enum NoticationKey
{
    /// <summary>
    /// None is the zero value, so default(NoticationKey) and an unset field of this type both read
    /// as None.
    /// </summary>
    None = 0,           // 无
    Attack,             // 部队
    Attack_U,           // 联盟部队
    Building,           // 城建
    Forge,              // 锻造
    Gift_U,             // 联盟礼物
    Heal,               // 治疗
    Leader_Execute,     // 处决
    Leader_Release,     // 释放
    Leader_Rescue,      // 营救
    Leader_Suiside,     // 自杀
    Mail,               // 邮件
    Mail_U,             // 邮件（联盟邀请）
    Online,             // 在线奖励
    /// <summary>
    /// Rally, Rally_B, Rally_U_L and Rally_U_S are declared in a row, so they take the consecutive
    /// values 14 to 17.
    /// </summary>
    Rally,              // 集结
    Rally_B,            // 帮助
    Rally_U_L,          // 联盟集合警报
    Rally_U_S,          // 联盟集合警报（可带兵）
    Res_Full,           // 资源满
    Reseach,            // 研究
    Scout,              // 侦查
    Shield,             // 护罩
    Shield_A10,         // 不足10分钟
    Stamania,           // 体力满
    Temple_A10,         // 神殿
    Train,              // 训练
    Troops_R,           // 部队返回
    /// <summary>
    /// The trailing comma after the last member is legal C# and adds no extra value.
    /// </summary>
    Votex,              // 漩涡
}

/// <summary>
/// Holds 298 members numbered 0 to 297, listed roughly alphabetically by prefix. A key inserted in
/// its sorted place shifts the number of every key below it. For example, Common_gold is 73 only
/// while exactly 73 members precede it.
/// </summary>
public enum LocaleKey
{
    /// <summary>
    /// None is 0, and that is the value an unassigned LocaleKey holds.
    /// </summary>
    None = 0,
    Academy_upgrading,
    Activity_minCastleLevel,
    Activity_score,
    AppointHeros_appointDesc,
    AppointOfficer_touch,
    Auras_unlock,
    BagStore_limitBuy,
    BagStore_limitTime,
    BagStore_needPackKey,
    Barracks_appointRecruit,
    Barracks_recruiting,
    Barracks_unlock,
    BatchUse_outOfNeed,
    BatchUse_useValue,
    BattleReport_exp,
    BattleReport_reward,
    Building_batteryLevel,
    Building_wallLevel,
    BuildingLevelInfo_effect,
    BuildLevelDetail_castleDesc,
    BuildLevelDetail_watchTowerDesc,
    BuildLevelInfo_openGem,
    BuildLevelInfo_prisonerLv,
    BuildLevelInfo_prisonExtra,
    Castle_upgradeReward,
    CastleOutline_noSoldiers,
    CastleOutline_troops,
    Challenge_chapter,
    Challenge_passNumber,
    ChangeArmor_accessory,
    ChangeArmor_boots,
    ChangeArmor_clothes,
    ChangeArmor_helmet,
    ChangeArmor_title,
    ChangeArmor_trousers,
    ChangeArmor_weapon,
    ChangeName_exist,
    ChangeName_illegal,
    ChangeName_inputEmpty,
    ChangeName_inputMin,
    ChangeTag_inputTag,
    Chat_attackReport,
    Chat_beLeader,
    Chat_beOfficer,
    Chat_joinUnion,
    Chat_kingdomAnnounce,
    Chat_leaveUnion,
    Chat_location,
    Chat_rally,
    Chat_reinforce,
    Chat_resourceNeed,
    Chat_scoutReport,
    Chat_shareUnion,
    Chat_shareUnionOut,
    CityBoost_multiple,
    CityBuff_useGoodsConfirm,
    Common_active,
    Common_ago,
    Common_awaiting,
    Common_barbarian,
    Common_blue,
    Common_build,
    Common_build_ing,
    Common_claimSth,
    Common_currentLv,
    Common_day,
    Common_disappearTime,
    Common_discount,
    Common_free,
    Common_freeTime,
    Common_getNow,
    Common_getNowDesc,
    Common_gold,
    Common_gotoPos,
    Common_green,
    Common_have,
    Common_hour,
    Common_inactive,
    Common_joinUnion,
    Common_leftChar,
    Common_leftFreeTimes,
    Common_leftTime,
    Common_marching,
    Common_minute,
    Common_nextLv,
    Common_nobilityUpgrade,
    Common_none,
    Common_original,
    Common_plan,
    Common_power,
    Common_purple,
    Common_queueFull,
    Common_queueIdle,
    Common_rallying,
    Common_rallyWait,
    Common_rank,
    Common_research,
    Common_returnToPos,
    Common_round,
    Common_roundProcess,
    Common_seconds,
    Common_share,
    Common_speedUp,
    Common_sure,
    Common_system,
    Common_time,
    Common_timeDay,
    Common_timeDays,
    Common_timeHour,
    Common_timeHours,
    Common_timeMin,
    Common_timeMins,
    Common_timeNow,
    Common_timeRate,
    Common_times,
    Common_totalValue,
    Common_treasure,
    Common_troopInCollect,
    Common_troopInDigg,
    Common_troopsBattle,
    Common_troopsReturn,
    Common_troopStay,
    Common_use,
    Common_useAll,
    Common_view,
    Common_white,
    CommonMember_appoint,
    CommonMember_transfer,
    CommonReward_titleBox,
    DailyReward_day,
    DefaultNpcDialog_mapIntroduce,
    DiamondCost_buyThings,
    DiamondCost_default,
    DiamondCost_donate,
    DiamondCost_forge,
    DiamondCost_heal,
    DiamondCost_researchTech,
    DiamondCost_train,
    DiamondCost_upgradeBuilding,
    DiamondRepair_recover,
    DismissWounded_makesure,
    Dragon_aurasUnlock,
    Dragon_tempNotOpen,
    Dragon_unlock,
    ElementInfo_blank,
    Event_endIn,
    Event_startIn,
    EvilDragon_critTimes,
    EvlenDragon_costGoods,
    Facebook_logout,
    FingerTip_gotoMap,
    ForgeUpgrade_forging,
    Heal_healing,
    HealSpeed_target,
    HeroDetail_assist,
    HeroDetail_develop,
    HeroDetail_leadership,
    HeroDetail_military,
    HeroDetail_skillStrong,
    HeroDetail_skillUnlock,
    IdleTip_backCity,
    IdleTip_evilDragon,
    IdleTip_task,
    InlayGem_unlock,
    Loading_decodeConfig,
    Loading_fecthConfig,
    LuckyWheel_record,
    Mail_battleCaptureLeadHero,
    Mail_battleInfo,
    Mail_bescoutedInfo,
    Mail_beScoutedUnionCastle,
    Mail_castle,
    Mail_collectInfo,
    Mail_huntFinalAttack,
    Mail_huntInfo,
    Mail_mine,
    Mail_monster,
    Mail_newCome,
    Mail_occupyTroops,
    Mail_scoutedBy,
    Mail_scoutInfo,
    Mail_selectAll,
    Mail_systemInfo,
    Mail_transportInfo,
    Mail_transportToMe,
    Mail_transportToOther,
    Mail_union,
    Mail_unselectAll,
    MailInfo_all,
    Main_extraQueueAddDesc,
    Main_extraQueueBuy,
    MainRole_buffStat,
    MainRole_freeRelive,
    MainRole_relive,
    MainRole_statistics,
    March_formation,
    MonsterBattle_deadSoldier,
    Monthcard_buySuccess,
    Monthcard_claimed,
    Monthcard_claimSuccess,
    Network_connectFail,
    Nobility_daiyGift,
    OnlineReward_openCritical,
    OnlineReward_timesTip,
    PersonalMail_sendFrom,
    PersonalMail_sendTo,
    Prisoner_activedBuff,
    Prisoner_maxLevel,
    Prisoner_minCastleLevel,
    Prisoner_number,
    Prisoner_unlock,
    Purchase_succTitle,
    Quest_claimSucc,
    Quest_complete,
    Quest_recommend,
    RankAward_desc,
    RankAward_descRes,
    Recruit_succTip,
    RenameRole_firstDlg,
    Report_battleVortexFloor,
    Report_monsterDisappear,
    Report_myAntiScout,
    Report_otherAntiScout,
    Report_scoutHeroDetail,
    Report_underProtect,
    Report_underResProtect,
    SetRansom_tax,
    Summon_freeTimes,
    Supply_helpedTimes,
    Talent_unlockPreTid,
    TalentDetail_upgradeSuccess,
    TaskJump_buildInBuilding,
    TaskJump_buildInWork,
    TaskJump_buildWithoutLand,
    TaskJump_recruitInBuilding,
    TaskJump_recruitInWork,
    TaskJump_researchInBuilding,
    TaskJump_researchInWork,
    Technology_battalionSaver,
    Technology_equipMemory,
    Technology_talentMemory,
    Temple_noQueen,
    Temple_worshiped,
    TempleInfo_occupyStage,
    Toast_buyGoods,
    Toast_buyUseGoods,
    Toast_useChestGoods,
    Toast_useGoods,
    Transport_speedup,
    Treasure_otherLog,
    Treasure_queue,
    TroopsInfo_armyNumber,
    TroopsInfo_carry,
    TroopsInfo_digLeftTime,
    TroopsInfo_gatherLeftTime,
    TroopsInfo_marchLeftTime,
    TroopsInfo_rallyLeftTime,
    TroopsInfo_startLocation,
    TroopsInfo_targetLocation,
    UnionDiplomacy_delete,
    UnionDonate_full,
    UnionDonate_limit,
    UnionDonate_recover,
    UnionDonate_researching,
    UnionMember_applyList,
    UnionMember_applyTip,
    UnionPos_commander,
    UnionPos_diplomat,
    UnionPos_instructor,
    UnionPos_leader,
    UnionPos_officer,
    /// <summary>
    /// UnionPos_R1 to UnionPos_R4 are declared consecutively, so they take the values 272 to 275 in
    /// that order.
    /// </summary>
    UnionPos_R1,
    UnionPos_R2,
    UnionPos_R3,
    UnionPos_R4,
    UnionPos_recruiter,
    UnionTechnology_recommend,
    UnionTechnology_stage,
    VIP_buildingFreeTime,
    Vip_tooLow,
    WallDefence_fireSpeed,
    WallDefence_fireTime,
    WallDefence_recover,
    WarMain_monsterTroops,
    WarMain_myTroops,
    WarMain_otherTroops,
    WatchTower_unlock,
    World_barbarian,
    World_beatedToFly,
    World_build,
    World_destroy,
    World_myCity,
    WorldMain_currentKingdom,
    WorldMain_recover,
    WorldMain_staminaMax,
    WorldMine_drops,
    /// <summary>
    /// Wounded_treatSuccTip, the last member, has value 297, one less than the member count.
    /// </summary>
    Wounded_treatSuccTip
}

/// <summary>
/// Holds 149 members numbered 0 to 148; for example, Common_buildFirst is 37. It is a separate type
/// from LocaleKey, so values of the two types cannot be compared or assigned to each other without
/// a cast. This holds even where both carry the same number or share a name prefix.
/// </summary>
public enum MessageKey
{
    /// <summary>
    /// None is 0 and is the default for an unassigned MessageKey.
    /// </summary>
    None = 0,
    Activity_buyFundGroup,
    Activity_castleLvLack,
    Appearance_choose,
    AppointHeros_appointed,
    AppointHeros_appointedInCd,
    AppointHeros_samePosition,
    AppointOfficer_noHero,
    BarbarianGoods_deleteConfirm,
    Barracks_cancel,
    Blacksmith_armorInUse,
    Blacksmith_forgeSuccess,
    Bookmark_maxCount,
    Bookmark_same,
    Building_buildSuccess,
    BuildingInfoWorld_castleUnlock,
    BuildLevelDetail_cancel,
    CaptiveDetail_noAlter,
    CaptiveDetail_release,
    Castle_build,
    Castle_heal,
    Castle_recruit,
    Castle_relieve,
    Castle_research,
    ChallengeWar_speedup,
    ChangeArmor_forging,
    ChangeArmor_levelLimit,
    ChangeLeader_already,
    ChangeLeader_heroOutSide,
    ChangeLeader_outSide,
    ChangeName_maxTip,
    ChangeNameTag_empty,
    ChangeNameTag_length,
    Chat_rallyEnd,
    Chat_resourceNeedExpired,
    CityBuff_furyActived,
    CityBuff_useProtectInSpeicalArea,
    Common_buildFirst,
    Common_castleShortage,
    Common_comingSoon,
    Common_delete,
    Common_deleteAll,
    Common_farway,
    Common_kickOut,
    Common_militaryTroopsOut,
    Common_noMore,
    Common_noResult,
    Common_numberNoLess,
    Common_numberNotEmpty,
    Common_quit,
    Common_searchEmpty,
    Common_shareSuccess,
    Common_upgradeSuccess,
    DragonAppoint_change,
    DragonAppoint_undeploy,
    Embassy_cancelNeed,
    Embassy_sendBack,
    Embassy_sendBackAll,
    Forge_buildingConflict,
    ForgeUpgrade_cancel,
    Heal_cancel,
    InlayGem_decompose,
    InlayGem_noGems,
    InlayGem_openPosition,
    InlayGem_sameGem,
    LockFigure_choose,
    Mail_chooseMail,
    Mail_contentEmpty,
    Mail_contentLength,
    Mail_deleteAll,
    Mail_getReward,
    Mail_nameEmpty,
    Mail_sendSuccess,
    Mail_titleEmpty,
    Mail_titleLength,
    March_conflict,
    March_noHero,
    March_noSoldier,
    March_protectedFuryTip,
    March_protectedTip,
    March_rallySuccess,
    March_toSetFormation,
    Market_diamondRefreshTimesMax,
    Market_unlockAdvance,
    Mass_cancelRally,
    Mass_rallyMarch,
    Military_cancelRally,
    MonsterInfo_staminaMax,
    Notification_donateCritical,
    Notification_helpMe,
    PreArmor_useTip,
    PublishDemand_inputResouces,
    /// <summary>
    /// The Purchase_ members run from Purchase_decline at 92 through Purchase_userCancel at 97,
    /// following declaration order.
    /// </summary>
    Purchase_decline,
    Purchase_product,
    Purchase_signature,
    Purchase_unavailable,
    Purchase_unknow,
    Purchase_userCancel,
    RallyTimeChoose_choose,
    Rankinfo_openTip,
    Research_buildingConflict,
    Role_beInvited,
    Role_cannotSuicide,
    RoleInfo_inBlack,
    RoleInfo_outBlack,
    Search_kingdomNotExist,
    SetRansom_confirm,
    SoldierDetail_dismiss,
    Storeroom_gemLock,
    Summon_buyGoodsTip,
    TalentConfig_reseted,
    Task_complete,
    Technology_cancel,
    Technology_typeUnlock,
    Teleport_useMoney,
    Temple_notProtected,
    Transfer_invalidProtection,
    Transfer_troopsTip,
    Treasure_queueFull,
    Union_applied,
    Union_castleDestroyed,
    Union_changeNameTag,
    Union_kickOut,
    Union_posChange,
    Union_posEmpty,
    Union_privilege,
    UnionApply_tip,
    UnionDonate_reset,
    UnionGift_deleteAll,
    UnionGift_emptyDelete,
    UnionGift_emptyOpen,
    UnionHome_deployCastle,
    UnionHome_destroyConfirm,
    UnionInfo_alreadyMember,
    UnionInfo_otherUnion,
    UnionJoin_powerLimit,
    UnionManage_leave,
    UnionManager_changeLocation,
    UnionManager_noCastle,
    UnionTask_summon,
    Upgrade_force,
    Upgrade_notice,
    WorldScene_dispatchConfirm,
    WorldScene_militaryTemple,
    WorldScene_noviceTransferTip,
    WorldScene_rallyCastleLimit,
    WorldScene_scoutTemple,
    WorldScene_transferInFury,
    /// <summary>
    /// WorldScene_uniqueVortex, the last member, has value 148.
    /// </summary>
    WorldScene_uniqueVortex
}
