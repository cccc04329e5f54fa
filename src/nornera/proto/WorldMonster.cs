/*
 * Describes one monster entity as a protobuf-net message: integer id, xy and level, a string mid,
 * a float loseHealth and an integer endTime. All six members are optional, written only when
 * nonzero or nonempty, and read back to their initial values when absent.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"WorldMonster")]
  public class WorldMonster : global::ProtoBuf.IExtensible
  {
    public WorldMonster() {}

    private int _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private int _xy;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"xy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int xy
    {
      get { return _xy; }
      set { _xy = value; }
    }
    /// <summary>
    /// mid is a string separate from the integer id; it starts as "" to match its DefaultValue.
    /// </summary>
    private string _mid = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"mid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string mid
    {
      get { return _mid; }
      set { _mid = value; }
    }
    private int _level;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    /// <summary>
    /// loseHealth is the only float here and goes out as a fixed four-byte value; 0 is omitted, and
    /// it keeps whatever fraction or sign it is given.
    /// </summary>
    private float _loseHealth;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"loseHealth", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float loseHealth
    {
      get { return _loseHealth; }
      set { _loseHealth = value; }
    }
    /// <summary>
    /// endTime sits at field 6 after the float; it is a plain varint int, stored but never checked
    /// against a clock in this class.
    /// </summary>
    private int _endTime;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"endTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int endTime
    {
      get { return _endTime; }
      set { _endTime = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
