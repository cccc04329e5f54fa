/*
 * Declares a protobuf-net message contract with six optional fields. Each field is backed by a
 * private field and mapped by ProtoMember to a fixed wire number. The protobuf-net runtime reads
 * these attributes to encode and decode the message, and uses the parameterless constructor to
 * create instances before filling them. Fields that are not declared here are kept in an extension
 * object, so they survive a read followed by a write.
 */
namespace nornera.proto
{
  [global::System.SerializableAttribute()]
  [global::ProtoBuf.ProtoContract(Name=@"BarbarianInfo")]
  public class BarbarianInfo : global::ProtoBuf.IExtensible
  {
    public BarbarianInfo() {}
    
    private int _id;
    /// <summary>
    /// Numbers 1 to 6 are each field's identity on the wire. Renaming a property leaves encoded
    /// data readable, but renumbering breaks it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private int _level;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    /// <summary>
    /// Starts as string.Empty, so a message that omits kingdom reads back as an empty string,
    /// matching the declared default "".
    /// </summary>
    private string _kingdom = string.Empty;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"kingdom", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string kingdom
    {
      get { return _kingdom; }
      set { _kingdom = value; }
    }
    private int _xy;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"xy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int xy
    {
      get { return _xy; }
      set { _xy = value; }
    }
    private string _hid = string.Empty;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"hid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string hid
    {
      get { return _hid; }
      set { _hid = value; }
    }
    private int _power;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int power
    {
      get { return _power; }
      set { _power = value; }
    }
    /// <summary>
    /// Holds any unknown fields. Extensible.GetExtensionObject creates it only when createIfMissing
    /// is true, so it stays null for messages without such data.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
