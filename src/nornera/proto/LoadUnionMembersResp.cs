/*
 * Represents a protobuf-net response carrying a required result code and a repeated list of
 * UserInfo messages, one field 2 entry per user.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LoadUnionMembersResp")]
  public class LoadUnionMembersResp : global::ProtoBuf.IExtensible
  {
    public LoadUnionMembersResp() {}

    private RetCode _code;
    /// <summary>
    /// Required, so it is serialized even when it equals the enum's zero member.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public RetCode code
    {
      get { return _code; }
      set { _code = value; }
    }
    /// <summary>
    /// Read-only reference that starts empty; each repeated field 2 entry received is appended, so
    /// merging into an existing instance keeps earlier users.
    /// </summary>
    private readonly global::System.Collections.Generic.List<UserInfo> _userInfos = new global::System.Collections.Generic.List<UserInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"userInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<UserInfo> userInfos
    {
      get { return _userInfos; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
