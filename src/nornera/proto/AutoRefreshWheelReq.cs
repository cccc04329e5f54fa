/*
 * Declares AutoRefreshWheelReq, a protobuf message with no fields, so its encoded body is empty
 * apart from any unknown fields kept in extensionObject.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AutoRefreshWheelReq")]
  public class AutoRefreshWheelReq : global::ProtoBuf.IExtensible
  {
    public AutoRefreshWheelReq() {}

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
