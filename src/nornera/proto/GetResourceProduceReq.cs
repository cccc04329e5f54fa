/*
 * Asks about one item identified by a string bid on tag 1. The field starts as the empty string
 * and is written only when its value differs from that default.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetResourceProduceReq")]
  public class GetResourceProduceReq : global::ProtoBuf.IExtensible
  {
    public GetResourceProduceReq() {}

    /// <summary>
    /// The string is written as length-prefixed UTF-8. The initial value and the DefaultValue must
    /// stay equal, or an unset field would be written or read back inconsistently.
    /// </summary>
    private string _bid = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"bid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string bid
    {
      get { return _bid; }
      set { _bid = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
