/*
 * Answers with a RetCode and an optional crystal count, as a protobuf-net message.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ScoutNeedCrystalResp")]
  public class ScoutNeedCrystalResp : global::ProtoBuf.IExtensible
  {
    public ScoutNeedCrystalResp() {}

    private RetCode _code;
    /// <summary>
    /// IsRequired = true with no DefaultValue makes protobuf-net write code on every serialize,
    /// even when it holds the enum's zero value, unlike the optional fields.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public RetCode code
    {
      get { return _code; }
      set { _code = value; }
    }
    private int _crystal;
    /// <summary>
    /// Optional: a crystal of 0 is omitted and reads back as 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"crystal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int crystal
    {
      get { return _crystal; }
      set { _crystal = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
