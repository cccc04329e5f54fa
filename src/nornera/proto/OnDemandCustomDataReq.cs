/*
 * Wraps two optional nested messages, an OnDemandCustomData and an OnDemandCustomListData, in a
 * protobuf-net request; either, both or neither may be set.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"OnDemandCustomDataReq")]
  public class OnDemandCustomDataReq : global::ProtoBuf.IExtensible
  {
    public OnDemandCustomDataReq() {}

    private OnDemandCustomData _onDemandCustomData = null;
    /// <summary>
    /// Null by default, and null is not written; a set value is serialized as a length-delimited
    /// sub-message under field 1.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"onDemandCustomData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public OnDemandCustomData onDemandCustomData
    {
      get { return _onDemandCustomData; }
      set { _onDemandCustomData = value; }
    }
    private OnDemandCustomListData _onDemandCustomListData = null;
    /// <summary>
    /// After deserializing, this stays null when field 2 was absent, so readers have to check for
    /// null before use.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"onDemandCustomListData", DataFormat = global::ProtoBuf.DataFormat.Default)]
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
