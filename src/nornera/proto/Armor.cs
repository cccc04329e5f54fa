/*
 * Describes one armor item as the Armor protobuf message: an id, an aid string, a state from the
 * nested ArmorState enum, three integer times, a gems string and a using flag, in fields 1 to 8.
 * Every field is optional and falls back to 0, empty string, STATE_NORMAL or false, and such
 * default values are left out when encoding.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Armor")]
  public class Armor : global::ProtoBuf.IExtensible
  {
    public Armor() {}

    private int _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    /// <summary>
    /// Strings start as empty rather than null, matching the DefaultValue, so an empty aid is
    /// skipped on write and reads back as an empty string.
    /// </summary>
    private string _aid = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"aid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string aid
    {
      get { return _aid; }
      set { _aid = value; }
    }
    private ArmorState _state;
    /// <summary>
    /// STATE_NORMAL is 0, so an item in that state sends no field 3.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(ArmorState))]
    public ArmorState state
    {
      get { return _state; }
      set { _state = value; }
    }
    private int _stateStartTime;
    /// <summary>
    /// The three time fields are 32-bit ints encoded as varints; a value of 0 is indistinguishable
    /// from an absent field.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"stateStartTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int stateStartTime
    {
      get { return _stateStartTime; }
      set { _stateStartTime = value; }
    }
    private int _stateEndTime;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"stateEndTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int stateEndTime
    {
      get { return _stateEndTime; }
      set { _stateEndTime = value; }
    }
    private int _originalEndTime;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"originalEndTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int originalEndTime
    {
      get { return _originalEndTime; }
      set { _originalEndTime = value; }
    }
    /// <summary>
    /// gems travels as one opaque string; this class does no parsing of it.
    /// </summary>
    private string _gems = "";
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"gems", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string gems
    {
      get { return _gems; }
      set { _gems = value; }
    }
    private bool _using;
    /// <summary>
    /// The C# property needs the @ prefix because using is a keyword; the wire name stays using.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"using", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool @using
    {
      get { return _using; }
      set { _using = value; }
    }
    /// <summary>
    /// Values 0 to 3 are the wire encoding of the state; keep them fixed when adding members.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"ArmorState")]
    public enum ArmorState
    {
      [global::ProtoBuf.ProtoEnum(Name=@"STATE_NORMAL", Value=0)]
      STATE_NORMAL = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"STATE_FORGING", Value=1)]
      STATE_FORGING = 1,
      [global::ProtoBuf.ProtoEnum(Name=@"STATE_FORGED", Value=2)]
      STATE_FORGED = 2,
      [global::ProtoBuf.ProtoEnum(Name=@"STATE_IDLE", Value=3)]
      STATE_IDLE = 3,
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
