/*
 * Carries one buildingId at tag 1 with the same wire layout as BuildingNotify, so the bytes alone
 * do not tell the two apart.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CancelBuildingReq")]
  public class CancelBuildingReq : global::ProtoBuf.IExtensible
  {
    public CancelBuildingReq() {}

    private int _buildingId;
    /// <summary>
    /// 0 is the declared default and is left out when the message is written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"buildingId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int buildingId
    {
      get { return _buildingId; }
      set { _buildingId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
