/*
 * Holds a single string, stageId, as optional protobuf field 1.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SetChallengeStageReq")]
  public class SetChallengeStageReq : global::ProtoBuf.IExtensible
  {
    public SetChallengeStageReq() {}

    private string _stageId = "";
    /// <summary>
    /// stageId is a string, not an int, so it is length-prefixed under key 0x0A and left out when
    /// equal to its default.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"stageId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string stageId
    {
      get { return _stageId; }
      set { _stageId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
