/*
 * Describes one timed task: an id and tid, a string type and a string thingId, a resourceIndex,
 * and start, end and original end times as ints. Fields use protobuf-net numbers 1 to 8. Ints
 * travel as varints and strings as length-delimited UTF-8, and any value equal to its DefaultValue
 * is left out.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TimeTask")]
  public class TimeTask : global::ProtoBuf.IExtensible
  {
    public TimeTask() {}

    private int _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private string _tid = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"tid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string tid
    {
      get { return _tid; }
      set { _tid = value; }
    }
    /// <summary>
    /// type and thingId are free strings, not enums, so any text round-trips unchecked. A null
    /// assigned here is not written and reads back as the empty initializer.
    /// </summary>
    private string _type = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string type
    {
      get { return _type; }
      set { _type = value; }
    }
    private string _thingId = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"thingId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string thingId
    {
      get { return _thingId; }
      set { _thingId = value; }
    }
    /// <summary>
    /// A resourceIndex of 0 cannot be told apart from an absent one, since both leave the field at
    /// its default after reading.
    /// </summary>
    private int _resourceIndex;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"resourceIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int resourceIndex
    {
      get { return _resourceIndex; }
      set { _resourceIndex = value; }
    }
    /// <summary>
    /// Time values are 32-bit ints. A value of 300 encodes as the varint bytes 0xAC 0x02 after the
    /// key byte 0x30, which is (6 &lt;&lt; 3) | 0.
    /// </summary>
    private int _startTime;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"startTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int startTime
    {
      get { return _startTime; }
      set { _startTime = value; }
    }
    private int _endTime;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"endTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int endTime
    {
      get { return _endTime; }
      set { _endTime = value; }
    }
    /// <summary>
    /// originalEndTime is kept in field 8, apart from endTime in field 7. No code here links the
    /// two.
    /// </summary>
    private int _originalEndTime;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"originalEndTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
