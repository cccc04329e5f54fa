/*
 * Describes one hero as a protobuf message: id and hid identifiers, level, star and subStar
 * counts, a quality grade, a state and an unlockSkill value. Two nested enums give quality and
 * state their fixed wire numbers. Every field is optional with a default of 0 or an empty string,
 * and fields at their default are left out when encoding, so a freshly built Hero encodes to an
 * empty body.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Hero")]
  public class Hero : global::ProtoBuf.IExtensible
  {
    public Hero() {}

    private int _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private string _hid = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"hid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string hid
    {
      get { return _hid; }
      set { _hid = value; }
    }
    private int _level;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    private int _star;
    /// <summary>
    /// star and subStar are independent ints; this class ties subStar to star in no way and caps
    /// neither one.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"star", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int star
    {
      get { return _star; }
      set { _star = value; }
    }
    private int _subStar;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"subStar", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int subStar
    {
      get { return _subStar; }
      set { _subStar = value; }
    }
    private HeroQuality _quality;
    /// <summary>
    /// An unset quality holds 0, which names no HeroQuality member; since that equals the declared
    /// default, the field is omitted when written instead of being sent as an unnamed value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"quality", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(HeroQuality))]
    public HeroQuality quality
    {
      get { return _quality; }
      set { _quality = value; }
    }
    private HeroState _state;
    /// <summary>
    /// Defaults to STATE_FREE because that member is 0, so a free hero sends no state field while a
    /// hero in STATE_EXPEDITION sends the value 1.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(HeroState))]
    public HeroState state
    {
      get { return _state; }
      set { _state = value; }
    }
    private int _unlockSkill;
    /// <summary>
    /// unlockSkill is a single int with no range kept here; 0 is not written and reads back as 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"unlockSkill", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int unlockSkill
    {
      get { return _unlockSkill; }
      set { _unlockSkill = value; }
    }
    /// <summary>
    /// Grades run 1 to 5 from QUALITY_WHITE to QUALITY_GOLD; the ProtoEnum Value fixes each number
    /// on the wire, so a member can be renamed safely but changing a Value breaks agreement with
    /// data already encoded.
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
      QUALITY_GOLD = 5,
    }
    /// <summary>
    /// Only values 0 and 1 have members here; any other number has no name in this enum.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"HeroState")]
    public enum HeroState
    {
      [global::ProtoBuf.ProtoEnum(Name=@"STATE_FREE", Value=0)]
      STATE_FREE = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"STATE_EXPEDITION", Value=1)]
      STATE_EXPEDITION = 1,
    }
    /// <summary>
    /// Keeps fields from tags not declared in Hero so that decoding and re-encoding a hero does not
    /// drop them.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
