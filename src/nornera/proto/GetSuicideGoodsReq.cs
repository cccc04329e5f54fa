/*
 * Defines the empty protobuf-net message GetSuicideGoodsReq, which declares no fields. Only
 * unknown fields kept in its extension object travel with it.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetSuicideGoodsReq")]
  public class GetSuicideGoodsReq : global::ProtoBuf.IExtensible
  {
    public GetSuicideGoodsReq() {}
    
    private ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
