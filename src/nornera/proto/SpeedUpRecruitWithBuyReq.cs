namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SpeedUpRecruitWithBuyReq")]
  public class SpeedUpRecruitWithBuyReq : global::ProtoBuf.IExtensible
  {
    public SpeedUpRecruitWithBuyReq() {}

    private int _recruitId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"recruitId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int recruitId
    {
      get { return _recruitId; }
      set { _recruitId = value; }
    }
    /// <summary>
    /// An empty sid equals the DefaultValue and is skipped on write. A sid of "ab" goes out as 12
    /// 02 61 62: the key, the length, then the UTF-8 bytes.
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
    /// Stays null until unknown fields need storing.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
