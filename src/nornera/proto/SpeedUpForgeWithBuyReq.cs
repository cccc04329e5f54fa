namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SpeedUpForgeWithBuyReq")]
  public class SpeedUpForgeWithBuyReq : global::ProtoBuf.IExtensible
  {
    public SpeedUpForgeWithBuyReq() {}

    private int _armorId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"armorId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int armorId
    {
      get { return _armorId; }
      set { _armorId = value; }
    }
    /// <summary>
    /// sid is tag 2 here but tag 1 in the dig treasure request. Only the tag numbers reach the
    /// wire, so they, not the property order, must match the peer's schema.
    /// </summary>
    private string _sid = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"sid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string sid
    {
      get { return _sid; }
      set { _sid = value; }
    }
    /// <summary>
    /// Stores unknown fields so that re-serializing keeps them.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
