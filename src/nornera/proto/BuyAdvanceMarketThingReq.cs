/*
 * Wraps a single marketId integer at tag 1 for protobuf-net. It encodes identically to
 * BuyMarketThingReq, so only the message type tells them apart.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BuyAdvanceMarketThingReq")]
  public class BuyAdvanceMarketThingReq : global::ProtoBuf.IExtensible
  {
    public BuyAdvanceMarketThingReq() {}

    private int _marketId;
    /// <summary>
    /// A marketId of 0 equals the default and is omitted, so it cannot be told apart from an unset
    /// field.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"marketId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int marketId
    {
      get { return _marketId; }
      set { _marketId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
