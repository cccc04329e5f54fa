/*
 * Response pairing a required RetCode with an optional TreasureInfo sub-message, plus
 * extensionObject for unknown fields.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TreasureInfoResp")]
  public class TreasureInfoResp : global::ProtoBuf.IExtensible
  {
    public TreasureInfoResp() {}

    /// <summary>
    /// Required, so code is written on every serialization, even when it is the enum's zero value.
    /// </summary>
    private RetCode _code;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public RetCode code
    {
      get { return _code; }
      set { _code = value; }
    }
    /// <summary>
    /// Null when field 2 was not in the stream. Otherwise it is read from a length-delimited nested
    /// message with key byte 18, which is (2 &lt;&lt; 3) | 2.
    /// </summary>
    private TreasureInfo _treasureInfo = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"treasureInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public TreasureInfo treasureInfo
    {
      get { return _treasureInfo; }
      set { _treasureInfo = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
