/*
 * Sends addPoint and talentGroup ints plus a tid string as optional fields 1 to 3 of one
 * protobuf-net message.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SetTalentPointReq")]
  public class SetTalentPointReq : global::ProtoBuf.IExtensible
  {
    public SetTalentPointReq() {}

    private int _addPoint;
    /// <summary>
    /// addPoint is not bounded here: a negative value still encodes, as a ten-byte varint, and 0 is
    /// omitted.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"addPoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int addPoint
    {
      get { return _addPoint; }
      set { _addPoint = value; }
    }
    private int _talentGroup;
    /// <summary>
    /// talentGroup is field 2 here, as in SetTalentMemoryNameReq.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"talentGroup", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int talentGroup
    {
      get { return _talentGroup; }
      set { _talentGroup = value; }
    }
    private string _tid = "";
    /// <summary>
    /// Field 3 uses key 0x1A, so an addPoint of 1, a talentGroup of 2 and a tid of "x" give 0x08
    /// 0x01 0x10 0x02 0x1A 0x01, then one byte.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"tid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string tid
    {
      get { return _tid; }
      set { _tid = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
