/*
 * Describes one player as a protobuf-net message of twenty-four fields: ints and longs, strings,
 * booleans, two nested enums and two repeated lists. Scalars and strings default to zero, false or
 * empty and are left off the wire at those values, and the enums default to their zero member, so
 * a sparse record pays only for what differs. The two lists are read-only properties that callers
 * fill in place, and protobuf-net appends to them while reading. Unknown fields are kept in the
 * extension object so a re-serialized record does not drop them.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UserInfo")]
  public partial class UserInfo : global::ProtoBuf.IExtensible
  {
    public UserInfo() {}
    
    private int _uid = default(int);
    /// <summary>
    /// uid is written as a plain varint, so 150 becomes 0x96 0x01, while a negative id would take
    /// ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int uid
    {
      get { return _uid; }
      set { _uid = value; }
    }
    private string _userName = string.Empty;
    /// <summary>
    /// An empty string is not written, and an absent field reads back as string.Empty from the
    /// initializer, so to a reader empty and unsent look the same.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"userName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string userName
    {
      get { return _userName; }
      set { _userName = value; }
    }
    private string _unionTag = string.Empty;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"unionTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string unionTag
    {
      get { return _unionTag; }
      set { _unionTag = value; }
    }
    private string _unionName = string.Empty;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"unionName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string unionName
    {
      get { return _unionName; }
      set { _unionName = value; }
    }
    /// <summary>
    /// The initializer and the DefaultValue both name UNION_POS_R1, value 0, so that member is left
    /// out on write and restored on read. Changing one without the other would shift what an absent
    /// field means.
    /// </summary>
    private global::nornera.proto.UserInfo.UnionPos _unionPos = global::nornera.proto.UserInfo.UnionPos.UNION_POS_R1;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"unionPos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(global::nornera.proto.UserInfo.UnionPos.UNION_POS_R1)]
    public global::nornera.proto.UserInfo.UnionPos unionPos
    {
      get { return _unionPos; }
      set { _unionPos = value; }
    }
    private global::nornera.proto.UserInfo.UnionOfficer _unionOfficer = global::nornera.proto.UserInfo.UnionOfficer.UNION_OFFICER_NONE;
    /// <summary>
    /// Enums with TwosComplement go out as their numeric value: UNION_OFFICER_DIPLOMAT is written
    /// as tag 0x30 then 0x03, and UNION_OFFICER_NONE is not written at all.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"unionOfficer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(global::nornera.proto.UserInfo.UnionOfficer.UNION_OFFICER_NONE)]
    public global::nornera.proto.UserInfo.UnionOfficer unionOfficer
    {
      get { return _unionOfficer; }
      set { _unionOfficer = value; }
    }
    private string _leader = string.Empty;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"leader", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string leader
    {
      get { return _leader; }
      set { _leader = value; }
    }
    private int _level = default(int);
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    private int _xy = default(int);
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"xy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int xy
    {
      get { return _xy; }
      set { _xy = value; }
    }
    private string _lockedFigure = string.Empty;
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"lockedFigure", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string lockedFigure
    {
      get { return _lockedFigure; }
      set { _lockedFigure = value; }
    }
    private long _power = default(long);
    /// <summary>
    /// power uses a 64-bit varint, so values above int.MaxValue fit; 5,000,000,000 needs five bytes
    /// of payload.
    /// </summary>
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long power
    {
      get { return _power; }
      set { _power = value; }
    }
    private long _troopsKilled = default(long);
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"troopsKilled", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long troopsKilled
    {
      get { return _troopsKilled; }
      set { _troopsKilled = value; }
    }
    private bool _online = default(bool);
    /// <summary>
    /// A true online flag is written as 0x68 0x01 (field 13, varint). False is left out, so an
    /// offline record carries no bytes for it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"online", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool online
    {
      get { return _online; }
      set { _online = value; }
    }
    private int _lastLoginTime = default(int);
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"lastLoginTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int lastLoginTime
    {
      get { return _lastLoginTime; }
      set { _lastLoginTime = value; }
    }
    private int _reinforce = default(int);
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"reinforce", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int reinforce
    {
      get { return _reinforce; }
      set { _reinforce = value; }
    }
    private int _maxReinforce = default(int);
    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"maxReinforce", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int maxReinforce
    {
      get { return _maxReinforce; }
      set { _maxReinforce = value; }
    }
    private bool _faraway = default(bool);
    [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"faraway", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool faraway
    {
      get { return _faraway; }
      set { _faraway = value; }
    }
    private string _kingdom = string.Empty;
    [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"kingdom", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string kingdom
    {
      get { return _kingdom; }
      set { _kingdom = value; }
    }
    /// <summary>
    /// The list is created once and has no setter, so callers add or clear items on it.
    /// protobuf-net writes each Armor as its own field-19 entry and writes nothing for an empty
    /// list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::nornera.proto.Armor> _armors = new global::System.Collections.Generic.List<global::nornera.proto.Armor>();
    /// <summary>
    /// While deserializing, protobuf-net appends decoded items to the existing list, so reading
    /// into an instance that already holds armors keeps the old items ahead of the new ones.
    /// </summary>
    [global::ProtoBuf.ProtoMember(19, Name=@"armors", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::nornera.proto.Armor> armors
    {
      get { return _armors; }
    }
  
    private string _nobility = string.Empty;
    /// <summary>
    /// Field 19 is the first number here with a two-byte tag. This string at field 20 also pays two
    /// tag bytes: (20 &lt;&lt; 3) | 2 = 162, written 0xA2 0x01.
    /// </summary>
    [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"nobility", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string nobility
    {
      get { return _nobility; }
      set { _nobility = value; }
    }
    private int _vipLevel = default(int);
    [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name=@"vipLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int vipLevel
    {
      get { return _vipLevel; }
      set { _vipLevel = value; }
    }
    private int _unionId = default(int);
    [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name=@"unionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int unionId
    {
      get { return _unionId; }
      set { _unionId = value; }
    }
    private string _userKingdom = string.Empty;
    [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name=@"userKingdom", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string userKingdom
    {
      get { return _userKingdom; }
      set { _userKingdom = value; }
    }
    /// <summary>
    /// Each title id is written as a separate field-24 string, since strings cannot be packed.
    /// Order is kept as in the list, and duplicates are written and read back as they stand.
    /// </summary>
    private readonly global::System.Collections.Generic.List<string> _vassalTitleIds = new global::System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMember(24, Name=@"vassalTitleIds", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> vassalTitleIds
    {
      get { return _vassalTitleIds; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Reached only through IExtensible. protobuf-net asks for the store with createIfMissing true
    /// when it meets a field number this class lacks, such as one above 24.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    
    /// <summary>
    /// The wire carries the Value of each ProtoEnum, and the Name strings do not appear in the
    /// binary encoding. Renaming a member therefore leaves stored bytes readable, but changing a
    /// Value changes how existing data decodes.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"UnionOfficer")]
    public enum UnionOfficer
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"UNION_OFFICER_NONE", Value=0)]
      UNION_OFFICER_NONE = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"UNION_OFFICER_COMMANDER", Value=1)]
      UNION_OFFICER_COMMANDER = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"UNION_OFFICER_INSTRUCTOR", Value=2)]
      UNION_OFFICER_INSTRUCTOR = 2,
            
      [global::ProtoBuf.ProtoEnum(Name=@"UNION_OFFICER_DIPLOMAT", Value=3)]
      UNION_OFFICER_DIPLOMAT = 3,
            
      [global::ProtoBuf.ProtoEnum(Name=@"UNION_OFFICER_RECRUITER", Value=4)]
      UNION_OFFICER_RECRUITER = 4
    }
  
    /// <summary>
    /// Values run 0 to 5 in declared order. UNION_POS_R1 at 0 is the default of unionPos, so it is
    /// the one member that costs no bytes when sent.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"UnionPos")]
    public enum UnionPos
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"UNION_POS_R1", Value=0)]
      UNION_POS_R1 = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"UNION_POS_R2", Value=1)]
      UNION_POS_R2 = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"UNION_POS_R3", Value=2)]
      UNION_POS_R3 = 2,
            
      [global::ProtoBuf.ProtoEnum(Name=@"UNION_POS_R4", Value=3)]
      UNION_POS_R4 = 3,
            
      [global::ProtoBuf.ProtoEnum(Name=@"UNION_POS_OFFICER", Value=4)]
      UNION_POS_OFFICER = 4,
            
      [global::ProtoBuf.ProtoEnum(Name=@"UNION_POS_LEADER", Value=5)]
      UNION_POS_LEADER = 5
    }
  
  }
}
