/*
 * Defines UnionInfo, a flat protocol-buffer message of sixteen optional fields using tags 1 to 16.
 * Ints and longs travel as varints, strings and bools in the default format, and any value equal
 * to its default is left off the wire. Tags 1 to 15 need a one-byte field key, while tag 16 is the
 * first to need two bytes. No cross-field rule is enforced here; for example, member is never
 * checked against maxMember, nor power against leastPowerLimit.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UnionInfo")]
  public class UnionInfo : global::ProtoBuf.IExtensible
  {
    public UnionInfo() {}

    /// <summary>
    /// Key byte 0x08. A unionId of 0 is not written.
    /// </summary>
    private int _unionId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"unionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int unionId
    {
      get { return _unionId; }
      set { _unionId = value; }
    }
    /// <summary>
    /// name, tag, flag and intro are four independent strings under tags 2 to 5. Each is omitted
    /// when empty, and none is parsed or length-checked here.
    /// </summary>
    private string _name = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }
    private string _tag = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"tag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string tag
    {
      get { return _tag; }
      set { _tag = value; }
    }
    private string _flag = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"flag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string flag
    {
      get { return _flag; }
      set { _flag = value; }
    }
    private string _intro = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"intro", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string intro
    {
      get { return _intro; }
      set { _intro = value; }
    }
    /// <summary>
    /// power is a 64-bit long while leastPowerLimit is a 32-bit int. A sum past 2147483647 fits
    /// here but could not be copied into leastPowerLimit without overflow.
    /// </summary>
    private long _power;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long power
    {
      get { return _power; }
      set { _power = value; }
    }
    /// <summary>
    /// Tag 7, varint. Zero is the default and is skipped.
    /// </summary>
    private int _leastPowerLimit;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"leastPowerLimit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int leastPowerLimit
    {
      get { return _leastPowerLimit; }
      set { _leastPowerLimit = value; }
    }
    /// <summary>
    /// A bool is written as a one-byte varint (0 or 1) after key 0x40. false matches the default
    /// and produces no bytes at all.
    /// </summary>
    private bool _freeAdd;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"freeAdd", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool freeAdd
    {
      get { return _freeAdd; }
      set { _freeAdd = value; }
    }
    /// <summary>
    /// member and maxMember are separate varints under tags 9 and 10. A reader gets whatever the
    /// sender set, even member greater than maxMember.
    /// </summary>
    private int _member;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"member", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int member
    {
      get { return _member; }
      set { _member = value; }
    }
    private int _maxMember;
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"maxMember", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int maxMember
    {
      get { return _maxMember; }
      set { _maxMember = value; }
    }
    /// <summary>
    /// Tag 11, varint, omitted when 0.
    /// </summary>
    private int _giftLevel;
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"giftLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int giftLevel
    {
      get { return _giftLevel; }
      set { _giftLevel = value; }
    }
    /// <summary>
    /// An opaque string under tag 12. An empty value is not sent.
    /// </summary>
    private string _language = "";
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"language", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string language
    {
      get { return _language; }
      set { _language = value; }
    }
    /// <summary>
    /// A long under tag 13. Large counts such as 5000000000 still encode as a single varint of five
    /// bytes.
    /// </summary>
    private long _troopsKilled;
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"troopsKilled", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long troopsKilled
    {
      get { return _troopsKilled; }
      set { _troopsKilled = value; }
    }
    /// <summary>
    /// Tag 14 string. Empty means the field is absent.
    /// </summary>
    private string _leaderName = "";
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"leaderName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string leaderName
    {
      get { return _leaderName; }
      set { _leaderName = value; }
    }
    /// <summary>
    /// Tag 15 is the last one with a one-byte key (0x78). A false value is not sent.
    /// </summary>
    private bool _applied;
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"applied", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool applied
    {
      get { return _applied; }
      set { _applied = value; }
    }
    /// <summary>
    /// Tag 16 needs the two-byte key 0x80 0x01. It is omitted when 0.
    /// </summary>
    private int _unionCastleLevel;
    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"unionCastleLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int unionCastleLevel
    {
      get { return _unionCastleLevel; }
      set { _unionCastleLevel = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
