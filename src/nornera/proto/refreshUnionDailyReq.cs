/*
 * Defines a protobuf-net request with no fields, so it serializes to zero bytes. Only unknown tags
 * that are read in are kept, through the extension object.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"refreshUnionDailyReq")]
  public class refreshUnionDailyReq : global::ProtoBuf.IExtensible
  {
    public refreshUnionDailyReq() {}

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
