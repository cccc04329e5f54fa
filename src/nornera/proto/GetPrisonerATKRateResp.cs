/*
 * Returns a RetCode result together with one float value. code is always written; attackValue is
 * written only when it differs from 0.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetPrisonerATKRateResp")]
  public class GetPrisonerATKRateResp : global::ProtoBuf.IExtensible
  {
    public GetPrisonerATKRateResp() {}

    private RetCode _code;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public RetCode code
    {
      get { return _code; }
      set { _code = value; }
    }
    private float _attackValue;
    /// <summary>
    /// FixedSize writes the float as four little-endian IEEE single-precision bytes. 0.0 is the
    /// default and is skipped, so an absent field reads back as 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"attackValue", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float attackValue
    {
      get { return _attackValue; }
      set { _attackValue = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
