/*
 * Groups a list of ChatMessage entries under one ChatChannel value as a protobuf-net message.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ChatChannelData")]
  public class ChatChannelData : global::ProtoBuf.IExtensible
  {
    public ChatChannelData() {}

    private ChatChannel _chatChannel;
    /// <summary>
    /// The channel enum is sent as its number. The value equal to default(ChatChannel) is omitted
    /// when the message is written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"chatChannel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(ChatChannel))]
    public ChatChannel chatChannel
    {
      get { return _chatChannel; }
      set { _chatChannel = value; }
    }
    /// <summary>
    /// Read-only and created once, so the list is never null. protobuf-net adds each decoded tag-2
    /// entry to it in wire order, with each entry written as its own length-prefixed message.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ChatMessage> _chatMessage = new global::System.Collections.Generic.List<ChatMessage>();
    [global::ProtoBuf.ProtoMember(2, Name=@"chatMessage", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ChatMessage> chatMessage
    {
      get { return _chatMessage; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
