/*
 * Defines UserBlacklist, a message of two optional ints, id and targetUid, both sent as varints.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UserBlacklist")]
  public class UserBlacklist : global::ProtoBuf.IExtensible
  {
    public UserBlacklist() {}

    /// <summary>
    /// Key 0x08. An id of 0 is not written, so readers cannot tell zero from absent.
    /// </summary>
    private int _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    /// <summary>
    /// Tag 2, key 0x10. This value is independent of id, and nothing here checks that the two
    /// differ.
    /// </summary>
    private int _targetUid;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"targetUid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int targetUid
    {
      get { return _targetUid; }
      set { _targetUid = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
