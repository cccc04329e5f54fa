/*
 * Wraps an optional OnDemandUnionData and an optional OnDemandUnionListData in a protobuf-net
 * request, following the same two-field layout as the user and custom on-demand requests.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"OnDemandUnionDataReq")]
  public class OnDemandUnionDataReq : global::ProtoBuf.IExtensible
  {
    public OnDemandUnionDataReq() {}

    private OnDemandUnionData _onDemandUnionData = null;
    /// <summary>
    /// Starts null; the serializer writes field 1 only after a value is assigned, as a
    /// length-prefixed sub-message.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"onDemandUnionData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public OnDemandUnionData onDemandUnionData
    {
      get { return _onDemandUnionData; }
      set { _onDemandUnionData = value; }
    }
    private OnDemandUnionListData _onDemandUnionListData = null;
    /// <summary>
    /// Field 2 can be set together with field 1; nothing here makes them exclusive.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"onDemandUnionListData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public OnDemandUnionListData onDemandUnionListData
    {
      get { return _onDemandUnionListData; }
      set { _onDemandUnionListData = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
