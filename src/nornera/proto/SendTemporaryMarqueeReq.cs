/*
 * Sends content and kingdom strings plus an int lastTime as three optional protobuf-net fields.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SendTemporaryMarqueeReq")]
  public class SendTemporaryMarqueeReq : global::ProtoBuf.IExtensible
  {
    public SendTemporaryMarqueeReq() {}

    private string _content = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"content", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string content
    {
      get { return _content; }
      set { _content = value; }
    }
    /// <summary>
    /// kingdom is field 2 here but field 1 in ScoutNeedCrystalReq; each message numbers its own
    /// fields.
    /// </summary>
    private string _kingdom = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"kingdom", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string kingdom
    {
      get { return _kingdom; }
      set { _kingdom = value; }
    }
    private int _lastTime;
    /// <summary>
    /// Field 3 uses key 0x18, so a lastTime of 60 is written as 0x18 0x3C. A value of 0 is dropped,
    /// and nothing here bounds it, so negative values also encode.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"lastTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int lastTime
    {
      get { return _lastTime; }
      set { _lastTime = value; }
    }
    /// <summary>
    /// Preserves fields numbered other than 1 to 3 across a read and re-write.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
