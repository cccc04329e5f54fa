/*
 * Builds a protobuf-net request carrying two optional booleans, buyAndUse and useGoods, under
 * field numbers 1 and 2.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"NormalCallHeroReq")]
  public class NormalCallHeroReq : global::ProtoBuf.IExtensible
  {
    public NormalCallHeroReq() {}

    private bool _buyAndUse;
    /// <summary>
    /// Only true is sent, as the bytes 08 01; false matches the default and is left off.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"buyAndUse", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool buyAndUse
    {
      get { return _buyAndUse; }
      set { _buyAndUse = value; }
    }
    private bool _useGoods;
    /// <summary>
    /// Independent of buyAndUse at this level, since the message sets no rule on how the two flags
    /// combine; true is written as 10 01.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"useGoods", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool useGoods
    {
      get { return _useGoods; }
      set { _useGoods = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
