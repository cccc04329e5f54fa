/*
 * Request with no fields of its own, so an instance with nothing unknown attached serializes to
 * zero bytes.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PositionUserReq")]
  public class PositionUserReq : global::ProtoBuf.IExtensible
  {
    public PositionUserReq() {}

    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Unknown fields read from the wire are kept in this holder, which is created only on demand.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
