namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SpeedUpTroopsWithBuyReq")]
  public class SpeedUpTroopsWithBuyReq : global::ProtoBuf.IExtensible
  {
    public SpeedUpTroopsWithBuyReq() {}

    /// <summary>
    /// Empty by default and equal to the DefaultValue, so an unset sid writes nothing. Any
    /// non-empty value goes out length-prefixed after key 0x0A.
    /// </summary>
    private string _sid = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"sid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string sid
    {
      get { return _sid; }
      set { _sid = value; }
    }
    private int _troopId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"troopId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int troopId
    {
      get { return _troopId; }
      set { _troopId = value; }
    }
    /// <summary>
    /// Unknown-field store, created on demand.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
