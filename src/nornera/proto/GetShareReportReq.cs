/*
 * Identifies a shared report by groupId and shareUid. Both are optional varints, so a request
 * where both are 0 encodes to an empty message and the reader sees 0 for each.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetShareReportReq")]
  public class GetShareReportReq : global::ProtoBuf.IExtensible
  {
    public GetShareReportReq() {}

    private int _groupId;
    /// <summary>
    /// Written as a varint under tag 1; 0 is not written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"groupId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int groupId
    {
      get { return _groupId; }
      set { _groupId = value; }
    }
    private int _shareUid;
    /// <summary>
    /// Written as a varint under tag 2, independent of groupId; 0 is not written either.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"shareUid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int shareUid
    {
      get { return _shareUid; }
      set { _shareUid = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
