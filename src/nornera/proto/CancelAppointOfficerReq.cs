/*
 * Carries a memberUid integer at tag 1 as a protobuf-net message. It names a member by uid,
 * whereas CancelAppointReq names an officerId.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CancelAppointOfficerReq")]
  public class CancelAppointOfficerReq : global::ProtoBuf.IExtensible
  {
    public CancelAppointOfficerReq() {}

    private int _memberUid;
    /// <summary>
    /// Zero matches the default and is not written, so a zero memberUid and a missing one both read
    /// back as 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"memberUid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int memberUid
    {
      get { return _memberUid; }
      set { _memberUid = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
