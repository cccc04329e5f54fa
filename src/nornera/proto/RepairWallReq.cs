/*
 * Request with no fields. It serializes to an empty body unless unknown fields are attached.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RepairWallReq")]
  public class RepairWallReq : global::ProtoBuf.IExtensible
  {
    public RepairWallReq() {}

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
