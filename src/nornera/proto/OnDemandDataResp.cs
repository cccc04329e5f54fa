/*
 * Represents a protobuf-net response with four optional nested messages. It carries the two
 * on-demand user types that OnDemandDataReq carries, at the same tags 1 and 2, plus a UserData and
 * a UserListData at tags 3 and 4. Any of them may be null, and only non-null ones are written.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"OnDemandDataResp")]
  public class OnDemandDataResp : global::ProtoBuf.IExtensible
  {
    public OnDemandDataResp() {}

    private OnDemandUserData _onDemandUserData = null;
    /// <summary>
    /// Shares tag 1 and type with OnDemandDataReq; it is null when the sender left it out.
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
    /// Field 2, written as a length-delimited sub-message only when it is non-null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"onDemandUserListData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public OnDemandUserListData onDemandUserListData
    {
      get { return _onDemandUserListData; }
      set { _onDemandUserListData = value; }
    }
    private UserData _userData = null;
    /// <summary>
    /// Field 3; readers must check for null, since deserialization leaves it unset when absent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"userData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public UserData userData
    {
      get { return _userData; }
      set { _userData = value; }
    }
    private UserListData _userListData = null;
    /// <summary>
    /// Field 4 is the highest tag; unknown numbers received go to the extension object instead.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"userListData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public UserListData userListData
    {
      get { return _userListData; }
      set { _userListData = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
