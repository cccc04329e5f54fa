/*
 * Sends two ints, armorId and memoryId, as optional protobuf-net fields 1 and 2.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SetArmorMemoryReq")]
  public class SetArmorMemoryReq : global::ProtoBuf.IExtensible
  {
    public SetArmorMemoryReq() {}

    private int _armorId;
    /// <summary>
    /// An armorId of 3 and a memoryId of 7 serialize to the four bytes 0x08 0x03 0x10 0x07; with
    /// both at 0, the output is empty.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"armorId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int armorId
    {
      get { return _armorId; }
      set { _armorId = value; }
    }
    private int _memoryId;
    /// <summary>
    /// memoryId is field 2 here but field 1 in SetArmorMemoryNameReq.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"memoryId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int memoryId
    {
      get { return _memoryId; }
      set { _memoryId = value; }
    }
    /// <summary>
    /// Keeps any fields from the wire that this class does not declare.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
