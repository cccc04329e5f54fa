/*
 * Defines protobuf-net message contracts for a battle report and for requests and responses about
 * timed tasks, titles, kingdom announcements, decrees, largess and worship. Each property is tied
 * to a fixed field number through ProtoMember, and those numbers decide wire compatibility, not
 * the C# names. Battle data nests: a BattleResultSide holds a list of BattleSoldier, and a
 * BattleTurn holds BattleTurnTeam lists for both sides plus an optional WallTurnTeam. The types
 * hold no logic, and the serializer reads and writes them only through their getters and setters.
 * Every class implements IExtensible with its own private extension field, so fields this contract
 * does not know are kept when a message is read and written back out.
 */
namespace nornera.proto
{

    /// <summary>
    /// One side of a battle result, with player fields, hero fields, a dragon level and the
    /// soldiers. Every scalar here is optional with a declared default, so a value equal to that
    /// default is left off the wire, and a reader that finds no field keeps the initializer value.
    /// As a result, an explicit default and an unset field cannot be told apart after a round trip.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BattleResultSide")]
    public class BattleResultSide : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// The public parameterless constructor lets protobuf-net create an empty instance before
        /// filling it. Every starting value comes from the field initializers below, so the
        /// constructor needs no body.
        /// </summary>
        public BattleResultSide() {}

        /// <summary>
        /// Readonly with a getter only, so the list is never null and the deserializer appends into
        /// this same instance. Merging a second payload into an existing object therefore adds its
        /// uids after the ones already there instead of replacing them.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _uids = new global::System.Collections.Generic.List<int>();
        /// <summary>
        /// The list is not packed, so each element gets its own tag byte 8 ((1&lt;&lt;3)|0)
        /// followed by its varint. TwosComplement writes plain varints, so a uid of 5 takes one
        /// byte but any negative uid takes ten. An empty list writes nothing.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name=@"uids", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> uids
        {
            get { return _uids; }
        }
  
        /// <summary>
        /// The initializer "" matches the DefaultValue below. If the two are ever changed apart, a
        /// value equal to DefaultValue would be skipped on write but read back as the initializer
        /// value.
        /// </summary>
        private string _unionTag = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"unionTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string unionTag
        {
            get { return _unionTag; }
            set { _unionTag = value; }
        }
        private string _userName = "";
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"userName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string userName
        {
            get { return _userName; }
            set { _userName = value; }
        }
        private string _hid = "";
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"hid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string hid
        {
            get { return _hid; }
            set { _hid = value; }
        }
        /// <summary>
        /// Zero is the default and is not written. A heroStar of 3 goes out as tag 0x28
        /// ((5&lt;&lt;3)|0) followed by 0x03.
        /// </summary>
        private int _heroStar = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"heroStar", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int heroStar
        {
            get { return _heroStar; }
            set { _heroStar = value; }
        }
        private int _heroLevel = default(int);
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"heroLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int heroLevel
        {
            get { return _heroLevel; }
            set { _heroLevel = value; }
        }
        /// <summary>
        /// The initializer is QUALITY_WHITE, not default(HeroQuality), because default(HeroQuality)
        /// would be 0, which is not a declared member. The initializer and the DefaultValue must
        /// stay equal, or a white hero that was skipped on write would read back as some other
        /// value.
        /// </summary>
        private HeroQuality _heroQuality = HeroQuality.QUALITY_WHITE;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"heroQuality", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(HeroQuality.QUALITY_WHITE)]
        public HeroQuality heroQuality
        {
            get { return _heroQuality; }
            set { _heroQuality = value; }
        }
        private string _gid = "";
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"gid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string gid
        {
            get { return _gid; }
            set { _gid = value; }
        }
        private int _dragonLevel = default(int);
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"dragonLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int dragonLevel
        {
            get { return _dragonLevel; }
            set { _dragonLevel = value; }
        }
        /// <summary>
        /// Each soldier is written as its own length-delimited nested message under tag 82
        /// ((10&lt;&lt;3)|2), in list order. As with uids, reading appends to the existing list.
        /// </summary>
        private readonly global::System.Collections.Generic.List<BattleSoldier> _soldiers = new global::System.Collections.Generic.List<BattleSoldier>();
        [global::ProtoBuf.ProtoMember(10, Name=@"soldiers", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<BattleSoldier> soldiers
        {
            get { return _soldiers; }
        }

        /// <summary>
        /// The numbers 1 to 5 are what goes on the wire. Each ProtoEnum Value must equal its C#
        /// value, and renaming a member is wire-safe only while its number stays the same.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name=@"HeroQuality")]
        public enum HeroQuality
        {
            
            [global::ProtoBuf.ProtoEnum(Name=@"QUALITY_WHITE", Value=1)]
            QUALITY_WHITE = 1,
            
            [global::ProtoBuf.ProtoEnum(Name=@"QUALITY_GREEN", Value=2)]
            QUALITY_GREEN = 2,
            
            [global::ProtoBuf.ProtoEnum(Name=@"QUALITY_BLUE", Value=3)]
            QUALITY_BLUE = 3,
            
            [global::ProtoBuf.ProtoEnum(Name=@"QUALITY_PURPLE", Value=4)]
            QUALITY_PURPLE = 4,
            
            [global::ProtoBuf.ProtoEnum(Name=@"QUALITY_GOLD", Value=5)]
            QUALITY_GOLD = 5
        }
      
        /// <summary>
        /// Holds fields that were read but are not declared in this contract. It stays null until
        /// protobuf-net asks for it with createIfMissing set.
        /// </summary>
        private ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Delegates to Extensible.GetExtensionObject, which fills the ref field on first use only
        /// when createIfMissing is true. With false, it can return null when no unknown data was
        /// read.
        /// </summary>
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// One soldier entry inside BattleResultSide.soldiers, with three optional fields. configId
    /// defaults to "", and original and survive default to 0; values equal to these defaults are
    /// not written.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BattleSoldier")]
    public class BattleSoldier : global::ProtoBuf.IExtensible
    {
        public BattleSoldier() {}

        private string _configId = "";
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"configId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string configId
        {
            get { return _configId; }
            set { _configId = value; }
        }
        /// <summary>
        /// The type itself does not relate original to survive: no check keeps survive at or below
        /// original, so any pair the sender writes is stored as is.
        /// </summary>
        private int _original = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"original", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int original
        {
            get { return _original; }
            set { _original = value; }
        }
        private int _survive = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"survive", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int survive
        {
            get { return _survive; }
            set { _survive = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// One battle turn. It holds two repeated team lists, an optional wall team, two boolean flags
    /// and two survive counts. Fields 1 and 2 are repeated messages; fields 3 to 7 are optional and
    /// are skipped when they equal their defaults.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BattleTurn")]
    public class BattleTurn : global::ProtoBuf.IExtensible
    {
        public BattleTurn() {}

        /// <summary>
        /// Attack teams are written in list order under tag 10 ((1&lt;&lt;3)|2), each as a nested
        /// message. Reading appends them into this readonly list, so the order survives a round
        /// trip.
        /// </summary>
        private readonly global::System.Collections.Generic.List<BattleTurnTeam> _attackTurnTeams = new global::System.Collections.Generic.List<BattleTurnTeam>();
        [global::ProtoBuf.ProtoMember(1, Name=@"attackTurnTeams", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<BattleTurnTeam> attackTurnTeams
        {
            get { return _attackTurnTeams; }
        }

        /// <summary>
        /// The defence teams use the same rules as the attack list, under tag 18 ((2&lt;&lt;3)|2).
        /// </summary>
        private readonly global::System.Collections.Generic.List<BattleTurnTeam> _defenceTurnTeams = new global::System.Collections.Generic.List<BattleTurnTeam>();
        [global::ProtoBuf.ProtoMember(2, Name=@"defenceTurnTeams", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<BattleTurnTeam> defenceTurnTeams
        {
            get { return _defenceTurnTeams; }
        }

        /// <summary>
        /// Null is the default, so when there is no wall team nothing is written, and a message
        /// without field 3 reads back with wallTeam still null. Code that reads it has to check for
        /// null.
        /// </summary>
        private WallTurnTeam _wallTeam = null;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"wallTeam", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public WallTurnTeam wallTeam
        {
            get { return _wallTeam; }
            set { _wallTeam = value; }
        }
        /// <summary>
        /// False is the default and is not written. True goes out as tag 0x20 ((4&lt;&lt;3)|0)
        /// followed by 0x01.
        /// </summary>
        private bool _attackDragon = default(bool);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"attackDragon", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(default(bool))]
        public bool attackDragon
        {
            get { return _attackDragon; }
            set { _attackDragon = value; }
        }
        private bool _defenceDragon = default(bool);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"defenceDragon", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(default(bool))]
        public bool defenceDragon
        {
            get { return _defenceDragon; }
            set { _defenceDragon = value; }
        }
        /// <summary>
        /// attackSurvive and defenceSurvive are plain varints with a default of 0. A zero count is
        /// omitted, and a negative one would take ten bytes.
        /// </summary>
        private int _attackSurvive = default(int);
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"attackSurvive", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int attackSurvive
        {
            get { return _attackSurvive; }
            set { _attackSurvive = value; }
        }
        private int _defenceSurvive = default(int);
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"defenceSurvive", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int defenceSurvive
        {
            get { return _defenceSurvive; }
            set { _defenceSurvive = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// The wall's part in a turn: the teams it targets and its own survive count.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"WallTurnTeam")]
    public class WallTurnTeam : global::ProtoBuf.IExtensible
    {
        public WallTurnTeam() {}

        /// <summary>
        /// A repeated enum written unpacked, one varint per entry under tag 8. The list is readonly
        /// and never null, and reading appends to it.
        /// </summary>
        private readonly global::System.Collections.Generic.List<BattleTeamId> _targetTeamIds = new global::System.Collections.Generic.List<BattleTeamId>();
        [global::ProtoBuf.ProtoMember(1, Name=@"targetTeamIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<BattleTeamId> targetTeamIds
        {
            get { return _targetTeamIds; }
        }

        /// <summary>
        /// Defaults to 0 and is omitted on write when 0, like the other optional ints.
        /// </summary>
        private int _survive = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"survive", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int survive
        {
            get { return _survive; }
            set { _survive = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// One team's action in a turn: which team it is, which team it targets, a crit flag, a dragon
    /// percentage and a survive count.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BattleTurnTeam")]
    public class BattleTurnTeam : global::ProtoBuf.IExtensible
    {
        public BattleTurnTeam() {}

        /// <summary>
        /// TEAM_NONE is both the initializer and the DefaultValue, so a team left as TEAM_NONE is
        /// not written and reads back as TEAM_NONE. The same holds for targetTeamId below.
        /// </summary>
        private BattleTeamId _teamId = BattleTeamId.TEAM_NONE;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"teamId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(BattleTeamId.TEAM_NONE)]
        public BattleTeamId teamId
        {
            get { return _teamId; }
            set { _teamId = value; }
        }
        private BattleTeamId _targetTeamId = BattleTeamId.TEAM_NONE;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"targetTeamId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(BattleTeamId.TEAM_NONE)]
        public BattleTeamId targetTeamId
        {
            get { return _targetTeamId; }
            set { _targetTeamId = value; }
        }
        /// <summary>
        /// False is the default and is omitted. A crit is written as tag 0x18 ((3&lt;&lt;3)|0)
        /// followed by 0x01.
        /// </summary>
        private bool _isCrit = default(bool);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"isCrit", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(default(bool))]
        public bool isCrit
        {
            get { return _isCrit; }
            set { _isCrit = value; }
        }
        /// <summary>
        /// This is an int with no range check here; any value the sender writes, including values
        /// above 100 or below 0, is stored unchanged.
        /// </summary>
        private int _dragonDeadPercent = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"dragonDeadPercent", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int dragonDeadPercent
        {
            get { return _dragonDeadPercent; }
            set { _dragonDeadPercent = value; }
        }
        /// <summary>
        /// Omitted on write when 0; when the field is absent on read, the value stays 0.
        /// </summary>
        private int _survive = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"survive", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int survive
        {
            get { return _survive; }
            set { _survive = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

namespace nornera.proto
{

    /// <summary>
    /// Has no declared fields, so it serializes to an empty payload unless extension data was kept
    /// from an earlier read.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RefreshTimeTaskReq")]
    public class RefreshTimeTaskReq : global::ProtoBuf.IExtensible
    {
        public RefreshTimeTaskReq() {}
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// taskId is required and has no DefaultValue, so it is written every time, even when 0: a
    /// taskId of 0 still produces the bytes 0x08 0x00.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"StartTimeTaskReq")]
    public class StartTimeTaskReq : global::ProtoBuf.IExtensible
    {
        public StartTimeTaskReq() {}

        private int _taskId = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"taskId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int taskId
        {
            get { return _taskId; }
            set { _taskId = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Same shape as StartTimeTaskReq: a single required taskId under field 1, always written.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetTimeTaskRewardReq")]
    public class GetTimeTaskRewardReq : global::ProtoBuf.IExtensible
    {
        public GetTimeTaskRewardReq() {}

        private int _taskId = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"taskId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int taskId
        {
            get { return _taskId; }
            set { _taskId = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Three required ints, on fields 1, 2 and 3, all written on every serialize. With taskId 7,
    /// goodsId 2 and number 1, the payload is 08 07 10 02 18 01.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SpeedUpTimeTaskReq")]
    public class SpeedUpTimeTaskReq : global::ProtoBuf.IExtensible
    {
        public SpeedUpTimeTaskReq() {}

        private int _taskId = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"taskId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int taskId
        {
            get { return _taskId; }
            set { _taskId = value; }
        }
        private int _goodsId = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"goodsId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int goodsId
        {
            get { return _goodsId; }
            set { _goodsId = value; }
        }
        private int _number = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int number
        {
            get { return _number; }
            set { _number = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// taskId and sid are both required. Unlike the optional strings elsewhere in this file, _sid
    /// has no initializer, so it is null until assigned.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SpeedUpTimeTaskWithBuyReq")]
    public class SpeedUpTimeTaskWithBuyReq : global::ProtoBuf.IExtensible
    {
        public SpeedUpTimeTaskWithBuyReq() {}

        private int _taskId = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"taskId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int taskId
        {
            get { return _taskId; }
            set { _taskId = value; }
        }
        private string _sid;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"sid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string sid
        {
            get { return _sid; }
            set { _sid = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// A single required taskId, written even when 0.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CompleteTimeTaskReq")]
    public class CompleteTimeTaskReq : global::ProtoBuf.IExtensible
    {
        public CompleteTimeTaskReq() {}

        private int _taskId = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"taskId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int taskId
        {
            get { return _taskId; }
            set { _taskId = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// The same single required taskId layout as CompleteTimeTaskReq, under its own contract name.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetTaskAwardReq")]
    public class GetTaskAwardReq : global::ProtoBuf.IExtensible
    {
        public GetTaskAwardReq() {}

        private int _taskId = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"taskId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int taskId
        {
            get { return _taskId; }
            set { _taskId = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Three required fields. officerId and tid are strings with no initializer, so they start
    /// null; targetUid is an int that is always written, and a negative targetUid takes ten bytes.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AwardTitleReq")]
    public class AwardTitleReq : global::ProtoBuf.IExtensible
    {
        public AwardTitleReq() {}

        private string _officerId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"officerId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string officerId
        {
            get { return _officerId; }
            set { _officerId = value; }
        }
        private int _targetUid = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"targetUid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int targetUid
        {
            get { return _targetUid; }
            set { _targetUid = value; }
        }
        private string _tid;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"tid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string tid
        {
            get { return _tid; }
            set { _tid = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// A single required targetUid, with no officer or tid fields.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CancelAwardTitleReq")]
    public class CancelAwardTitleReq : global::ProtoBuf.IExtensible
    {
        public CancelAwardTitleReq() {}

        private int _targetUid = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"targetUid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int targetUid
        {
            get { return _targetUid; }
            set { _targetUid = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// A single required kingdom string, which starts null until it is set.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetKingdomTitlesReq")]
    public class GetKingdomTitlesReq : global::ProtoBuf.IExtensible
    {
        public GetKingdomTitlesReq() {}

        private string _kingdom;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"kingdom", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string kingdom
        {
            get { return _kingdom; }
            set { _kingdom = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// code is required and is written on every serialize. _code has no initializer, so it starts
    /// at default(RetCode). Entries in kingdomTitlesDatas are repeated nested messages under tag
    /// 18, appended into the readonly list on read.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetKingdomTitlesResp")]
    public class GetKingdomTitlesResp : global::ProtoBuf.IExtensible
    {
        public GetKingdomTitlesResp() {}

        private RetCode _code;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public RetCode code
        {
            get { return _code; }
            set { _code = value; }
        }
        private readonly global::System.Collections.Generic.List<KingdomTitlesData> _kingdomTitlesDatas = new global::System.Collections.Generic.List<KingdomTitlesData>();
        [global::ProtoBuf.ProtoMember(2, Name=@"kingdomTitlesDatas", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<KingdomTitlesData> kingdomTitlesDatas
        {
            get { return _kingdomTitlesDatas; }
        }
  
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// The announcement text is required and is written even when it is an empty string; the field
    /// starts null until it is assigned.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"KingdomAnnounceReq")]
    public class KingdomAnnounceReq : global::ProtoBuf.IExtensible
    {
        public KingdomAnnounceReq() {}

        private string _announcement;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"announcement", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string announcement
        {
            get { return _announcement; }
            set { _announcement = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// The same single required kingdom field as GetKingdomTitlesReq, under its own contract name.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetKingdomAnnounceReq")]
    public class GetKingdomAnnounceReq : global::ProtoBuf.IExtensible
    {
        public GetKingdomAnnounceReq() {}

        private string _kingdom;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"kingdom", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string kingdom
        {
            get { return _kingdom; }
            set { _kingdom = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// code is required, but announcement is optional with a default of "". An empty announcement
    /// is therefore not written, and it reads back the same as an absent one.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetKingdomAnnounceResp")]
    public class GetKingdomAnnounceResp : global::ProtoBuf.IExtensible
    {
        public GetKingdomAnnounceResp() {}

        private RetCode _code;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public RetCode code
        {
            get { return _code; }
            set { _code = value; }
        }
        private string _announcement = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"announcement", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string announcement
        {
            get { return _announcement; }
            set { _announcement = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// A single required string, did, which starts null until it is assigned.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DecreeReq")]
    public class DecreeReq : global::ProtoBuf.IExtensible
    {
        public DecreeReq() {}

        private string _did;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"did", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string did
        {
            get { return _did; }
            set { _did = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Carries a required string gid, which starts null, and a required targetUid that is written
    /// even when 0.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GiveLargessReq")]
    public class GiveLargessReq : global::ProtoBuf.IExtensible
    {
        public GiveLargessReq() {}

        private string _gid;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"gid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string gid
        {
            get { return _gid; }
            set { _gid = value; }
        }
        private int _targetUid = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"targetUid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int targetUid
        {
            get { return _targetUid; }
            set { _targetUid = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// The same single required kingdom string as the other kingdom-scoped requests.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LoadLargessInfoReq")]
    public class LoadLargessInfoReq : global::ProtoBuf.IExtensible
    {
        public LoadLargessInfoReq() {}

        private string _kingdom;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"kingdom", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string kingdom
        {
            get { return _kingdom; }
            set { _kingdom = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Pairs a required code with a repeated list of LargessInfo messages under tag 18. The list is
    /// readonly, never null, and appended to on read.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LoadLargessInfoResp")]
    public class LoadLargessInfoResp : global::ProtoBuf.IExtensible
    {
        public LoadLargessInfoResp() {}

        private RetCode _code;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public RetCode code
        {
            get { return _code; }
            set { _code = value; }
        }
        private readonly global::System.Collections.Generic.List<LargessInfo> _largessInfos = new global::System.Collections.Generic.List<LargessInfo>();
        [global::ProtoBuf.ProtoMember(2, Name=@"largessInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<LargessInfo> largessInfos
        {
            get { return _largessInfos; }
        }
  
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// A single required targetUid, written even when 0; a negative targetUid takes ten bytes as a
    /// plain varint.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"WorshipReq")]
    public class WorshipReq : global::ProtoBuf.IExtensible
    {
        public WorshipReq() {}

        private int _targetUid = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"targetUid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int targetUid
        {
            get { return _targetUid; }
            set { _targetUid = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
