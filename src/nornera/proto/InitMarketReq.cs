/*
 * Carries no data fields, so its encoded body is empty unless extension fields were stored from an
 * earlier decode.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"InitMarketReq")]
  public class InitMarketReq : global::ProtoBuf.IExtensible
  {
    public InitMarketReq() {}

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
