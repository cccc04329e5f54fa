/*
 * Describes a protobuf-net message of seven optional fields: a map type, two integers and four
 * strings. Every field has a zero or empty default that the serializer skips, so only fields set
 * to something else take space. Unknown field numbers met while reading are kept in the extension
 * object.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LocationMessage")]
  public class LocationMessage : global::ProtoBuf.IExtensible
  {
    public LocationMessage() {}

    private MapType _mapType;
    /// <summary>
    /// The enum is sent as a varint of its numeric value; the enum's zero member is the default and
    /// is not written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"mapType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(MapType))]
    public MapType mapType
    {
      get { return _mapType; }
      set { _mapType = value; }
    }
    /// <summary>
    /// Initialised to the empty string, so the getter does not return null when field 2 is absent;
    /// an empty kingdom is not sent.
    /// </summary>
    private string _kingdom = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"kingdom", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string kingdom
    {
      get { return _kingdom; }
      set { _kingdom = value; }
    }
    private int _xy;
    /// <summary>
    /// xy is an ordinary int varint; 0 is the default and is left out, and negatives cost ten
    /// bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"xy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int xy
    {
      get { return _xy; }
      set { _xy = value; }
    }
    private string _configId = "";
    /// <summary>
    /// String field 4, length-prefixed UTF-8 on the wire; an empty value is not sent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"configId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string configId
    {
      get { return _configId; }
      set { _configId = value; }
    }
    private int _level;
    /// <summary>
    /// Level 0 is treated as unset and omitted from the output.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    private string _targetName = "";
    /// <summary>
    /// Like the other strings here, it starts empty, so reads never see null for a missing field.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"targetName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string targetName
    {
      get { return _targetName; }
      set { _targetName = value; }
    }
    private string _targetTag = "";
    /// <summary>
    /// Field 7 is the last declared tag; any other field number received ends up in the extension
    /// object rather than in a property.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"targetTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string targetTag
    {
      get { return _targetTag; }
      set { _targetTag = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
