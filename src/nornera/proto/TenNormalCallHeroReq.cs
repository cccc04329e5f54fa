/*
 * Request holding an optional buyAndUse flag (field 1) and an optional buyAndUseNumber count
 * (field 2). With false and 0 the body is empty, since both equal their DefaultValue and are not
 * written. The flag and count are not tied together, so any combination round-trips as sent.
 * Unrecognised fields from a peer are retained in extensionObject.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TenNormalCallHeroReq")]
  public class TenNormalCallHeroReq : global::ProtoBuf.IExtensible
  {
    public TenNormalCallHeroReq() {}

    private bool _buyAndUse;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"buyAndUse", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool buyAndUse
    {
      get { return _buyAndUse; }
      set { _buyAndUse = value; }
    }
    private int _buyAndUseNumber;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"buyAndUseNumber", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int buyAndUseNumber
    {
      get { return _buyAndUseNumber; }
      set { _buyAndUseNumber = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
