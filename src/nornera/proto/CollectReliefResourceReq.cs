/*
 * Defines CollectReliefResourceReq with no fields. Serializing it yields an empty payload unless
 * unknown fields were captured while reading.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CollectReliefResourceReq")]
  public class CollectReliefResourceReq : global::ProtoBuf.IExtensible
  {
    public CollectReliefResourceReq() {}

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
