/*
 * Defines protobuf-net message contracts for several report records: ScoutReport, BeScoutReport,
 * HuntReport, BMonster, TransportReport, and a RoundBattleReport that holds RoundBattleResultData
 * entries. Each class only holds data. Scalar fields sit behind get/set properties, and repeated
 * fields are readonly lists exposed through getter-only properties. Every member carries a
 * ProtoMember tag, and that tag alone decides the member's identity on the wire. Messages nest:
 * ScoutReport and HuntReport embed BMonster entries, and each RoundBattleResultData holds
 * BattleTurn entries and two BattleResultSide sub-messages. protobuf-net does all reading and
 * writing from these attributes, and each class keeps fields it does not declare in its own
 * extension object.
 */
namespace nornera.proto
{
	/// <summary>
	/// The contract Name is the message name protobuf-net uses for this type. The numeric tags
	/// below, not the C# property names, must stay stable so bytes written earlier or by another
	/// peer decode into the same members.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name = @"ScoutReport")]
  [global::System.Serializable]
	public class ScoutReport : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Each backing field starts at the value its DefaultValue attribute declares. protobuf-net
		/// omits a member equal to its default, so a reader that sees nothing for success keeps
		/// false here. A sent false and a missing value therefore decode the same.
		/// </summary>
		private bool _success;
		private nornera.proto.ScoutReport.MapType _mapType;
		private nornera.proto.Reason _reason;
		private nornera.proto.BUser _user;
		private nornera.proto.BHero _hero;
		/// <summary>
		/// Repeated members are readonly lists created with the object, so their getters never
		/// return null. protobuf-net fills them by adding to this same list instance, and an empty
		/// list writes no bytes at all.
		/// </summary>
		private readonly global::System.Collections.Generic.List<nornera.proto.BPlayerSoldier> _soldiers = new global::System.Collections.Generic.List<nornera.proto.BPlayerSoldier>();
		private readonly global::System.Collections.Generic.List<nornera.proto.BPlayerSoldier> _woundedSoldiers = new global::System.Collections.Generic.List<nornera.proto.BPlayerSoldier>();
		private readonly global::System.Collections.Generic.List<nornera.proto.BMonster> _monsters = new global::System.Collections.Generic.List<nornera.proto.BMonster>();
		private bool _soldiersAccurate;
		private nornera.proto.BWall _wall;
		private nornera.proto.ThingInfo _dropThing;
		private nornera.proto.ReliefResource _resource;
		private readonly global::System.Collections.Generic.List<nornera.proto.BPlayer> _reinforcePlayers = new global::System.Collections.Generic.List<nornera.proto.BPlayer>();
		private bool _reinforcePlayersAccurate;
		private nornera.proto.BDragon _dragon;
		private readonly global::System.Collections.Generic.List<nornera.proto.BBuff> _buffs = new global::System.Collections.Generic.List<nornera.proto.BBuff>();
		private int _watchtowerLevel;
		/// <summary>
		/// Initialised to the empty string to match DefaultValue(""), so an absent kingdom reads
		/// back as "" rather than null. If one changed without the other, an omitted value would
		/// come back different from what the sender held.
		/// </summary>
		private string _kingdom = "";
		private int _xy;
		private int _barbarianLevel;
		private readonly global::System.Collections.Generic.List<nornera.proto.BPlayerSoldier> _reinforceSoldiers = new global::System.Collections.Generic.List<nornera.proto.BPlayerSoldier>();
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"success", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool success
		{
			get { return _success; }
			set { _success = value; }
		}
		/// <summary>
		/// TwosComplement writes the enum's integer as a plain varint. MAP_TYPE_CASTLE is 0, equal
		/// to the field's starting value, so a castle report puts no mapType bytes on the wire at
		/// all.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"mapType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(ScoutReport.MapType.MAP_TYPE_CASTLE)]
		public nornera.proto.ScoutReport.MapType mapType
		{
			get { return _mapType; }
			set { _mapType = value; }
		}
		/// <summary>
		/// Omitted from output whenever it equals Reason.NO_REASON, so a reader sees NO_REASON both
		/// when the sender chose it and when the field was left out.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"reason", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(Reason.NO_REASON)]
		public nornera.proto.Reason reason
		{
			get { return _reason; }
			set { _reason = value; }
		}
		/// <summary>
		/// Sub-message members default to null and stay null when the incoming bytes carry no such
		/// field. Callers must check user, hero, wall, dropThing, resource and dragon before using
		/// them.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"user", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public nornera.proto.BUser user
		{
			get { return _user; }
			set { _user = value; }
		}
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"hero", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public nornera.proto.BHero hero
		{
			get { return _hero; }
			set { _hero = value; }
		}
		/// <summary>
		/// A repeated member has no single default, so it has no IsRequired or DefaultValue. Each
		/// element is written as its own key plus length-prefixed BPlayerSoldier under tag 6, one
		/// entry per soldier.
		/// </summary>
		[global::ProtoBuf.ProtoMember(6, Name=@"soldiers", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<nornera.proto.BPlayerSoldier> soldiers
		{
			get { return _soldiers; }
		}
  
		/// <summary>
		/// Same element type as soldiers and reinforceSoldiers. The three lists differ only by tag
		/// (6, 7 and 21), so the tag under which an entry was written is all that decides which
		/// list it lands in.
		/// </summary>
		[global::ProtoBuf.ProtoMember(7, Name=@"woundedSoldiers", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<nornera.proto.BPlayerSoldier> woundedSoldiers
		{
			get { return _woundedSoldiers; }
		}
  
		/// <summary>
		/// Holds BMonster entries, the same contract HuntReport uses for its single monster.
		/// </summary>
		[global::ProtoBuf.ProtoMember(8, Name=@"monsters", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<nornera.proto.BMonster> monsters
		{
			get { return _monsters; }
		}
  
		/// <summary>
		/// An independent bool at tag 9. Nothing in this class ties it to the soldiers list or
		/// updates it when that list changes.
		/// </summary>
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"soldiersAccurate", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool soldiersAccurate
		{
			get { return _soldiersAccurate; }
			set { _soldiersAccurate = value; }
		}
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"wall", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public nornera.proto.BWall wall
		{
			get { return _wall; }
			set { _wall = value; }
		}
		[global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"dropThing", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public nornera.proto.ThingInfo dropThing
		{
			get { return _dropThing; }
			set { _dropThing = value; }
		}
		[global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"resource", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public nornera.proto.ReliefResource resource
		{
			get { return _resource; }
			set { _resource = value; }
		}
  
		/// <summary>
		/// Unlike the three soldier lists, the elements here are BPlayer, not BPlayerSoldier.
		/// </summary>
		[global::ProtoBuf.ProtoMember(13, Name=@"reinforcePlayers", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<nornera.proto.BPlayer> reinforcePlayers
		{
			get { return _reinforcePlayers; }
		}
  
		/// <summary>
		/// Follows the same pattern as soldiersAccurate: a standalone flag, not written when false,
		/// and not linked by this class to reinforcePlayers.
		/// </summary>
		[global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"reinforcePlayersAccurate", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool reinforcePlayersAccurate
		{
			get { return _reinforcePlayersAccurate; }
			set { _reinforcePlayersAccurate = value; }
		}
		[global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"dragon", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public nornera.proto.BDragon dragon
		{
			get { return _dragon; }
			set { _dragon = value; }
		}
  
		/// <summary>
		/// Tag 16 is the first here past 15. Its key is (16 &lt;&lt; 3) | 2 = 130, which is above
		/// 127, so each buff entry costs a two-byte key, where tags 1 to 15 take one byte.
		/// </summary>
		[global::ProtoBuf.ProtoMember(16, Name=@"buffs", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<nornera.proto.BBuff> buffs
		{
			get { return _buffs; }
		}
  
		/// <summary>
		/// Written as a varint: a level of 5 takes one byte and 300 takes two. Any negative value
		/// takes ten bytes, because TwosComplement does not zigzag-encode.
		/// </summary>
		[global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"watchtowerLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int watchtowerLevel
		{
			get { return _watchtowerLevel; }
			set { _watchtowerLevel = value; }
		}
		[global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"kingdom", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string kingdom
		{
			get { return _kingdom; }
			set { _kingdom = value; }
		}
		/// <summary>
		/// Stored and sent as a single int exactly as given. This class does no arithmetic on it,
		/// and a value of 0 is not written.
		/// </summary>
		[global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"xy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int xy
		{
			get { return _xy; }
			set { _xy = value; }
		}
		[global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"barbarianLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int barbarianLevel
		{
			get { return _barbarianLevel; }
			set { _barbarianLevel = value; }
		}
		/// <summary>
		/// Tags 1 to 21 are all in use in this contract. A new member needs a fresh tag, because
		/// reusing one would make older bytes decode into the wrong member.
		/// </summary>
		[global::ProtoBuf.ProtoMember(21, Name=@"reinforceSoldiers", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<nornera.proto.BPlayerSoldier> reinforceSoldiers
		{
			get { return _reinforceSoldiers; }
		}
  
		/// <summary>
		/// Holds fields read from the wire whose tags this class does not declare. protobuf-net
		/// writes them back out when the object is serialized again, so unknown data is not dropped
		/// on a round trip.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Explicit IExtensible method that protobuf-net calls. With createIfMissing false it may
		/// return null when nothing unknown was read. With true, it creates the holder on first use
		/// and stores it in extensionObject through the ref.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		  { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		/// <summary>
		/// Nested, so ScoutReport.MapType is a different type from BeScoutReport.MapType, even
		/// though both list the same eight names with values 0 to 7. Moving a value between them
		/// needs an explicit cast, which keeps the number unchanged.
		/// </summary>
		[global::ProtoBuf.ProtoContract(Name = @"MapType")]
		public enum MapType
		{

			/// <summary>
			/// Each ProtoEnum Value matches the C# value beside it, and the wire carries only the
			/// number. Renaming a member leaves stored bytes readable, while renumbering changes
			/// what they mean.
			/// </summary>
			[global::ProtoBuf.ProtoEnum(Name = @"MAP_TYPE_CASTLE", Value = 0)]
			MAP_TYPE_CASTLE = 0,
			[global::ProtoBuf.ProtoEnum(Name = @"MAP_TYPE_MINE", Value = 1)]
			MAP_TYPE_MINE = 1,
			[global::ProtoBuf.ProtoEnum(Name = @"MAP_TYPE_MONSTER", Value = 2)]
			MAP_TYPE_MONSTER = 2,
			[global::ProtoBuf.ProtoEnum(Name = @"MAP_TYPE_BARBARIAN", Value = 3)]
			MAP_TYPE_BARBARIAN = 3,
			[global::ProtoBuf.ProtoEnum(Name = @"MAP_TYPE_TREASURE", Value = 4)]
			MAP_TYPE_TREASURE = 4,
			[global::ProtoBuf.ProtoEnum(Name = @"MAP_TYPE_OCCUPY_TROOPS", Value = 5)]
			MAP_TYPE_OCCUPY_TROOPS = 5,
			[global::ProtoBuf.ProtoEnum(Name = @"MAP_TYPE_UNION_CASTLE", Value = 6)]
			MAP_TYPE_UNION_CASTLE = 6,
			[global::ProtoBuf.ProtoEnum(Name = @"MAP_TYPE_TEMP", Value = 7)]
			MAP_TYPE_TEMP = 7
		}
  
	}

	/// <summary>
	/// A flat record with no sub-messages or lists: every member is a scalar or a string. A
	/// default-constructed instance is therefore complete, and no member needs a null check.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name = @"BeScoutReport")]
  [global::System.Serializable]
	public class BeScoutReport : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Here reason takes tag 1 and mapType tag 2, the reverse of ScoutReport's order. The two
		/// contracts cannot read each other's bytes even where member names match.
		/// </summary>
		private nornera.proto.Reason _reason;
		private nornera.proto.BeScoutReport.MapType _mapType;
		private string _kingdom = "";
		private int _xy;
		private int _time;
		private int _uid;
		private string _name = "";
		private string _unionTag = "";
		private string _leader = "";
		private int _id;
		/// <summary>
		/// false is the default and is never written, so a report sent with unRead false and one
		/// that left the field out decode the same.
		/// </summary>
		private bool _unRead;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"reason", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(Reason.NO_REASON)]
		public nornera.proto.Reason reason
		{
			get { return _reason; }
			set { _reason = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"mapType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(BeScoutReport.MapType.MAP_TYPE_CASTLE)]
		public nornera.proto.BeScoutReport.MapType mapType
		{
			get { return _mapType; }
			set { _mapType = value; }
		}
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"kingdom", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string kingdom
		{
			get { return _kingdom; }
			set { _kingdom = value; }
		}
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"xy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int xy
		{
			get { return _xy; }
			set { _xy = value; }
		}
		/// <summary>
		/// Sent as a varint. A positive value near the top of the int range takes five bytes, a
		/// small one takes one byte, and 0 is omitted.
		/// </summary>
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int time
		{
			get { return _time; }
			set { _time = value; }
		}
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int uid
		{
			get { return _uid; }
			set { _uid = value; }
		}
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string name
		{
			get { return _name; }
			set { _name = value; }
		}
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"unionTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string unionTag
		{
			get { return _unionTag; }
			set { _unionTag = value; }
		}
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"leader", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string leader
		{
			get { return _leader; }
			set { _leader = value; }
		}
		/// <summary>
		/// id and unRead use tags 10 and 11, as they do in TransportReport. time differs: tag 5
		/// here and tag 9 there, so the records share no layout for it.
		/// </summary>
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int id
		{
			get { return _id; }
			set { _id = value; }
		}
		[global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"unRead", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool unRead
		{
			get { return _unRead; }
			set { _unRead = value; }
		}
  
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		  { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		/// <summary>
		/// Holds the same eight entries as ScoutReport.MapType, but nothing links the two. An entry
		/// added to one enum is not present in the other unless it is added there too.
		/// </summary>
		[global::ProtoBuf.ProtoContract(Name = @"MapType")]
		public enum MapType
		{

			[global::ProtoBuf.ProtoEnum(Name = @"MAP_TYPE_CASTLE", Value = 0)]
			MAP_TYPE_CASTLE = 0,
			[global::ProtoBuf.ProtoEnum(Name = @"MAP_TYPE_MINE", Value = 1)]
			MAP_TYPE_MINE = 1,
			[global::ProtoBuf.ProtoEnum(Name = @"MAP_TYPE_MONSTER", Value = 2)]
			MAP_TYPE_MONSTER = 2,
			[global::ProtoBuf.ProtoEnum(Name = @"MAP_TYPE_BARBARIAN", Value = 3)]
			MAP_TYPE_BARBARIAN = 3,
			[global::ProtoBuf.ProtoEnum(Name = @"MAP_TYPE_TREASURE", Value = 4)]
			MAP_TYPE_TREASURE = 4,
			[global::ProtoBuf.ProtoEnum(Name = @"MAP_TYPE_OCCUPY_TROOPS", Value = 5)]
			MAP_TYPE_OCCUPY_TROOPS = 5,
			[global::ProtoBuf.ProtoEnum(Name = @"MAP_TYPE_UNION_CASTLE", Value = 6)]
			MAP_TYPE_UNION_CASTLE = 6,
			[global::ProtoBuf.ProtoEnum(Name = @"MAP_TYPE_TEMP", Value = 7)]
			MAP_TYPE_TEMP = 7
		}
  
	}

	/// <summary>
	/// Holds one hunt outcome: a single BMonster, hero and dragon sub-messages, a list of player
	/// soldiers and a list of ThingInfo entries. It also has two damage figures with different
	/// encodings.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name = @"HuntReport")]
  [global::System.Serializable]
	public class HuntReport : global::ProtoBuf.IExtensible
	{
		private bool _success;
		private nornera.proto.Reason _reason;
		/// <summary>
		/// A repeated ThingInfo list. ScoutReport uses the same type for its single dropThing.
		/// </summary>
		private readonly global::System.Collections.Generic.List<nornera.proto.ThingInfo> _things = new global::System.Collections.Generic.List<nornera.proto.ThingInfo>();
		private nornera.proto.BHero _hero;
		private readonly global::System.Collections.Generic.List<nornera.proto.BPlayerSoldier> _playerSoldiers = new global::System.Collections.Generic.List<nornera.proto.BPlayerSoldier>();
		private nornera.proto.BMonster _monster;
		/// <summary>
		/// An int sent as a varint, while _damageBonus is a float sent in four fixed bytes. The two
		/// are separate members, and no code here converts one into the other.
		/// </summary>
		private int _batterDamageBoost;
		private string _kingdom = "";
		private int _xy;
		private nornera.proto.BDragon _dragon;
		private float _damageBonus;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"success", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool success
		{
			get { return _success; }
			set { _success = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"reason", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(Reason.NO_REASON)]
		public nornera.proto.Reason reason
		{
			get { return _reason; }
			set { _reason = value; }
		}
		[global::ProtoBuf.ProtoMember(3, Name=@"things", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<nornera.proto.ThingInfo> things
		{
			get { return _things; }
		}
  
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"hero", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public nornera.proto.BHero hero
		{
			get { return _hero; }
			set { _hero = value; }
		}
		/// <summary>
		/// Tag 5 with the same element type as ScoutReport.soldiers. Entries are appended on
		/// decode, so decoding into an already filled instance adds to the existing list.
		/// </summary>
		[global::ProtoBuf.ProtoMember(5, Name=@"playerSoldiers", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<nornera.proto.BPlayerSoldier> playerSoldiers
		{
			get { return _playerSoldiers; }
		}
  
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"monster", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public nornera.proto.BMonster monster
		{
			get { return _monster; }
			set { _monster = value; }
		}
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"batterDamageBoost", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int batterDamageBoost
		{
			get { return _batterDamageBoost; }
			set { _batterDamageBoost = value; }
		}
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"kingdom", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string kingdom
		{
			get { return _kingdom; }
			set { _kingdom = value; }
		}
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"xy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int xy
		{
			get { return _xy; }
			set { _xy = value; }
		}
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"dragon", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public nornera.proto.BDragon dragon
		{
			get { return _dragon; }
			set { _dragon = value; }
		}
		/// <summary>
		/// FixedSize writes the float as four little-endian bytes under wire type 5. A value of 0
		/// equals the default and is omitted, so a reader sees 0 either way.
		/// </summary>
		[global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"damageBonus", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		[global::System.ComponentModel.DefaultValue(default(float))]
		public float damageBonus
		{
			get { return _damageBonus; }
			set { _damageBonus = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		  { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Per-monster entry used both by ScoutReport.monsters as a list and by HuntReport.monster as a
	/// single sub-message.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name = @"BMonster")]
  [global::System.Serializable]
	public class BMonster : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Defaults to "" so an entry decoded without mid reads back as empty, not null.
		/// </summary>
		private string _mid = "";
		private int _level;
		/// <summary>
		/// damagePercent and leftPercent are floats in fixed four-byte form. The class enforces no
		/// range on them, so their scale is whatever the sender used.
		/// </summary>
		private float _damagePercent;
		private float _leftPercent;
		/// <summary>
		/// number and survive are independent ints. Nothing here keeps survive at or below number
		/// or checks for negative values.
		/// </summary>
		private int _number;
		private int _survive;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"mid", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string mid
		{
			get { return _mid; }
			set { _mid = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int level
		{
			get { return _level; }
			set { _level = value; }
		}
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"damagePercent", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		[global::System.ComponentModel.DefaultValue(default(float))]
		public float damagePercent
		{
			get { return _damagePercent; }
			set { _damagePercent = value; }
		}
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"leftPercent", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		[global::System.ComponentModel.DefaultValue(default(float))]
		public float leftPercent
		{
			get { return _leftPercent; }
			set { _leftPercent = value; }
		}
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int number
		{
			get { return _number; }
			set { _number = value; }
		}
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"survive", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int survive
		{
			get { return _survive; }
			set { _survive = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		  { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Contract for a resource transport report. Its resource member is a string, unlike
	/// ScoutReport.resource, which is a ReliefResource sub-message, so the two cannot share reading
	/// code.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name = @"TransportReport")]
  [global::System.Serializable]
	public class TransportReport : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// success, time, id and unRead follow the same rule as the other contracts: false or 0 is
		/// never written, and it reads back as the field's starting value.
		/// </summary>
		private bool _success;
		private int _sendUid;
		private string _sendName = "";
		private string _sendTag = "";
		private int _targetUid;
		private string _targetName = "";
		private string _targetTag = "";
		/// <summary>
		/// An opaque string stored and sent as given. This class does not parse its contents.
		/// </summary>
		private string _resource = "";
		private int _time;
		private int _id;
		private bool _unRead;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"success", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool success
		{
			get { return _success; }
			set { _success = value; }
		}
		/// <summary>
		/// Sender members take tags 2 to 4 and target members tags 5 to 7, each in uid, name, tag
		/// order, so the two groups mirror each other on the wire.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"sendUid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int sendUid
		{
			get { return _sendUid; }
			set { _sendUid = value; }
		}
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"sendName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string sendName
		{
			get { return _sendName; }
			set { _sendName = value; }
		}
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"sendTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string sendTag
		{
			get { return _sendTag; }
			set { _sendTag = value; }
		}
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"targetUid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int targetUid
		{
			get { return _targetUid; }
			set { _targetUid = value; }
		}
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"targetName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string targetName
		{
			get { return _targetName; }
			set { _targetName = value; }
		}
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"targetTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string targetTag
		{
			get { return _targetTag; }
			set { _targetTag = value; }
		}
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"resource", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string resource
		{
			get { return _resource; }
			set { _resource = value; }
		}
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int time
		{
			get { return _time; }
			set { _time = value; }
		}
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int id
		{
			get { return _id; }
			set { _id = value; }
		}
		[global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"unRead", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool unRead
		{
			get { return _unRead; }
			set { _unRead = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		  { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Wrapper whose only member is a repeated RoundBattleResultData at tag 1. An empty report
	/// encodes to zero bytes, and decoding zero bytes gives an instance with an empty list.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name = @"RoundBattleReport")]
  [global::System.Serializable]
	public class RoundBattleReport : global::ProtoBuf.IExtensible
	{
		private readonly global::System.Collections.Generic.List<nornera.proto.RoundBattleResultData> _roundBattleResultDatas = new global::System.Collections.Generic.List<nornera.proto.RoundBattleResultData>();
		[global::ProtoBuf.ProtoMember(1, Name=@"roundBattleResultDatas", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<nornera.proto.RoundBattleResultData> roundBattleResultDatas
		{
			get { return _roundBattleResultDatas; }
		}
  
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		  { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Result entry that pairs an attack side and a defence side, both BattleResultSide
	/// sub-messages, with four flags and a list of BattleTurn entries.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name = @"RoundBattleResultData")]
  [global::System.Serializable]
	public class RoundBattleResultData : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Declared first but carries tag 7. protobuf-net writes members in tag order, so the order
		/// of fields in the class has no effect on the bytes.
		/// </summary>
		private readonly global::System.Collections.Generic.List<nornera.proto.BattleTurn> _battleTurns = new global::System.Collections.Generic.List<nornera.proto.BattleTurn>();
		private bool _warResult;
		private int _timestamp;
		private bool _hasWall;
		private bool _caughtHero;
		/// <summary>
		/// Both sides default to null and remain null if the bytes do not carry them, so code
		/// reading results must handle a missing side.
		/// </summary>
		private nornera.proto.BattleResultSide _attackSide;
		private nornera.proto.BattleResultSide _defenceSide;
		/// <summary>
		/// A single bool outcome that is omitted when false. A reader cannot tell a false result
		/// from a missing field.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"warResult", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool warResult
		{
			get { return _warResult; }
			set { _warResult = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"timestamp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int timestamp
		{
			get { return _timestamp; }
			set { _timestamp = value; }
		}
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"hasWall", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool hasWall
		{
			get { return _hasWall; }
			set { _hasWall = value; }
		}
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"caughtHero", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool caughtHero
		{
			get { return _caughtHero; }
			set { _caughtHero = value; }
		}
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"attackSide", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public nornera.proto.BattleResultSide attackSide
		{
			get { return _attackSide; }
			set { _attackSide = value; }
		}
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"defenceSide", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public nornera.proto.BattleResultSide defenceSide
		{
			get { return _defenceSide; }
			set { _defenceSide = value; }
		}
		[global::ProtoBuf.ProtoMember(7, Name=@"battleTurns", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<nornera.proto.BattleTurn> battleTurns
		{
			get { return _battleTurns; }
		}
  
		/// <summary>
		/// Keeps any tag this entry does not declare, for example a number above 7 added by a newer
		/// sender, so re-serializing the entry writes it back unchanged.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		  { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

}
