/*
 * Request message carrying one optional officer role, chosen from the nested UnionOfficer enum.
 * The role is sent as its integer value at tag 1. It is left out entirely when it is
 * UNION_OFFICER_NONE.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetApplyOfficerMembersReq")]
  public class GetApplyOfficerMembersReq : global::ProtoBuf.IExtensible
  {
    public GetApplyOfficerMembersReq() {}

    /// <summary>
    /// The default is UNION_OFFICER_NONE (0). Asking for NONE produces an empty payload, and the
    /// receiver reads NONE back.
    /// </summary>
    private UnionOfficer _unionOfficer;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"unionOfficer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(UnionOfficer))]
    public UnionOfficer unionOfficer
    {
      get { return _unionOfficer; }
      set { _unionOfficer = value; }
    }
    /// <summary>
    /// Wire values 0 to 4. Zero is the "no role" entry and doubles as the skipped default.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"UnionOfficer")]
    public enum UnionOfficer
    {
      [global::ProtoBuf.ProtoEnum(Name=@"UNION_OFFICER_NONE", Value=0)]
      UNION_OFFICER_NONE = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"UNION_OFFICER_COMMANDER", Value=1)]
      UNION_OFFICER_COMMANDER = 1,
      [global::ProtoBuf.ProtoEnum(Name=@"UNION_OFFICER_INSTRUCTOR", Value=2)]
      UNION_OFFICER_INSTRUCTOR = 2,
      [global::ProtoBuf.ProtoEnum(Name=@"UNION_OFFICER_DIPLOMAT", Value=3)]
      UNION_OFFICER_DIPLOMAT = 3,
      [global::ProtoBuf.ProtoEnum(Name=@"UNION_OFFICER_RECRUITER", Value=4)]
      UNION_OFFICER_RECRUITER = 4,
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
