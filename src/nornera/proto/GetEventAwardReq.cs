/*
 * Request message with two optional strings: an award id at tag 1 and an eid at tag 2. Each string
 * starts empty and is skipped on write while empty. A request with only eid set therefore encodes
 * just tag 2.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetEventAwardReq")]
  public class GetEventAwardReq : global::ProtoBuf.IExtensible
  {
    public GetEventAwardReq() {}

    /// <summary>
    /// Empty by default. An empty value is indistinguishable from a missing one.
    /// </summary>
    private string _awardId = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"awardId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string awardId
    {
      get { return _awardId; }
      set { _awardId = value; }
    }
    private string _eid = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"eid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string eid
    {
      get { return _eid; }
      set { _eid = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
