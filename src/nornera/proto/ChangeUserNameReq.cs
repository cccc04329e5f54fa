/*
 * Carries a userName string at tag 1 for protobuf-net serialization.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ChangeUserNameReq")]
  public class ChangeUserNameReq : global::ProtoBuf.IExtensible
  {
    public ChangeUserNameReq() {}

    /// <summary>
    /// Initialized to empty to match DefaultValue(""). The getter returns empty rather than null on
    /// a fresh object, and an empty name is not written.
    /// </summary>
    private string _userName = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"userName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string userName
    {
      get { return _userName; }
      set { _userName = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
