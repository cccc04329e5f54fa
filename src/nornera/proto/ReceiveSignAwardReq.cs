/*
 * Request with no fields. It serializes to an empty body unless unknown fields are attached.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ReceiveSignAwardReq")]
  public class ReceiveSignAwardReq : global::ProtoBuf.IExtensible
  {
    public ReceiveSignAwardReq() {}

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
