/*
 * Carries one healId integer at tag 1 for protobuf-net, plus storage for any unknown fields read
 * alongside it.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CancelHealSoldierReq")]
  public class CancelHealSoldierReq : global::ProtoBuf.IExtensible
  {
    public CancelHealSoldierReq() {}

    private int _healId;
    /// <summary>
    /// Signed varint. A healId of 0 equals the default and is not written, and it is also what a
    /// decoder leaves when tag 1 is missing.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"healId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int healId
    {
      get { return _healId; }
      set { _healId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
