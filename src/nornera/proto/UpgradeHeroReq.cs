/*
 * Defines UpgradeHeroReq, a one-field message that carries heroId as an optional varint under tag
 * 1.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UpgradeHeroReq")]
  public class UpgradeHeroReq : global::ProtoBuf.IExtensible
  {
    public UpgradeHeroReq() {}

    /// <summary>
    /// Zero is skipped. A heroId of 150 needs two varint bytes, 0x96 0x01, after key 0x08.
    /// </summary>
    private int _heroId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"heroId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int heroId
    {
      get { return _heroId; }
      set { _heroId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
