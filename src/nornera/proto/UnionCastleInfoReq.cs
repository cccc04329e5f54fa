/*
 * Defines UnionCastleInfoReq, a one-field message that carries unionId as an optional varint under
 * tag 1.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UnionCastleInfoReq")]
  public class UnionCastleInfoReq : global::ProtoBuf.IExtensible
  {
    public UnionCastleInfoReq() {}

    /// <summary>
    /// An unset or zero unionId produces an empty message, because 0 matches the default and is
    /// skipped.
    /// </summary>
    private int _unionId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"unionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int unionId
    {
      get { return _unionId; }
      set { _unionId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
