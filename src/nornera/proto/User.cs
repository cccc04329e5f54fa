/*
 * Defines protobuf-net message contracts for player state: a leader record with its state enum,
 * three buff records, a city with resource totals and timer windows, buildings with queue and
 * state enums, resource production, soldiers, recruitment and healing. Each class is a property
 * bag whose setters only store the value, with no checks and no required order of writes. Wire
 * identity rests on the integer tags in ProtoMember, not on property names. Every class keeps
 * unknown fields in a private extension object so they survive a read and rewrite. Each field
 * initializer equals its DefaultValue, so an omitted field reads back as the value it had.
 */
using ProtoBuf;
using System;
using System.ComponentModel;

namespace nornera.proto
{
  /// <summary>
  /// Tags in this contract run from 4 to 11. Renumbering a ProtoMember tag or changing its type
  /// makes bytes already written decode into the wrong member or into the extension store, so tags
  /// and types must stay fixed once data exists.
  /// </summary>
  [ProtoContract(Name = @"UserRole")]
  [Serializable]
  public class UserRole : IExtensible
  {
    /// <summary>
    /// Starts as an empty string to match DefaultValue(""). protobuf-net does not write a member
    /// whose value equals its declared default, so a reader gets the right value only because the
    /// initializer agrees. Assigning null is accepted; null is not written, so it reads back as
    /// empty.
    /// </summary>
    private string _leader = string.Empty;
    [ProtoMember(4, IsRequired = false, Name = @"leader", DataFormat = DataFormat.Default)]
    [DefaultValue("")]
    public string leader
    {
      get => _leader;
      set { _leader = value; }
    }
  
    private UserRole.LeaderState _leaderState;
    /// <summary>
    /// Written as the enum's numeric value in a varint. The backing field has no initializer, so a
    /// new instance holds 0, which is LEADER_STATE_NORMAL and matches the DefaultValue; a leader in
    /// that state writes nothing for tag 5.
    /// </summary>
    [ProtoMember(5, IsRequired = false, Name = @"leaderState", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(UserRole.LeaderState.LEADER_STATE_NORMAL)]
    public UserRole.LeaderState leaderState
    {
      get => _leaderState;
      set { _leaderState = value; }
    }
  
    /// <summary>
    /// The start and end values are independent ints. Nothing here relates them to each other or to
    /// leaderState.
    /// </summary>
    private int _stateStartTime;
    /// <summary>
    /// TwosComplement writes a plain varint: 0 is omitted, 100 takes one byte, and any negative
    /// value such as -1 takes ten bytes because it is sign-extended to 64 bits.
    /// </summary>
    [ProtoMember(6, IsRequired = false, Name = @"stateStartTime", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int stateStartTime
    {
      get => _stateStartTime;
      set { _stateStartTime = value; }
    }
  
    private int _stateEndTime;
    [ProtoMember(7, IsRequired = false, Name = @"stateEndTime", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int stateEndTime
    {
      get => _stateEndTime;
      set { _stateEndTime = value; }
    }
  
    private int _capturedByUid;
    [ProtoMember(8, IsRequired = false, Name = @"capturedByUid", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int capturedByUid
    {
      get => _capturedByUid;
      set { _capturedByUid = value; }
    }
  
    /// <summary>
    /// ransom and reward are 32-bit ints with no range check; the largest value they hold is
    /// 2,147,483,647.
    /// </summary>
    private int _ransom;
    [ProtoMember(9, IsRequired = false, Name = @"ransom", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int ransom
    {
      get => _ransom;
      set { _ransom = value; }
    }
  
    private int _reward;
    [ProtoMember(10, IsRequired = false, Name = @"reward", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int reward
    {
      get => _reward;
      set { _reward = value; }
    }
  
    private string _lockedFigure = string.Empty;
    [ProtoMember(11, IsRequired = false, Name = @"lockedFigure", DataFormat = DataFormat.Default)]
    [DefaultValue("")]
    public string lockedFigure
    {
      get => _lockedFigure;
      set { _lockedFigure = value; }
    }
    /// <summary>
    /// Holds fields read from the wire whose tags match no member here, so serializing the instance
    /// again writes them back. It stays null until protobuf-net asks for it with createIfMissing
    /// set.
    /// </summary>
    private IExtension extensionObject;

    /// <summary>
    /// The wire carries the integer from each ProtoEnum Value, not the member name, so each Value
    /// must keep matching its C# value when members are added or renamed.
    /// </summary>
    [ProtoContract(Name = @"LeaderState")]
    public enum LeaderState
    {
            
      [ProtoEnum(Name = @"LEADER_STATE_NORMAL", Value = 0)]
      LEADER_STATE_NORMAL = 0,
            
      [ProtoEnum(Name = @"LEADER_STATE_ESCAPE_WAIT", Value = 1)]
      LEADER_STATE_ESCAPE_WAIT = 1,
            
      [ProtoEnum(Name = @"LEADER_STATE_KILL_WAIT", Value = 2)]
      LEADER_STATE_KILL_WAIT = 2,
            
      [ProtoEnum(Name = @"LEADER_STATE_COULD_KILL", Value = 3)]
      LEADER_STATE_COULD_KILL = 3,
            
      [ProtoEnum(Name = @"LEADER_STATE_POISONING", Value = 4)]
      LEADER_STATE_POISONING = 4,
            
      [ProtoEnum(Name = @"LEADER_STATE_BACK", Value = 5)]
      LEADER_STATE_BACK = 5,
            
      [ProtoEnum(Name = @"LEADER_STATE_KILLED", Value = 6)]
      LEADER_STATE_KILLED = 6
    }

    /// <summary>
    /// Explicit interface member that protobuf-net calls. Extensible.GetExtensionObject returns the
    /// existing store, creates one into the ref field when createIfMissing is true, and returns
    /// null when there is none and createIfMissing is false.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// UserBuff and UserLeaderBuff declare the same three members with the same tags and formats, so
  /// bytes written from one decode cleanly into the other; only the C# types keep them apart.
  /// </summary>
  [ProtoContract(Name = @"UserBuff")]
  [Serializable]
  public class UserBuff : IExtensible
  {
    /// <summary>
    /// id and buffId are separate keys: the int goes to tag 1 and the string to tag 2.
    /// </summary>
    private int _id;
    [ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int id
    {
      get => _id;
      set { _id = value; }
    }
  
    private string _buffId = string.Empty;
    [ProtoMember(2, IsRequired = false, Name = @"buffId", DataFormat = DataFormat.Default)]
    [DefaultValue("")]
    public string buffId
    {
      get => _buffId;
      set { _buffId = value; }
    }
  
    /// <summary>
    /// FixedSize stores the float as four bytes with wire type 5, which is how protobuf always
    /// stores floats. A value of 0.0f equals the default and is not written.
    /// </summary>
    private float _value;
    [ProtoMember(3, IsRequired = false, Name = @"value", DataFormat = DataFormat.FixedSize)]
    [DefaultValue(default(float))]
    public float value
    {
      get => _value;
      set { _value = value; }
    }
    private IExtension extensionObject;

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// Extends the UserBuff layout with a kind and a time window. Its tags differ from UserBuff
  /// (buffId is tag 3 here and tag 2 there), so the two encodings are not interchangeable.
  /// </summary>
  [ProtoContract(Name = @"UserBuffTemporary")]
  [Serializable]
  public class UserBuffTemporary : IExtensible
  {
    /// <summary>
    /// Nested in the message class, so the wire type name is scoped to it. The four kinds use
    /// values 0 to 3.
    /// </summary>
    [ProtoContract(Name = @"BuffType")]
    public enum BuffType
    {
            
      [ProtoEnum(Name = @"BUFF_TYPE_GOODS", Value = 0)]
      BUFF_TYPE_GOODS = 0,
            
      [ProtoEnum(Name = @"BUFF_TYPE_ALTAR", Value = 1)]
      BUFF_TYPE_ALTAR = 1,
            
      [ProtoEnum(Name = @"BUFF_TYPE_FURY", Value = 2)]
      BUFF_TYPE_FURY = 2,
            
      [ProtoEnum(Name = @"BUFF_TYPE_AURA", Value = 3)]
      BUFF_TYPE_AURA = 3
    }
  
    private int _id;
    [ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int id
    {
      get => _id;
      set { _id = value; }
    }
  
    /// <summary>
    /// Set to BUFF_TYPE_GOODS (value 0) both here and in DefaultValue, so a goods buff writes no
    /// tag 2 and a reader that sees no tag 2 leaves it as goods.
    /// </summary>
    private UserBuffTemporary.BuffType _buffType = UserBuffTemporary.BuffType.BUFF_TYPE_GOODS;
    [ProtoMember(2, IsRequired = false, Name = @"buffType", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(UserBuffTemporary.BuffType.BUFF_TYPE_GOODS)]
    public UserBuffTemporary.BuffType buffType
    {
      get => _buffType;
      set { _buffType = value; }
    }
  
    private string _buffId = string.Empty;
    [ProtoMember(3, IsRequired = false, Name = @"buffId", DataFormat = DataFormat.Default)]
    [DefaultValue("")]
    public string buffId
    {
      get => _buffId;
      set { _buffId = value; }
    }
  
    private float _value;
    [ProtoMember(4, IsRequired = false, Name = @"value", DataFormat = DataFormat.FixedSize)]
    [DefaultValue(default(float))]
    public float value
    {
      get => _value;
      set { _value = value; }
    }
  
    /// <summary>
    /// startTime and endTime are plain ints with no link between them; this class computes no
    /// expiry.
    /// </summary>
    private int _startTime;
    [ProtoMember(5, IsRequired = false, Name = @"startTime", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int startTime
    {
      get => _startTime;
      set { _startTime = value; }
    }
  
    private int _endTime;
    [ProtoMember(6, IsRequired = false, Name = @"endTime", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int endTime
    {
      get => _endTime;
      set { _endTime = value; }
    }
    private IExtension extensionObject;

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  [ProtoContract(Name = @"UserLeaderBuff")]
  [Serializable]
  public class UserLeaderBuff : IExtensible
  {
    private int _id;
    [ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int id
    {
      get => _id;
      set { _id = value; }
    }
  
    private string _buffId = string.Empty;
    [ProtoMember(2, IsRequired = false, Name = @"buffId", DataFormat = DataFormat.Default)]
    [DefaultValue("")]
    public string buffId
    {
      get => _buffId;
      set { _buffId = value; }
    }
  
    /// <summary>
    /// Same four-byte float encoding as UserBuff.value, with 0.0f left off the wire.
    /// </summary>
    private float _value;
    [ProtoMember(3, IsRequired = false, Name = @"value", DataFormat = DataFormat.FixedSize)]
    [DefaultValue(default(float))]
    public float value
    {
      get => _value;
      set { _value = value; }
    }
    private IExtension extensionObject;

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// The five resource totals use long (int64), while every time field uses int. The resource
  /// members can therefore hold totals above 2,147,483,647, which the int fields cannot.
  /// </summary>
  [ProtoContract(Name = @"City")]
  [Serializable]
  public class City : IExtensible
  {
    private int _cid;
    [ProtoMember(1, IsRequired = false, Name = @"cid", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int cid
    {
      get => _cid;
      set { _cid = value; }
    }
  
    /// <summary>
    /// province and kingdom are free strings, not enums, so any text is accepted and none is
    /// checked.
    /// </summary>
    private string _province = string.Empty;
    [ProtoMember(2, IsRequired = false, Name = @"province", DataFormat = DataFormat.Default)]
    [DefaultValue("")]
    public string province
    {
      get => _province;
      set { _province = value; }
    }
  
    private string _kingdom = string.Empty;
    [ProtoMember(3, IsRequired = false, Name = @"kingdom", DataFormat = DataFormat.Default)]
    [DefaultValue("")]
    public string kingdom
    {
      get => _kingdom;
      set { _kingdom = value; }
    }
  
    /// <summary>
    /// A single int written as a varint; this class neither splits nor validates it.
    /// </summary>
    private int _xy;
    [ProtoMember(4, IsRequired = false, Name = @"xy", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int xy
    {
      get => _xy;
      set { _xy = value; }
    }
  
    /// <summary>
    /// A long is still a varint, so a total of 300 takes two bytes and only very large totals take
    /// more; a negative total takes ten.
    /// </summary>
    private long _wood;
    [ProtoMember(5, IsRequired = false, Name = @"wood", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(long))]
    public long wood
    {
      get => _wood;
      set { _wood = value; }
    }
  
    private long _rock;
    [ProtoMember(6, IsRequired = false, Name = @"rock", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(long))]
    public long rock
    {
      get => _rock;
      set { _rock = value; }
    }
  
    private long _iron;
    [ProtoMember(7, IsRequired = false, Name = @"iron", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(long))]
    public long iron
    {
      get => _iron;
      set { _iron = value; }
    }
  
    private long _food;
    [ProtoMember(8, IsRequired = false, Name = @"food", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(long))]
    public long food
    {
      get => _food;
      set { _food = value; }
    }
  
    private long _crystal;
    [ProtoMember(9, IsRequired = false, Name = @"crystal", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(long))]
    public long crystal
    {
      get => _crystal;
      set { _crystal = value; }
    }
  
    private string _castleAppearance = string.Empty;
    [ProtoMember(10, IsRequired = false, Name = @"castleAppearance", DataFormat = DataFormat.Default)]
    [DefaultValue("")]
    public string castleAppearance
    {
      get => _castleAppearance;
      set { _castleAppearance = value; }
    }
  
    /// <summary>
    /// The protection and scouting windows are each a start/end pair of separate ints, while
    /// extraBuildQueueEndTime has only an end.
    /// </summary>
    private int _protectStartTime;
    [ProtoMember(11, IsRequired = false, Name = @"protectStartTime", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int protectStartTime
    {
      get => _protectStartTime;
      set { _protectStartTime = value; }
    }
  
    private int _protectEndTime;
    [ProtoMember(12, IsRequired = false, Name = @"protectEndTime", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int protectEndTime
    {
      get => _protectEndTime;
      set { _protectEndTime = value; }
    }
  
    private int _antiScoutStartTime;
    [ProtoMember(13, IsRequired = false, Name = @"antiScoutStartTime", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int antiScoutStartTime
    {
      get => _antiScoutStartTime;
      set { _antiScoutStartTime = value; }
    }
  
    private int _antiScoutEndTime;
    [ProtoMember(14, IsRequired = false, Name = @"antiScoutEndTime", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int antiScoutEndTime
    {
      get => _antiScoutEndTime;
      set { _antiScoutEndTime = value; }
    }
  
    private int _extraBuildQueueEndTime;
    [ProtoMember(15, IsRequired = false, Name = @"extraBuildQueueEndTime", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int extraBuildQueueEndTime
    {
      get => _extraBuildQueueEndTime;
      set { _extraBuildQueueEndTime = value; }
    }

    /// <summary>
    /// Tags 16 and up need a two-byte field key: tag 16 with wire type 0 gives key 16 &lt;&lt; 3 =
    /// 128, which no longer fits in one varint byte. Tags 1 to 15 use one byte.
    /// </summary>
    private int _resourceProtectStartTime;
    [ProtoMember(16, IsRequired = false, Name = @"resourceProtectStartTime", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int resourceProtectStartTime
    {
      get => _resourceProtectStartTime;
      set { _resourceProtectStartTime = value; }
    }
    
    private int _resourceProtectEndTime;
    [ProtoMember(17, IsRequired = false, Name = @"resourceProtectEndTime", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int resourceProtectEndTime
    {
      get => _resourceProtectEndTime;
      set { _resourceProtectEndTime = value; }
    }
    private IExtension extensionObject;

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  [ProtoContract(Name = @"Building")]
  [Serializable]
  public class Building : IExtensible
  {
    /// <summary>
    /// Two queues, QUEUE_DEFAULT (0) and QUEUE_EXTRA (1); the trailing comma after the last member
    /// has no effect on values.
    /// </summary>
    [ProtoContract(Name = @"BuildingQueue")]
    public enum BuildingQueue
    {
            
      [ProtoEnum(Name = @"QUEUE_DEFAULT", Value = 0)]
      QUEUE_DEFAULT = 0,
            
      [ProtoEnum(Name = @"QUEUE_EXTRA", Value = 1)]
      QUEUE_EXTRA = 1,
    }

    
    /// <summary>
    /// Three states, 0 to 2. Building.state holds one of them, and the time fields below carry its
    /// window.
    /// </summary>
    [ProtoContract(Name = @"BuildingState")]
    public enum BuildingState
    {

      [ProtoEnum(Name = @"STATE_NORMAL", Value = 0)]
      STATE_NORMAL = 0,
            
      [ProtoEnum(Name = @"STATE_UPGRADING", Value = 1)]
      STATE_UPGRADING = 1,
            
      [ProtoEnum(Name = @"STATE_DESTROYING", Value = 2)]
      STATE_DESTROYING = 2
    }
  
    private int _id;
    [ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int id
    {
      get => _id;
      set { _id = value; }
    }
  
    /// <summary>
    /// id (int, tag 1) and bid (string, tag 2) are stored independently; nothing here derives one
    /// from the other.
    /// </summary>
    private string _bid = string.Empty;
    [ProtoMember(2, IsRequired = false, Name = @"bid", DataFormat = DataFormat.Default)]
    [DefaultValue("")]
    public string bid
    {
      get => _bid;
      set { _bid = value; }
    }
  
    private string _land = string.Empty;
    [ProtoMember(3, IsRequired = false, Name = @"land", DataFormat = DataFormat.Default)]
    [DefaultValue("")]
    public string land
    {
      get => _land;
      set { _land = value; }
    }
  
    private int _level;
    [ProtoMember(4, IsRequired = false, Name = @"level", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int level
    {
      get => _level;
      set { _level = value; }
    }
  
    /// <summary>
    /// Starts as STATE_NORMAL (0), equal to its DefaultValue, so a normal building omits tag 5 and
    /// reads back normal.
    /// </summary>
    private Building.BuildingState _state = Building.BuildingState.STATE_NORMAL;
    [ProtoMember(5, IsRequired = false, Name = @"state", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(Building.BuildingState.STATE_NORMAL)]
    public Building.BuildingState state
    {
      get => _state;
      set { _state = value; }
    }
  
    private int _stateStartTime;
    [ProtoMember(6, IsRequired = false, Name = @"stateStartTime", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int stateStartTime
    {
      get => _stateStartTime;
      set { _stateStartTime = value; }
    }
  
    private int _stateEndTime;
    [ProtoMember(7, IsRequired = false, Name = @"stateEndTime", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int stateEndTime
    {
      get => _stateEndTime;
      set { _stateEndTime = value; }
    }
  
    /// <summary>
    /// Stored next to stateEndTime under its own tag 8. The class never copies or compares the two.
    /// </summary>
    private int _originalEndTime;
    [ProtoMember(8, IsRequired = false, Name = @"originalEndTime", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int originalEndTime
    {
      get => _originalEndTime;
      set { _originalEndTime = value; }
    }
  
    private int _helpId;
    [ProtoMember(9, IsRequired = false, Name = @"helpId", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int helpId
    {
      get => _helpId;
      set { _helpId = value; }
    }
  
    /// <summary>
    /// Initialized to QUEUE_DEFAULT, which is also the DefaultValue; only QUEUE_EXTRA puts tag 10
    /// on the wire.
    /// </summary>
    private Building.BuildingQueue _queue = Building.BuildingQueue.QUEUE_DEFAULT;
    [ProtoMember(10, IsRequired = false, Name = @"queue", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(Building.BuildingQueue.QUEUE_DEFAULT)]
    public Building.BuildingQueue queue
    {
      get => _queue;
      set { _queue = value; }
    }
    private IExtension extensionObject;

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// Three ints only. buildingId is a plain int with no typed link to any Building instance, and
  /// nothing here checks that it matches one.
  /// </summary>
  [ProtoContract(Name = @"ResourceProduce")]
  [Serializable]
  public class ResourceProduce : IExtensible
  {
    private int _id;
    [ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int id
    {
      get => _id;
      set { _id = value; }
    }
  
    private int _buildingId;
    [ProtoMember(2, IsRequired = false, Name = @"buildingId", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int buildingId
    {
      get => _buildingId;
      set { _buildingId = value; }
    }
  
    private int _startTime;
    [ProtoMember(3, IsRequired = false, Name = @"startTime", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int startTime
    {
      get => _startTime;
      set { _startTime = value; }
    }
    private IExtension extensionObject;

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  [ProtoContract(Name = @"Soldier")]
  [Serializable]
  public class Soldier : IExtensible
  {
    private int _id;
    [ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int id
    {
      get => _id;
      set { _id = value; }
    }
  
    private string _sid = string.Empty;
    [ProtoMember(2, IsRequired = false, Name = @"sid", DataFormat = DataFormat.Default)]
    [DefaultValue("")]
    public string sid
    {
      get => _sid;
      set { _sid = value; }
    }
  
    /// <summary>
    /// count and woundedCount are separate ints under tags 3 and 4. Neither setter bounds them or
    /// relates one to the other.
    /// </summary>
    private int _count;
    [ProtoMember(3, IsRequired = false, Name = @"count", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int count
    {
      get => _count;
      set { _count = value; }
    }
  
    private int _woundedCount;
    [ProtoMember(4, IsRequired = false, Name = @"woundedCount", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int woundedCount
    {
      get => _woundedCount;
      set { _woundedCount = value; }
    }
    private IExtension extensionObject;

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// Shares field names with Building (stateStartTime, stateEndTime, originalEndTime) but puts them
  /// at tags 6 to 8 after four other fields.
  /// </summary>
  [ProtoContract(Name = @"SoldierRecruit")]
  [Serializable]
  public class SoldierRecruit : IExtensible
  {
    private int _id;
    [ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int id
    {
      get => _id;
      set { _id = value; }
    }
  
    private int _buildingId;
    [ProtoMember(2, IsRequired = false, Name = @"buildingId", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int buildingId
    {
      get => _buildingId;
      set { _buildingId = value; }
    }

    private string _sid = string.Empty;
    [ProtoMember(3, IsRequired = false, Name = @"sid", DataFormat = DataFormat.Default)]
    [DefaultValue("")]
    public string sid
    {
      get => _sid;
      set { _sid = value; }
    }

    private int _count;
    [ProtoMember(4, IsRequired = false, Name = @"count", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int count
    {
      get => _count;
      set { _count = value; }
    }
  
    /// <summary>
    /// Tag 6 follows tag 4 with no member on 5, so a tag 5 field in incoming bytes binds to no
    /// member and is held in the extension store instead.
    /// </summary>
    private int _stateStartTime;
    [ProtoMember(6, IsRequired = false, Name = @"stateStartTime", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int stateStartTime
    {
      get => _stateStartTime;
      set { _stateStartTime = value; }
    }
  
    private int _stateEndTime;
    [ProtoMember(7, IsRequired = false, Name = @"stateEndTime", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int stateEndTime
    {
      get => _stateEndTime;
      set { _stateEndTime = value; }
    }
  
    private int _originalEndTime;
    [ProtoMember(8, IsRequired = false, Name = @"originalEndTime", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int originalEndTime
    {
      get => _originalEndTime;
      set { _originalEndTime = value; }
    }

    /// <summary>
    /// Same unknown-field store as the other classes, created on demand through the method below.
    /// </summary>
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// Tags here are 1 to 5 in order, with the time fields at 3 to 5 rather than the 6 to 8 used in
  /// SoldierRecruit.
  /// </summary>
  [ProtoContract(Name = @"SoldierHeal")]
  [Serializable]
  public class SoldierHeal : IExtensible {
    private int _id;
    [ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int id
    {
      get => _id;
      set { _id = value; }
    }
  
    /// <summary>
    /// All healed soldiers travel in this one string at tag 2; this class does not parse or split
    /// it.
    /// </summary>
    private string _soldiers = string.Empty;
    [ProtoMember(2, IsRequired = false, Name = @"soldiers", DataFormat = DataFormat.Default)]
    [DefaultValue("")]
    public string soldiers
    {
      get => _soldiers;
      set { _soldiers = value; }
    }
  
    private int _stateStartTime;
    [ProtoMember(3, IsRequired = false, Name = @"stateStartTime", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int stateStartTime
    {
      get => _stateStartTime;
      set { _stateStartTime = value; }
    }
  
    private int _stateEndTime;
    [ProtoMember(4, IsRequired = false, Name = @"stateEndTime", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int stateEndTime
    {
      get => _stateEndTime;
      set { _stateEndTime = value; }
    }
  
    private int _originalEndTime;
    [ProtoMember(5, IsRequired = false, Name = @"originalEndTime", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int originalEndTime
    {
      get => _originalEndTime;
      set { _originalEndTime = value; }
    }
    private IExtension extensionObject;

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}
