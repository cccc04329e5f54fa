/*
 * Reply message with a required RetCode and a repeated list of ImprisonedLordInfo messages. The
 * list instance is fixed, and the deserializer adds one entry for each tag-2 occurrence it reads.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetImprisonedLordResp")]
  public class GetImprisonedLordResp : global::ProtoBuf.IExtensible
  {
    public GetImprisonedLordResp() {}

    private RetCode _code;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public RetCode code
    {
      get { return _code; }
      set { _code = value; }
    }
    /// <summary>
    /// Read-only reference. Callers add to or clear this list rather than assign a new one. An
    /// empty list sends nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ImprisonedLordInfo> _lords = new global::System.Collections.Generic.List<ImprisonedLordInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"lords", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ImprisonedLordInfo> lords
    {
      get { return _lords; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
