/*
 * Empty request message; encoding it produces no bytes beyond any stored extension fields, so its
 * meaning comes only from its type.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LazyLoginDataReq")]
  public class LazyLoginDataReq : global::ProtoBuf.IExtensible
  {
    public LazyLoginDataReq() {}

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
