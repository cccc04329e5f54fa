/*
 * Protocol-buffer request whose only field, talentGroup, is sent as field 1.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ResetTalentPointReq")]
  public class ResetTalentPointReq : global::ProtoBuf.IExtensible
  {
    public ResetTalentPointReq() {}

    private int _talentGroup;
    /// <summary>
    /// TwosComplement writes the int as a plain varint, so a negative group takes ten bytes; with
    /// the DefaultValue of 0 below, a zero group is left out of the message.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"talentGroup", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int talentGroup
    {
      get { return _talentGroup; }
      set { _talentGroup = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
