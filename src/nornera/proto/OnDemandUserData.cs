/*
 * Declares a protobuf-net message with no fields of its own, so it serializes to zero bytes unless
 * unknown fields were captured from a stream and kept in its extension object.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"OnDemandUserData")]
  public partial class OnDemandUserData : global::ProtoBuf.IExtensible
  {
    public OnDemandUserData() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
