/*
 * Sends acceleratedNumber, a buyAndUse flag and goodsId as optional protobuf-net fields 1 to 3.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SpeedUpBarbarianGoodsReq")]
  public class SpeedUpBarbarianGoodsReq : global::ProtoBuf.IExtensible
  {
    public SpeedUpBarbarianGoodsReq() {}

    private int _acceleratedNumber;
    /// <summary>
    /// An acceleratedNumber of 0 is not written, and nothing here rejects 0 or negative values.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"acceleratedNumber", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int acceleratedNumber
    {
      get { return _acceleratedNumber; }
      set { _acceleratedNumber = value; }
    }
    private bool _buyAndUse;
    /// <summary>
    /// Only true is sent, as key 0x10 then 0x01.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"buyAndUse", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool buyAndUse
    {
      get { return _buyAndUse; }
      set { _buyAndUse = value; }
    }
    private int _goodsId;
    /// <summary>
    /// goodsId is field 3 here but field 2 in SpeedUpBuildingReq; an acceleratedNumber of 2, a
    /// buyAndUse of true and a goodsId of 5 encode as 0x08 0x02 0x10 0x01 0x18 0x05.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"goodsId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int goodsId
    {
      get { return _goodsId; }
      set { _goodsId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
