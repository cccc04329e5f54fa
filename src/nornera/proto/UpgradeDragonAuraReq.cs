/*
 * Defines UpgradeDragonAuraReq, a one-field message that carries auraId as an optional varint
 * under tag 1.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UpgradeDragonAuraReq")]
  public class UpgradeDragonAuraReq : global::ProtoBuf.IExtensible
  {
    public UpgradeDragonAuraReq() {}

    /// <summary>
    /// 0 matches the default and is skipped, so an unset auraId yields an empty message body.
    /// </summary>
    private int _auraId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"auraId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int auraId
    {
      get { return _auraId; }
      set { _auraId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
