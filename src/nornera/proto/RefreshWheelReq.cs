/*
 * Request with no fields. An instance serializes to zero bytes unless unknown data is attached.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RefreshWheelReq")]
  public class RefreshWheelReq : global::ProtoBuf.IExtensible
  {
    public RefreshWheelReq() {}

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
