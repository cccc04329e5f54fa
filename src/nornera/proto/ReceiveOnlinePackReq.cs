/*
 * Request with no fields. Sending it carries only its contract type, plus any unknown fields that
 * were kept.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ReceiveOnlinePackReq")]
  public class ReceiveOnlinePackReq : global::ProtoBuf.IExtensible
  {
    public ReceiveOnlinePackReq() {}

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
