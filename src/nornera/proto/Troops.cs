/*
 * Describes one troop on the move for protobuf-net: its id, current and target positions, soldier
 * composition and count, hero and dragon ids, speed, the task it performs and its movement state.
 * It also carries start, end, original end and battle start times, a rallyTaskId and a militaryAct
 * flag. Two nested enums, TroopTask and TroopState, give the wire values for task and state. Every
 * field is optional, so defaults (0, 0f, false, empty string, TASK_TRANSPORT, STATE_MARCH) are not
 * written, and unknown fields are kept in extensionObject.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Troops")]
  public class Troops : global::ProtoBuf.IExtensible
  {
    public Troops() {}

    private int _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    /// <summary>
    /// xy and targetXy are each a single varint int. Equal values are still sent as two separate
    /// fields, and 0 for either is omitted.
    /// </summary>
    private int _xy;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"xy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int xy
    {
      get { return _xy; }
      set { _xy = value; }
    }
    private int _targetXy;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"targetXy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int targetXy
    {
      get { return _targetXy; }
      set { _targetXy = value; }
    }
    /// <summary>
    /// soldiers is a string, while soldierNum is a separate count. No code here derives one from
    /// the other or keeps them in step.
    /// </summary>
    private string _soldiers = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"soldiers", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string soldiers
    {
      get { return _soldiers; }
      set { _soldiers = value; }
    }
    private int _soldierNum;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"soldierNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int soldierNum
    {
      get { return _soldierNum; }
      set { _soldierNum = value; }
    }
    private int _heroId;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"heroId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int heroId
    {
      get { return _heroId; }
      set { _heroId = value; }
    }
    private int _dragonId;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"dragonId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int dragonId
    {
      get { return _dragonId; }
      set { _dragonId = value; }
    }
    /// <summary>
    /// FixedSize makes speed a 4-byte little-endian IEEE float with key byte 0x45, which is (8
    /// &lt;&lt; 3) | 5. A speed of 0f is skipped as the default.
    /// </summary>
    private float _speed;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"speed", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float speed
    {
      get { return _speed; }
      set { _speed = value; }
    }
    /// <summary>
    /// Because TASK_TRANSPORT is 0 and is the DefaultValue, a transport troop sends no field 9, and
    /// a reader that finds none sees TASK_TRANSPORT.
    /// </summary>
    private TroopTask _task;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"task", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(TroopTask))]
    public TroopTask task
    {
      get { return _task; }
      set { _task = value; }
    }
    /// <summary>
    /// Likewise, STATE_MARCH (0) is never written, so a marching troop carries no field 10 and any
    /// troop whose state is missing reads as marching.
    /// </summary>
    private TroopState _state;
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(TroopState))]
    public TroopState state
    {
      get { return _state; }
      set { _state = value; }
    }
    private int _startTime;
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"startTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int startTime
    {
      get { return _startTime; }
      set { _startTime = value; }
    }
    private int _endTime;
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"endTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int endTime
    {
      get { return _endTime; }
      set { _endTime = value; }
    }
    private int _originalEndTime;
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"originalEndTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int originalEndTime
    {
      get { return _originalEndTime; }
      set { _originalEndTime = value; }
    }
    /// <summary>
    /// battleStartTime is kept apart from startTime and endTime. A 0 here means either unset or
    /// sent as 0, since both read the same.
    /// </summary>
    private int _battleStartTime;
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"battleStartTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int battleStartTime
    {
      get { return _battleStartTime; }
      set { _battleStartTime = value; }
    }
    /// <summary>
    /// rallyTaskId is a plain int with no check against any task list, and 0 is omitted.
    /// </summary>
    private int _rallyTaskId;
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"rallyTaskId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int rallyTaskId
    {
      get { return _rallyTaskId; }
      set { _rallyTaskId = value; }
    }
    /// <summary>
    /// Field 16 needs a two-byte key, 0x80 0x01, because 16 &lt;&lt; 3 is 128 and exceeds the
    /// one-byte varint range. Only true is written.
    /// </summary>
    private bool _militaryAct;
    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"militaryAct", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool militaryAct
    {
      get { return _militaryAct; }
      set { _militaryAct = value; }
    }
    /// <summary>
    /// Wire values run from 0 to 14 and come from ProtoEnum's Value. Adding a new member must take
    /// a fresh number rather than shift the existing ones.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"TroopTask")]
    public enum TroopTask
    {
      [global::ProtoBuf.ProtoEnum(Name=@"TASK_TRANSPORT", Value=0)]
      TASK_TRANSPORT = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"TASK_SCOUT", Value=1)]
      TASK_SCOUT = 1,
      [global::ProtoBuf.ProtoEnum(Name=@"TASK_ATTACK_CITY", Value=2)]
      TASK_ATTACK_CITY = 2,
      [global::ProtoBuf.ProtoEnum(Name=@"TASK_ATTACK_MONSTER", Value=3)]
      TASK_ATTACK_MONSTER = 3,
      [global::ProtoBuf.ProtoEnum(Name=@"TASK_ATTACK_BARBARIAN", Value=4)]
      TASK_ATTACK_BARBARIAN = 4,
      [global::ProtoBuf.ProtoEnum(Name=@"TASK_REINFORCE", Value=5)]
      TASK_REINFORCE = 5,
      [global::ProtoBuf.ProtoEnum(Name=@"TASK_COLLECT", Value=6)]
      TASK_COLLECT = 6,
      [global::ProtoBuf.ProtoEnum(Name=@"TASK_DIGG", Value=7)]
      TASK_DIGG = 7,
      [global::ProtoBuf.ProtoEnum(Name=@"TASK_OCCUPY_BLANK", Value=8)]
      TASK_OCCUPY_BLANK = 8,
      [global::ProtoBuf.ProtoEnum(Name=@"TASK_OCCUPY_TEMPLE", Value=9)]
      TASK_OCCUPY_TEMPLE = 9,
      [global::ProtoBuf.ProtoEnum(Name=@"TASK_RALLY", Value=10)]
      TASK_RALLY = 10,
      [global::ProtoBuf.ProtoEnum(Name=@"TASK_CAPTURE_RETURN", Value=11)]
      TASK_CAPTURE_RETURN = 11,
      [global::ProtoBuf.ProtoEnum(Name=@"TASK_OCCUPY_UNION_CASTLE", Value=12)]
      TASK_OCCUPY_UNION_CASTLE = 12,
      [global::ProtoBuf.ProtoEnum(Name=@"TASK_REPLACE_COMMANDER", Value=13)]
      TASK_REPLACE_COMMANDER = 13,
      [global::ProtoBuf.ProtoEnum(Name=@"TASK_ATTACK_VORTEX", Value=14)]
      TASK_ATTACK_VORTEX = 14,
    }
    /// <summary>
    /// STATE_MARCH, STATE_STAY and STATE_RETURN map to 0, 1 and 2 on the wire. Only these numbers
    /// matter, not the order of the members in code.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"TroopState")]
    public enum TroopState
    {
      [global::ProtoBuf.ProtoEnum(Name=@"STATE_MARCH", Value=0)]
      STATE_MARCH = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"STATE_STAY", Value=1)]
      STATE_STAY = 1,
      [global::ProtoBuf.ProtoEnum(Name=@"STATE_RETURN", Value=2)]
      STATE_RETURN = 2,
    }
    /// <summary>
    /// Created only when Extensible.GetExtensionObject is called with createIfMissing true. It
    /// stores fields this contract does not know so they are written back unchanged.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
