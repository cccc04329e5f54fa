/*
 * Defines UpgradeDragonReq, a one-field message that carries dragonId as an optional varint under
 * tag 1.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UpgradeDragonReq")]
  public class UpgradeDragonReq : global::ProtoBuf.IExtensible
  {
    public UpgradeDragonReq() {}

    /// <summary>
    /// dragonId 0 is omitted. dragonId 7 encodes as 0x08 0x07.
    /// </summary>
    private int _dragonId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"dragonId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int dragonId
    {
      get { return _dragonId; }
      set { _dragonId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
