/*
 * Holds a single integer, targetUid, as a protobuf-net message under field tag 1, ready to be
 * serialized or filled in by deserialization.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BlacklistedUserReq")]
  public class BlacklistedUserReq : global::ProtoBuf.IExtensible
  {
    public BlacklistedUserReq() {}

    private int _targetUid;
    /// <summary>
    /// The value is varint-encoded. A value of 0 matches the default and is not written, so an
    /// unset targetUid and a zero one read back the same.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"targetUid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
