/*
 * Reply message holding a required RetCode and a repeated list of integer member uids. The list is
 * exposed through a getter only and is filled in place when the message is read.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetApplyOfficerMembersResp")]
  public class GetApplyOfficerMembersResp : global::ProtoBuf.IExtensible
  {
    public GetApplyOfficerMembersResp() {}

    private RetCode _code;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public RetCode code
    {
      get { return _code; }
      set { _code = value; }
    }
    /// <summary>
    /// Not packed, so each uid is written with its own tag. For example, three uids produce three
    /// separate tag-2 entries. An empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _memberUids = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(2, Name=@"memberUids", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> memberUids
    {
      get { return _memberUids; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
