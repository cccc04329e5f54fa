/*
 * Defines a protobuf-net message that pairs a required identifier in field 1 with up to three
 * optional nested payloads in fields 2 to 4. The setters are independent, so nothing stops more
 * than one payload being set, or all of them being left null. Fields in a stream that this class
 * does not declare are kept in the extension object and written back out when the object is
 * serialized again.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DataChange")]
  public partial class DataChange : global::ProtoBuf.IExtensible
  {
    public DataChange() {}
    
    private global::nornera.proto.MsgId _msgId;
    /// <summary>
    /// IsRequired makes protobuf-net write this field even when it holds its default value, so
    /// field 1 is always on the wire, encoded as a plain varint.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"msgId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::nornera.proto.MsgId msgId
    {
      get { return _msgId; }
      set { _msgId = value; }
    }
    private global::nornera.proto.UserData _userData = null;
    /// <summary>
    /// A null payload is skipped when writing, and an absent one reads back as null from the field
    /// initializer, so null here simply means not sent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"userData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::nornera.proto.UserData userData
    {
      get { return _userData; }
      set { _userData = value; }
    }
    private global::nornera.proto.UserListData _userListData = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"userListData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::nornera.proto.UserListData userListData
    {
      get { return _userListData; }
      set { _userListData = value; }
    }
    private global::nornera.proto.DeleteListData _deleteListData = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"deleteListData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::nornera.proto.DeleteListData deleteListData
    {
      get { return _deleteListData; }
      set { _deleteListData = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
