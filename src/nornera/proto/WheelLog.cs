/*
 * Records one wheel log entry as a protobuf-net message with three strings, name, tag and thingId,
 * and an integer thingNumber. Strings are written as length-prefixed UTF-8 and skipped when empty.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"WheelLog")]
  public class WheelLog : global::ProtoBuf.IExtensible
  {
    public WheelLog() {}

    /// <summary>
    /// All three strings start as "" to match their DefaultValue, so a fresh entry serializes to no
    /// bytes and unset strings read back as empty, not null.
    /// </summary>
    private string _name = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }
    private string _tag = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"tag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string tag
    {
      get { return _tag; }
      set { _tag = value; }
    }
    private string _thingId = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"thingId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string thingId
    {
      get { return _thingId; }
      set { _thingId = value; }
    }
    /// <summary>
    /// thingNumber is a plain int with no range check; a count of zero is omitted on write and
    /// reads back as zero.
    /// </summary>
    private int _thingNumber;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"thingNumber", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int thingNumber
    {
      get { return _thingNumber; }
      set { _thingNumber = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
