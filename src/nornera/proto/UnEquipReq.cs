/*
 * Defines UnEquipReq, a one-field message that carries armorId as an optional varint under tag 1.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UnEquipReq")]
  public class UnEquipReq : global::ProtoBuf.IExtensible
  {
    public UnEquipReq() {}

    /// <summary>
    /// 0 is the default and is omitted on the wire. A negative armorId would still encode, but as a
    /// ten-byte varint.
    /// </summary>
    private int _armorId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"armorId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int armorId
    {
      get { return _armorId; }
      set { _armorId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
