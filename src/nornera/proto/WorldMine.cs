/*
 * Describes one resource mine and its current collection as a protobuf-net message: id, xy,
 * resourceId, level and unionId, then who is collecting, since when, at what speed, how much has
 * been collected, and carry. The class only stores these values and derives none from the others,
 * so collectedNumber is not advanced from startTime and collectSpeed here. Zero and empty values
 * are omitted on write.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"WorldMine")]
  public class WorldMine : global::ProtoBuf.IExtensible
  {
    public WorldMine() {}

    private int _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private int _xy;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"xy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int xy
    {
      get { return _xy; }
      set { _xy = value; }
    }
    /// <summary>
    /// resourceId is a string, unlike the integer id in field 1; it starts as "" to match its
    /// DefaultValue.
    /// </summary>
    private string _resourceId = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"resourceId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string resourceId
    {
      get { return _resourceId; }
      set { _resourceId = value; }
    }
    private int _level;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    private int _unionId;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"unionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int unionId
    {
      get { return _unionId; }
      set { _unionId = value; }
    }
    /// <summary>
    /// A collectingUid of 0 is the default, so it is never written and reads back as 0.
    /// </summary>
    private int _collectingUid;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"collectingUid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int collectingUid
    {
      get { return _collectingUid; }
      set { _collectingUid = value; }
    }
    private int _startTime;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"startTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int startTime
    {
      get { return _startTime; }
      set { _startTime = value; }
    }
    /// <summary>
    /// collectSpeed is a long while collectedNumber and carry are ints, so a value copied from it
    /// into either must stay within 2,147,483,647 to fit.
    /// </summary>
    private long _collectSpeed;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"collectSpeed", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long collectSpeed
    {
      get { return _collectSpeed; }
      set { _collectSpeed = value; }
    }
    private int _collectedNumber;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"collectedNumber", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int collectedNumber
    {
      get { return _collectedNumber; }
      set { _collectedNumber = value; }
    }
    private int _carry;
    /// <summary>
    /// carry has no relation to collectedNumber enforced here; each is set independently.
    /// </summary>
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"carry", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int carry
    {
      get { return _carry; }
      set { _carry = value; }
    }
    /// <summary>
    /// Keeps fields this contract does not declare so they are written back out unchanged.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
