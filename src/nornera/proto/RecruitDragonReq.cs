/*
 * Wire message with one optional string, gid, under tag 1.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RecruitDragonReq")]
  public class RecruitDragonReq : global::ProtoBuf.IExtensible
  {
    public RecruitDragonReq() {}

    private string _gid = "";
    /// <summary>
    /// Sent length-prefixed in UTF-8. An empty gid equals the default and is omitted, so it reads
    /// back as empty.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"gid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string gid
    {
      get { return _gid; }
      set { _gid = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
