/*
 * Wraps an optional OnDemandUserData and an optional OnDemandUserListData in a protobuf-net
 * request; both default to null and are skipped when null.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"OnDemandDataReq")]
  public class OnDemandDataReq : global::ProtoBuf.IExtensible
  {
    public OnDemandDataReq() {}

    private OnDemandUserData _onDemandUserData = null;
    /// <summary>
    /// Written as length-delimited field 1 only when assigned; a request with neither field set
    /// serializes to zero bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"onDemandUserData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public OnDemandUserData onDemandUserData
    {
      get { return _onDemandUserData; }
      set { _onDemandUserData = value; }
    }
    private OnDemandUserListData _onDemandUserListData = null;
    /// <summary>
    /// Field 2; when it is absent on the wire, the property is null after deserialization, not an
    /// empty list object.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"onDemandUserListData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public OnDemandUserListData onDemandUserListData
    {
      get { return _onDemandUserListData; }
      set { _onDemandUserListData = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
