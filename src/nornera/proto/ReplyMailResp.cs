/*
 * Response with a required result code and an optional nested PersonMail.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ReplyMailResp")]
  public class ReplyMailResp : global::ProtoBuf.IExtensible
  {
    public ReplyMailResp() {}

    private RetCode _code;
    /// <summary>
    /// Always written, even when its value is zero, because IsRequired is true.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public RetCode code
    {
      get { return _code; }
      set { _code = value; }
    }
    private PersonMail _personMail = null;
    /// <summary>
    /// Written length-prefixed only when it is not null. Receivers get null when the field is
    /// absent and should check before use.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"personMail", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PersonMail personMail
    {
      get { return _personMail; }
      set { _personMail = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
