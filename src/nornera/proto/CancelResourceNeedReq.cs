/*
 * Declares a protobuf-net message with no fields. It encodes to an empty payload apart from any
 * unknown fields kept in extensionObject.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CancelResourceNeedReq")]
  public class CancelResourceNeedReq : global::ProtoBuf.IExtensible
  {
    public CancelResourceNeedReq() {}

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
