/*
 * Holds one flag, buyAndUse, as field 1 of the AdvanceCallHeroReq protobuf message, plus storage
 * for fields this class does not declare.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AdvanceCallHeroReq")]
  public class AdvanceCallHeroReq : global::ProtoBuf.IExtensible
  {
    public AdvanceCallHeroReq() {}

    private bool _buyAndUse;
    /// <summary>
    /// False equals the declared default, so only true goes on the wire; a missing field reads back
    /// as false.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"buyAndUse", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool buyAndUse
    {
      get { return _buyAndUse; }
      set { _buyAndUse = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
