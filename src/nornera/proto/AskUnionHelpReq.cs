/*
 * Identifies a queue by queueId and QueueType for the AskUnionHelpReq protobuf message; the enum
 * is nested in the class.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AskUnionHelpReq")]
  public class AskUnionHelpReq : global::ProtoBuf.IExtensible
  {
    public AskUnionHelpReq() {}

    private int _queueId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"queueId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int queueId
    {
      get { return _queueId; }
      set { _queueId = value; }
    }
    private QueueType _queueType;
    /// <summary>
    /// QUEUE_TYPE_BUILDING is 0 and the default, so a building-queue request omits field 2 entirely
    /// and the reader falls back to that member.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"queueType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(QueueType))]
    public QueueType queueType
    {
      get { return _queueType; }
      set { _queueType = value; }
    }
    /// <summary>
    /// The numbers 0 and 1 are what peers exchange; new members need fresh numbers.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"QueueType")]
    public enum QueueType
    {
      [global::ProtoBuf.ProtoEnum(Name=@"QUEUE_TYPE_BUILDING", Value=0)]
      QUEUE_TYPE_BUILDING = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"QUEUE_TYPE_TECHNOLOGY", Value=1)]
      QUEUE_TYPE_TECHNOLOGY = 1,
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
