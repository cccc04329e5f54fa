/*
 * Defines the empty protobuf-net message SuicideReq, which declares no fields. Only unknown fields
 * kept in its extension object travel with it.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SuicideReq")]
  public class SuicideReq : global::ProtoBuf.IExtensible
  {
    public SuicideReq() {}
    
    private ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
