/*
 * Defines three protobuf-net message contracts, UnionCastleInfo, TempleInfo and Kingdom. They are
 * plain data holders with no logic of their own. A serializer reads and writes them by the field
 * numbers in each ProtoMember attribute, not by property names. Each optional member has a
 * DefaultValue attribute and a matching field initializer, so a value equal to that default is
 * left off the wire and reads back as the same default when absent. Each class also keeps an
 * extension object, so fields it does not declare survive a read-then-write round trip.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;


namespace nornera.proto {
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"UnionCastleInfo")]
    public partial class UnionCastleInfo : global::ProtoBuf.IExtensible {
		
		/// <summary>
		/// The enum is serialized as its integer value. Each ProtoEnum Value must equal its C#
		/// constant, because the number, not the name, is what goes on the wire.
		/// </summary>
		[global::ProtoBuf.ProtoContract(Name = @"UnionCastleState")]
        public enum UnionCastleState {
			
            /// <summary>
            /// Value 0 is both the initializer and the DefaultValue, so a message with no state
            /// field reads back as STATE_NORMAL.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"STATE_NORMAL", Value = 0)]
            STATE_NORMAL = 0,
			
            [global::ProtoBuf.ProtoEnum(Name = @"STATE_BUILDING", Value = 1)]
            STATE_BUILDING = 1,
			
            [global::ProtoBuf.ProtoEnum(Name = @"STATE_DESTROYING", Value = 2)]
            STATE_DESTROYING = 2
        }
  

		/// <summary>
		/// Field numbers, not property names, identify members on the wire. Renaming a property
		/// keeps compatibility, but renumbering or reusing a number breaks decoding of messages
		/// written with the old layout. TwosComplement writes a plain varint: 300 takes two bytes,
		/// while any negative int is sign-extended and takes ten.
		/// </summary>
		private int _unionId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"unionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int unionId {
            get { return _unionId; }
            set { _unionId = value; }
        }

		private int _level;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int level {
            get { return _level; }
            set { _level = value; }
        }

		/// <summary>
		/// Strings start as "" rather than null, matching DefaultValue(""). An empty kingdom is not
		/// written, and a message without field 3 still yields "" to callers.
		/// </summary>
		private string _kingdom = "";
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"kingdom", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string kingdom {
            get { return _kingdom; }
            set { _kingdom = value; }
        }

		/// <summary>
		/// xy is carried as a varint like the other ints. This class applies no packing or range
		/// check to it, so whatever int the sender sets arrives unchanged.
		/// </summary>
		private int _xy;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"xy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int xy {
            get { return _xy; }
            set { _xy = value; }
        }

		/// <summary>
		/// The initializer and DefaultValue both name STATE_NORMAL and must stay in step. The
		/// writer skips a value equal to the attribute's default, while the reader relies on the
		/// initializer for a missing field. If they differed, a skipped value would come back as
		/// something else.
		/// </summary>
		private UnionCastleState _unionCastleState = UnionCastleState.STATE_NORMAL;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"unionCastleState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(UnionCastleState.STATE_NORMAL)]
        public UnionCastleState unionCastleState {
            get { return _unionCastleState; }
            set { _unionCastleState = value; }
        }

		/// <summary>
		/// stateStartTime and stateEndTime are independent ints. Nothing here checks that one
		/// precedes the other or ties them to unionCastleState.
		/// </summary>
		private int _stateStartTime;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"stateStartTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int stateStartTime {
            get { return _stateStartTime; }
            set { _stateStartTime = value; }
        }

		private int _stateEndTime;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"stateEndTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int stateEndTime {
            get { return _stateEndTime; }
            set { _stateEndTime = value; }
        }

		private int _originHealth;
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"originHealth", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int originHealth {
            get { return _originHealth; }
            set { _originHealth = value; }
        }

		/// <summary>
		/// FixedSize stores the float as a fixed four-byte field instead of a varint, so 0.5f and
		/// 1e30f both take four bytes. A rate of exactly zero equals the default and is omitted.
		/// </summary>
		private float _secondRate;
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"secondRate", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float secondRate {
            get { return _secondRate; }
            set { _secondRate = value; }
        }

		private int _commanderUid;
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"commanderUid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int commanderUid {
            get { return _commanderUid; }
            set { _commanderUid = value; }
        }

		/// <summary>
		/// A false value matches the default and is left out; true is written as the varint 1.
		/// </summary>
		private bool _finished;
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"finished", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool finished {
            get { return _finished; }
            set { _finished = value; }
        }

		private string _unionTag = "";
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"unionTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string unionTag {
            get { return _unionTag; }
            set { _unionTag = value; }
        }

		private string _unionName = "";
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name = @"unionName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string unionName {
            get { return _unionName; }
            set { _unionName = value; }
        }

		/// <summary>
		/// Repeated field 14 has no setter and no DefaultValue. The deserializer adds decoded items
		/// to this existing list, so reading into an instance that already holds entries appends
		/// rather than replaces. An empty list writes nothing, and item order is kept as encoded.
		/// </summary>
		private readonly global::System.Collections.Generic.List<TroopsData> _troopsDatas = new global::System.Collections.Generic.List<TroopsData>();
        [global::ProtoBuf.ProtoMember(14, Name = @"troopsDatas", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<TroopsData> troopsDatas {
            get { return _troopsDatas; }
        }

		/// <summary>
		/// occupyUnionId is a separate field from unionId (field 1). This class never compares or
		/// syncs the two.
		/// </summary>
		private int _occupyUnionId;
        [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name = @"occupyUnionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int occupyUnionId {
            get { return _occupyUnionId; }
            set { _occupyUnionId = value; }
        }
        /// <summary>
        /// Holds fields read from the wire whose numbers this class does not declare, so they are
        /// written back out unchanged. It stays null until the serializer asks for it to be
        /// created.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
		
        /// <summary>
        /// Explicit interface implementation that protobuf-net calls. The Extensible helper creates
        /// the backing object only when createIfMissing is true; otherwise it returns the current
        /// one, which may be null.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
	
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"TempleInfo")]
    public partial class TempleInfo : global::ProtoBuf.IExtensible {
		
		/// <summary>
		/// STATE_PROTECTED has value 0 and is the field's initializer and default. A temple message
		/// missing field 4 therefore reads as protected, not as STATE_NOT_OPEN (2).
		/// </summary>
		[global::ProtoBuf.ProtoContract(Name = @"TempleState")]
        public enum TempleState {
			
            [global::ProtoBuf.ProtoEnum(Name = @"STATE_PROTECTED", Value = 0)]
            STATE_PROTECTED = 0,
			
            [global::ProtoBuf.ProtoEnum(Name = @"STATE_FIGHT", Value = 1)]
            STATE_FIGHT = 1,

            [global::ProtoBuf.ProtoEnum(Name = @"STATE_NOT_OPEN", Value = 2)]
            STATE_NOT_OPEN = 2
        }
  

		/// <summary>
		/// tid is a string in field 1. An unset tid is "" and is omitted when written.
		/// </summary>
		private string _tid = "";
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"tid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string tid {
            get { return _tid; }
            set { _tid = value; }
        }

		private string _kingdom = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"kingdom", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string kingdom {
            get { return _kingdom; }
            set { _kingdom = value; }
        }

		private int _xy;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"xy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int xy {
            get { return _xy; }
            set { _xy = value; }
        }

		/// <summary>
		/// The same rule as the castle state applies: the initializer and DefaultValue must both
		/// stay STATE_PROTECTED, or a skipped value would read back differently.
		/// </summary>
		private TempleState _templeState = TempleState.STATE_PROTECTED;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"templeState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(TempleState.STATE_PROTECTED)]
        public TempleState templeState {
            get { return _templeState; }
            set { _templeState = value; }
        }

		/// <summary>
		/// TempleInfo carries only an end time, in field 5, with no separate start time.
		/// </summary>
		private int _stateEndTime;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"stateEndTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int stateEndTime {
            get { return _stateEndTime; }
            set { _stateEndTime = value; }
        }

		/// <summary>
		/// Fields 6 to 10 group union id, tag, name, kingdom and flag. Each string defaults to ""
		/// and is written only when non-empty, and an id of 0 is likewise omitted.
		/// </summary>
		private int _unionId;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"unionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int unionId {
            get { return _unionId; }
            set { _unionId = value; }
        }

		private string _unionTag = "";
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"unionTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string unionTag {
            get { return _unionTag; }
            set { _unionTag = value; }
        }

		private string _unionName = "";
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"unionName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string unionName {
            get { return _unionName; }
            set { _unionName = value; }
        }

		private string _unionKingdom = "";
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"unionKingdom", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string unionKingdom {
            get { return _unionKingdom; }
            set { _unionKingdom = value; }
        }

		private string _unionFlag = "";
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"unionFlag", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string unionFlag {
            get { return _unionFlag; }
            set { _unionFlag = value; }
        }

		/// <summary>
		/// The occupier fields (11 to 17) and queen fields (18 to 24) match in type but not in
		/// order. The occupier group puts worship (16) before xy (17), while the queen group puts
		/// xy (23) before worship (24). Copy between the groups by name, not by position.
		/// </summary>
		private int _occupierUid;
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"occupierUid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int occupierUid {
            get { return _occupierUid; }
            set { _occupierUid = value; }
        }

		private string _occupierName = "";
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"occupierName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string occupierName {
            get { return _occupierName; }
            set { _occupierName = value; }
        }

		private string _occupierLeader = "";
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name = @"occupierLeader", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string occupierLeader {
            get { return _occupierLeader; }
            set { _occupierLeader = value; }
        }

		private string _occupierUserKingdom = "";
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name = @"occupierUserKingdom", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string occupierUserKingdom {
            get { return _occupierUserKingdom; }
            set { _occupierUserKingdom = value; }
        }

		private string _occupierKingdom = "";
        [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name = @"occupierKingdom", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string occupierKingdom {
            get { return _occupierKingdom; }
            set { _occupierKingdom = value; }
        }

		private int _occupierWorship;
        [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name = @"occupierWorship", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int occupierWorship {
            get { return _occupierWorship; }
            set { _occupierWorship = value; }
        }

		private int _occupierXy;
        [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name = @"occupierXy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int occupierXy {
            get { return _occupierXy; }
            set { _occupierXy = value; }
        }

		/// <summary>
		/// queenUid 0 equals the default and is not sent, so a reader cannot tell an explicit 0
		/// from an absent field.
		/// </summary>
		private int _queenUid;
        [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name = @"queenUid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int queenUid {
            get { return _queenUid; }
            set { _queenUid = value; }
        }

		private string _queenName = "";
        [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name = @"queenName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string queenName {
            get { return _queenName; }
            set { _queenName = value; }
        }

		private string _queenLeader = "";
        [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name = @"queenLeader", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string queenLeader {
            get { return _queenLeader; }
            set { _queenLeader = value; }
        }

		private string _queenUserKingdom = "";
        [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name = @"queenUserKingdom", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string queenUserKingdom {
            get { return _queenUserKingdom; }
            set { _queenUserKingdom = value; }
        }

		private string _queenKingdom = "";
        [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name = @"queenKingdom", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string queenKingdom {
            get { return _queenKingdom; }
            set { _queenKingdom = value; }
        }

		/// <summary>
		/// queenXy is field 23 and queenWorship is field 24, the reverse of the occupier pair's
		/// order.
		/// </summary>
		private int _queenXy;
        [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name = @"queenXy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int queenXy {
            get { return _queenXy; }
            set { _queenXy = value; }
        }

		private int _queenWorship;
        [global::ProtoBuf.ProtoMember(24, IsRequired = false, Name = @"queenWorship", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int queenWorship {
            get { return _queenWorship; }
            set { _queenWorship = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
		
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
	
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Kingdom")]
    public partial class Kingdom : global::ProtoBuf.IExtensible {
		

		/// <summary>
		/// Field 1 is a string, the same type as the kingdom fields in the other two classes,
		/// though this code does not link them. An empty value is omitted on write.
		/// </summary>
		private string _kingdom = "";
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"kingdom", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string kingdom {
            get { return _kingdom; }
            set { _kingdom = value; }
        }

		private string _name = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string name {
            get { return _name; }
            set { _name = value; }
        }

		private string _icon = "";
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"icon", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string icon {
            get { return _icon; }
            set { _icon = value; }
        }

		/// <summary>
		/// protectedEndTime is an int with default 0, so a zero end time is not sent and reads back
		/// as 0. Only non-zero times cost bytes.
		/// </summary>
		private int _protectedEndTime;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"protectedEndTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int protectedEndTime {
            get { return _protectedEndTime; }
            set { _protectedEndTime = value; }
        }

		/// <summary>
		/// Fields 5 to 7 are three independent strings. Nothing keeps them consistent, so one may
		/// be set while the others stay "".
		/// </summary>
		private string _ruledKingdom = "";
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"ruledKingdom", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string ruledKingdom {
            get { return _ruledKingdom; }
            set { _ruledKingdom = value; }
        }

		private string _ruledUnionTag = "";
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"ruledUnionTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string ruledUnionTag {
            get { return _ruledUnionTag; }
            set { _ruledUnionTag = value; }
        }

		private string _ruledUnionName = "";
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"ruledUnionName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string ruledUnionName {
            get { return _ruledUnionName; }
            set { _ruledUnionName = value; }
        }
        /// <summary>
        /// This is the same unknown-field store as in the other two classes. It is per instance and
        /// starts null.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
		
        /// <summary>
        /// This delegates to the shared Extensible helper exactly as the other classes do, creating
        /// storage only on request.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
	
}
