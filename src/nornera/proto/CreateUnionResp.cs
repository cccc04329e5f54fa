/*
 * Answers a union creation with a required RetCode plus optional UnionData and UnionListData
 * messages. Both nested messages start null and stay null when the reply omits them, so readers
 * check for null before use.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CreateUnionResp")]
  public class CreateUnionResp : global::ProtoBuf.IExtensible
  {
    public CreateUnionResp() {}

    private RetCode _code;
    /// <summary>
    /// Always written because it is required, even when the code equals the enum's zero value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public RetCode code
    {
      get { return _code; }
      set { _code = value; }
    }
    private UnionData _unionData = null;
    /// <summary>
    /// A null unionData is skipped on write. A present one is embedded as a length-prefixed
    /// sub-message under tag 2.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"unionData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public UnionData unionData
    {
      get { return _unionData; }
      set { _unionData = value; }
    }
    private UnionListData _unionListData = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"unionListData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public UnionListData unionListData
    {
      get { return _unionListData; }
      set { _unionListData = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
