/*
 * Reply message carrying a required RetCode and an optional nested Treasure message. The treasure
 * reference starts as null. While it stays null, nothing is written for tag 2.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"FuseTreasureResp")]
  public class FuseTreasureResp : global::ProtoBuf.IExtensible
  {
    public FuseTreasureResp() {}

    private RetCode _code;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public RetCode code
    {
      get { return _code; }
      set { _code = value; }
    }
    /// <summary>
    /// Null by default, so code reading a reply must handle a missing treasure. A decoded message
    /// that lacks tag 2 leaves this property null.
    /// </summary>
    private Treasure _treasure = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"treasure", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public Treasure treasure
    {
      get { return _treasure; }
      set { _treasure = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
