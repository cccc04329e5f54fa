/*
 * Pairs a string identifier in field 1 with an integer count in field 2 as a protobuf-net message;
 * an empty tid or a zero number is left out when writing and reads back the same.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ThingInfo")]
  public partial class ThingInfo : global::ProtoBuf.IExtensible
  {
    public ThingInfo() {}
    
    private string _tid = string.Empty;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"tid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string tid
    {
      get { return _tid; }
      set { _tid = value; }
    }
    private int _number = default(int);
    /// <summary>
    /// TwosComplement means a plain varint: 300 takes two bytes, 0xAC 0x02, but any negative number
    /// is sign-extended to ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int number
    {
      get { return _number; }
      set { _number = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
