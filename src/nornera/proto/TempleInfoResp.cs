/*
 * Response pairing a RetCode with an optional TempleInfo sub-message, with unknown fields kept in
 * extensionObject.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TempleInfoResp")]
  public class TempleInfoResp : global::ProtoBuf.IExtensible
  {
    public TempleInfoResp() {}

    /// <summary>
    /// IsRequired = true means code is always written, even when it holds the enum's zero value,
    /// unlike optional fields, which are skipped at their defaults.
    /// </summary>
    private RetCode _code;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public RetCode code
    {
      get { return _code; }
      set { _code = value; }
    }
    /// <summary>
    /// Stays null when field 2 is absent from the stream, so readers must check it before use.
    /// </summary>
    private TempleInfo _templeInfo = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"templeInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public TempleInfo templeInfo
    {
      get { return _templeInfo; }
      set { _templeInfo = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
