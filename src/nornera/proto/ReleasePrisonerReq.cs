/*
 * Wire message with one optional prisoner uid under tag 1.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ReleasePrisonerReq")]
  public class ReleasePrisonerReq : global::ProtoBuf.IExtensible
  {
    public ReleasePrisonerReq() {}

    private int _prisonerUid;
    /// <summary>
    /// Plain varint. Zero is the default and is omitted, so a uid of 0 looks the same as no uid.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"prisonerUid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int prisonerUid
    {
      get { return _prisonerUid; }
      set { _prisonerUid = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
