/*
 * Defines UnBlacklistedUserReq, a one-field message that carries blacklistId as an optional varint
 * under tag 1.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UnBlacklistedUserReq")]
  public class UnBlacklistedUserReq : global::ProtoBuf.IExtensible
  {
    public UnBlacklistedUserReq() {}

    /// <summary>
    /// A blacklistId of 0 equals the default and is not written, so a reader cannot tell 0 from a
    /// missing field. The value 5 goes out as 0x08 0x05.
    /// </summary>
    private int _blacklistId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"blacklistId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int blacklistId
    {
      get { return _blacklistId; }
      set { _blacklistId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
