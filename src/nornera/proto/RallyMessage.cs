/*
 * Wire message tying a rally id (tag 1) to an optional nested LocationMessage (tag 2). The
 * location starts as null and stays null unless one is assigned or read.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RallyMessage")]
  public class RallyMessage : global::ProtoBuf.IExtensible
  {
    public RallyMessage() {}

    private int _rallyId;
    /// <summary>
    /// Zero is the default, so a rally id of 0 is not written and cannot be told apart from an
    /// absent field.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rallyId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int rallyId
    {
      get { return _rallyId; }
      set { _rallyId = value; }
    }
    private LocationMessage _location = null;
    /// <summary>
    /// The nested message is written length-prefixed. A null location is skipped, so receivers must
    /// handle null here.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"location", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public LocationMessage location
    {
      get { return _location; }
      set { _location = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
