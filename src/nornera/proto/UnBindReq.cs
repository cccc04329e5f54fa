/*
 * Defines UnBindReq, a protocol-buffer message with no fields of its own, so it encodes to zero
 * bytes apart from any preserved unknown fields.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UnBindReq")]
  public class UnBindReq : global::ProtoBuf.IExtensible
  {
    public UnBindReq() {}

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
