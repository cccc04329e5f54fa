/*
 * Returns a ranking: a RetCode result, the caller's own rank, and two lists, one of UnionInfo and
 * one of UserInfo. Both lists are always present as objects, and either may arrive empty. Nothing
 * in this message says which list a given ranking fills.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetRankListResp")]
  public class GetRankListResp : global::ProtoBuf.IExtensible
  {
    public GetRankListResp() {}

    private RetCode _code;
    /// <summary>
    /// Required, so it is written even when it holds RetCode's zero value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public RetCode code
    {
      get { return _code; }
      set { _code = value; }
    }
    /// <summary>
    /// A rank of 0 equals the default and is left off the wire; readers see 0 whether the sender
    /// wrote 0 or nothing.
    /// </summary>
    private int _myRank;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"myRank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int myRank
    {
      get { return _myRank; }
      set { _myRank = value; }
    }
    /// <summary>
    /// Tags 3 and 4 are independent repeated fields. Each element is written as a length-prefixed
    /// nested message, and list order is kept.
    /// </summary>
    private readonly global::System.Collections.Generic.List<UnionInfo> _unionInfos = new global::System.Collections.Generic.List<UnionInfo>();
    [global::ProtoBuf.ProtoMember(3, Name=@"unionInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<UnionInfo> unionInfos
    {
      get { return _unionInfos; }
    }
    private readonly global::System.Collections.Generic.List<UserInfo> _userInfos = new global::System.Collections.Generic.List<UserInfo>();
    [global::ProtoBuf.ProtoMember(4, Name=@"userInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<UserInfo> userInfos
    {
      get { return _userInfos; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
