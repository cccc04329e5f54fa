/*
 * Records a city officer as a protobuf-net message: an id, an OfficerPosition, an index and a
 * heroId, all varint-encoded at tags 1 to 4. The nested enum lists the six positions by the
 * numbers that go on the wire.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CityOfficer")]
  public class CityOfficer : global::ProtoBuf.IExtensible
  {
    public CityOfficer() {}

    private int _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private OfficerPosition _position;
    /// <summary>
    /// POSITION_BUILDING is 0, the default. An officer in that position has no tag 2 written and
    /// decodes as POSITION_BUILDING.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"position", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(OfficerPosition))]
    public OfficerPosition position
    {
      get { return _position; }
      set { _position = value; }
    }
    private int _index;
    /// <summary>
    /// index is a separate int at tag 3. With 0 as its default, an index of 0 is not written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int index
    {
      get { return _index; }
      set { _index = value; }
    }
    private int _heroId;
    /// <summary>
    /// A heroId of 0 is omitted like the other ints, so a zero hero and an absent one decode the
    /// same.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"heroId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int heroId
    {
      get { return _heroId; }
      set { _heroId = value; }
    }
    /// <summary>
    /// Nested in CityOfficer, so outside code refers to it as CityOfficer.OfficerPosition. Its
    /// numbers must stay in step with the other side's numbering, or positions decode as the wrong
    /// value.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"OfficerPosition")]
    public enum OfficerPosition
    {
      [global::ProtoBuf.ProtoEnum(Name=@"POSITION_BUILDING", Value=0)]
      POSITION_BUILDING = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"POSITION_RESEARCH", Value=1)]
      POSITION_RESEARCH = 1,
      [global::ProtoBuf.ProtoEnum(Name=@"POSITION_RECRUIT", Value=2)]
      POSITION_RECRUIT = 2,
      [global::ProtoBuf.ProtoEnum(Name=@"POSITION_CURE", Value=3)]
      POSITION_CURE = 3,
      [global::ProtoBuf.ProtoEnum(Name=@"POSITION_RESOURCE", Value=4)]
      POSITION_RESOURCE = 4,
      [global::ProtoBuf.ProtoEnum(Name=@"POSITION_PROTECT", Value=5)]
      POSITION_PROTECT = 5,
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
