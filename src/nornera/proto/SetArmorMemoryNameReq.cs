/*
 * Pairs an int memoryId (field 1) with a name string (field 2) in a protobuf-net message.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SetArmorMemoryNameReq")]
  public class SetArmorMemoryNameReq : global::ProtoBuf.IExtensible
  {
    public SetArmorMemoryNameReq() {}

    private int _memoryId;
    /// <summary>
    /// A memoryId of 0 is not sent, so the receiver gets 0 either way.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"memoryId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int memoryId
    {
      get { return _memoryId; }
      set { _memoryId = value; }
    }
    private string _name = "";
    /// <summary>
    /// The initializer and DefaultValue agree, so a fresh instance returns a non-null name and
    /// omits field 2 until a different value is assigned.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
