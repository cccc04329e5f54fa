/*
 * Defines UnionDaily, a protocol-buffer message with two strings, a float and an int, all optional
 * and all omitted when they equal their defaults.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UnionDaily")]
  public class UnionDaily : global::ProtoBuf.IExtensible
  {
    public UnionDaily() {}

    /// <summary>
    /// An opaque identifier string. Empty is the default and is not sent.
    /// </summary>
    private string _tid = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"tid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string tid
    {
      get { return _tid; }
      set { _tid = value; }
    }
    /// <summary>
    /// FixedSize makes this a 4-byte fixed32 value under key byte 0x15 (tag 2, wire type 5), so it
    /// always takes five bytes when present. A point of 0.0 equals the default and is skipped.
    /// </summary>
    private float _point;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"point", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float point
    {
      get { return _point; }
      set { _point = value; }
    }
    /// <summary>
    /// A varint under tag 3. Zero is omitted.
    /// </summary>
    private int _summonPoint;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"summonPoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int summonPoint
    {
      get { return _summonPoint; }
      set { _summonPoint = value; }
    }
    /// <summary>
    /// Kept as a string. This class neither parses it as a date nor compares it with anything.
    /// </summary>
    private string _refreshDay = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"refreshDay", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string refreshDay
    {
      get { return _refreshDay; }
      set { _refreshDay = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
