/*
 * Pairs a kingdom string (field 1) with an int targetXy (field 2) in one protobuf-net message;
 * both are optional and are dropped from the output when they hold their default.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ScoutNeedCrystalReq")]
  public class ScoutNeedCrystalReq : global::ProtoBuf.IExtensible
  {
    public ScoutNeedCrystalReq() {}

    private string _kingdom = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"kingdom", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string kingdom
    {
      get { return _kingdom; }
      set { _kingdom = value; }
    }
    private int _targetXy;
    /// <summary>
    /// Written under key 0x10 as a varint; a targetXy of 0 is never sent, so a receiver cannot tell
    /// 0 from absent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"targetXy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int targetXy
    {
      get { return _targetXy; }
      set { _targetXy = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
