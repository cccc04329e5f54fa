/*
 * Defines UpgradeNobilityReq, a message with no fields of its own, so its body is empty apart from
 * any preserved unknown fields.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UpgradeNobilityReq")]
  public class UpgradeNobilityReq : global::ProtoBuf.IExtensible
  {
    public UpgradeNobilityReq() {}

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
