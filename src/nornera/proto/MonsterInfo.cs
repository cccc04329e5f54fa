/*
 * Declares an eight-field protobuf-net message of ints, strings and one float, which the
 * protobuf-net runtime serializes from the member attributes. The class only holds state: its
 * properties assign and return their backing fields without checks, so keeping values such as
 * level in range is left to callers. Unknown fields are retained in an extension object.
 */
namespace nornera.proto
{
  [global::System.SerializableAttribute()]
  [global::ProtoBuf.ProtoContract(Name=@"MonsterInfo")]
  public class MonsterInfo : global::ProtoBuf.IExtensible
  {
    public MonsterInfo() {}
    
    private int _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private int _xy;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"xy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int xy
    {
      get { return _xy; }
      set { _xy = value; }
    }
    private string _kingdom = string.Empty;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"kingdom", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string kingdom
    {
      get { return _kingdom; }
      set { _kingdom = value; }
    }
    /// <summary>
    /// Unlike the int id, mid is a string and is length-prefixed on the wire. The two are stored
    /// without any cross-check.
    /// </summary>
    private string _mid = string.Empty;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"mid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string mid
    {
      get { return _mid; }
      set { _mid = value; }
    }
    private int _level;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    /// <summary>
    /// FixedSize float: always four bytes after the key 0x35 ((6 &lt;&lt; 3) | 5). A value of 0.0f
    /// matches the default and is skipped.
    /// </summary>
    private float _loseHealth;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"loseHealth", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float loseHealth
    {
      get { return _loseHealth; }
      set { _loseHealth = value; }
    }
    /// <summary>
    /// As with every TwosComplement int in this message, 0 is not written and an absent field reads
    /// back as 0, so zero and absent cannot be told apart.
    /// </summary>
    private int _huntTimes;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"huntTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int huntTimes
    {
      get { return _huntTimes; }
      set { _huntTimes = value; }
    }
    private int _time;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int time
    {
      get { return _time; }
      set { _time = value; }
    }
    /// <summary>
    /// Keeps unknown fields so that a message carrying extra data round-trips through this class
    /// without loss.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
