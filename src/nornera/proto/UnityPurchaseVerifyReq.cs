/*
 * Defines UnityPurchaseVerifyReq, a message of two optional strings, purchaseKey under tag 1 and
 * receipt under tag 2.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UnityPurchaseVerifyReq")]
  public class UnityPurchaseVerifyReq : global::ProtoBuf.IExtensible
  {
    public UnityPurchaseVerifyReq() {}

    /// <summary>
    /// Opaque text, sent with a length prefix. An empty key is omitted rather than sent as a
    /// zero-length field.
    /// </summary>
    private string _purchaseKey = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"purchaseKey", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string purchaseKey
    {
      get { return _purchaseKey; }
      set { _purchaseKey = value; }
    }
    /// <summary>
    /// Passed through unchanged. This class neither validates nor decodes it, and an empty receipt
    /// is simply left off the wire.
    /// </summary>
    private string _receipt = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"receipt", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string receipt
    {
      get { return _receipt; }
      set { _receipt = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
