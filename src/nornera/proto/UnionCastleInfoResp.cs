/*
 * Defines UnionCastleInfoResp, which pairs a mandatory RetCode with an optional nested
 * UnionCastleInfo message.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UnionCastleInfoResp")]
  public class UnionCastleInfoResp : global::ProtoBuf.IExtensible
  {
    public UnionCastleInfoResp() {}

    /// <summary>
    /// IsRequired forces this field to be written even when it holds RetCode's zero value, so the
    /// code is always present in the encoded reply.
    /// </summary>
    private RetCode _code;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public RetCode code
    {
      get { return _code; }
      set { _code = value; }
    }
    /// <summary>
    /// Null by default and then omitted. Readers must expect null here, for example when code
    /// reports a failure and no info was attached.
    /// </summary>
    private UnionCastleInfo _unionCastleInfo = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"unionCastleInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public UnionCastleInfo unionCastleInfo
    {
      get { return _unionCastleInfo; }
      set { _unionCastleInfo = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
