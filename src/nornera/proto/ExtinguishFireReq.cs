/*
 * Defines ExtinguishFireReq with no fields. Serializing it writes nothing, so the message type
 * alone carries the request.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ExtinguishFireReq")]
  public class ExtinguishFireReq : global::ProtoBuf.IExtensible
  {
    public ExtinguishFireReq() {}

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
