/*
 * Pairs an int battalionSaverId (field 1) with a name string (field 2) in a protobuf-net message.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SetBattalionSaverNameReq")]
  public class SetBattalionSaverNameReq : global::ProtoBuf.IExtensible
  {
    public SetBattalionSaverNameReq() {}

    private int _battalionSaverId;
    /// <summary>
    /// Field 1 holds battalionSaverId both here and in SetBattalionSaverReq; a value of 0 is never
    /// written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"battalionSaverId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int battalionSaverId
    {
      get { return _battalionSaverId; }
      set { _battalionSaverId = value; }
    }
    private string _name = "";
    /// <summary>
    /// An id of 2 with the name "A" encodes as 0x08 0x02 0x12 0x01, followed by one byte for the
    /// name.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }
    /// <summary>
    /// Undeclared fields from a read are kept here.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
