/*
 * Defines an empty protobuf-net request message with no fields, so it serializes to zero bytes
 * unless unknown fields were kept from earlier input.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LoadStoresReq")]
  public class LoadStoresReq : global::ProtoBuf.IExtensible
  {
    public LoadStoresReq() {}

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
