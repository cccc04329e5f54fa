/*
 * Request message with one optional integer troop id at tag 1. The id is omitted when it is 0.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetAlertDetailReq")]
  public class GetAlertDetailReq : global::ProtoBuf.IExtensible
  {
    public GetAlertDetailReq() {}

    private int _troopId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"troopId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int troopId
    {
      get { return _troopId; }
      set { _troopId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
