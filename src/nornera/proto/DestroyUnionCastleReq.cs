/*
 * Defines DestroyUnionCastleReq with no fields. The message type alone carries the request, and
 * only unknown extension data can add bytes to it.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DestroyUnionCastleReq")]
  public class DestroyUnionCastleReq : global::ProtoBuf.IExtensible
  {
    public DestroyUnionCastleReq() {}

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
