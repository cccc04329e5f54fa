/*
 * Field-less request message; it carries only its type and any extension fields, and needs no
 * setup before encoding.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LeaveUnionReq")]
  public class LeaveUnionReq : global::ProtoBuf.IExtensible
  {
    public LeaveUnionReq() {}

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
