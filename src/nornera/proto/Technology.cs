/*
 * Describes one technology entry exchanged through protobuf-net: its identity (id, tid), its
 * level, a state with the start and end times of that state, an original end time and a helpId.
 * Every field is optional and has a default value, so 0, the empty string and STATE_NORMAL are all
 * left out when written. On read, absent fields are restored from the field initializers or the
 * type defaults. Unknown fields met while reading are kept in extensionObject through the
 * IExtensible hook.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Technology")]
  public class Technology : global::ProtoBuf.IExtensible
  {
    public Technology() {}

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
    private int _level;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    /// <summary>
    /// The state travels as the varint of its numeric enum value, not its name. Because
    /// STATE_NORMAL is 0 and is also the DefaultValue, a technology in that state sends no field 4
    /// at all.
    /// </summary>
    private TechnologyState _state;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(TechnologyState))]
    public TechnologyState state
    {
      get { return _state; }
      set { _state = value; }
    }
    private int _stateStartTime;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"stateStartTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int stateStartTime
    {
      get { return _stateStartTime; }
      set { _stateStartTime = value; }
    }
    private int _stateEndTime;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"stateEndTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int stateEndTime
    {
      get { return _stateEndTime; }
      set { _stateEndTime = value; }
    }
    /// <summary>
    /// originalEndTime is field 7, separate from stateEndTime (field 6). The two are stored and
    /// sent independently, and nothing here keeps them consistent.
    /// </summary>
    private int _originalEndTime;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"originalEndTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int originalEndTime
    {
      get { return _originalEndTime; }
      set { _originalEndTime = value; }
    }
    private int _helpId;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"helpId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int helpId
    {
      get { return _helpId; }
      set { _helpId = value; }
    }
    /// <summary>
    /// Wire values are the Value numbers given in ProtoEnum. Renaming a member keeps compatibility;
    /// changing a number does not.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"TechnologyState")]
    public enum TechnologyState
    {
      [global::ProtoBuf.ProtoEnum(Name=@"STATE_NORMAL", Value=0)]
      STATE_NORMAL = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"STATE_UPGRADING", Value=1)]
      STATE_UPGRADING = 1,
    }
    /// <summary>
    /// Created by Extensible.GetExtensionObject only when createIfMissing is true. It holds unread
    /// fields so they are written back on re-serialization.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
