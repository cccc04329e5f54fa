/*
 * Declares a twelve-field protobuf-net message of ints, strings and one bool, which protobuf-net
 * encodes and decodes using the field numbers and formats on each property. The three int fields
 * startTime, endTime and originalEndTime are stored exactly as given, with no check on how they
 * relate to each other. Strings start as string.Empty, so after reading a message that omits one,
 * the property is empty rather than null. Unrecognized fields are preserved through the extension
 * object.
 */
namespace nornera.proto
{
  [global::System.SerializableAttribute()]
  [global::ProtoBuf.ProtoContract(Name=@"TreasureInfo")]
  public class TreasureInfo : global::ProtoBuf.IExtensible
  {
    public TreasureInfo() {}
    
    private int _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private string _tid = string.Empty;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"tid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string tid
    {
      get { return _tid; }
      set { _tid = value; }
    }
    /// <summary>
    /// Defaults to false, so only true is written, as the key 0x18 followed by 0x01.
    /// </summary>
    private bool _digging;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"digging", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(default(bool))]
    public bool digging
    {
      get { return _digging; }
      set { _digging = value; }
    }
    /// <summary>
    /// troopsName, troopsHid and troopsTag are independent strings; the class never requires them
    /// to be set together.
    /// </summary>
    private string _troopsName = string.Empty;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"troopsName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string troopsName
    {
      get { return _troopsName; }
      set { _troopsName = value; }
    }
    private string _kingdom = string.Empty;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"kingdom", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string kingdom
    {
      get { return _kingdom; }
      set { _kingdom = value; }
    }
    private int _xy;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"xy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int xy
    {
      get { return _xy; }
      set { _xy = value; }
    }
    private string _troopsHid = string.Empty;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"troopsHid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string troopsHid
    {
      get { return _troopsHid; }
      set { _troopsHid = value; }
    }
    private string _troopsTag = string.Empty;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"troopsTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string troopsTag
    {
      get { return _troopsTag; }
      set { _troopsTag = value; }
    }
    private int _startTime;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"startTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int startTime
    {
      get { return _startTime; }
      set { _startTime = value; }
    }
    /// <summary>
    /// Field 10 has the key 0x50. A value such as 1000 then takes two varint bytes, 0xE8 0x07.
    /// </summary>
    private int _endTime;
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"endTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int endTime
    {
      get { return _endTime; }
      set { _endTime = value; }
    }
    /// <summary>
    /// Carried as a separate field (number 11) beside endTime, so the two can differ; nothing here
    /// copies one into the other.
    /// </summary>
    private int _originalEndTime;
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"originalEndTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int originalEndTime
    {
      get { return _originalEndTime; }
      set { _originalEndTime = value; }
    }
    /// <summary>
    /// The highest field number in use is 12. A new field needs an unused number so that older
    /// readers skip it into their extension data.
    /// </summary>
    private int _troopsId;
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"troopsId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int troopsId
    {
      get { return _troopsId; }
      set { _troopsId = value; }
    }
    /// <summary>
    /// Created on demand by Extensible.GetExtensionObject, not in the constructor.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
