namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TargetTroops")]
  public class TargetTroops : global::ProtoBuf.IExtensible
  {
    public TargetTroops() {}

    private int _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private int _sourceUid;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"sourceUid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int sourceUid
    {
      get { return _sourceUid; }
      set { _sourceUid = value; }
    }
    /// <summary>
    /// Unlike the SoldierData list in StartChallengeReq, soldiers here is a single string, and this
    /// class does not parse it.
    /// </summary>
    private string _soldiers = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"soldiers", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string soldiers
    {
      get { return _soldiers; }
      set { _soldiers = value; }
    }
    /// <summary>
    /// The default is TASK_TRANSPORT, value 0, so a transport task is never written, and a reader
    /// that finds no tag 4 gets TASK_TRANSPORT back.
    /// </summary>
    private TroopTask _task;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"task", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(TroopTask))]
    public TroopTask task
    {
      get { return _task; }
      set { _task = value; }
    }
    /// <summary>
    /// Likewise, STATE_MARCH is 0 and is omitted; STATE_RETURN goes out as 28 02, the key for tag 5
    /// followed by 2.
    /// </summary>
    private TroopState _state;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(TroopState))]
    public TroopState state
    {
      get { return _state; }
      set { _state = value; }
    }
    /// <summary>
    /// endTime at tag 6, key 0x30, is omitted when it is 0.
    /// </summary>
    private int _endTime;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"endTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int endTime
    {
      get { return _endTime; }
      set { _endTime = value; }
    }
    /// <summary>
    /// Members are written as their Value numbers in varint form. Renumbering a member changes what
    /// existing data decodes to, so each Value must stay fixed.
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
    }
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
    /// Unknown fields that are read in are kept here.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
