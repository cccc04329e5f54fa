/*
 * Wraps a single RetCode result as field 1 of the CommonResp message.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CommonResp")]
  public class CommonResp : global::ProtoBuf.IExtensible
  {
    public CommonResp() {}

    private RetCode _code;
    /// <summary>
    /// Marked required, so code is always written, even when it holds the enum's zero value, unlike
    /// the optional fields in the other messages.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public RetCode code
    {
      get { return _code; }
      set { _code = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
