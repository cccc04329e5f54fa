/*
 * Represents a protobuf-net response holding up to four optional nested messages: a CustomData, a
 * CustomListData, and the same two on-demand types that OnDemandCustomDataReq carries. Each starts
 * null, is written only when set, and comes back null from deserialization when its field is
 * absent.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"OnDemandCustomDataResp")]
  public class OnDemandCustomDataResp : global::ProtoBuf.IExtensible
  {
    public OnDemandCustomDataResp() {}

    private CustomData _customData = null;
    /// <summary>
    /// Field 1; the serializer skips a null reference rather than sending an empty message.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"customData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CustomData customData
    {
      get { return _customData; }
      set { _customData = value; }
    }
    private CustomListData _customListData = null;
    /// <summary>
    /// Field 2, encoded as a length-prefixed sub-message when it is non-null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"customListData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CustomListData customListData
    {
      get { return _customListData; }
      set { _customListData = value; }
    }
    private OnDemandCustomData _onDemandCustomData = null;
    /// <summary>
    /// Same type as field 1 of OnDemandCustomDataReq but numbered 3 here, so the two messages' tags
    /// are not interchangeable.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"onDemandCustomData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public OnDemandCustomData onDemandCustomData
    {
      get { return _onDemandCustomData; }
      set { _onDemandCustomData = value; }
    }
    private OnDemandCustomListData _onDemandCustomListData = null;
    /// <summary>
    /// Field 4 holds the type of the request's field 2; a receiver must test for null before
    /// reading it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"onDemandCustomListData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public OnDemandCustomListData onDemandCustomListData
    {
      get { return _onDemandCustomListData; }
      set { _onDemandCustomListData = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
