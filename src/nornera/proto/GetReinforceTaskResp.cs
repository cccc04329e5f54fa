/*
 * Answers a task request with a RetCode result and a list of ReinforceTaskData. The list property
 * has no setter; readers add to the instance created here, which is empty when no elements arrive.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetReinforceTaskResp")]
  public class GetReinforceTaskResp : global::ProtoBuf.IExtensible
  {
    public GetReinforceTaskResp() {}

    private RetCode _code;
    /// <summary>
    /// IsRequired is true, so code is always written, even for RetCode's zero value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public RetCode code
    {
      get { return _code; }
      set { _code = value; }
    }
    private readonly global::System.Collections.Generic.List<ReinforceTaskData> _reinforceTaskDatas = new global::System.Collections.Generic.List<ReinforceTaskData>();
    /// <summary>
    /// Elements are written one by one under tag 2 as length-prefixed nested messages, in list
    /// order.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"reinforceTaskDatas", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ReinforceTaskData> reinforceTaskDatas
    {
      get { return _reinforceTaskDatas; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
