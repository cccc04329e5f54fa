/*
 * Holds the state of one treasure for protobuf-net: treasureId, a digging flag, the name and tag
 * of the troops involved, and start, end and original end times. All seven fields are optional,
 * with defaults of 0, false or the empty string. Defaults are skipped on write and restored from
 * the initializers on read. Unknown fields are retained in extensionObject.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TreasureDetail")]
  public class TreasureDetail : global::ProtoBuf.IExtensible
  {
    public TreasureDetail() {}

    private int _treasureId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"treasureId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int treasureId
    {
      get { return _treasureId; }
      set { _treasureId = value; }
    }
    /// <summary>
    /// A bool travels as a one-byte varint. false equals the DefaultValue and is omitted, so only a
    /// true digging value reaches the wire.
    /// </summary>
    private bool _digging;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"digging", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool digging
    {
      get { return _digging; }
      set { _digging = value; }
    }
    /// <summary>
    /// troopsName and troopsTag are independent strings, and both may be empty. A null set here
    /// reads back as the empty initializer.
    /// </summary>
    private string _troopsName = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"troopsName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string troopsName
    {
      get { return _troopsName; }
      set { _troopsName = value; }
    }
    private string _troopsTag = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"troopsTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string troopsTag
    {
      get { return _troopsTag; }
      set { _troopsTag = value; }
    }
    private int _startTime;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"startTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int startTime
    {
      get { return _startTime; }
      set { _startTime = value; }
    }
    private int _endTime;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"endTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int endTime
    {
      get { return _endTime; }
      set { _endTime = value; }
    }
    /// <summary>
    /// originalEndTime (field 7) is stored beside endTime (field 6), with no link enforced between
    /// them.
    /// </summary>
    private int _originalEndTime;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"originalEndTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int originalEndTime
    {
      get { return _originalEndTime; }
      set { _originalEndTime = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
