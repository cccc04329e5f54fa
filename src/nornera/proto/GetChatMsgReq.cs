/*
 * Request message with one optional ChatChannel value at tag 1. When the value is the enum's zero
 * member, nothing is written.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetChatMsgReq")]
  public class GetChatMsgReq : global::ProtoBuf.IExtensible
  {
    public GetChatMsgReq() {}

    /// <summary>
    /// Because of DefaultValue(default(ChatChannel)), the receiver sees the zero channel whenever
    /// this field is absent.
    /// </summary>
    private ChatChannel _chatChannel;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"chatChannel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(ChatChannel))]
    public ChatChannel chatChannel
    {
      get { return _chatChannel; }
      set { _chatChannel = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
