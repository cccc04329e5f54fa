/*
 * Describes a message of 20 optional fields plus two nested enums that supply the wire values for
 * task and state, all serialized by protobuf-net from the ProtoMember and ProtoEnum attributes.
 * Each property passes straight through to its backing field, so no validation or cross-field rule
 * is enforced here. The backing fields start at zero, so a new object already holds TASK_TRANSPORT
 * and STATE_MARCH, which are also the declared defaults. Unknown fields read from the wire are
 * retained in an extension object.
 */
namespace nornera.proto
{
  [global::System.SerializableAttribute()]
  [global::ProtoBuf.ProtoContract(Name=@"MarchingTroops")]
  public class MarchingTroops : global::ProtoBuf.IExtensible
  {
    public MarchingTroops() {}
    
    /// <summary>
    /// Field numbers 1 to 20 identify the members on the wire. The key is (number &lt;&lt; 3) |
    /// wire type, so id, written as a varint, has the key 0x08.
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
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int uid
    {
      get { return _uid; }
      set { _uid = value; }
    }
    private int _xy;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"xy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int xy
    {
      get { return _xy; }
      set { _xy = value; }
    }
    private int _targetXy;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"targetXy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int targetXy
    {
      get { return _targetXy; }
      set { _targetXy = value; }
    }
    /// <summary>
    /// Carried as one length-delimited string rather than a repeated field. This class does not
    /// parse its contents.
    /// </summary>
    private string _soldiers = string.Empty;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"soldiers", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string soldiers
    {
      get { return _soldiers; }
      set { _soldiers = value; }
    }
    private string _hid = string.Empty;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"hid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string hid
    {
      get { return _hid; }
      set { _hid = value; }
    }
    private string _gid = string.Empty;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"gid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string gid
    {
      get { return _gid; }
      set { _gid = value; }
    }
    private int _endTime;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"endTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int endTime
    {
      get { return _endTime; }
      set { _endTime = value; }
    }
    /// <summary>
    /// FixedSize makes speed a four-byte little-endian float with wire type 5. Its key is (9
    /// &lt;&lt; 3) | 5 = 0x4D, followed by exactly four bytes whatever the value.
    /// </summary>
    private float _speed;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"speed", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float speed
    {
      get { return _speed; }
      set { _speed = value; }
    }
    /// <summary>
    /// The default TASK_TRANSPORT has value 0, the same as the zero-initialized field. An untouched
    /// task is therefore not written, and a message without task reads back as TASK_TRANSPORT.
    /// </summary>
    private MarchingTroops.TroopTask _task;
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"task", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(MarchingTroops.TroopTask.TASK_TRANSPORT)]
    public MarchingTroops.TroopTask task
    {
      get { return _task; }
      set { _task = value; }
    }
    /// <summary>
    /// Follows the same pattern as task: STATE_MARCH is 0, so it serves as both the initial
    /// in-memory value and the wire default.
    /// </summary>
    private MarchingTroops.TroopState _state;
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(MarchingTroops.TroopState.STATE_MARCH)]
    public MarchingTroops.TroopState state
    {
      get { return _state; }
      set { _state = value; }
    }
    private int _unionId;
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"unionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int unionId
    {
      get { return _unionId; }
      set { _unionId = value; }
    }
    private int _soldierNumber;
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"soldierNumber", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int soldierNumber
    {
      get { return _soldierNumber; }
      set { _soldierNumber = value; }
    }
    /// <summary>
    /// Bools go out as varints 0 or 1. With a default of false, only true is written, as the key
    /// 0x70 followed by 0x01.
    /// </summary>
    private bool _source4Grid;
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"source4Grid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(default(bool))]
    public bool source4Grid
    {
      get { return _source4Grid; }
      set { _source4Grid = value; }
    }
    private bool _target4Grid;
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"target4Grid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(default(bool))]
    public bool target4Grid
    {
      get { return _target4Grid; }
      set { _target4Grid = value; }
    }
    /// <summary>
    /// From field 16 upward the key no longer fits in one byte. For a string, (16 &lt;&lt; 3) | 2 =
    /// 130 encodes as 0x82 0x01.
    /// </summary>
    private string _name = string.Empty;
    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }
    private string _unionTag = string.Empty;
    [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"unionTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string unionTag
    {
      get { return _unionTag; }
      set { _unionTag = value; }
    }
    private bool _isEnemy;
    [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"isEnemy", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(default(bool))]
    public bool isEnemy
    {
      get { return _isEnemy; }
      set { _isEnemy = value; }
    }
    /// <summary>
    /// Field 19 with wire type 0 gives the key 152, which is written as the two bytes 0x98 0x01.
    /// </summary>
    private int _battleStartTime;
    [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"battleStartTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int battleStartTime
    {
      get { return _battleStartTime; }
      set { _battleStartTime = value; }
    }
    private string _resource = string.Empty;
    [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"resource", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string resource
    {
      get { return _resource; }
      set { _resource = value; }
    }
    /// <summary>
    /// Extension storage for fields this contract does not declare. It lets a re-serialized message
    /// keep data it could not interpret.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
      /// <summary>
      /// The wire values are sparse (0, 1, 5, 10, 11, 100, 101). Each ProtoEnum Value must equal
      /// the C# constant it annotates, and a number already in use must keep its meaning for
      /// existing data to decode correctly.
      /// </summary>
      [global::ProtoBuf.ProtoContract(Name=@"TroopTask")]
    public enum TroopTask
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"TASK_TRANSPORT", Value=0)]
      TASK_TRANSPORT = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"TASK_SCOUT", Value=1)]
      TASK_SCOUT = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"TASK_REINFORCE", Value=5)]
      TASK_REINFORCE = 5,
            
      [global::ProtoBuf.ProtoEnum(Name=@"TASK_RALLY", Value=10)]
      TASK_RALLY = 10,
            
      [global::ProtoBuf.ProtoEnum(Name=@"TASK_CAPTURE_RETURN", Value=11)]
      TASK_CAPTURE_RETURN = 11,
            
      [global::ProtoBuf.ProtoEnum(Name=@"TASK_OTHER", Value=100)]
      TASK_OTHER = 100,
            
      /// <summary>
      /// 101 still fits in a single varint byte; a value of 128 or more would take two.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"TASK_RALLY_MARCH", Value=101)]
      TASK_RALLY_MARCH = 101
    }
  
    /// <summary>
    /// Three contiguous values, 0 to 2. The zero member, STATE_MARCH, is the one treated as the
    /// default for the state field.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"TroopState")]
    public enum TroopState
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"STATE_MARCH", Value=0)]
      STATE_MARCH = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"STATE_STAY", Value=1)]
      STATE_STAY = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"STATE_RETURN", Value=2)]
      STATE_RETURN = 2
    }
  
  }
  
}
