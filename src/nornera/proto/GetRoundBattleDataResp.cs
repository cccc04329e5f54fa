/*
 * Returns a RetCode result and a list of RoundBattleResultData. Each element is a nested message
 * written in list order, so the order the sender built is the order the reader sees.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetRoundBattleDataResp")]
  public class GetRoundBattleDataResp : global::ProtoBuf.IExtensible
  {
    public GetRoundBattleDataResp() {}

    private RetCode _code;
    /// <summary>
    /// IsRequired is true, so code is written even when it holds RetCode's zero value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public RetCode code
    {
      get { return _code; }
      set { _code = value; }
    }
    /// <summary>
    /// Created once and filled by appending; it reads back empty, never null, when no results
    /// arrive.
    /// </summary>
    private readonly global::System.Collections.Generic.List<RoundBattleResultData> _roundBattleResultDatas = new global::System.Collections.Generic.List<RoundBattleResultData>();
    [global::ProtoBuf.ProtoMember(2, Name=@"roundBattleResultDatas", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<RoundBattleResultData> roundBattleResultDatas
    {
      get { return _roundBattleResultDatas; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
