/*
 * Declares the numeric identifiers that tag protocol messages, as a single protobuf-net enum whose
 * 308 members each pair a C# name with a wire name and an integer through attributes. protobuf-net
 * writes a field of this type as the integer in the Value argument, so that number, not the
 * member's position or C# name, is what both ends of a connection must agree on. Values rise
 * strictly from 0 to 36889, so no two members share a number. They cluster in rows that begin on
 * multiples of 16. Written in hexadecimal, every value uses only the digits 0 to 9, so a row holds
 * at most ten members before the next row starts.
 */
namespace nornera.proto
{
    /// <summary>
    /// The contract name is used for schema text and for the type model. Protobuf binary data never
    /// carries enum names, only numbers, so renaming here or on any member changes generated schema
    /// but not the bytes exchanged. Renumbering does change those bytes.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"MsgId")]
    public enum MsgId
    {
        /// <summary>
        /// ID_TEST holds 0, which is also default(MsgId). A message field of this type that is
        /// never assigned, or a newly declared variable, therefore reads as ID_TEST. From the value
        /// alone, code cannot tell that apart from an identifier deliberately set to ID_TEST.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ID_TEST", Value = 0)]
        ID_TEST = 0,
        /// <summary>
        /// 0 through 5 run without gaps, and all of them fit in a one-byte varint. Every value
        /// below 128 does, which here covers the members up to ID_ON_DEMAND_CUSTOM_DATA at 50.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ID_FAIL", Value = 1)]
        ID_FAIL = 1,
        /// <summary>
        /// Each ProtoEnum attribute repeats its member's C# name and number exactly. The Name
        /// string only shapes schema text, while Value is the number actually written. The
        /// attribute and the assignment below it are separate literals, so any change must be made
        /// to both together.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ID_NOTIFY", Value = 2)]
        ID_NOTIFY = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_TEST_GIVETHING", Value = 3)]
        ID_TEST_GIVETHING = 3,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_HEART_BEAT", Value = 4)]
        ID_HEART_BEAT = 4,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_KICK_OUT_NOTIFY", Value = 5)]
        ID_KICK_OUT_NOTIFY = 5,
        /// <summary>
        /// ID_CONFIG at 16 (0x10) opens the second row of sixteen. 6 through 15 are unassigned.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ID_CONFIG", Value = 16)]
        ID_CONFIG = 16,
        /// <summary>
        /// 32 (0x20) starts the next row. 33 and 34 are unassigned and 35 to 41 follow, then the
        /// row at 0x30 holds 48 to 50, and 42 to 47 are unassigned. The UNION and CUSTOM names come
        /// in single and LIST forms with distinct numbers, so neither form aliases the other.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ID_DATA_CHANGE", Value = 32)]
        ID_DATA_CHANGE = 32,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_ON_DEMAND_DATA", Value = 35)]
        ID_ON_DEMAND_DATA = 35,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_UNION_DATA", Value = 36)]
        ID_UNION_DATA = 36,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_UNION_LIST_DATA", Value = 37)]
        ID_UNION_LIST_DATA = 37,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_UNION_DELETE_LIST_DATA", Value = 38)]
        ID_UNION_DELETE_LIST_DATA = 38,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_ON_DEMAND_UNION_DATA", Value = 39)]
        ID_ON_DEMAND_UNION_DATA = 39,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_CUSTOM_DATA", Value = 40)]
        ID_CUSTOM_DATA = 40,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_CUSTOM_LIST_DATA", Value = 41)]
        ID_CUSTOM_LIST_DATA = 41,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_CUSTOM_DELETE_DATA", Value = 48)]
        ID_CUSTOM_DELETE_DATA = 48,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_CUSTOM_DELETE_LIST_DATA", Value = 49)]
        ID_CUSTOM_DELETE_LIST_DATA = 49,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_ON_DEMAND_CUSTOM_DATA", Value = 50)]
        ID_ON_DEMAND_CUSTOM_DATA = 50,
        /// <summary>
        /// ID_LOGIN at 256 (0x100) is the first value that needs two varint bytes. Every value from
        /// 128 to 16383 encodes in two bytes, which covers all members through
        /// ID_GET_KINGDOM_ANNOUNCE at 4360. For example, 256 encodes as 0x80 0x02: the low seven
        /// bits are 0 with the continuation bit set, then 256 &gt;&gt; 7 = 2. 256 through 263 run
        /// without gaps.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ID_LOGIN", Value = 256)]
        ID_LOGIN = 256,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_LAZY_LOGIN_DATA", Value = 257)]
        ID_LAZY_LOGIN_DATA = 257,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_LAZY_DATA_UPDATE_NOTIFY", Value = 258)]
        ID_LAZY_DATA_UPDATE_NOTIFY = 258,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_SAVE_GUIDE", Value = 259)]
        ID_SAVE_GUIDE = 259,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_SAVE_ADID", Value = 260)]
        ID_SAVE_ADID = 260,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_BINDING_ACCOUNT", Value = 261)]
        ID_BINDING_ACCOUNT = 261,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_GET_BINDING_PASSPORT", Value = 262)]
        ID_GET_BINDING_PASSPORT = 262,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_UNBIND_ACCOUNT", Value = 263)]
        ID_UNBIND_ACCOUNT = 263,
        /// <summary>
        /// 264 to 335 are unassigned. 336 and 337 sit in row 0x150, and 352 stands alone in row
        /// 0x160.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ID_LOAD_STORES", Value = 336)]
        ID_LOAD_STORES = 336,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_STORE_TRIGGER_NOTIFY", Value = 337)]
        ID_STORE_TRIGGER_NOTIFY = 337,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_UNITY_PURCHASE_VERIFY", Value = 352)]
        ID_UNITY_PURCHASE_VERIFY = 352,
        /// <summary>
        /// From 512 (0x200) each subject takes its own row of sixteen: the BUILDING names at 0x200,
        /// the user-info names at 0x210, the GOODS names at 0x220, then the TIME_TASK and WHEEL
        /// names at 0x230 and 0x240.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ID_START_BUILDING", Value = 512)]
        ID_START_BUILDING = 512,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_UPGRADE_BUILDING", Value = 513)]
        ID_UPGRADE_BUILDING = 513,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_COMPLETE_BUILDING", Value = 514)]
        ID_COMPLETE_BUILDING = 514,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_CANCEL_BUILDING", Value = 515)]
        ID_CANCEL_BUILDING = 515,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_DESTROY_BUILDING", Value = 516)]
        ID_DESTROY_BUILDING = 516,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_BUILDING_NOTIFY", Value = 517)]
        ID_BUILDING_NOTIFY = 517,
        /// <summary>
        /// The plain SPEED_UP name and its WITH_BUY form sit one apart, at 518 and 519. The same
        /// adjacency recurs for TIME_TASK (563, 564), TECHNOLOGY (789, 790), RECRUIT (806, 807),
        /// HEAL (821, 822), FORGE (849, 850), DIG_TREASURE (914, 915) and TROOPS (4128, 4129).
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ID_SPEED_UP_BUILDING", Value = 518)]
        ID_SPEED_UP_BUILDING = 518,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_SPEED_UP_BUILDING_WITH_BUY", Value = 519)]
        ID_SPEED_UP_BUILDING_WITH_BUY = 519,
        /// <summary>
        /// 520 is 0x208. 521 to 527 (0x209 to 0x20F) are unassigned, and the next row starts at 528
        /// (0x210).
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ID_ACTIVE_EXTRA_BUILDING_QUEUE", Value = 520)]
        ID_ACTIVE_EXTRA_BUILDING_QUEUE = 520,
        /// <summary>
        /// 528 to 536 occupy 0x210 to 0x218, nine of the ten slots the digit pattern allows in this
        /// row. 537 (0x219) is unassigned.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ID_LOAD_USER_INFO", Value = 528)]
        ID_LOAD_USER_INFO = 528,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_LOAD_USERS_INFO", Value = 529)]
        ID_LOAD_USERS_INFO = 529,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_LOAD_USER_INFO_WITH_NAME", Value = 530)]
        ID_LOAD_USER_INFO_WITH_NAME = 530,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_SEARCH_USER", Value = 531)]
        ID_SEARCH_USER = 531,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_CHECK_EXIST", Value = 532)]
        ID_CHECK_EXIST = 532,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_LOAD_USER_STATISTICS_INFO", Value = 533)]
        ID_LOAD_USER_STATISTICS_INFO = 533,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_MODIFY_SETTINGS", Value = 534)]
        ID_MODIFY_SETTINGS = 534,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_TRANSLATE", Value = 535)]
        ID_TRANSLATE = 535,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_GET_RANK_LIST", Value = 536)]
        ID_GET_RANK_LIST = 536,
        /// <summary>
        /// 544 to 547 fill 0x220 to 0x223. 548 to 559 are unassigned.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ID_BUY_GOODS", Value = 544)]
        ID_BUY_GOODS = 544,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_DIRECT_USE_GOODS", Value = 545)]
        ID_DIRECT_USE_GOODS = 545,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_BUY_AND_DIRECT_USE_GOODS", Value = 546)]
        ID_BUY_AND_DIRECT_USE_GOODS = 546,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_BUY_GOODS_FROM_UNION", Value = 547)]
        ID_BUY_GOODS_FROM_UNION = 547,
        /// <summary>
        /// 560 to 569 fill 0x230 to 0x239, the full ten slots of a row under the digit pattern. The
        /// next value is therefore 576 (0x240), not 570 (0x23A).
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ID_REFRESH_TIME_TASK", Value = 560)]
        ID_REFRESH_TIME_TASK = 560,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_START_TIME_TASK", Value = 561)]
        ID_START_TIME_TASK = 561,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_GET_TIME_TASK_REWARD", Value = 562)]
        ID_GET_TIME_TASK_REWARD = 562,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_SPEED_UP_TIME_TASK", Value = 563)]
        ID_SPEED_UP_TIME_TASK = 563,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_SPEED_UP_TIME_TASK_WITH_BUY", Value = 564)]
        ID_SPEED_UP_TIME_TASK_WITH_BUY = 564,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_COMPLETE_TIME_TASK", Value = 565)]
        ID_COMPLETE_TIME_TASK = 565,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_GET_TASK_AWARD", Value = 566)]
        ID_GET_TASK_AWARD = 566,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_RECEIVE_ONLINE_PACK", Value = 567)]
        ID_RECEIVE_ONLINE_PACK = 567,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_AUTO_REFRESH_WHEEL", Value = 568)]
        ID_AUTO_REFRESH_WHEEL = 568,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_REFRESH_WHEEL", Value = 569)]
        ID_REFRESH_WHEEL = 569,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_PLAY_WHEEL", Value = 576)]
        ID_PLAY_WHEEL = 576,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_GET_WHEEL_LATEST_LOG", Value = 577)]
        ID_GET_WHEEL_LATEST_LOG = 577,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_RECEIVE_SIGN_AWARD", Value = 578)]
        ID_RECEIVE_SIGN_AWARD = 578,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_GET_EVENT_AWARD", Value = 579)]
        ID_GET_EVENT_AWARD = 579,
        /// <summary>
        /// 580 (0x244) closes this range. 581 to 767 are unassigned, and the next value is 768
        /// (0x300).
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ID_GET_MONTH_CARD_AWARD", Value = 580)]
        ID_GET_MONTH_CARD_AWARD = 580,
        /// <summary>
        /// 768 stands alone at 0x300, 769 to 772 are unassigned, and 773 to 777 follow as 0x305 to
        /// 0x309.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ID_GET_RESOURCE_PRODUCE", Value = 768)]
        ID_GET_RESOURCE_PRODUCE = 768,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_APPOINT", Value = 773)]
        ID_APPOINT = 773,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_CANCEL_APPOINT", Value = 774)]
        ID_CANCEL_APPOINT = 774,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_BUY_CASTLE_APPEARANCE", Value = 775)]
        ID_BUY_CASTLE_APPEARANCE = 775,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_CASTLE_APPEARANCE", Value = 776)]
        ID_CASTLE_APPEARANCE = 776,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_AUTO_APPOINT", Value = 777)]
        ID_AUTO_APPOINT = 777,
        /// <summary>
        /// From 784 (0x310) each subject again takes its own row: TECHNOLOGY at 0x310, RECRUIT and
        /// SOLDIER at 0x320, HEAL at 0x330, the FORGE, MATERIAL and GEM names at 0x340 and 0x350,
        /// DRAGON at 0x360, CALL_HERO at 0x370, MARKET at 0x380 and TREASURE at 0x390.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ID_START_TECHNOLOGY", Value = 784)]
        ID_START_TECHNOLOGY = 784,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_UPGRADE_TECHNOLOGY", Value = 785)]
        ID_UPGRADE_TECHNOLOGY = 785,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_COMPLETE_TECHNOLOGY", Value = 786)]
        ID_COMPLETE_TECHNOLOGY = 786,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_CANCEL_TECHNOLOGY", Value = 787)]
        ID_CANCEL_TECHNOLOGY = 787,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_TECHNOLOGY_NOTIFY", Value = 788)]
        ID_TECHNOLOGY_NOTIFY = 788,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_SPEED_UP_TECHNOLOGY", Value = 789)]
        ID_SPEED_UP_TECHNOLOGY = 789,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_SPEED_UP_TECHNOLOGY_WITH_BUY", Value = 790)]
        ID_SPEED_UP_TECHNOLOGY_WITH_BUY = 790,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_RECRUIT_SOLDIER", Value = 800)]
        ID_RECRUIT_SOLDIER = 800,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_GET_SOLDIER", Value = 801)]
        ID_GET_SOLDIER = 801,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_COMPLETE_RECRUIT", Value = 802)]
        ID_COMPLETE_RECRUIT = 802,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_CANCEL_RECRUIT", Value = 803)]
        ID_CANCEL_RECRUIT = 803,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_DISMISS_SOLDIER", Value = 804)]
        ID_DISMISS_SOLDIER = 804,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_SOLDIER_NOTIFY", Value = 805)]
        ID_SOLDIER_NOTIFY = 805,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_SPEED_UP_RECRUIT", Value = 806)]
        ID_SPEED_UP_RECRUIT = 806,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_SPEED_UP_RECRUIT_WITH_BUY", Value = 807)]
        ID_SPEED_UP_RECRUIT_WITH_BUY = 807,
        /// <summary>
        /// 816 to 822 fill 0x330 to 0x336. Each of these names carries SOLDIER or HEAL, distinct
        /// from the recruit row above.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ID_HEAL_SOLDIER", Value = 816)]
        ID_HEAL_SOLDIER = 816,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_COMPLETE_HEAL_SOLDIER", Value = 817)]
        ID_COMPLETE_HEAL_SOLDIER = 817,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_CANCEL_HEAL_SOLDIER", Value = 818)]
        ID_CANCEL_HEAL_SOLDIER = 818,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_DISMISS_WOUNDED_SOLDIER", Value = 819)]
        ID_DISMISS_WOUNDED_SOLDIER = 819,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_GET_WOUNDED_SOLDIER", Value = 820)]
        ID_GET_WOUNDED_SOLDIER = 820,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_SPEED_UP_HEAL", Value = 821)]
        ID_SPEED_UP_HEAL = 821,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_SPEED_UP_HEAL_WITH_BUY", Value = 822)]
        ID_SPEED_UP_HEAL_WITH_BUY = 822,
        /// <summary>
        /// 832 to 841 fill all ten slots of 0x340 to 0x349. The remaining three forge names
        /// therefore continue at 848 to 850 (0x350 to 0x352), not at 842.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ID_FORGE_ARMOR", Value = 832)]
        ID_FORGE_ARMOR = 832,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_COMPLETE_FORGE_ARMOR", Value = 833)]
        ID_COMPLETE_FORGE_ARMOR = 833,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_DISMANTLE_ARMOR", Value = 834)]
        ID_DISMANTLE_ARMOR = 834,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_FUSE_MATERIAL", Value = 835)]
        ID_FUSE_MATERIAL = 835,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_DIVIDE_MATERIAL", Value = 836)]
        ID_DIVIDE_MATERIAL = 836,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_FUSE_GEM", Value = 837)]
        ID_FUSE_GEM = 837,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_DIVIDE_GEM", Value = 838)]
        ID_DIVIDE_GEM = 838,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_INLAY_GEM", Value = 839)]
        ID_INLAY_GEM = 839,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_EXTRACT_GEM", Value = 840)]
        ID_EXTRACT_GEM = 840,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_CANCEL_FORGE", Value = 841)]
        ID_CANCEL_FORGE = 841,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_GET_FORGE_ARMOR", Value = 848)]
        ID_GET_FORGE_ARMOR = 848,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_SPEED_UP_FORGE", Value = 849)]
        ID_SPEED_UP_FORGE = 849,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_SPEED_UP_FORGE_WITH_BUY", Value = 850)]
        ID_SPEED_UP_FORGE_WITH_BUY = 850,
        /// <summary>
        /// 864 to 870 fill 0x360 to 0x366 without gaps.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ID_RECRUIT_DRAGON", Value = 864)]
        ID_RECRUIT_DRAGON = 864,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_UPGRADE_DRAGON", Value = 865)]
        ID_UPGRADE_DRAGON = 865,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_UPGRADE_DRAGON_AURA", Value = 866)]
        ID_UPGRADE_DRAGON_AURA = 866,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_ATTACK_EVIL_DRAGON", Value = 867)]
        ID_ATTACK_EVIL_DRAGON = 867,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_DRAGON_PAY_TRIBUTE", Value = 868)]
        ID_DRAGON_PAY_TRIBUTE = 868,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_APPOINT_DRAGON", Value = 869)]
        ID_APPOINT_DRAGON = 869,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_ACTIVE_DRAGON_AURA", Value = 870)]
        ID_ACTIVE_DRAGON_AURA = 870,
        /// <summary>
        /// In 880 to 884 the ten-times names are not beside their single forms.
        /// ID_TEN_ADVANCE_CALL_HERO (882) follows the ADVANCE name at 881, but
        /// ID_TEN_NORMAL_CALL_HERO sits at 884, four after the NORMAL name at 880.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ID_NORMAL_CALL_HERO", Value = 880)]
        ID_NORMAL_CALL_HERO = 880,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_ADVANCE_CALL_HERO", Value = 881)]
        ID_ADVANCE_CALL_HERO = 881,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_TEN_ADVANCE_CALL_HERO", Value = 882)]
        ID_TEN_ADVANCE_CALL_HERO = 882,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_GET_LUCK_HERO", Value = 883)]
        ID_GET_LUCK_HERO = 883,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_TEN_NORMAL_CALL_HERO", Value = 884)]
        ID_TEN_NORMAL_CALL_HERO = 884,
        /// <summary>
        /// 896 to 903 (0x380 to 0x387) hold the plain and ADVANCE market names as two refresh,
        /// lock, buy triples at 896–898 and 899–901. The two INIT names come after them, at 902 and
        /// 903.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ID_REFRESH_MARKET", Value = 896)]
        ID_REFRESH_MARKET = 896,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_LOCK_MARKET_THING", Value = 897)]
        ID_LOCK_MARKET_THING = 897,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_BUY_MARKET_THING", Value = 898)]
        ID_BUY_MARKET_THING = 898,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_REFRESH_ADVANCE_MARKET", Value = 899)]
        ID_REFRESH_ADVANCE_MARKET = 899,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_LOCK_ADVANCE_MARKET_THING", Value = 900)]
        ID_LOCK_ADVANCE_MARKET_THING = 900,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_BUY_ADVANCE_MARKET_THING", Value = 901)]
        ID_BUY_ADVANCE_MARKET_THING = 901,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_INIT_MARKET", Value = 902)]
        ID_INIT_MARKET = 902,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_INIT_ADVANCE_MARKET", Value = 903)]
        ID_INIT_ADVANCE_MARKET = 903,
        /// <summary>
        /// 912 to 915 fill 0x390 to 0x393.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ID_FUSE_TREASURE", Value = 912)]
        ID_FUSE_TREASURE = 912,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_GET_TREASURE_DETAIL", Value = 913)]
        ID_GET_TREASURE_DETAIL = 913,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_SPEED_UP_DIG_TREASURE", Value = 914)]
        ID_SPEED_UP_DIG_TREASURE = 914,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_SPEED_UP_DIG_TREASURE_WITH_BUY", Value = 915)]
        ID_SPEED_UP_DIG_TREASURE_WITH_BUY = 915,
        /// <summary>
        /// 916 to 1023 are unassigned. 1024 (0x400) starts the next range, and 1024 to 1026 fill
        /// 0x400 to 0x402.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ID_WALL_STATE_NOTIFY", Value = 1024)]
        ID_WALL_STATE_NOTIFY = 1024,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_EXTINGUISH_FIRE", Value = 1025)]
        ID_EXTINGUISH_FIRE = 1025,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_REPAIR_WALL", Value = 1026)]
        ID_REPAIR_WALL = 1026,
        /// <summary>
        /// 1040 (0x410) opens a run of single-subject rows: HERO at 0x410, PRISONER at 0x420, the
        /// role and ransom names at 0x430, TALENT at 0x440, EQUIP and ARMOR_MEMORY at 0x450, user
        /// names at 0x460 and the alert names at 0x470.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ID_SUMMON_HERO", Value = 1040)]
        ID_SUMMON_HERO = 1040,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_UPGRADE_HERO", Value = 1041)]
        ID_UPGRADE_HERO = 1041,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_UPGRADE_HERO_STAR", Value = 1042)]
        ID_UPGRADE_HERO_STAR = 1042,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_UPGRADE_HERO_QUALITY", Value = 1043)]
        ID_UPGRADE_HERO_QUALITY = 1043,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_SET_USER_ROLE_HERO", Value = 1044)]
        ID_SET_USER_ROLE_HERO = 1044,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_PRISONER_STATE_NOTIFY", Value = 1056)]
        ID_PRISONER_STATE_NOTIFY = 1056,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_KILL_PRISONER", Value = 1057)]
        ID_KILL_PRISONER = 1057,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_RELEASE_PRISONER", Value = 1058)]
        ID_RELEASE_PRISONER = 1058,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_SET_RANSOM", Value = 1059)]
        ID_SET_RANSOM = 1059,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_LOCK_PRISONER_FIGURE", Value = 1060)]
        ID_LOCK_PRISONER_FIGURE = 1060,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_CATCH_USER_ROLE", Value = 1061)]
        ID_CATCH_USER_ROLE = 1061,
        /// <summary>
        /// 1072 to 1077 fill 0x430 to 0x435. ID_PAY_RANSOM sits in this row, apart from
        /// ID_SET_RANSOM at 1059 in the prisoner row.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ID_ROLE_STATE_NOTIFY", Value = 1072)]
        ID_ROLE_STATE_NOTIFY = 1072,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_SUICIDE", Value = 1073)]
        ID_SUICIDE = 1073,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_COMPLETE_REVIVE", Value = 1074)]
        ID_COMPLETE_REVIVE = 1074,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_PAY_RANSOM", Value = 1075)]
        ID_PAY_RANSOM = 1075,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_POST_REWARD", Value = 1076)]
        ID_POST_REWARD = 1076,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_GET_SUICIDE_GOODS", Value = 1077)]
        ID_GET_SUICIDE_GOODS = 1077,
        /// <summary>
        /// 1088 to 1091 fill 0x440 to 0x443.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ID_SET_TALENT_POINT", Value = 1088)]
        ID_SET_TALENT_POINT = 1088,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_RESET_TALENT_POINT", Value = 1089)]
        ID_RESET_TALENT_POINT = 1089,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_APPLY_TALENT", Value = 1090)]
        ID_APPLY_TALENT = 1090,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_SET_TALENT_MEMORY_NAME", Value = 1091)]
        ID_SET_TALENT_MEMORY_NAME = 1091,
        /// <summary>
        /// 1104 to 1109 fill 0x450 to 0x455. The UN_ prefix marks the opposite of ID_EQUIP, at the
        /// next value.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ID_EQUIP", Value = 1104)]
        ID_EQUIP = 1104,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_UN_EQUIP", Value = 1105)]
        ID_UN_EQUIP = 1105,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_APPLY_ARMOR_MEMORY", Value = 1106)]
        ID_APPLY_ARMOR_MEMORY = 1106,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_CLEAR_ARMOR_MEMORY", Value = 1107)]
        ID_CLEAR_ARMOR_MEMORY = 1107,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_SET_ARMOR_MEMORY", Value = 1108)]
        ID_SET_ARMOR_MEMORY = 1108,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_SET_ARMOR_MEMORY_NAME", Value = 1109)]
        ID_SET_ARMOR_MEMORY_NAME = 1109,
        /// <summary>
        /// 1120 is 0x460. 1121 is unassigned, and the row continues at 1122.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ID_UPGRADE_NOBILITY", Value = 1120)]
        ID_UPGRADE_NOBILITY = 1120,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_CHANGE_USER_NAME", Value = 1122)]
        ID_CHANGE_USER_NAME = 1122,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_BLACKLISTED_USER", Value = 1123)]
        ID_BLACKLISTED_USER = 1123,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_UN_BLACKLISTED_USER", Value = 1124)]
        ID_UN_BLACKLISTED_USER = 1124,
        /// <summary>
        /// 1136 to 1138 fill 0x470 to 0x472.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ID_RELATED_TROOPS_NOTIFY", Value = 1136)]
        ID_RELATED_TROOPS_NOTIFY = 1136,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_GET_ALERT_DETAIL", Value = 1137)]
        ID_GET_ALERT_DETAIL = 1137,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_SET_ALERT_FILTER", Value = 1138)]
        ID_SET_ALERT_FILTER = 1138,
        /// <summary>
        /// 1152 to 1158 fill 0x480 to 0x486. The single and ALL send-back names are adjacent, at
        /// 1152 and 1153.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ID_SEND_BACK_REINFORCE_TROOPS", Value = 1152)]
        ID_SEND_BACK_REINFORCE_TROOPS = 1152,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_SEND_BACK_ALL_REINFORCE_TROOPS", Value = 1153)]
        ID_SEND_BACK_ALL_REINFORCE_TROOPS = 1153,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_PUBLISH_RESOURCE_NEED", Value = 1154)]
        ID_PUBLISH_RESOURCE_NEED = 1154,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_CANCEL_RESOURCE_NEED", Value = 1155)]
        ID_CANCEL_RESOURCE_NEED = 1155,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_TRANSPORT", Value = 1156)]
        ID_TRANSPORT = 1156,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_GET_TRANSPORTING_TROOPS", Value = 1157)]
        ID_GET_TRANSPORTING_TROOPS = 1157,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_GET_TRANSPORTING_TROOPS_NUMBER", Value = 1158)]
        ID_GET_TRANSPORTING_TROOPS_NUMBER = 1158,
        /// <summary>
        /// 1168 (0x490) opens the rally and reinforce row. 1172 (0x494) is unassigned, so
        /// ID_CANCEL_RALLY_NOTIFY takes 1173 and the row ends at 1177 (0x499).
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ID_TROOPS_NOTIFY", Value = 1168)]
        ID_TROOPS_NOTIFY = 1168,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_JOIN_RALLY", Value = 1169)]
        ID_JOIN_RALLY = 1169,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_CANCEL_RALLY", Value = 1170)]
        ID_CANCEL_RALLY = 1170,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_GET_RALLY_TROOPS", Value = 1171)]
        ID_GET_RALLY_TROOPS = 1171,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_CANCEL_RALLY_NOTIFY", Value = 1173)]
        ID_CANCEL_RALLY_NOTIFY = 1173,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_RALLY_MARCHING_NOTIFY", Value = 1174)]
        ID_RALLY_MARCHING_NOTIFY = 1174,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_GET_REINFORCE_TASK", Value = 1175)]
        ID_GET_REINFORCE_TASK = 1175,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_GET_REINFORCE_TROOPS", Value = 1176)]
        ID_GET_REINFORCE_TROOPS = 1176,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_RALLY_REINFORCE_TROOPS_NOTIFY", Value = 1177)]
        ID_RALLY_REINFORCE_TROOPS_NOTIFY = 1177,
        /// <summary>
        /// 1178 to 1535 are unassigned. 1536 (0x600) starts the union range, which runs in rows
        /// 0x600 through 0x650.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ID_CREATE_UNION", Value = 1536)]
        ID_CREATE_UNION = 1536,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_LEAVE_UNION", Value = 1537)]
        ID_LEAVE_UNION = 1537,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_DISBAND_UNION", Value = 1538)]
        ID_DISBAND_UNION = 1538,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_APPLY_JOIN", Value = 1539)]
        ID_APPLY_JOIN = 1539,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_LOAD_UNION_MEMBERS", Value = 1540)]
        ID_LOAD_UNION_MEMBERS = 1540,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_PROMOTE_MEMBERS", Value = 1541)]
        ID_PROMOTE_MEMBERS = 1541,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_DEMOTE_MEMBERS", Value = 1542)]
        ID_DEMOTE_MEMBERS = 1542,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_KICK_MEMBERS", Value = 1543)]
        ID_KICK_MEMBERS = 1543,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_APPOINT_OFFICER", Value = 1544)]
        ID_APPOINT_OFFICER = 1544,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_CANCEL_APPOINT_OFFICER", Value = 1545)]
        ID_CANCEL_APPOINT_OFFICER = 1545,
        /// <summary>
        /// After 1545 (0x609) the next value is 1552 (0x610). 1546 to 1551 would need hexadecimal
        /// digits A to F in the lowest place, and no value here uses them.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ID_POS_NOTIFY", Value = 1552)]
        ID_POS_NOTIFY = 1552,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_KICKED_FROM_UNION_NOTIFY", Value = 1553)]
        ID_KICKED_FROM_UNION_NOTIFY = 1553,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_EDIT_UNION_PRIVILEGE", Value = 1554)]
        ID_EDIT_UNION_PRIVILEGE = 1554,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_JOIN_UNION_NOTIFY", Value = 1555)]
        ID_JOIN_UNION_NOTIFY = 1555,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_SEARCH_UNIONS", Value = 1556)]
        ID_SEARCH_UNIONS = 1556,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_LOAD_UNION_INFO", Value = 1557)]
        ID_LOAD_UNION_INFO = 1557,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_EDIT_UNION_INFO", Value = 1558)]
        ID_EDIT_UNION_INFO = 1558,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_EDIT_UNION_INTRO", Value = 1559)]
        ID_EDIT_UNION_INTRO = 1559,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_EDIT_UNION_ANNOUNCEMENT", Value = 1560)]
        ID_EDIT_UNION_ANNOUNCEMENT = 1560,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_EDIT_UNION_RECRUITMENT_LIMIT", Value = 1561)]
        ID_EDIT_UNION_RECRUITMENT_LIMIT = 1561,
        /// <summary>
        /// 1568 to 1572 fill 0x620 to 0x624. 1573 (0x625) is unassigned, and the row resumes at
        /// 1574.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ID_ACCEPT_APPLICATION", Value = 1568)]
        ID_ACCEPT_APPLICATION = 1568,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_REFUSE_APPLICATION", Value = 1569)]
        ID_REFUSE_APPLICATION = 1569,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_LOAD_UNION_DIPLOMACY", Value = 1570)]
        ID_LOAD_UNION_DIPLOMACY = 1570,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_WRITE_UNION_DIPLOMACY", Value = 1571)]
        ID_WRITE_UNION_DIPLOMACY = 1571,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_DELETE_UNION_DIPLOMACY", Value = 1572)]
        ID_DELETE_UNION_DIPLOMACY = 1572,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_OPEN_UNION_GIFT", Value = 1574)]
        ID_OPEN_UNION_GIFT = 1574,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_DELETE_UNION_GIFT", Value = 1575)]
        ID_DELETE_UNION_GIFT = 1575,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_DONATE_UNION_TECHNOLOGY", Value = 1576)]
        ID_DONATE_UNION_TECHNOLOGY = 1576,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_DONATE_UNION_TECHNOLOGY_NOTIFY", Value = 1577)]
        ID_DONATE_UNION_TECHNOLOGY_NOTIFY = 1577,
        /// <summary>
        /// 1584 to 1593 fill all ten slots of 0x630 to 0x639. The row mixes donation,
        /// recommendation, research and BARBARIAN_GOODS names.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ID_RESET_DONATION_TIMES", Value = 1584)]
        ID_RESET_DONATION_TIMES = 1584,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_RECOMMEND_UNION_TECHNOLOGY", Value = 1585)]
        ID_RECOMMEND_UNION_TECHNOLOGY = 1585,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_CANCEL_RECOMMEND_UNION_TECHNOLOGY", Value = 1586)]
        ID_CANCEL_RECOMMEND_UNION_TECHNOLOGY = 1586,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_RESEARCH_UNION_TECHNOLOGY", Value = 1587)]
        ID_RESEARCH_UNION_TECHNOLOGY = 1587,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_UNION_TECHNOLOGY_NOTIFY", Value = 1588)]
        ID_UNION_TECHNOLOGY_NOTIFY = 1588,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_LOAD_DONATION_RANK", Value = 1589)]
        ID_LOAD_DONATION_RANK = 1589,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_START_IDENTIFY_BARBARIAN_GOODS", Value = 1590)]
        ID_START_IDENTIFY_BARBARIAN_GOODS = 1590,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_OPEN_BARBARIAN_GOODS", Value = 1591)]
        ID_OPEN_BARBARIAN_GOODS = 1591,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_SPEED_UP_BARBARIAN_GOODS", Value = 1592)]
        ID_SPEED_UP_BARBARIAN_GOODS = 1592,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_DELETE_BARBARIAN_GOODS", Value = 1593)]
        ID_DELETE_BARBARIAN_GOODS = 1593,
        /// <summary>
        /// 1600 to 1609 fill all ten slots of 0x640 to 0x649. The row continues at 1616 (0x650)
        /// with four more union names, ending at 1619.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ID_ASK_UNION_HELP", Value = 1600)]
        ID_ASK_UNION_HELP = 1600,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_DO_UNION_HELP", Value = 1601)]
        ID_DO_UNION_HELP = 1601,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_UNION_HELP_NOTIFY", Value = 1602)]
        ID_UNION_HELP_NOTIFY = 1602,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_INVITE_TO_UNION", Value = 1603)]
        ID_INVITE_TO_UNION = 1603,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_ACCEPT_INVITE", Value = 1604)]
        ID_ACCEPT_INVITE = 1604,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_TRANSFER_LEADER", Value = 1605)]
        ID_TRANSFER_LEADER = 1605,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_APPLY_OFFICER", Value = 1606)]
        ID_APPLY_OFFICER = 1606,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_GET_APPLY_OFFICER_MEMBERS", Value = 1607)]
        ID_GET_APPLY_OFFICER_MEMBERS = 1607,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_PUT_UNION_CASTLE_ON_MAP", Value = 1608)]
        ID_PUT_UNION_CASTLE_ON_MAP = 1608,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_DESTROY_UNION_CASTLE", Value = 1609)]
        ID_DESTROY_UNION_CASTLE = 1609,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_REPLACE_UNION_CASTLE_COMMANDER", Value = 1616)]
        ID_REPLACE_UNION_CASTLE_COMMANDER = 1616,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_LOAD_UNION_CASTLE_REINFORCE", Value = 1617)]
        ID_LOAD_UNION_CASTLE_REINFORCE = 1617,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_REFRESH_UNION_DAILY", Value = 1618)]
        ID_REFRESH_UNION_DAILY = 1618,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_SUMMON_VORTEX", Value = 1619)]
        ID_SUMMON_VORTEX = 1619,
        /// <summary>
        /// 1620 to 1791 are unassigned. 1792 (0x700) starts the mail range, and 1792 to 1799 fill
        /// 0x700 to 0x707.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ID_GET_OUTLINE_MAIL", Value = 1792)]
        ID_GET_OUTLINE_MAIL = 1792,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_GET_MAIL_CONTENT", Value = 1793)]
        ID_GET_MAIL_CONTENT = 1793,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_READ_MAIL_AND_GET_AWARD", Value = 1794)]
        ID_READ_MAIL_AND_GET_AWARD = 1794,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_DELETE_MAIL", Value = 1795)]
        ID_DELETE_MAIL = 1795,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_FAVOR_MAIL", Value = 1796)]
        ID_FAVOR_MAIL = 1796,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_SEND_PERSON_MAIL", Value = 1797)]
        ID_SEND_PERSON_MAIL = 1797,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_SEND_UNION_MAIL", Value = 1798)]
        ID_SEND_UNION_MAIL = 1798,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_REPLY_MAIL", Value = 1799)]
        ID_REPLY_MAIL = 1799,
        /// <summary>
        /// 1800 (0x708) is unassigned, so ID_GET_SHARE_REPORT takes 1801 (0x709). 1808 (0x710) then
        /// stands alone in the next row.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ID_GET_SHARE_REPORT", Value = 1801)]
        ID_GET_SHARE_REPORT = 1801,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_GET_ROUND_BATTLE_DATA", Value = 1808)]
        ID_GET_ROUND_BATTLE_DATA = 1808,
        /// <summary>
        /// 4096 (0x1000) starts the map range. It still encodes in two varint bytes, as 0x80 0x20:
        /// the low seven bits are 0 with the continuation bit set, then 4096 &gt;&gt; 7 = 32.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ID_LEAVE_MAP", Value = 4096)]
        ID_LEAVE_MAP = 4096,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_POSITION_USER", Value = 4097)]
        ID_POSITION_USER = 4097,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_GET_MAP_ELEMENTS", Value = 4098)]
        ID_GET_MAP_ELEMENTS = 4098,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_MAP_ELEMENTS_NOTIFY", Value = 4099)]
        ID_MAP_ELEMENTS_NOTIFY = 4099,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_GET_PURE_MAP_ELEMENTS", Value = 4100)]
        ID_GET_PURE_MAP_ELEMENTS = 4100,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_REFRESH_MAP_ELEMENTS_NOTIFY", Value = 4101)]
        ID_REFRESH_MAP_ELEMENTS_NOTIFY = 4101,
        /// <summary>
        /// 4112 to 4121 fill all ten slots of 0x1010 to 0x1019, and 4128 to 4137 below fill 0x1020
        /// to 0x1029 the same way.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ID_MARCH_TROOPS", Value = 4112)]
        ID_MARCH_TROOPS = 4112,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_SEND_BACK_MY_TROOPS", Value = 4113)]
        ID_SEND_BACK_MY_TROOPS = 4113,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_SCOUT", Value = 4114)]
        ID_SCOUT = 4114,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_END_COLLECT", Value = 4115)]
        ID_END_COLLECT = 4115,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_END_DIGG", Value = 4116)]
        ID_END_DIGG = 4116,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_TRANSFER", Value = 4117)]
        ID_TRANSFER = 4117,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_MINE_INFO", Value = 4118)]
        ID_MINE_INFO = 4118,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_MONSTER_INFO", Value = 4119)]
        ID_MONSTER_INFO = 4119,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_BARBARIAN_INFO", Value = 4120)]
        ID_BARBARIAN_INFO = 4120,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_TREASURE_INFO", Value = 4121)]
        ID_TREASURE_INFO = 4121,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_SPEED_UP_TROOPS", Value = 4128)]
        ID_SPEED_UP_TROOPS = 4128,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_SPEED_UP_TROOPS_WITH_BUY", Value = 4129)]
        ID_SPEED_UP_TROOPS_WITH_BUY = 4129,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_SCOUT_NEED_CRYSTAL", Value = 4130)]
        ID_SCOUT_NEED_CRYSTAL = 4130,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_GET_IMPRISONED_LORD", Value = 4131)]
        ID_GET_IMPRISONED_LORD = 4131,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_CREATE_BOOKMARK", Value = 4132)]
        ID_CREATE_BOOKMARK = 4132,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_EDIT_BOOKMARK", Value = 4133)]
        ID_EDIT_BOOKMARK = 4133,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_DELETE_BOOKMARK", Value = 4134)]
        ID_DELETE_BOOKMARK = 4134,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_START_CHALLENGE", Value = 4135)]
        ID_START_CHALLENGE = 4135,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_COLLECT_AFK_AWARD", Value = 4136)]
        ID_COLLECT_AFK_AWARD = 4136,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_COLLECT_RELIEF_RESOURCE", Value = 4137)]
        ID_COLLECT_RELIEF_RESOURCE = 4137,
        /// <summary>
        /// 4144 to 4148 fill 0x1030 to 0x1034.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ID_GET_PRISONER_ATK_RATE", Value = 4144)]
        ID_GET_PRISONER_ATK_RATE = 4144,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_UNION_CASTLE_INFO", Value = 4145)]
        ID_UNION_CASTLE_INFO = 4145,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_DESTROY_UNION_CASTLE_NOTIFY", Value = 4146)]
        ID_DESTROY_UNION_CASTLE_NOTIFY = 4146,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_TEMPLE_INFO", Value = 4147)]
        ID_TEMPLE_INFO = 4147,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_TEMPLE_TROOPS", Value = 4148)]
        ID_TEMPLE_TROOPS = 4148,
        /// <summary>
        /// 4160 to 4166 fill 0x1040 to 0x1046.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ID_SET_BATTALION_SAVER", Value = 4160)]
        ID_SET_BATTALION_SAVER = 4160,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_SET_BATTALION_SAVER_NAME", Value = 4161)]
        ID_SET_BATTALION_SAVER_NAME = 4161,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_GET_IMMIGRANT_GOODS", Value = 4162)]
        ID_GET_IMMIGRANT_GOODS = 4162,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_REGISTERED_TOKEN", Value = 4163)]
        ID_REGISTERED_TOKEN = 4163,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_SET_NOTIFICATION", Value = 4164)]
        ID_SET_NOTIFICATION = 4164,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_GET_SCORE_AWARD", Value = 4165)]
        ID_GET_SCORE_AWARD = 4165,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_REMOVE_MINE", Value = 4166)]
        ID_REMOVE_MINE = 4166,
        /// <summary>
        /// 4249 is 0x1099, the tenth and last slot of row 0x1090 under the digit pattern. It stands
        /// alone between 4166 and 4352.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ID_GET_ALL_KINGDOMS", Value = 4249)]
        ID_GET_ALL_KINGDOMS = 4249,
        /// <summary>
        /// 4352 to 4360 fill 0x1100 to 0x1108, the last members that encode in two varint bytes.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ID_AWARD_TITLE", Value = 4352)]
        ID_AWARD_TITLE = 4352,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_CANCEL_AWARD_TITLE", Value = 4353)]
        ID_CANCEL_AWARD_TITLE = 4353,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_GET_KINGDOM_TITLES", Value = 4354)]
        ID_GET_KINGDOM_TITLES = 4354,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_KINGDOM_ANNOUNCE", Value = 4355)]
        ID_KINGDOM_ANNOUNCE = 4355,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_DECREE", Value = 4356)]
        ID_DECREE = 4356,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_GIVE_LARGESS", Value = 4357)]
        ID_GIVE_LARGESS = 4357,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_LOAD_LARGESS_INFO", Value = 4358)]
        ID_LOAD_LARGESS_INFO = 4358,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_WORSHIP", Value = 4359)]
        ID_WORSHIP = 4359,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_GET_KINGDOM_ANNOUNCE", Value = 4360)]
        ID_GET_KINGDOM_ANNOUNCE = 4360,
        /// <summary>
        /// 22784 (0x5900) is the first value above 16383, so it and every later member take three
        /// varint bytes. 22784 encodes as 0x80 0xB2 0x01: its low seven bits are 0, 22784 &gt;&gt;
        /// 7 = 178 gives 0x32 with the continuation bit, and 178 &gt;&gt; 7 = 1.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ID_GET_CHAT", Value = 22784)]
        ID_GET_CHAT = 22784,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_SEND_CHAT", Value = 22785)]
        ID_SEND_CHAT = 22785,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_CHAT_NOTIFY", Value = 22786)]
        ID_CHAT_NOTIFY = 22786,
        /// <summary>
        /// 22787 to 36879 are unassigned. 36880 to 36889 fill all ten slots of row 0x9010 to
        /// 0x9019, the highest row in this enum.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ID_INIT_MONSTER", Value = 36880)]
        ID_INIT_MONSTER = 36880,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_INIT_MINE", Value = 36881)]
        ID_INIT_MINE = 36881,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_INIT_BARBARIAN", Value = 36882)]
        ID_INIT_BARBARIAN = 36882,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_SEND_SYSTEM_MAIL", Value = 36883)]
        ID_SEND_SYSTEM_MAIL = 36883,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_CREATE_EVENT", Value = 36884)]
        ID_CREATE_EVENT = 36884,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_INIT_TEMPLE", Value = 36885)]
        ID_INIT_TEMPLE = 36885,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_SEND_TEMPORARY_MARQUEE", Value = 36886)]
        ID_SEND_TEMPORARY_MARQUEE = 36886,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_INIT_INVALID_GRID", Value = 36887)]
        ID_INIT_INVALID_GRID = 36887,
        [global::ProtoBuf.ProtoEnum(Name = @"ID_REFRESH_CACHE", Value = 36888)]
        ID_REFRESH_CACHE = 36888,
        /// <summary>
        /// The final member has no trailing comma, so appending a member means adding one here. Any
        /// new number should differ from all 308 existing ones, because each is a distinct message
        /// identifier. Keeping to hexadecimal digits 0 to 9 preserves the row layout the rest of
        /// the list follows.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ID_SET_CHALLENGE_STAGE", Value = 36889)]
        ID_SET_CHALLENGE_STAGE = 36889
    }

}
