/*
 * Carries a crystal amount and a prisonerUid as two optional int fields.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SetRansomReq")]
  public class SetRansomReq : global::ProtoBuf.IExtensible
  {
    public SetRansomReq() {}

    private int _crystal;
    /// <summary>
    /// crystal is field 1 here but field 2 in ScoutNeedCrystalResp; 0 is not written, so an absent
    /// amount and 0 read back the same.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"crystal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int crystal
    {
      get { return _crystal; }
      set { _crystal = value; }
    }
    private int _prisonerUid;
    /// <summary>
    /// A uid above 127 takes more than one varint byte; 300, for example, is written as 0x10 0xAC
    /// 0x02.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"prisonerUid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int prisonerUid
    {
      get { return _prisonerUid; }
      set { _prisonerUid = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
