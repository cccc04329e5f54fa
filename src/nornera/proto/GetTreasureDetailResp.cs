/*
 * Returns a RetCode result and a list of TreasureDetail. Nothing in the contract links the list's
 * length or order to the ids sent in the request.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetTreasureDetailResp")]
  public class GetTreasureDetailResp : global::ProtoBuf.IExtensible
  {
    public GetTreasureDetailResp() {}

    private RetCode _code;
    /// <summary>
    /// IsRequired is true, so code is always emitted, even for RetCode's zero value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public RetCode code
    {
      get { return _code; }
      set { _code = value; }
    }
    /// <summary>
    /// Elements are written as nested messages under tag 2; the list reads back empty, never null,
    /// when none arrive.
    /// </summary>
    private readonly global::System.Collections.Generic.List<TreasureDetail> _treasureDetails = new global::System.Collections.Generic.List<TreasureDetail>();
    [global::ProtoBuf.ProtoMember(2, Name=@"treasureDetails", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<TreasureDetail> treasureDetails
    {
      get { return _treasureDetails; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
