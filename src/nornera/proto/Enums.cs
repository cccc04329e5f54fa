/*
 * Declares the two integer-valued enumerations that protobuf-net serializes in the nornera.proto
 * namespace: RetCode, a flat catalogue of result codes, and Reason, a shorter list of cause codes.
 * Every member carries a ProtoEnum attribute whose Name and Value repeat the member's own
 * identifier and number, and the ProtoContract on each enum gives the enum's own name. Only the
 * integer travels in protobuf binary messages, so the numbers here form the contract with whatever
 * reads or writes these fields, while the names serve schema output and readability. No methods or
 * state live here.
 */
using ProtoBuf;

namespace nornera.proto
{
	/// <summary>
	/// Values are written out explicitly and grouped into numeric bands rather than counted from
	/// zero: zero and two negatives, 1 to 3, then bands at 500, 10001, 20001, 30001, 50001 and
	/// 90009. Because every value is explicit, reordering declarations changes nothing on the wire,
	/// but editing a number does. A new member needs a number not already used here, and keeping
	/// each Value attribute equal to its member's own number keeps the two from disagreeing.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name="RetCode")]
	public enum RetCode
	{

		/// <summary>
		/// Zero is the C# default for any enum, so a RetCode variable or field that is never
		/// assigned holds SUCCESS.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name="SUCCESS", Value=0)]
		SUCCESS = 0,
		/// <summary>
		/// FAIL and SERVER_FAIL are the only negative members. Protobuf writes int32 enum values as
		/// varints sign-extended to 64 bits, so -1 and -2 each take ten bytes on the wire, against
		/// one to three bytes for the positive codes here (500 needs two bytes, 90042 needs three).
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name="FAIL", Value=-1)]
		FAIL = -1,
		[global::ProtoBuf.ProtoEnum(Name="SERVER_FAIL", Value=-2)]
		SERVER_FAIL = -2,
		/// <summary>
		/// Values 1 to 3 are positive but sit below the 500 band, apart from both SUCCESS and the
		/// negatives; a check that treats only zero as success and one that treats only negatives
		/// as failure will sort these three in opposite ways.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name="CONFIG_NO_CHANGE", Value=1)]
		CONFIG_NO_CHANGE = 1,
		[global::ProtoBuf.ProtoEnum(Name="VERSION_UPGRADE_FORCE", Value=2)]
		VERSION_UPGRADE_FORCE = 2,
		[global::ProtoBuf.ProtoEnum(Name="VERSION_UPGRADE_NOTICE", Value=3)]
		VERSION_UPGRADE_NOTICE = 3,
		/// <summary>
		/// 500 to 502 form a three-member band; no other member uses the 500s.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name="PURCHASE_ITEM_NOT_EXIST", Value=500)]
		PURCHASE_ITEM_NOT_EXIST = 500,
		[global::ProtoBuf.ProtoEnum(Name="PURCHASE_ORDER_REPEATED", Value=501)]
		PURCHASE_ORDER_REPEATED = 501,
		[global::ProtoBuf.ProtoEnum(Name="PURCHASE_INVALID", Value=502)]
		PURCHASE_INVALID = 502,
		/// <summary>
		/// 10001 to 10009 are consecutive shortage codes, one per resource or item kind; for
		/// example ROCK_SHORTAGE is 10001 + 2 = 10003.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name="DIAMOND_SHORTAGE", Value=10001)]
		DIAMOND_SHORTAGE = 10001,
		[global::ProtoBuf.ProtoEnum(Name="WOOD_SHORTAGE", Value=10002)]
		WOOD_SHORTAGE = 10002,
		[global::ProtoBuf.ProtoEnum(Name="ROCK_SHORTAGE", Value=10003)]
		ROCK_SHORTAGE = 10003,
		[global::ProtoBuf.ProtoEnum(Name="IRON_SHORTAGE", Value=10004)]
		IRON_SHORTAGE = 10004,
		[global::ProtoBuf.ProtoEnum(Name="FOOD_SHORTAGE", Value=10005)]
		FOOD_SHORTAGE = 10005,
		[global::ProtoBuf.ProtoEnum(Name="CRYSTAL_SHORTAGE", Value=10006)]
		CRYSTAL_SHORTAGE = 10006,
		[global::ProtoBuf.ProtoEnum(Name="GOODS_SHORTAGE", Value=10007)]
		GOODS_SHORTAGE = 10007,
		[global::ProtoBuf.ProtoEnum(Name="VIP_LEVEL_SHORTAGE", Value=10008)]
		VIP_LEVEL_SHORTAGE = 10008,
		[global::ProtoBuf.ProtoEnum(Name="SOLDIER_SHORTAGE", Value=10009)]
		SOLDIER_SHORTAGE = 10009,
		/// <summary>
		/// 10010 to 10012 continue the same band without a gap, for precondition codes.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name="BUILDING_PRE_COND", Value=10010)]
		BUILDING_PRE_COND = 10010,
		[global::ProtoBuf.ProtoEnum(Name="TECHNOLOGY_PRE_COND", Value=10011)]
		TECHNOLOGY_PRE_COND = 10011,
		[global::ProtoBuf.ProtoEnum(Name="GOODS_PRE_COND", Value=10012)]
		GOODS_PRE_COND = 10012,
		/// <summary>
		/// 10013 to 10015 end this first run; 10016 to 10019 have no member, so the next code jumps
		/// to 10020.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name="USER_NOT_EXIST", Value=10013)]
		USER_NOT_EXIST = 10013,
		[global::ProtoBuf.ProtoEnum(Name="USER_DATA_CHANGE", Value=10014)]
		USER_DATA_CHANGE = 10014,
		[global::ProtoBuf.ProtoEnum(Name="ACCOUNT_LOCKED", Value=10015)]
		ACCOUNT_LOCKED = 10015,
		/// <summary>
		/// 10020 to 10023 are the four queue-full codes; 10024 to 10029 are again unused before
		/// CITY_NOT_EXIST at 10030.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name="BUILDING_QUEUE_FULL", Value=10020)]
		BUILDING_QUEUE_FULL = 10020,
		[global::ProtoBuf.ProtoEnum(Name="TECHNOLOGY_QUEUE_FULL", Value=10021)]
		TECHNOLOGY_QUEUE_FULL = 10021,
		[global::ProtoBuf.ProtoEnum(Name="SOLDIER_QUEUE_FULL", Value=10022)]
		SOLDIER_QUEUE_FULL = 10022,
		[global::ProtoBuf.ProtoEnum(Name="DEFENCE_QUEUE_FULL", Value=10023)]
		DEFENCE_QUEUE_FULL = 10023,
		/// <summary>
		/// 10030 to 10033 are not-exist codes, and 10034 to 10039 have no member.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name="CITY_NOT_EXIST", Value=10030)]
		CITY_NOT_EXIST = 10030,
		[global::ProtoBuf.ProtoEnum(Name="BUILDING_NOT_EXIST", Value=10031)]
		BUILDING_NOT_EXIST = 10031,
		[global::ProtoBuf.ProtoEnum(Name="TECHNOLOGY_NOT_EXIST", Value=10032)]
		TECHNOLOGY_NOT_EXIST = 10032,
		[global::ProtoBuf.ProtoEnum(Name="HERO_NOT_EXIST", Value=10033)]
		HERO_NOT_EXIST = 10033,
		/// <summary>
		/// From 10040 the numbers run without a gap up to ACCOUNT_NOT_BINDING at 10087, mixing
		/// technology, forging, union, mail and account codes in declaration order.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name="TECHNOLOGY_CANNOT_UPGRADING", Value=10040)]
		TECHNOLOGY_CANNOT_UPGRADING = 10040,
		[global::ProtoBuf.ProtoEnum(Name="TECHNOLOGY_ALREADY_UPGRADE", Value=10041)]
		TECHNOLOGY_ALREADY_UPGRADE = 10041,
		[global::ProtoBuf.ProtoEnum(Name="CITY_APPEARANCE_LACKED", Value=10042)]
		CITY_APPEARANCE_LACKED = 10042,
		[global::ProtoBuf.ProtoEnum(Name="CITY_APPEARANCE_DUPLICATE", Value=10043)]
		CITY_APPEARANCE_DUPLICATE = 10043,
		[global::ProtoBuf.ProtoEnum(Name="SOLDIER_EXCEED_TRAINING_CAPACITY", Value=10044)]
		SOLDIER_EXCEED_TRAINING_CAPACITY = 10044,
		[global::ProtoBuf.ProtoEnum(Name="NUMBER_NOT_SELECT", Value=10045)]
		NUMBER_NOT_SELECT = 10045,
		[global::ProtoBuf.ProtoEnum(Name="FORGE_ARMOR_PRE_COND", Value=10046)]
		FORGE_ARMOR_PRE_COND = 10046,
		[global::ProtoBuf.ProtoEnum(Name="FORGE_MATERIAL_PRE_COND", Value=10047)]
		FORGE_MATERIAL_PRE_COND = 10047,
		[global::ProtoBuf.ProtoEnum(Name="FUSE_MATERIAL_SHORTAGE", Value=10048)]
		FUSE_MATERIAL_SHORTAGE = 10048,
		[global::ProtoBuf.ProtoEnum(Name="FUSE_GEM_SHORTAGE", Value=10049)]
		FUSE_GEM_SHORTAGE = 10049,
		[global::ProtoBuf.ProtoEnum(Name="DIVIDE_MATERIAL_SHORTAGE", Value=10050)]
		DIVIDE_MATERIAL_SHORTAGE = 10050,
		[global::ProtoBuf.ProtoEnum(Name="DIVIDE_GEM_SHORTAGE", Value=10051)]
		DIVIDE_GEM_SHORTAGE = 10051,
		[global::ProtoBuf.ProtoEnum(Name="TREASURE_FRAGMENT_SHORTAGE", Value=10052)]
		TREASURE_FRAGMENT_SHORTAGE = 10052,
		[global::ProtoBuf.ProtoEnum(Name="TREASURE_QUEUE_FULL", Value=10053)]
		TREASURE_QUEUE_FULL = 10053,
		[global::ProtoBuf.ProtoEnum(Name="DRAGON_SOUL_SHORTAGE", Value=10054)]
		DRAGON_SOUL_SHORTAGE = 10054,
		[global::ProtoBuf.ProtoEnum(Name="OBSIDIAN_SHORTAGE", Value=10055)]
		OBSIDIAN_SHORTAGE = 10055,
		[global::ProtoBuf.ProtoEnum(Name="NAME_INVALID", Value=10056)]
		NAME_INVALID = 10056,
		[global::ProtoBuf.ProtoEnum(Name="EVILARROW_SHORTAGE", Value=10057)]
		EVILARROW_SHORTAGE = 10057,
		/// <summary>
		/// Union codes begin here at 10058 and reach 10080, with codes of other topics interleaved
		/// among them.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name="UNION_NAME_EXIST", Value=10058)]
		UNION_NAME_EXIST = 10058,
		[global::ProtoBuf.ProtoEnum(Name="UNION_TAG_EXIST", Value=10059)]
		UNION_TAG_EXIST = 10059,
		[global::ProtoBuf.ProtoEnum(Name="UNION_NOT_EXIST", Value=10060)]
		UNION_NOT_EXIST = 10060,
		[global::ProtoBuf.ProtoEnum(Name="UNION_INSUFFICIENT_PRIVILEGE", Value=10061)]
		UNION_INSUFFICIENT_PRIVILEGE = 10061,
		[global::ProtoBuf.ProtoEnum(Name="UNION_APPLY_NOT_EXIST", Value=10062)]
		UNION_APPLY_NOT_EXIST = 10062,
		[global::ProtoBuf.ProtoEnum(Name="USER_HAS_JOINED_UNION", Value=10063)]
		USER_HAS_JOINED_UNION = 10063,
		[global::ProtoBuf.ProtoEnum(Name="USER_UNION_MEMBER_FULL", Value=10064)]
		USER_UNION_MEMBER_FULL = 10064,
		[global::ProtoBuf.ProtoEnum(Name="USER_NAME_EXIST", Value=10065)]
		USER_NAME_EXIST = 10065,
		[global::ProtoBuf.ProtoEnum(Name="USER_HAS_NOT_JOINED_UNION", Value=10066)]
		USER_HAS_NOT_JOINED_UNION = 10066,
		[global::ProtoBuf.ProtoEnum(Name="USER_HAS_APPLIED_UNION", Value=10067)]
		USER_HAS_APPLIED_UNION = 10067,
		[global::ProtoBuf.ProtoEnum(Name="UNION_TECHNOLOGY_CANNOT_UPGRADING", Value=10068)]
		UNION_TECHNOLOGY_CANNOT_UPGRADING = 10068,
		[global::ProtoBuf.ProtoEnum(Name="UNION_TECHNOLOGY_POINT_FULL", Value=10069)]
		UNION_TECHNOLOGY_POINT_FULL = 10069,
		[global::ProtoBuf.ProtoEnum(Name="UNION_HELP_EXIST", Value=10070)]
		UNION_HELP_EXIST = 10070,
		[global::ProtoBuf.ProtoEnum(Name="UNIONCOINS_SHORTAGE", Value=10071)]
		UNIONCOINS_SHORTAGE = 10071,
		/// <summary>
		/// Mail codes appear at 10072 and 10073 and again at 10082 to 10084, so codes sharing a
		/// topic are not necessarily adjacent in number.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name="MAIL_TITLE_INVALID", Value=10072)]
		MAIL_TITLE_INVALID = 10072,
		[global::ProtoBuf.ProtoEnum(Name="MAIL_CONTENT_INVALID", Value=10073)]
		MAIL_CONTENT_INVALID = 10073,
		[global::ProtoBuf.ProtoEnum(Name="HAVE_BE_BLACKLISTED", Value=10074)]
		HAVE_BE_BLACKLISTED = 10074,
		[global::ProtoBuf.ProtoEnum(Name="STAMINA_SHORTAGE", Value=10075)]
		STAMINA_SHORTAGE = 10075,
		[global::ProtoBuf.ProtoEnum(Name="TALENT_POINT_SHORTAGE", Value=10076)]
		TALENT_POINT_SHORTAGE = 10076,
		[global::ProtoBuf.ProtoEnum(Name="ARMOR_IS_USING", Value=10077)]
		ARMOR_IS_USING = 10077,
		[global::ProtoBuf.ProtoEnum(Name="RECOMMEND_UNION_TECHNOLOGY_FULL", Value=10078)]
		RECOMMEND_UNION_TECHNOLOGY_FULL = 10078,
		[global::ProtoBuf.ProtoEnum(Name="UNION_POWER_SHORTAGE", Value=10079)]
		UNION_POWER_SHORTAGE = 10079,
		[global::ProtoBuf.ProtoEnum(Name="UNION_MEMBER_SHORTAGE", Value=10080)]
		UNION_MEMBER_SHORTAGE = 10080,
		[global::ProtoBuf.ProtoEnum(Name="CHANGE_USER_ROLE_HERO_NOT_FREE", Value=10081)]
		CHANGE_USER_ROLE_HERO_NOT_FREE = 10081,
		[global::ProtoBuf.ProtoEnum(Name="MAIL_HAS_UN_GET_AWARD", Value=10082)]
		MAIL_HAS_UN_GET_AWARD = 10082,
		[global::ProtoBuf.ProtoEnum(Name="MAIL_HAS_DELETED", Value=10083)]
		MAIL_HAS_DELETED = 10083,
		[global::ProtoBuf.ProtoEnum(Name="FAVOR_MAIL_FULL", Value=10084)]
		FAVOR_MAIL_FULL = 10084,
		[global::ProtoBuf.ProtoEnum(Name="APPLY_UNION_IN_BATTLE", Value=10085)]
		APPLY_UNION_IN_BATTLE = 10085,
		[global::ProtoBuf.ProtoEnum(Name="ACCOUNT_ALREADY_BINDING", Value=10086)]
		ACCOUNT_ALREADY_BINDING = 10086,
		[global::ProtoBuf.ProtoEnum(Name="ACCOUNT_NOT_BINDING", Value=10087)]
		ACCOUNT_NOT_BINDING = 10087,
		/// <summary>
		/// RESOUCE_NEED_UNIQUE is declared between the 10087 and 20001 members, but its value is
		/// 50001; both C# and protobuf-net use the written value, so its position among the
		/// declarations has no effect, and it is the only member in the 50000s.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name="RESOUCE_NEED_UNIQUE", Value=50001)]
		RESOUCE_NEED_UNIQUE = 50001,
		/// <summary>
		/// 20001 to 20006 cover building codes; 20005 has no member, so the band reads 20001,
		/// 20002, 20003, 20004, 20006.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name="BUILDING_LAND_ERROR", Value=20001)]
		BUILDING_LAND_ERROR = 20001,
		[global::ProtoBuf.ProtoEnum(Name="BUILDING_LEVEL_MAX", Value=20002)]
		BUILDING_LEVEL_MAX = 20002,
		[global::ProtoBuf.ProtoEnum(Name="BUILDING_NUMBER_MAX", Value=20003)]
		BUILDING_NUMBER_MAX = 20003,
		[global::ProtoBuf.ProtoEnum(Name="BUILDING_CANNOT_UPGRADE", Value=20004)]
		BUILDING_CANNOT_UPGRADE = 20004,
		[global::ProtoBuf.ProtoEnum(Name="BUILDING_ALREADY_UPGRADE", Value=20006)]
		BUILDING_ALREADY_UPGRADE = 20006,
		/// <summary>
		/// 30001 to 30010 cover hero codes, with 30004 unused.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name="HERO_FREE_CALL_EXCEED", Value=30001)]
		HERO_FREE_CALL_EXCEED = 30001,
		[global::ProtoBuf.ProtoEnum(Name="HERO_CALL_NOT_TIME", Value=30002)]
		HERO_CALL_NOT_TIME = 30002,
		[global::ProtoBuf.ProtoEnum(Name="HERO_LUCK_SHORTAGE", Value=30003)]
		HERO_LUCK_SHORTAGE = 30003,
		[global::ProtoBuf.ProtoEnum(Name="HERO_NOT_SELECT", Value=30005)]
		HERO_NOT_SELECT = 30005,
		[global::ProtoBuf.ProtoEnum(Name="HERO_FRAGMENT_SHORTAGE", Value=30006)]
		HERO_FRAGMENT_SHORTAGE = 30006,
		[global::ProtoBuf.ProtoEnum(Name="HERO_SOUL_SHORTAGE", Value=30007)]
		HERO_SOUL_SHORTAGE = 30007,
		[global::ProtoBuf.ProtoEnum(Name="HERO_LEVEL_MAX", Value=30008)]
		HERO_LEVEL_MAX = 30008,
		[global::ProtoBuf.ProtoEnum(Name="HERO_STAR_MAX", Value=30009)]
		HERO_STAR_MAX = 30009,
		[global::ProtoBuf.ProtoEnum(Name="HERO_LEVEL_LIMIT", Value=30010)]
		HERO_LEVEL_LIMIT = 30010,
		/// <summary>
		/// The 90000 band starts at 90009 rather than 90001 and then runs without gaps to
		/// TEMPLE_PROTECTED at 90042, 34 members in all.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name="TROOPS_TARGET_CHANGE", Value=90009)]
		TROOPS_TARGET_CHANGE = 90009,
		[global::ProtoBuf.ProtoEnum(Name="TROOPS_TARGET_FARAWAY", Value=90010)]
		TROOPS_TARGET_FARAWAY = 90010,
		[global::ProtoBuf.ProtoEnum(Name="TROOPS_TARGET_KINGDOM_DIFF", Value=90011)]
		TROOPS_TARGET_KINGDOM_DIFF = 90011,
		[global::ProtoBuf.ProtoEnum(Name="TROOPS_RALLY_JOIN_UNION", Value=90012)]
		TROOPS_RALLY_JOIN_UNION = 90012,
		[global::ProtoBuf.ProtoEnum(Name="TROOPS_RALLY_MASS", Value=90013)]
		TROOPS_RALLY_MASS = 90013,
		[global::ProtoBuf.ProtoEnum(Name="TROOPS_RALLY_UNIQUE", Value=90014)]
		TROOPS_RALLY_UNIQUE = 90014,
		[global::ProtoBuf.ProtoEnum(Name="TRANSFER_TROOPS_NOT", Value=90015)]
		TRANSFER_TROOPS_NOT = 90015,
		[global::ProtoBuf.ProtoEnum(Name="TROOPS_QUEUE_FULL", Value=90016)]
		TROOPS_QUEUE_FULL = 90016,
		[global::ProtoBuf.ProtoEnum(Name="TROOPS_SOLDIERS_FULL", Value=90017)]
		TROOPS_SOLDIERS_FULL = 90017,
		[global::ProtoBuf.ProtoEnum(Name="RALLY_USERS_FULL", Value=90018)]
		RALLY_USERS_FULL = 90018,
		[global::ProtoBuf.ProtoEnum(Name="RALLY_SOLDIERS_FULL", Value=90019)]
		RALLY_SOLDIERS_FULL = 90019,
		[global::ProtoBuf.ProtoEnum(Name="REINFORCE_USER_FULL", Value=90020)]
		REINFORCE_USER_FULL = 90020,
		[global::ProtoBuf.ProtoEnum(Name="REINFORCE_SOLDIERS_FULL", Value=90021)]
		REINFORCE_SOLDIERS_FULL = 90021,
		[global::ProtoBuf.ProtoEnum(Name="TARGET_NO_EMBASSY", Value=90022)]
		TARGET_NO_EMBASSY = 90022,
		[global::ProtoBuf.ProtoEnum(Name="TRANSPORT_CAPACITY_FULL", Value=90023)]
		TRANSPORT_CAPACITY_FULL = 90023,
		[global::ProtoBuf.ProtoEnum(Name="TROOPS_NOT_EXIST", Value=90024)]
		TROOPS_NOT_EXIST = 90024,
		[global::ProtoBuf.ProtoEnum(Name="TROOPS_HAS_ARRIVED", Value=90025)]
		TROOPS_HAS_ARRIVED = 90025,
		[global::ProtoBuf.ProtoEnum(Name="TROOPS_TARGET_IS_MYSELF", Value=90026)]
		TROOPS_TARGET_IS_MYSELF = 90026,
		[global::ProtoBuf.ProtoEnum(Name="TARGET_CITY_PROTECT", Value=90027)]
		TARGET_CITY_PROTECT = 90027,
		[global::ProtoBuf.ProtoEnum(Name="REINFORCE_SAME_MEMBER", Value=90028)]
		REINFORCE_SAME_MEMBER = 90028,
		[global::ProtoBuf.ProtoEnum(Name="TROOPS_EMBASSY_EXIST", Value=90029)]
		TROOPS_EMBASSY_EXIST = 90029,
		/// <summary>
		/// The three XY codes, 90030 to 90032, sit in the middle of the troop band and take its
		/// next free numbers.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name="XY_UNAVAILABLE", Value=90030)]
		XY_UNAVAILABLE = 90030,
		[global::ProtoBuf.ProtoEnum(Name="XY_UNAVAILABLE_FOR_UNION_CASTLE", Value=90031)]
		XY_UNAVAILABLE_FOR_UNION_CASTLE = 90031,
		[global::ProtoBuf.ProtoEnum(Name="XY_UNAVAILABLE_FOR_VORTEX", Value=90032)]
		XY_UNAVAILABLE_FOR_VORTEX = 90032,
		[global::ProtoBuf.ProtoEnum(Name="AWARD_INSUFFICIENT_PRIVILEGE", Value=90033)]
		AWARD_INSUFFICIENT_PRIVILEGE = 90033,
		[global::ProtoBuf.ProtoEnum(Name="QUEEN_AWARDED", Value=90034)]
		QUEEN_AWARDED = 90034,
		[global::ProtoBuf.ProtoEnum(Name="TARGET_ALREADY_AWARDED", Value=90035)]
		TARGET_ALREADY_AWARDED = 90035,
		[global::ProtoBuf.ProtoEnum(Name="TEMPLE_NO_COMMANDER", Value=90036)]
		TEMPLE_NO_COMMANDER = 90036,
		[global::ProtoBuf.ProtoEnum(Name="TEMPLE_IS_NOT_OCCUPIED", Value=90037)]
		TEMPLE_IS_NOT_OCCUPIED = 90037,
		[global::ProtoBuf.ProtoEnum(Name="NO_BATTLE_HAPPENED", Value=90038)]
		NO_BATTLE_HAPPENED = 90038,
		[global::ProtoBuf.ProtoEnum(Name="GIVEN_LARGESS", Value=90039)]
		GIVEN_LARGESS = 90039,
		[global::ProtoBuf.ProtoEnum(Name="HAS_AMNESTIED", Value=90040)]
		HAS_AMNESTIED = 90040,
		[global::ProtoBuf.ProtoEnum(Name="DEGREE_COOLING_DOWN", Value=90041)]
		DEGREE_COOLING_DOWN = 90041,
		/// <summary>
		/// TEMPLE_PROTECTED holds the highest RetCode value and, unlike the members above it, has
		/// no trailing comma, so appending a member after it means adding one.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name="TEMPLE_PROTECTED", Value=90042)]
		TEMPLE_PROTECTED = 90042
	}
  
    /// <summary>
    /// Reason is a separate enum with its own numbering starting again at zero, so its values 1 and
    /// 2 coincide numerically with RetCode members; since only the integer is encoded, the declared
    /// type of a field decides which names apply.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name="Reason")]
	public enum Reason
	{
        /// <summary>
        /// NO_REASON is zero, so a Reason that is never assigned reads as NO_REASON.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name="NO_REASON", Value=0)]
        NO_REASON = 0,
        /// <summary>
        /// 1 and 2 form the first small group of protection codes; 3 to 19 have no member.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name="TARGET_UNDER_PROTECT", Value=1)]
        TARGET_UNDER_PROTECT = 1,
        [global::ProtoBuf.ProtoEnum(Name="TARGET_UNDER_RESOURCE_PROTECT", Value=2)]
        TARGET_UNDER_RESOURCE_PROTECT = 2,

        /// <summary>
        /// MONSTER_DISAPPEAR stands alone at 20, leaving 21 to 29 without a member.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name="MONSTER_DISAPPEAR", Value=20)]
        MONSTER_DISAPPEAR = 20,

        /// <summary>
        /// 30 and 31 close the list as a pair whose names differ only by the TARGET_ prefix.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name="TARGET_UNDER_ANTI_SCOUT", Value=30)]
        TARGET_UNDER_ANTI_SCOUT = 30,

        /// <summary>
        /// UNDER_ANTI_SCOUT is the last member and has no trailing comma, so a new member after it
        /// needs one added here.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name="UNDER_ANTI_SCOUT", Value=31)]
        UNDER_ANTI_SCOUT = 31
	}
}
