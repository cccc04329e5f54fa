/*
 * Defines a protobuf-net request with the same two fields and tags as LockAdvanceMarketThingReq: a
 * lock flag at 1 and a market id at 2.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LockMarketThingReq")]
  public class LockMarketThingReq : global::ProtoBuf.IExtensible
  {
    public LockMarketThingReq() {}

    private bool _lock;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"lock", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool @lock
    {
      get { return _lock; }
      set { _lock = value; }
    }
    private int _marketId;
    /// <summary>
    /// Encoded as a varint; for example, marketId 5 becomes the bytes 10 05.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"marketId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
