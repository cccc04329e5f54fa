namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SpeedUpHealWithBuyReq")]
  public class SpeedUpHealWithBuyReq : global::ProtoBuf.IExtensible
  {
    public SpeedUpHealWithBuyReq() {}

    private int _healId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"healId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int healId
    {
      get { return _healId; }
      set { _healId = value; }
    }
    /// <summary>
    /// A fresh instance holds an empty string rather than null. Left unset, it equals the
    /// DefaultValue and adds no bytes to the message.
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
    /// Kept for unknown tags read from the stream.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
