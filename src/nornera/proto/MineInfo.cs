/*
 * Declares a 14-field protobuf-net message of ints, strings and one bool, each optional and given
 * a fixed field number. protobuf-net creates instances with the parameterless constructor, assigns
 * through the setters while reading and calls the getters while writing, so the properties carry
 * no logic of their own. Strings start as string.Empty and the other members at zero or false,
 * matching their DefaultValue attributes, so a freshly constructed instance writes no field bytes.
 * Fields this contract lacks are kept in the extension object.
 */
namespace nornera.proto
{
  [global::System.SerializableAttribute()]
  [global::ProtoBuf.ProtoContract(Name=@"MineInfo")]
  public class MineInfo : global::ProtoBuf.IExtensible
  {
    public MineInfo() {}
    
    private int _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    /// <summary>
    /// Length-delimited: the key 0x12, then the UTF-8 byte length as a varint, then the bytes. An
    /// empty string equals the default and is omitted.
    /// </summary>
    private string _resourceId = string.Empty;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"resourceId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string resourceId
    {
      get { return _resourceId; }
      set { _resourceId = value; }
    }
    private int _level;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    private string _kingdom = string.Empty;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"kingdom", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string kingdom
    {
      get { return _kingdom; }
      set { _kingdom = value; }
    }
    private int _xy;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"xy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int xy
    {
      get { return _xy; }
      set { _xy = value; }
    }
    /// <summary>
    /// Only true is written, so an explicit false looks on the wire exactly like a message that
    /// never set the field.
    /// </summary>
    private bool _collecting;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"collecting", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(default(bool))]
    public bool collecting
    {
      get { return _collecting; }
      set { _collecting = value; }
    }
    private string _name = string.Empty;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }
    private string _unionTag = string.Empty;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"unionTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string unionTag
    {
      get { return _unionTag; }
      set { _unionTag = value; }
    }
    private string _troopsHid = string.Empty;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"troopsHid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string troopsHid
    {
      get { return _troopsHid; }
      set { _troopsHid = value; }
    }
    /// <summary>
    /// Under TwosComplement a negative int is sign-extended to 64 bits before varint encoding, so
    /// it costs ten bytes. Changing DataFormat changes the byte layout, and both ends must then
    /// agree.
    /// </summary>
    private int _troopsStartTime;
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"troopsStartTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int troopsStartTime
    {
      get { return _troopsStartTime; }
      set { _troopsStartTime = value; }
    }
    private int _collectedNumber;
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"collectedNumber", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int collectedNumber
    {
      get { return _collectedNumber; }
      set { _collectedNumber = value; }
    }
    /// <summary>
    /// Field 12 with wire type 0 has the key 0x60. A value of 150 then encodes as 0x96 0x01 because
    /// it exceeds 127.
    /// </summary>
    private int _collectSpeed;
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"collectSpeed", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int collectSpeed
    {
      get { return _collectSpeed; }
      set { _collectSpeed = value; }
    }
    /// <summary>
    /// Set independently of troopsHid; the class keeps no rule that ties the two together.
    /// </summary>
    private int _troopsId;
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"troopsId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int troopsId
    {
      get { return _troopsId; }
      set { _troopsId = value; }
    }
    private int _carry;
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"carry", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int carry
    {
      get { return _carry; }
      set { _carry = value; }
    }
    /// <summary>
    /// Lazily created holder for unrecognized fields. It stays null until protobuf-net requests it
    /// with createIfMissing set to true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
