/*
 * Defines a protobuf-net message that pairs an int xy with a unionId, as tags 1 and 2. Both are
 * varints that are left off the wire when they are 0. Any unknown tags are kept by the extension
 * object for the next write.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"WorldUnionTerritory")]
  public class WorldUnionTerritory : global::ProtoBuf.IExtensible
  {
    public WorldUnionTerritory() {}

    /// <summary>
    /// With xy equal to 0 and unionId equal to 0, the message serializes to nothing.
    /// </summary>
    private int _xy;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"xy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int xy
    {
      get { return _xy; }
      set { _xy = value; }
    }
    private int _unionId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"unionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int unionId
    {
      get { return _unionId; }
      set { _unionId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
