/*
 * Request message with no fields of its own; only its type identifies it, and any unknown fields
 * received are kept in the extension object.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"InitAdvanceMarketReq")]
  public class InitAdvanceMarketReq : global::ProtoBuf.IExtensible
  {
    public InitAdvanceMarketReq() {}

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
