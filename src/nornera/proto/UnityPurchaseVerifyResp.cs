/*
 * Defines UnityPurchaseVerifyResp, a reply with a mandatory RetCode, two optional flags and a
 * repeated list of Store messages.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UnityPurchaseVerifyResp")]
  public class UnityPurchaseVerifyResp : global::ProtoBuf.IExtensible
  {
    public UnityPurchaseVerifyResp() {}

    /// <summary>
    /// IsRequired makes protobuf-net always write code, even at its zero value, so every encoded
    /// reply carries a result.
    /// </summary>
    private RetCode _code;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public RetCode code
    {
      get { return _code; }
      set { _code = value; }
    }
    /// <summary>
    /// Both flags are one-byte varints when true and absent when false. A reader therefore gets
    /// false for either flag if the sender omitted it.
    /// </summary>
    private bool _firstPurchase;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"firstPurchase", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool firstPurchase
    {
      get { return _firstPurchase; }
      set { _firstPurchase = value; }
    }
    private bool _giveExtraDiamond;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"giveExtraDiamond", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool giveExtraDiamond
    {
      get { return _giveExtraDiamond; }
      set { _giveExtraDiamond = value; }
    }
    /// <summary>
    /// This list is read-only and created with the object, so it is never null. When reading,
    /// protobuf-net appends each Store entry to this existing list. When writing, an empty list
    /// produces no bytes, and two stores produce two separate tag-4 entries.
    /// </summary>
    private readonly global::System.Collections.Generic.List<Store> _stores = new global::System.Collections.Generic.List<Store>();
    [global::ProtoBuf.ProtoMember(4, Name=@"stores", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<Store> stores
    {
      get { return _stores; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
