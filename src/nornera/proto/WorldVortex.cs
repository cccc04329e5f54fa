/*
 * Defines a protobuf-net message for a vortex, holding its xy and its union's id and tag as tags 1
 * to 3. Each field is skipped when written if it holds its default, 0 or "".
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"WorldVortex")]
  public class WorldVortex : global::ProtoBuf.IExtensible
  {
    public WorldVortex() {}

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
    /// <summary>
    /// Starts as "" so the getter returns an empty string, not null, when tag 3 was missing from
    /// the message.
    /// </summary>
    private string _unionTag = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"unionTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string unionTag
    {
      get { return _unionTag; }
      set { _unionTag = value; }
    }
    /// <summary>
    /// Keeps fields with tags other than 1 to 3, so serializing the object again does not lose
    /// them.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
