/*
 * Request message with no declared fields. Its encoded form is empty unless extension fields are
 * attached.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetLuckHeroReq")]
  public class GetLuckHeroReq : global::ProtoBuf.IExtensible
  {
    public GetLuckHeroReq() {}

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
