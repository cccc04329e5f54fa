/*
 * Request with no fields. Its body is empty apart from any unknown fields that were kept.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RefreshMarketReq")]
  public class RefreshMarketReq : global::ProtoBuf.IExtensible
  {
    public RefreshMarketReq() {}

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
