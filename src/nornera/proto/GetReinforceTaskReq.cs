/*
 * A request message with no fields of its own: it encodes to zero bytes unless unknown fields were
 * captured in its extension object.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetReinforceTaskReq")]
  public class GetReinforceTaskReq : global::ProtoBuf.IExtensible
  {
    public GetReinforceTaskReq() {}

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
