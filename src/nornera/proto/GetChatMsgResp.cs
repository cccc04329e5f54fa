/*
 * Reply message carrying a required RetCode and an optional nested ChatChannelData message. The
 * nested data starts as null and is only written when set.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetChatMsgResp")]
  public class GetChatMsgResp : global::ProtoBuf.IExtensible
  {
    public GetChatMsgResp() {}

    private RetCode _code;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public RetCode code
    {
      get { return _code; }
      set { _code = value; }
    }
    /// <summary>
    /// Stays null after reading when tag 2 is absent, so callers must check it before use, for
    /// example after a non-success code.
    /// </summary>
    private ChatChannelData _chatChannelData = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"chatChannelData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public ChatChannelData chatChannelData
    {
      get { return _chatChannelData; }
      set { _chatChannelData = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
