/*
 * Defines protobuf-net message contracts for union game data: privileges, rally and reinforce
 * tasks, resource needs, applications, gifts, technologies, help requests and a castle. Each class
 * is a flat holder of optional fields, sometimes with a nested enum for its state, and none of
 * them refers to another class. ProtoBuf's Serializer reads and writes them through the
 * ProtoContract and ProtoMember attributes, so the tag numbers fix the wire layout, not the
 * property names or declaration order. Every field has a DefaultValue equal to its initialiser, so
 * a field left at its default is not written, and a reader that finds it missing gets the same
 * value back from the initialiser. Each class also implements IExtensible, keeping fields with
 * unknown tags so they survive a read and write round trip.
 */
using System;
using ProtoBuf;
namespace nornera.proto
{
	/// <summary>
	/// Carries one numeric id and two strings; the serializer treats pid and positions as opaque
	/// length-prefixed UTF-8 text, so any structure inside positions is neither checked nor parsed
	/// here.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UnionPrivilege")]
	public class UnionPrivilege : global::ProtoBuf.IExtensible
	{
		
		/// <summary>
		/// Tag 1 with TwosComplement is a plain varint: an id of 300 is written as key byte 0x08
		/// followed by 0xAC 0x02, and because no zigzag step is applied, any negative id costs ten
		/// bytes.
		/// </summary>
		private int _id = default(int);
		/// <summary>
		/// IsRequired = false means a message without tag 1 still deserializes and leaves id at its
		/// initial value of 0, so 0 and "absent" cannot be told apart.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int id
		{
			get { return _id; }
			set { _id = value; }
		}
		private string _pid = "";
		/// <summary>
		/// Strings use wire type 2, so this field starts with key byte 0x12 (tag 2 shifted left by
		/// three, plus 2) followed by the byte length and the text.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"pid", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string pid
		{
			get { return _pid; }
			set { _pid = value; }
		}
		private string _positions = "";
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"positions", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string positions
		{
			get { return _positions; }
			set { _positions = value; }
		}
		/// <summary>
		/// Holds fields whose tags this class does not declare. It stays null until protobuf-net
		/// asks for it with createIfMissing set, so a message with no unknown fields allocates
		/// nothing extra.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// This is an explicit interface implementation, so it is reachable only through an
		/// IExtensible reference. Extensible.GetExtensionObject fills the field by ref on first
		/// demand and returns the same object afterwards.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Describes one rally with an initiator, four player and troop counters, a timed state window,
	/// a target and a state from the nested RallyState enum. The counters are independent ints, and
	/// nothing in this class keeps usedTroopsNum at or below maxTroopsNum or respondNumber at or
	/// below maxPlayerNum.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RallyTask")]
	public class RallyTask : global::ProtoBuf.IExtensible
	{
		
		private int _id = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int id
		{
			get { return _id; }
			set { _id = value; }
		}
		/// <summary>
		/// initiateUid is an int, the same width and encoding as uid fields elsewhere in this
		/// namespace, so values can be copied between these messages without conversion.
		/// </summary>
		private int _initiateUid = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"initiateUid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int initiateUid
		{
			get { return _initiateUid; }
			set { _initiateUid = value; }
		}
		private int _respondNumber = default(int);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"respondNumber", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int respondNumber
		{
			get { return _respondNumber; }
			set { _respondNumber = value; }
		}
		private int _maxPlayerNum = default(int);
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"maxPlayerNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int maxPlayerNum
		{
			get { return _maxPlayerNum; }
			set { _maxPlayerNum = value; }
		}
		private int _maxTroopsNum = default(int);
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"maxTroopsNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int maxTroopsNum
		{
			get { return _maxTroopsNum; }
			set { _maxTroopsNum = value; }
		}
		private int _usedTroopsNum = default(int);
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"usedTroopsNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int usedTroopsNum
		{
			get { return _usedTroopsNum; }
			set { _usedTroopsNum = value; }
		}
		/// <summary>
		/// stateStartTime, stateEndTime and originalEndTime are 32-bit ints with no unit or epoch
		/// fixed here. The class neither requires start to come before end nor links
		/// originalEndTime to stateEndTime.
		/// </summary>
		private int _stateStartTime = default(int);
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"stateStartTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int stateStartTime
		{
			get { return _stateStartTime; }
			set { _stateStartTime = value; }
		}
		private int _stateEndTime = default(int);
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"stateEndTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int stateEndTime
		{
			get { return _stateEndTime; }
			set { _stateEndTime = value; }
		}
		private int _originalEndTime = default(int);
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"originalEndTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int originalEndTime
		{
			get { return _originalEndTime; }
			set { _originalEndTime = value; }
		}
		/// <summary>
		/// targetXy is a single int, so the map position encoding it carries is decided by the code
		/// that writes it. As a TwosComplement varint, a negative value costs ten bytes.
		/// </summary>
		private int _targetXy = default(int);
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"targetXy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int targetXy
		{
			get { return _targetXy; }
			set { _targetXy = value; }
		}
		private string _kingdom = "";
		[global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"kingdom", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string kingdom
		{
			get { return _kingdom; }
			set { _kingdom = value; }
		}
		/// <summary>
		/// The initialiser and DefaultValue both name STATE_RALLY (0), so a rally in that state
		/// writes no tag 12, and STATE_MARCH is written as 0x60 0x02. If one of the two changed
		/// without the other, an omitted field would decode as a different state from the one that
		/// was sent.
		/// </summary>
		private RallyTask.RallyState _state = RallyTask.RallyState.STATE_RALLY;
		[global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(RallyTask.RallyState.STATE_RALLY)]
		public RallyTask.RallyState state
		{
			get { return _state; }
			set { _state = value; }
		}
		/// <summary>
		/// troopsId and targetMapType sit on tags 13 and 14, which have no counterpart in
		/// ReinforceTask.
		/// </summary>
		private int _troopsId = default(int);
		[global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"troopsId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int troopsId
		{
			get { return _troopsId; }
			set { _troopsId = value; }
		}
		private int _targetMapType = default(int);
		[global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"targetMapType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int targetMapType
		{
			get { return _targetMapType; }
			set { _targetMapType = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
	  /// <summary>
	  /// ProtoEnum sends each member as its numeric Value, so renaming a member does not change the
	  /// bytes, but renumbering one breaks agreement with peers that use the old numbers.
	  /// </summary>
	  [global::ProtoBuf.ProtoContract(Name=@"RallyState")]
		public enum RallyState
		{
			
			[global::ProtoBuf.ProtoEnum(Name=@"STATE_RALLY", Value=0)]
			STATE_RALLY = 0,
					[global::ProtoBuf.ProtoEnum(Name=@"STATE_RALLY_WAITING", Value=1)]
			STATE_RALLY_WAITING = 1,
					[global::ProtoBuf.ProtoEnum(Name=@"STATE_MARCH", Value=2)]
			STATE_MARCH = 2
		}
	
	}

	/// <summary>
	/// Shares id, initiateUid, the three time fields, targetXy, kingdom and state with RallyTask,
	/// but the time fields are on tags 3 to 5 here instead of 7 to 9. Bytes of one class parsed as
	/// the other would land on the wrong fields; for example, RallyTask's respondNumber (tag 3)
	/// would become this class's stateStartTime.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ReinforceTask")]
	public class ReinforceTask : global::ProtoBuf.IExtensible
	{
		
		private int _id = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int id
		{
			get { return _id; }
			set { _id = value; }
		}
		private int _initiateUid = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"initiateUid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int initiateUid
		{
			get { return _initiateUid; }
			set { _initiateUid = value; }
		}
		private int _stateStartTime = default(int);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"stateStartTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int stateStartTime
		{
			get { return _stateStartTime; }
			set { _stateStartTime = value; }
		}
		private int _stateEndTime = default(int);
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"stateEndTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int stateEndTime
		{
			get { return _stateEndTime; }
			set { _stateEndTime = value; }
		}
		private int _originalEndTime = default(int);
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"originalEndTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int originalEndTime
		{
			get { return _originalEndTime; }
			set { _originalEndTime = value; }
		}
		/// <summary>
		/// Tag 10 follows tag 5 directly, leaving tags 6 to 9 unassigned here. Since tags rather
		/// than declaration order define the format, a new field placed there needs a tag number
		/// that every peer agrees on.
		/// </summary>
		private int _targetXy = default(int);
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"targetXy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int targetXy
		{
			get { return _targetXy; }
			set { _targetXy = value; }
		}
		private string _kingdom = "";
		[global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"kingdom", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string kingdom
		{
			get { return _kingdom; }
			set { _kingdom = value; }
		}
		/// <summary>
		/// This is ReinforceTask's own nested RallyState, a separate CLR type from
		/// RallyTask.RallyState despite the same name and values. Assigning one to the other needs
		/// a cast, although both travel as the same varint 0, 1 or 2.
		/// </summary>
		private ReinforceTask.RallyState _state = ReinforceTask.RallyState.STATE_RALLY;
		[global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(ReinforceTask.RallyState.STATE_RALLY)]
		public ReinforceTask.RallyState state
		{
			get { return _state; }
			set { _state = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
	  /// <summary>
	  /// Mirrors RallyTask.RallyState member for member, but no code links the two enums, so a
	  /// member added to one is not added to the other.
	  /// </summary>
	  [global::ProtoBuf.ProtoContract(Name=@"RallyState")]
		public enum RallyState
		{
			
			[global::ProtoBuf.ProtoEnum(Name=@"STATE_RALLY", Value=0)]
			STATE_RALLY = 0,
					[global::ProtoBuf.ProtoEnum(Name=@"STATE_RALLY_WAITING", Value=1)]
			STATE_RALLY_WAITING = 1,
					[global::ProtoBuf.ProtoEnum(Name=@"STATE_MARCH", Value=2)]
			STATE_MARCH = 2
		}
	
	}

	/// <summary>
	/// Records one resource request. The five amounts are longs so totals past 2,147,483,647 fit,
	/// while needTime and helpTimes stay ints.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ResourceNeed")]
	public class ResourceNeed : global::ProtoBuf.IExtensible
	{
		
		private int _id = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int id
		{
			get { return _id; }
			set { _id = value; }
		}
		private int _needUid = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"needUid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int needUid
		{
			get { return _needUid; }
			set { _needUid = value; }
		}
		/// <summary>
		/// Longs with TwosComplement are also plain varints: 1,000,000 needs three bytes, a zero
		/// amount is omitted because of DefaultValue, and a negative amount takes ten bytes.
		/// </summary>
		private long _needFood = default(long);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"needFood", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(long))]
		public long needFood
		{
			get { return _needFood; }
			set { _needFood = value; }
		}
		private long _needWood = default(long);
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"needWood", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(long))]
		public long needWood
		{
			get { return _needWood; }
			set { _needWood = value; }
		}
		private long _needRock = default(long);
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"needRock", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(long))]
		public long needRock
		{
			get { return _needRock; }
			set { _needRock = value; }
		}
		private long _needIron = default(long);
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"needIron", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(long))]
		public long needIron
		{
			get { return _needIron; }
			set { _needIron = value; }
		}
		/// <summary>
		/// needCrystal follows the same rules as the other four amounts; the class neither sums the
		/// amounts nor requires any of them to be non-zero.
		/// </summary>
		private long _needCrystal = default(long);
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"needCrystal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(long))]
		public long needCrystal
		{
			get { return _needCrystal; }
			set { _needCrystal = value; }
		}
		private int _needTime = default(int);
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"needTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int needTime
		{
			get { return _needTime; }
			set { _needTime = value; }
		}
		/// <summary>
		/// helpTimes is only a counter on the wire; any increment or cap on it happens outside this
		/// class.
		/// </summary>
		private int _helpTimes = default(int);
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"helpTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int helpTimes
		{
			get { return _helpTimes; }
			set { _helpTimes = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Holds three ints: an id, a uid and a time. All three default to 0, so an all-zero UnionApply
	/// with no extension data serializes to an empty message.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UnionApply")]
	public class UnionApply : global::ProtoBuf.IExtensible
	{
		
		private int _id = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int id
		{
			get { return _id; }
			set { _id = value; }
		}
		private int _uid = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int uid
		{
			get { return _uid; }
			set { _uid = value; }
		}
		private int _time = default(int);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int time
		{
			get { return _time; }
			set { _time = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Carries a string gid and no int id field, unlike most classes here; keyEnergy is an ordinary
	/// int varint.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UnionBigGift")]
	public class UnionBigGift : global::ProtoBuf.IExtensible
	{
		
		/// <summary>
		/// gid is plain text, so two gifts are told apart by comparing the full string, with no
		/// conversion to a number.
		/// </summary>
		private string _gid = "";
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"gid", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string gid
		{
			get { return _gid; }
			set { _gid = value; }
		}
		private int _keyEnergy = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"keyEnergy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int keyEnergy
		{
			get { return _keyEnergy; }
			set { _keyEnergy = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Pairs a numeric id with a string tid, a level and a point count, plus a state and a time
	/// window. The recommend flag is separate and the class does not tie it to state or level.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UnionTechnology")]
	public class UnionTechnology : global::ProtoBuf.IExtensible
	{
		
		private int _id = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int id
		{
			get { return _id; }
			set { _id = value; }
		}
		private string _tid = "";
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"tid", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string tid
		{
			get { return _tid; }
			set { _tid = value; }
		}
		private int _level = default(int);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int level
		{
			get { return _level; }
			set { _level = value; }
		}
		private int _point = default(int);
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int point
		{
			get { return _point; }
			set { _point = value; }
		}
		/// <summary>
		/// STATE_NORMAL is both the initialiser and the DefaultValue, so only STATE_UPGRADING puts
		/// tag 5 on the wire. The time fields are independent ints and are not cleared when state
		/// changes.
		/// </summary>
		private UnionTechnology.StateType _state = UnionTechnology.StateType.STATE_NORMAL;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(UnionTechnology.StateType.STATE_NORMAL)]
		public UnionTechnology.StateType state
		{
			get { return _state; }
			set { _state = value; }
		}
		private int _stateStartTime = default(int);
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"stateStartTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int stateStartTime
		{
			get { return _stateStartTime; }
			set { _stateStartTime = value; }
		}
		private int _stateEndTime = default(int);
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"stateEndTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int stateEndTime
		{
			get { return _stateEndTime; }
			set { _stateEndTime = value; }
		}
		/// <summary>
		/// With DataFormat.Default a bool is written as varint 1 when true. False matches the
		/// default and is skipped, so a reader cannot tell an explicit false from a missing field.
		/// </summary>
		private bool _recommend = default(bool);
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"recommend", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool recommend
		{
			get { return _recommend; }
			set { _recommend = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
	  /// <summary>
	  /// Only 0 and 1 are mapped, so a new phase needs a new member with its own Value here and on
	  /// every peer that reads tag 5.
	  /// </summary>
	  [global::ProtoBuf.ProtoContract(Name=@"StateType")]
		public enum StateType
		{
			
			[global::ProtoBuf.ProtoEnum(Name=@"STATE_NORMAL", Value=0)]
			STATE_NORMAL = 0,
					[global::ProtoBuf.ProtoEnum(Name=@"STATE_UPGRADING", Value=1)]
			STATE_UPGRADING = 1
		}
	
	}

	/// <summary>
	/// Describes one help request tied to a queue entry: queueType and queueId pick the entry,
	/// hashId and hashDistLevel travel alongside, and helpUids and maxHelpNumber are kept as
	/// separate fields.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UnionHelp")]
	public class UnionHelp : global::ProtoBuf.IExtensible
	{
		
		private int _id = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int id
		{
			get { return _id; }
			set { _id = value; }
		}
		private int _uid = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int uid
		{
			get { return _uid; }
			set { _uid = value; }
		}
		/// <summary>
		/// Defaults to QUEUE_TYPE_BUILDING (0), so a building help omits tag 3 and a technology
		/// help writes it as varint 1.
		/// </summary>
		private UnionHelp.QueueType _queueType = UnionHelp.QueueType.QUEUE_TYPE_BUILDING;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"queueType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(UnionHelp.QueueType.QUEUE_TYPE_BUILDING)]
		public UnionHelp.QueueType queueType
		{
			get { return _queueType; }
			set { _queueType = value; }
		}
		private int _queueId = default(int);
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"queueId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int queueId
		{
			get { return _queueId; }
			set { _queueId = value; }
		}
		private string _hashId = "";
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"hashId", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string hashId
		{
			get { return _hashId; }
			set { _hashId = value; }
		}
		private int _hashDistLevel = default(int);
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"hashDistLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int hashDistLevel
		{
			get { return _hashDistLevel; }
			set { _hashDistLevel = value; }
		}
		/// <summary>
		/// helpUids is one string, not a repeated field, so adding or removing a helper means
		/// rewriting the whole string. Its separator format is set by whoever builds it, and the
		/// serializer never compares its entries with maxHelpNumber.
		/// </summary>
		private string _helpUids = "";
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"helpUids", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string helpUids
		{
			get { return _helpUids; }
			set { _helpUids = value; }
		}
		private int _maxHelpNumber = default(int);
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"maxHelpNumber", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int maxHelpNumber
		{
			get { return _maxHelpNumber; }
			set { _maxHelpNumber = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
	  [global::ProtoBuf.ProtoContract(Name=@"QueueType")]
		public enum QueueType
		{
			
			[global::ProtoBuf.ProtoEnum(Name=@"QUEUE_TYPE_BUILDING", Value=0)]
			QUEUE_TYPE_BUILDING = 0,
					[global::ProtoBuf.ProtoEnum(Name=@"QUEUE_TYPE_TECHNOLOGY", Value=1)]
			QUEUE_TYPE_TECHNOLOGY = 1
		}
	
	}

	/// <summary>
	/// Describes a castle's level, position, kingdom and state with its time window, plus an
	/// original health value, a float rate, a commander uid and a finished flag.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UnionCastle")]
	public class UnionCastle : global::ProtoBuf.IExtensible
	{
		
		private int _level = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int level
		{
			get { return _level; }
			set { _level = value; }
		}
		/// <summary>
		/// xy is one int, like targetXy in the task classes, so code that matches a castle to a
		/// task target can compare the two ints directly.
		/// </summary>
		private int _xy = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"xy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int xy
		{
			get { return _xy; }
			set { _xy = value; }
		}
		private string _kingdom = "";
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"kingdom", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string kingdom
		{
			get { return _kingdom; }
			set { _kingdom = value; }
		}
		/// <summary>
		/// STATE_NORMAL is the default, so only STATE_BUILDING (1) and STATE_DESTROYING (2) put tag
		/// 4 on the wire.
		/// </summary>
		private UnionCastle.UnionCastleState _state = UnionCastle.UnionCastleState.STATE_NORMAL;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(UnionCastle.UnionCastleState.STATE_NORMAL)]
		public UnionCastle.UnionCastleState state
		{
			get { return _state; }
			set { _state = value; }
		}
		private int _stateStartTime = default(int);
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"stateStartTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int stateStartTime
		{
			get { return _stateStartTime; }
			set { _stateStartTime = value; }
		}
		private int _stateEndTime = default(int);
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"stateEndTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int stateEndTime
		{
			get { return _stateEndTime; }
			set { _stateEndTime = value; }
		}
		private int _originHealth = default(int);
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"originHealth", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int originHealth
		{
			get { return _originHealth; }
			set { _originHealth = value; }
		}
		/// <summary>
		/// FixedSize writes the float as a 4-byte IEEE 754 value (wire type 5) instead of a varint,
		/// so 1.5 and 0.1 both cost four bytes. A rate of 0.0 still matches the default and is
		/// omitted.
		/// </summary>
		private float _secondRate = default(float);
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"secondRate", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		[global::System.ComponentModel.DefaultValue(default(float))]
		public float secondRate
		{
			get { return _secondRate; }
			set { _secondRate = value; }
		}
		private int _commanderUid = default(int);
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"commanderUid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int commanderUid
		{
			get { return _commanderUid; }
			set { _commanderUid = value; }
		}
		/// <summary>
		/// finished is a bool kept apart from state; the class does not keep the two consistent, so
		/// one cannot be derived from the other here.
		/// </summary>
		private bool _finished = default(bool);
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"finished", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool finished
		{
			get { return _finished; }
			set { _finished = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
	  /// <summary>
	  /// Values 0 to 2 are sent as varints under tag 4, so any change to this list has to be
	  /// matched on every peer that reads UnionCastle.
	  /// </summary>
	  [global::ProtoBuf.ProtoContract(Name=@"UnionCastleState")]
		public enum UnionCastleState
		{
			
			[global::ProtoBuf.ProtoEnum(Name=@"STATE_NORMAL", Value=0)]
			STATE_NORMAL = 0,
					[global::ProtoBuf.ProtoEnum(Name=@"STATE_BUILDING", Value=1)]
			STATE_BUILDING = 1,
					[global::ProtoBuf.ProtoEnum(Name=@"STATE_DESTROYING", Value=2)]
			STATE_DESTROYING = 2
		}
	
	}
	
}
