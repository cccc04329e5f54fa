/*
 * Describes one item of goods as the BarbarianGoods protobuf message: an id, a gid string, a state
 * from the nested StateType enum and a stateEndTime, in fields 1 to 4. Defaults are 0, empty
 * string and STATE_CLOSED, and those are not written.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BarbarianGoods")]
  public class BarbarianGoods : global::ProtoBuf.IExtensible
  {
    public BarbarianGoods() {}

    private int _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private string _gid = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"gid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string gid
    {
      get { return _gid; }
      set { _gid = value; }
    }
    private StateType _state;
    /// <summary>
    /// STATE_CLOSED is 0, so goods in that state send no field 3 and a reader falls back to it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(StateType))]
    public StateType state
    {
      get { return _state; }
      set { _state = value; }
    }
    private int _stateEndTime;
    /// <summary>
    /// stateEndTime is a 32-bit int; 0 is both the default and what a reader sees when the field is
    /// missing.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"stateEndTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int stateEndTime
    {
      get { return _stateEndTime; }
      set { _stateEndTime = value; }
    }
    /// <summary>
    /// Wire values 0 to 2; keep them fixed when adding states.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"StateType")]
    public enum StateType
    {
      [global::ProtoBuf.ProtoEnum(Name=@"STATE_CLOSED", Value=0)]
      STATE_CLOSED = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"STATE_OPENING", Value=1)]
      STATE_OPENING = 1,
      [global::ProtoBuf.ProtoEnum(Name=@"STATE_IDENTIFYING", Value=2)]
      STATE_IDENTIFYING = 2,
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
