/*
 * Holds a protobuf-net response of four optional nested messages: the two on-demand union types at
 * tags 1 and 2, matching OnDemandUnionDataReq, and a UnionData and UnionListData at tags 3 and 4.
 * Each defaults to null, null members are not serialized, and absent fields deserialize as null.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"OnDemandUnionDataResp")]
  public class OnDemandUnionDataResp : global::ProtoBuf.IExtensible
  {
    public OnDemandUnionDataResp() {}

    private OnDemandUnionData _onDemandUnionData = null;
    /// <summary>
    /// Uses the request's field 1 type and tag unchanged.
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
    /// Field 2; written only when set.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"onDemandUnionListData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public OnDemandUnionListData onDemandUnionListData
    {
      get { return _onDemandUnionListData; }
      set { _onDemandUnionListData = value; }
    }
    private UnionData _unionData = null;
    /// <summary>
    /// Field 3; a caller reading it must expect null when the sender omitted it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"unionData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public UnionData unionData
    {
      get { return _unionData; }
      set { _unionData = value; }
    }
    private UnionListData _unionListData = null;
    /// <summary>
    /// Field 4, length-delimited; unknown tags beyond these four are kept by the extension object.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"unionListData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public UnionListData unionListData
    {
      get { return _unionListData; }
      set { _unionListData = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
