/*
 * Declares an empty CollectAFKAwardReq message with no fields. An instance serializes to zero
 * bytes, and only the message type itself carries meaning.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CollectAFKAwardReq")]
  public class CollectAFKAwardReq : global::ProtoBuf.IExtensible
  {
    public CollectAFKAwardReq() {}

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
