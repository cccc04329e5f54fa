/*
 * Defines the TroopsData protocol-buffer message, which protobuf-net reads and writes field by
 * field using the tag numbers in the ProtoMember attributes. Every member is optional. A value
 * equal to its declared default is left out of the stream, and a reader that finds the field
 * absent keeps that same default. The nested hero and dragon messages default to null, and the
 * TroopsState enum travels as its integer value. Fields with tags this class does not declare are
 * kept in the extension object, so they survive a read-then-write round trip.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TroopsData")]
  public class TroopsData : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// protobuf-net creates an empty instance through this parameterless constructor before it
    /// fills members from the stream.
    /// </summary>
    public TroopsData() {}

    /// <summary>
    /// Encoded as a varint under tag 1. For example, 300 is written as the key byte 0x08 followed
    /// by 0xAC 0x02, and 0 is not written at all.
    /// </summary>
    private int _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private int _uid;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int uid
    {
      get { return _uid; }
      set { _uid = value; }
    }
    /// <summary>
    /// Strings use wire type 2, a length prefix and then the text, under key byte 0x1A for tag 3.
    /// An empty name matches the default and is omitted.
    /// </summary>
    private string _name = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }
    /// <summary>
    /// Carried as an opaque string. Nothing in this class parses or checks its contents.
    /// </summary>
    private string _soldiers = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"soldiers", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string soldiers
    {
      get { return _soldiers; }
      set { _soldiers = value; }
    }
    /// <summary>
    /// A nested message under tag 5. Null matches the default and is not written, so a reader gets
    /// null whenever the sender had no hero, and consumers must check for it.
    /// </summary>
    private BHero _hero = null;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"hero", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public BHero hero
    {
      get { return _hero; }
      set { _hero = value; }
    }
    /// <summary>
    /// Same rule as hero: absent on the wire means null after reading.
    /// </summary>
    private BDragon _dragon = null;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"dragon", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public BDragon dragon
    {
      get { return _dragon; }
      set { _dragon = value; }
    }
    /// <summary>
    /// Sent as the enum's integer. TROOPS_STATE_MARCH is 0 and therefore the default, so a marching
    /// troop writes nothing for this field and a missing field reads back as March.
    /// </summary>
    private TroopsState _state;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(TroopsState))]
    public TroopsState state
    {
      get { return _state; }
      set { _state = value; }
    }
    /// <summary>
    /// startTime, endTime and originalEndTime are independent varints. This class never compares
    /// them, so any ordering between them is up to the code that fills them.
    /// </summary>
    private int _startTime;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"startTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int startTime
    {
      get { return _startTime; }
      set { _startTime = value; }
    }
    private int _endTime;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"endTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int endTime
    {
      get { return _endTime; }
      set { _endTime = value; }
    }
    private int _originalEndTime;
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"originalEndTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int originalEndTime
    {
      get { return _originalEndTime; }
      set { _originalEndTime = value; }
    }
    /// <summary>
    /// Only the numbers cross the wire, so renumbering a member would change what existing peers
    /// read.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"TroopsState")]
    public enum TroopsState
    {
      [global::ProtoBuf.ProtoEnum(Name=@"TROOPS_STATE_MARCH", Value=0)]
      TROOPS_STATE_MARCH = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"TROOPS_STATE_STAY", Value=1)]
      TROOPS_STATE_STAY = 1,
      [global::ProtoBuf.ProtoEnum(Name=@"TROOPS_STATE_RETURN", Value=2)]
      TROOPS_STATE_RETURN = 2,
    }
    /// <summary>
    /// Starts as null. Extensible.GetExtensionObject creates it only when called with
    /// createIfMissing true, and it holds any fields with undeclared tags.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
