#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace nornera.proto
{

    /// <summary>
    /// BUser has nine members and all of them are optional. protobuf-net leaves out a member whose
    /// value equals its DefaultValue, so a zero uid or an empty name costs no bytes, and a reader
    /// gets the same default back. The tag numbers, not the property names, identify fields on the
    /// wire, so renumbering a member breaks exchange with any peer built from the same schema.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"BUser")]
    public class BUser : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Each backing field starts at the value its DefaultValue attribute declares. Keeping the
        /// two in step is what makes an untouched instance serialize to zero bytes.
        /// </summary>
        private int _uid;
        private string _name = "";
        private string _unionTag = "";
        private string _kingdom = "";
        private int _xy;
        private int _vipLevel;
        private BUser.UnionPos _unionPos;
        private BUser.UnionOfficer _unionOfficer;
        private string _leader = "";
        /// <summary>
        /// Tag 1 is written as a varint. A uid of 300 goes out as the key byte 0x08 (field 1, wire
        /// type 0) followed by 0xAC 0x02. A negative uid takes ten bytes, because TwosComplement
        /// sign-extends the value to 64 bits.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int uid
        {
            get { return _uid; }
            set { _uid = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"unionTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string unionTag
        {
            get { return _unionTag; }
            set { _unionTag = value; }
        }
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"kingdom", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string kingdom
        {
            get { return _kingdom; }
            set { _kingdom = value; }
        }
        /// <summary>
        /// xy travels as a single varint int, and the code applies no split or range check to it.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"xy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int xy
        {
            get { return _xy; }
            set { _xy = value; }
        }
        /// <summary>
        /// Tag 6 has the key byte 0x30, so a vipLevel of 5 takes two bytes in all: the key plus one
        /// value byte.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"vipLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int vipLevel
        {
            get { return _vipLevel; }
            set { _vipLevel = value; }
        }
        /// <summary>
        /// Enums are written as their numeric Value. UNION_POS_R1 is 0, so the default position is
        /// never sent, and an absent field reads back as R1.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"unionPos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(BUser.UnionPos.UNION_POS_R1)]
        public BUser.UnionPos unionPos
        {
            get { return _unionPos; }
            set { _unionPos = value; }
        }
        /// <summary>
        /// The same rule applies here: UNION_OFFICER_NONE is 0, so a user with no office adds
        /// nothing to the message.
        /// </summary>
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"unionOfficer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(BUser.UnionOfficer.UNION_OFFICER_NONE)]
        public BUser.UnionOfficer unionOfficer
        {
            get { return _unionOfficer; }
            set { _unionOfficer = value; }
        }
        /// <summary>
        /// Tag 9 is written as the key 0x4A, then a length varint, then the UTF-8 bytes of the
        /// string; an empty string is left out.
        /// </summary>
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"leader", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string leader
        {
            get { return _leader; }
            set { _leader = value; }
        }
        /// <summary>
        /// Holds fields read from the wire that match no ProtoMember tag in this class.
        /// protobuf-net stores them through GetExtensionObject and writes them back out, so fields
        /// from a newer sender are kept rather than dropped.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// The Value attributes fix the numbers used on the wire. New members can be added, but
        /// changing an existing Value changes how every stored or sent message decodes.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"UnionOfficer")]
        public enum UnionOfficer
        {
            [global::ProtoBuf.ProtoEnum(Name = @"UNION_OFFICER_NONE", Value = 0)]
            UNION_OFFICER_NONE = 0,
            [global::ProtoBuf.ProtoEnum(Name = @"UNION_OFFICER_COMMANDER", Value = 1)]
            UNION_OFFICER_COMMANDER = 1,
            [global::ProtoBuf.ProtoEnum(Name = @"UNION_OFFICER_INSTRUCTOR", Value = 2)]
            UNION_OFFICER_INSTRUCTOR = 2,
            [global::ProtoBuf.ProtoEnum(Name = @"UNION_OFFICER_DIPLOMAT", Value = 3)]
            UNION_OFFICER_DIPLOMAT = 3,
            [global::ProtoBuf.ProtoEnum(Name = @"UNION_OFFICER_RECRUITER", Value = 4)]
            UNION_OFFICER_RECRUITER = 4,

        }

        /// <summary>
        /// UnionPos has six values, 0 to 5; a number outside that range has no named member here.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"UnionPos")]
        public enum UnionPos
        {
            [global::ProtoBuf.ProtoEnum(Name = @"UNION_POS_R1", Value = 0)]
            UNION_POS_R1 = 0,
            [global::ProtoBuf.ProtoEnum(Name = @"UNION_POS_R2", Value = 1)]
            UNION_POS_R2 = 1,
            [global::ProtoBuf.ProtoEnum(Name = @"UNION_POS_R3", Value = 2)]
            UNION_POS_R3 = 2,
            [global::ProtoBuf.ProtoEnum(Name = @"UNION_POS_R4", Value = 3)]
            UNION_POS_R4 = 3,
            [global::ProtoBuf.ProtoEnum(Name = @"UNION_POS_OFFICER", Value = 4)]
            UNION_POS_OFFICER = 4,
            [global::ProtoBuf.ProtoEnum(Name = @"UNION_POS_LEADER", Value = 5)]
            UNION_POS_LEADER = 5,

        }

        /// <summary>
        /// This is an explicit interface implementation, so it can only be reached through
        /// IExtensible. Extensible.GetExtensionObject creates the backing object on first need when
        /// createIfMissing is true and otherwise may return null.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// BWall holds four optional int members, and each is left out when it is 0. The class enforces
    /// no relation between originalHp and loseHp; any such rule belongs to the code that fills it.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"BWall")]
    public class BWall : global::ProtoBuf.IExtensible
    {
        private int _originalHp;
        private int _loseHp;
        private int _level;
        private int _batteryLevel;
        /// <summary>
        /// The key for tag 1 is the byte 0x08 and the key for tag 4 is 0x20. Both fit in a single
        /// byte because tags 1 to 15 always do.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"originalHp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int originalHp
        {
            get { return _originalHp; }
            set { _originalHp = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"loseHp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int loseHp
        {
            get { return _loseHp; }
            set { _loseHp = value; }
        }
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"batteryLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int batteryLevel
        {
            get { return _batteryLevel; }
            set { _batteryLevel = value; }
        }
        /// <summary>
        /// Unknown tags in a wall message are kept here for round trips, the same way as in BUser.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// BPlayer describes one participant: scalar identity fields plus a repeated list of soldier
    /// entries under tag 4.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"BPlayer")]
    public class BPlayer : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Uses the same scalar layout as BUser's uid and name (tags 1 and 2), but these tags
        /// belong to BPlayer's own schema.
        /// </summary>
        private int _uid;
        private string _name = "";
        private string _leader = "";
        /// <summary>
        /// The list is readonly and created here, so playerSoldiers is never null. On
        /// deserialization protobuf-net adds to this existing list instead of replacing it, so
        /// reading into an instance that is already filled appends a second copy of the entries.
        /// </summary>
        private readonly global::System.Collections.Generic.List<BPlayerSoldier> _playerSoldiers = new global::System.Collections.Generic.List<BPlayerSoldier>();
        private int _carry;
        private int _troopId;
        private bool _isCommander;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int uid
        {
            get { return _uid; }
            set { _uid = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"leader", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string leader
        {
            get { return _leader; }
            set { _leader = value; }
        }
        /// <summary>
        /// This property has no setter and no DefaultValue. A repeated message field writes one
        /// length-prefixed entry per element, each with the key 0x22 (field 4, wire type 2); an
        /// empty list writes nothing.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, Name = @"playerSoldiers", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<BPlayerSoldier> playerSoldiers
        {
            get { return _playerSoldiers; }
        }

        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"carry", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int carry
        {
            get { return _carry; }
            set { _carry = value; }
        }
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"troopId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int troopId
        {
            get { return _troopId; }
            set { _troopId = value; }
        }
        /// <summary>
        /// A bool goes out as a varint 0 or 1. With a DefaultValue of false, only true is ever
        /// written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"isCommander", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool isCommander
        {
            get { return _isCommander; }
            set { _isCommander = value; }
        }
        /// <summary>
        /// Extension storage for BPlayer; it works the same way as the one in BUser.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// BPlayerSoldier holds the counts for one soldier type, identified by sid. The four ints are
    /// independent on the wire, and nothing here keeps them consistent with each other. Negative
    /// values are accepted but cost ten bytes each.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"BPlayerSoldier")]
    public class BPlayerSoldier : global::ProtoBuf.IExtensible
    {
        private string _sid = "";
        private int _original;
        private int _wounded;
        private int _survive;
        private int _battleSurvive;
        /// <summary>
        /// An empty sid equals the default and is left out, so a reader cannot tell an empty id
        /// from an absent one.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"sid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string sid
        {
            get { return _sid; }
            set { _sid = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"original", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int original
        {
            get { return _original; }
            set { _original = value; }
        }
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"wounded", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int wounded
        {
            get { return _wounded; }
            set { _wounded = value; }
        }
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"survive", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int survive
        {
            get { return _survive; }
            set { _survive = value; }
        }
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"battleSurvive", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int battleSurvive
        {
            get { return _battleSurvive; }
            set { _battleSurvive = value; }
        }
        /// <summary>
        /// Extension storage for BPlayerSoldier, used by the serializer for unmatched tags.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// BSide is the root of a battle side. The four single messages are optional and default to
    /// null, so readers must check hero, user, wall and dragon for null before use. The two lists
    /// are always present but may be empty.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"BSide")]
    public class BSide : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Nested messages are written length-prefixed; a null reference is skipped when writing.
        /// </summary>
        private BHero _hero;
        private BUser _user;
        private BWall _wall;
        /// <summary>
        /// Both lists are created once and never reassigned, so callers add to them in place rather
        /// than assigning a new list.
        /// </summary>
        private readonly global::System.Collections.Generic.List<BPlayer> _players = new global::System.Collections.Generic.List<BPlayer>();
        private readonly global::System.Collections.Generic.List<BMonster> _monsters = new global::System.Collections.Generic.List<BMonster>();
        private BDragon _dragon;
        private int _barbarianLevel;
        private int _vortexFloor;
        private int _killingExp;
        /// <summary>
        /// DataFormat.Default on a message type means it is written as a length-prefixed
        /// sub-message under tag 1.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"hero", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public BHero hero
        {
            get { return _hero; }
            set { _hero = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"user", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public BUser user
        {
            get { return _user; }
            set { _user = value; }
        }
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"wall", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public BWall wall
        {
            get { return _wall; }
            set { _wall = value; }
        }
        /// <summary>
        /// players and monsters are separate repeated fields. Within each list, elements keep the
        /// order in which they were added through a write and a read.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, Name = @"players", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<BPlayer> players
        {
            get { return _players; }
        }

        [global::ProtoBuf.ProtoMember(5, Name = @"monsters", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<BMonster> monsters
        {
            get { return _monsters; }
        }

        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"dragon", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public BDragon dragon
        {
            get { return _dragon; }
            set { _dragon = value; }
        }
        /// <summary>
        /// barbarianLevel, vortexFloor and killingExp are plain varint ints that are left out at 0.
        /// The class does not tie them to which of the optional messages are set.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"barbarianLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int barbarianLevel
        {
            get { return _barbarianLevel; }
            set { _barbarianLevel = value; }
        }
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"vortexFloor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int vortexFloor
        {
            get { return _vortexFloor; }
            set { _vortexFloor = value; }
        }
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"killingExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int killingExp
        {
            get { return _killingExp; }
            set { _killingExp = value; }
        }
        /// <summary>
        /// Extension storage for BSide, so unknown top-level tags are carried along with the side.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// BDragon holds a string id and a level; each is left out when it is at its default.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"BDragon")]
    public class BDragon : global::ProtoBuf.IExtensible
    {
        private string _gid = "";
        private int _level;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"gid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string gid
        {
            get { return _gid; }
            set { _gid = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// BBuff is a named effect with a float amount and a flag.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"BBuff")]
    public class BBuff : global::ProtoBuf.IExtensible
    {
        private string _buffId = "";
        private float _value;
        private bool _isBuff;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"buffId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string buffId
        {
            get { return _buffId; }
            set { _buffId = value; }
        }
        /// <summary>
        /// FixedSize makes value a 32-bit fixed field. It is written as the key byte 0x15 (field 2,
        /// wire type 5) followed by the four little-endian bytes of the IEEE float, whatever its
        /// size. A value of 0.0f equals the default and is not sent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"value", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float value
        {
            get { return _value; }
            set { _value = value; }
        }
        /// <summary>
        /// An isBuff of false is left out; only a true flag reaches the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"isBuff", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool isBuff
        {
            get { return _isBuff; }
            set { _isBuff = value; }
        }
        /// <summary>
        /// Extension storage for BBuff, used the same way as in the other classes.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// CollectReport is a separate root message describing one collection, with its ThingInfo list,
    /// an id and a read flag. It follows the same rules as the battle messages: optional scalars
    /// disappear at their defaults, and the list is never null.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CollectReport")]
    public class CollectReport : global::ProtoBuf.IExtensible
    {
        private string _resourceId = "";
        private int _resourceLevel;
        /// <summary>
        /// kingdom and xy repeat the field pair from BUser, under tags 3 and 4 of this message.
        /// </summary>
        private string _kingdom = "";
        private int _xy;
        private int _time;
        /// <summary>
        /// This list is readonly like the others, so deserializing twice into one instance appends
        /// the second set of ThingInfo entries after the first.
        /// </summary>
        private readonly global::System.Collections.Generic.List<ThingInfo> _things = new global::System.Collections.Generic.List<ThingInfo>();
        private int _id;
        private bool _unRead;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"resourceId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string resourceId
        {
            get { return _resourceId; }
            set { _resourceId = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"resourceLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int resourceLevel
        {
            get { return _resourceLevel; }
            set { _resourceLevel = value; }
        }
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"kingdom", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string kingdom
        {
            get { return _kingdom; }
            set { _kingdom = value; }
        }
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"xy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int xy
        {
            get { return _xy; }
            set { _xy = value; }
        }
        /// <summary>
        /// time is a plain int sent as a varint, and the code gives it no unit or range.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int time
        {
            get { return _time; }
            set { _time = value; }
        }
        [global::ProtoBuf.ProtoMember(6, Name = @"things", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ThingInfo> things
        {
            get { return _things; }
        }

        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        /// <summary>
        /// unRead is written only when true, so a report with the flag cleared carries no tag 8 at
        /// all.
        /// </summary>
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"unRead", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool unRead
        {
            get { return _unRead; }
            set { _unRead = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// Uses the same extension hook as the other classes, so unknown tags in a report are kept
        /// through a round trip.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
