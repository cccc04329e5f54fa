/*
 * Defines UpgradeBuildingReq, a message carrying a buildingId and an immediately flag, both
 * optional.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UpgradeBuildingReq")]
  public class UpgradeBuildingReq : global::ProtoBuf.IExtensible
  {
    public UpgradeBuildingReq() {}

    /// <summary>
    /// Tag 1 varint. A buildingId of 0 is indistinguishable from an absent one.
    /// </summary>
    private int _buildingId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"buildingId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int buildingId
    {
      get { return _buildingId; }
      set { _buildingId = value; }
    }
    /// <summary>
    /// Written only when true, as key 0x10 then 0x01. A request with false carries no bytes for
    /// this field.
    /// </summary>
    private bool _immediately;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"immediately", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool immediately
    {
      get { return _immediately; }
      set { _immediately = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
