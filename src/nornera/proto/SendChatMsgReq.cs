/*
 * Builds a chat request from a ChatChannel enum, a nested ChatMessage and a hideVip flag, stored
 * as fields 1 to 3 of one protobuf-net message.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SendChatMsgReq")]
  public class SendChatMsgReq : global::ProtoBuf.IExtensible
  {
    public SendChatMsgReq() {}

    private ChatChannel _chatChannel;
    /// <summary>
    /// The enum goes out as the varint of its underlying value; default(ChatChannel), the zero
    /// value, is not written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"chatChannel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(ChatChannel))]
    public ChatChannel chatChannel
    {
      get { return _chatChannel; }
      set { _chatChannel = value; }
    }
    /// <summary>
    /// Starts null, and DefaultValue(null) matches, so a message without field 2 leaves chatMessage
    /// null; code reading its members must handle that.
    /// </summary>
    private ChatMessage _chatMessage = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"chatMessage", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public ChatMessage chatMessage
    {
      get { return _chatMessage; }
      set { _chatMessage = value; }
    }
    private bool _hideVip;
    /// <summary>
    /// Bools are a 0/1 varint; false is skipped.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"hideVip", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool hideVip
    {
      get { return _hideVip; }
      set { _hideVip = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
