/*
 * Pairs a name string (field 1) with an int talentGroup (field 2) in a protobuf-net message.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SetTalentMemoryNameReq")]
  public class SetTalentMemoryNameReq : global::ProtoBuf.IExtensible
  {
    public SetTalentMemoryNameReq() {}

    private string _name = "";
    /// <summary>
    /// Here name is field 1, unlike in SetArmorMemoryNameReq and SetBattalionSaverNameReq, where it
    /// is field 2.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }
    private int _talentGroup;
    /// <summary>
    /// A talentGroup of 0 is dropped, so the receiver cannot distinguish it from an unset group.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"talentGroup", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int talentGroup
    {
      get { return _talentGroup; }
      set { _talentGroup = value; }
    }
    /// <summary>
    /// Retains fields read from the wire that this class does not declare.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
