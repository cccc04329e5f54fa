/*
 * Holds a protobuf-net request that names a figure by the string fid and a prisoner by the integer
 * prisonerUid, both optional fields.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LockPrisonerFigureReq")]
  public class LockPrisonerFigureReq : global::ProtoBuf.IExtensible
  {
    public LockPrisonerFigureReq() {}

    private string _fid = "";
    /// <summary>
    /// Starts as an empty string, which is the declared default and is never written; any other
    /// value goes out as length-prefixed UTF-8.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"fid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string fid
    {
      get { return _fid; }
      set { _fid = value; }
    }
    private int _prisonerUid;
    /// <summary>
    /// An id of 0 is the default and is dropped, so a receiver cannot tell it from a missing
    /// prisonerUid.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"prisonerUid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
