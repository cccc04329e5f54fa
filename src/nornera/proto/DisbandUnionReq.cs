/*
 * Represents DisbandUnionReq, a message with no fields. Serializing it produces an empty payload
 * unless unknown fields were captured while reading.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DisbandUnionReq")]
  public class DisbandUnionReq : global::ProtoBuf.IExtensible
  {
    public DisbandUnionReq() {}

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
