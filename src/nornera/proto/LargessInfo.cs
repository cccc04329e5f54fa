/*
 * Message pairing a gid string with a repeated list of UserInfo entries named simpleUserInfos,
 * under tags 1 and 2.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LargessInfo")]
  public class LargessInfo : global::ProtoBuf.IExtensible
  {
    public LargessInfo() {}

    private string _gid = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"gid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string gid
    {
      get { return _gid; }
      set { _gid = value; }
    }
    private readonly global::System.Collections.Generic.List<UserInfo> _simpleUserInfos = new global::System.Collections.Generic.List<UserInfo>();
    /// <summary>
    /// No setter: the list instance is fixed for the object's life, so callers clear or add in
    /// place, and each element is written as its own tag 2 record.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"simpleUserInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<UserInfo> simpleUserInfos
    {
      get { return _simpleUserInfos; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
