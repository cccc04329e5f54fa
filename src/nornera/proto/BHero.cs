/*
 * Describes a hero as the BHero protobuf message: a string hid, integer level, star, subStar,
 * quality and unlockSkill, and two flags, isLeader and beCaught, in fields 1 to 8. All fields are
 * optional, and any field holding its default of empty string, 0 or false is left out of the
 * encoding.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BHero")]
  public class BHero : global::ProtoBuf.IExtensible
  {
    public BHero() {}

    /// <summary>
    /// hid starts as empty string, so it is not null after construction unless a caller assigns
    /// null.
    /// </summary>
    private string _hid = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"hid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string hid
    {
      get { return _hid; }
      set { _hid = value; }
    }
    private int _level;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    private int _star;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"star", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int star
    {
      get { return _star; }
      set { _star = value; }
    }
    private int _subStar;
    /// <summary>
    /// star and subStar are separate fields; this class keeps no rule tying one to the other or
    /// bounding either.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"subStar", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int subStar
    {
      get { return _subStar; }
      set { _subStar = value; }
    }
    private int _quality;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"quality", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int quality
    {
      get { return _quality; }
      set { _quality = value; }
    }
    private int _unlockSkill;
    /// <summary>
    /// unlockSkill is a single int, not a list, so it carries one number per hero.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"unlockSkill", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int unlockSkill
    {
      get { return _unlockSkill; }
      set { _unlockSkill = value; }
    }
    private bool _isLeader;
    /// <summary>
    /// A false flag is not written, so a reader sees false for both a false and an absent value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"isLeader", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool isLeader
    {
      get { return _isLeader; }
      set { _isLeader = value; }
    }
    private bool _beCaught;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"beCaught", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool beCaught
    {
      get { return _beCaught; }
      set { _beCaught = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
