/*
 * Selects a castle appearance by integer id at tag 1, in contrast to BuyCastleAppearanceReq, which
 * sends a string.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CastleAppearanceReq")]
  public class CastleAppearanceReq : global::ProtoBuf.IExtensible
  {
    public CastleAppearanceReq() {}

    private int _appearanceId;
    /// <summary>
    /// An appearanceId of 0 is the default and is left off the wire when the message is serialized.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"appearanceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int appearanceId
    {
      get { return _appearanceId; }
      set { _appearanceId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
