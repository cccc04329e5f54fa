/*
 * Declares protobuf-net message contracts: plain data classes whose public properties map to
 * numbered protobuf fields, with no logic beyond storing values. A ProtoBuf serializer reads and
 * writes them by tag number, and the Name strings only label messages and fields. Only tag numbers
 * and wire formats must stay stable for encoded data to round-trip. Each class keeps one backing
 * field per property, initialized to the value its DefaultValue attribute declares, so
 * protobuf-net can omit fields equal to that value on write and restore them from the initializer
 * on read. Every class also holds an extension object where the serializer keeps fields whose tags
 * the class does not declare.
 */
namespace nornera.proto {

  /// <summary>
  /// Pairs an integer id with an officer role from the nested enum. With both fields at their
  /// defaults (id 0, role COMMANDER), the message encodes to zero bytes, because protobuf-net
  /// writes neither field.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UserOfficerApply")]
  public class UserOfficerApply : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Initialized to COMMANDER (1) to match the DefaultValue on unionOfficer. If the two differed,
    /// a role equal to the DefaultValue would be skipped on write and then read back as whatever
    /// this initializer holds. default(UnionOfficer) would be 0, which no member of the enum names.
    /// </summary>
    private UserOfficerApply.UnionOfficer _unionOfficer = UserOfficerApply.UnionOfficer.UNION_OFFICER_COMMANDER;
  
    private int _id = default(int);
    /// <summary>
    /// Tag 1, varint wire type. TwosComplement writes the plain varint of the value, so id 300
    /// encodes as key byte 0x08 followed by 0xAC 0x02. A negative id takes ten bytes, because it is
    /// sign-extended to 64 bits before encoding.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    /// <summary>
    /// Tag 2 carries the enum's numeric value as a varint. For example, DIPLOMAT is written as key
    /// 0x10 then 0x03, while COMMANDER is not written at all because it equals the declared
    /// default.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"unionOfficer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(UserOfficerApply.UnionOfficer.UNION_OFFICER_COMMANDER)]
    public UserOfficerApply.UnionOfficer unionOfficer
    {
      get { return _unionOfficer; }
      set { _unionOfficer = value; }
    }
    
    /// <summary>
    /// Wire numbers run from 1 to 4 and equal the C# constants. Each ProtoEnum Value must stay
    /// equal to its constant, or the number written for a role would no longer decode to the same
    /// member.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"UnionOfficer")]
    public enum UnionOfficer
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"UNION_OFFICER_COMMANDER", Value=1)]
      UNION_OFFICER_COMMANDER = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"UNION_OFFICER_INSTRUCTOR", Value=2)]
      UNION_OFFICER_INSTRUCTOR = 2,
            
      [global::ProtoBuf.ProtoEnum(Name=@"UNION_OFFICER_DIPLOMAT", Value=3)]
      UNION_OFFICER_DIPLOMAT = 3,
            
      [global::ProtoBuf.ProtoEnum(Name=@"UNION_OFFICER_RECRUITER", Value=4)]
      UNION_OFFICER_RECRUITER = 4
    }
  
    /// <summary>
    /// Holds fields the contract does not declare. It stays null until protobuf-net asks for it
    /// with createIfMissing true, so an instance that never receives unknown fields carries no
    /// extra object.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Explicit interface implementation, so it is callable only through an IExtensible reference.
    /// It delegates to Extensible.GetExtensionObject, which creates the extension in the field
    /// passed by ref when asked to, and otherwise returns the current value, which may be null.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// One string and four numeric fields at tags 1 to 5. The string is length-delimited, for example
  /// stage "ab" as 0x0A 0x02 followed by its two bytes, while the numeric fields are varints.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UserChallengeLog")]
  public class UserChallengeLog : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Strings start as string.Empty rather than null. The setters do no null check, so a null
    /// assigned to a property is returned by its getter as-is.
    /// </summary>
    private string _stage = string.Empty;
    private int _afkStartTime = default(int);
    private int _afkExp = default(int);
    private int _afkHeroSoul = default(int);
    /// <summary>
    /// The only 64-bit field in this class. Under TwosComplement a long uses the same varint
    /// encoding as an int, so small values cost the same bytes and only the range differs.
    /// </summary>
    private long _afkCrystal = default(long);
  
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"stage", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string stage
    {
      get { return _stage; }
      set { _stage = value; }
    }
    /// <summary>
    /// Stored as a 32-bit int with no range or unit check; whatever the setter receives is
    /// serialized unchanged.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"afkStartTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int afkStartTime
    {
      get { return _afkStartTime; }
      set { _afkStartTime = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"afkExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int afkExp
    {
      get { return _afkExp; }
      set { _afkExp = value; }
    }
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"afkHeroSoul", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int afkHeroSoul
    {
      get { return _afkHeroSoul; }
      set { _afkHeroSoul = value; }
    }
    /// <summary>
    /// Tag 5 varint: key (5 &lt;&lt; 3) | 0 = 0x28. A crystal value of 0 is omitted, matching the
    /// DefaultValue of default(long).
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"afkCrystal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long afkCrystal
    {
      get { return _afkCrystal; }
      set { _afkCrystal = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Seven numeric fields: five 64-bit amounts at tags 1 to 5 and two 32-bit counts at tags 6 and
  /// 7. All default to 0, so only non-zero values reach the wire. A message where only iron is 50
  /// encodes as 0x18 0x32.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ReliefResource")]
  public class ReliefResource : global::ProtoBuf.IExtensible {
    private long _wood = default(long);
    private long _rock = default(long);
    private long _iron = default(long);
    private long _food = default(long);
    private long _crystal = default(long);
    /// <summary>
    /// Widening this field or trainSpeedupNumber to long keeps the same varint encoding under
    /// TwosComplement, so existing encoded data still decodes.
    /// </summary>
    private int _healSpeedupNumber = default(int);
    private int _trainSpeedupNumber = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"wood", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long wood
    {
      get { return _wood; }
      set { _wood = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"rock", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long rock
    {
      get { return _rock; }
      set { _rock = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"iron", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long iron
    {
      get { return _iron; }
      set { _iron = value; }
    }
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"food", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long food
    {
      get { return _food; }
      set { _food = value; }
    }
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"crystal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long crystal
    {
      get { return _crystal; }
      set { _crystal = value; }
    }
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"healSpeedupNumber", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int healSpeedupNumber
    {
      get { return _healSpeedupNumber; }
      set { _healSpeedupNumber = value; }
    }
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"trainSpeedupNumber", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int trainSpeedupNumber
    {
      get { return _trainSpeedupNumber; }
      set { _trainSpeedupNumber = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Sixteen fields at tags 1 to 16, mixing strings, ints and one bool. The class neither parses
  /// nor checks the string fields; it only stores and transfers them as text.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UserPersonalData")]
  public class UserPersonalData : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Each backing field below starts at the value named by its property's DefaultValue attribute.
    /// Keep each pair in step when changing either one, or values equal to the attribute will not
    /// survive a round trip.
    /// </summary>
    private string _onlineThingId = string.Empty;
    private int _onlineThingNumber = default(int);
    private int _onlineReceiveTime = default(int);
    private int _onlineReceiveNumber = default(int);
    private string _wheelGroup = string.Empty;
    private string _wheelItems = string.Empty;
    private string _wheelGotItems = string.Empty;
    private string _wheelRefreshDay = string.Empty;
    private int _wheelRefreshTimes = default(int);
    private bool _wheelFreePlayed = default(bool);
    private string _signDay = string.Empty;
    private string _signRound = string.Empty;
    private int _signDays = default(int);
    private int _monthCardLeftDays = default(int);
    private string _monthCardDay = string.Empty;
    private string _monthDailyAwards = string.Empty;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"onlineThingId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string onlineThingId
    {
      get { return _onlineThingId; }
      set { _onlineThingId = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"onlineThingNumber", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int onlineThingNumber
    {
      get { return _onlineThingNumber; }
      set { _onlineThingNumber = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"onlineReceiveTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int onlineReceiveTime
    {
      get { return _onlineReceiveTime; }
      set { _onlineReceiveTime = value; }
    }
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"onlineReceiveNumber", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int onlineReceiveNumber
    {
      get { return _onlineReceiveNumber; }
      set { _onlineReceiveNumber = value; }
    }
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"wheelGroup", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string wheelGroup
    {
      get { return _wheelGroup; }
      set { _wheelGroup = value; }
    }
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"wheelItems", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string wheelItems
    {
      get { return _wheelItems; }
      set { _wheelItems = value; }
    }
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"wheelGotItems", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string wheelGotItems
    {
      get { return _wheelGotItems; }
      set { _wheelGotItems = value; }
    }
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"wheelRefreshDay", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string wheelRefreshDay
    {
      get { return _wheelRefreshDay; }
      set { _wheelRefreshDay = value; }
    }
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"wheelRefreshTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int wheelRefreshTimes
    {
      get { return _wheelRefreshTimes; }
      set { _wheelRefreshTimes = value; }
    }
    /// <summary>
    /// Bool with DataFormat.Default is a varint of 0 or 1. Because the default is false, this field
    /// appears on the wire only when true, as key 0x50 followed by 0x01.
    /// </summary>
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"wheelFreePlayed", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool wheelFreePlayed
    {
      get { return _wheelFreePlayed; }
      set { _wheelFreePlayed = value; }
    }
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"signDay", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string signDay
    {
      get { return _signDay; }
      set { _signDay = value; }
    }
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"signRound", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string signRound
    {
      get { return _signRound; }
      set { _signRound = value; }
    }
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"signDays", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int signDays
    {
      get { return _signDays; }
      set { _signDays = value; }
    }
    /// <summary>
    /// A plain int with no lower bound; the class accepts and serializes negative counts like any
    /// other value, each costing ten bytes as a varint.
    /// </summary>
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"monthCardLeftDays", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int monthCardLeftDays
    {
      get { return _monthCardLeftDays; }
      set { _monthCardLeftDays = value; }
    }
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"monthCardDay", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string monthCardDay
    {
      get { return _monthCardDay; }
      set { _monthCardDay = value; }
    }
    /// <summary>
    /// Tag 16 is the first tag whose key needs two bytes: (16 &lt;&lt; 3) | 2 = 130 encodes as 0x82
    /// 0x01. Tags 1 to 15 fit their key into one byte.
    /// </summary>
    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"monthDailyAwards", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string monthDailyAwards
    {
      get { return _monthDailyAwards; }
      set { _monthDailyAwards = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Tags follow the property order (id 1, eventId 2, point 3, awards 4, castleLevel 5), not the
  /// order of the backing fields above them. protobuf-net matches fields by tag, so declaration
  /// order does not affect decoding.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UserPointEvent")]
  public class UserPointEvent : global::ProtoBuf.IExtensible {
    private string _awards = string.Empty;
  
    private int _id = default(int);
    private int _eventId = default(int);
    private int _point = default(int);
    private int _castleLevel = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"eventId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int eventId
    {
      get { return _eventId; }
      set { _eventId = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int point
    {
      get { return _point; }
      set { _point = value; }
    }
    /// <summary>
    /// The only string in this class. It defaults to empty, so a point event without awards
    /// serializes only its non-zero numeric fields.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"awards", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string awards
    {
      get { return _awards; }
      set { _awards = value; }
    }
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"castleLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int castleLevel
    {
      get { return _castleLevel; }
      set { _castleLevel = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Two flags and a string. A fresh instance (false, false, empty) serializes to zero bytes, and
  /// decoding zero bytes yields an instance equal to a fresh one, so a reader cannot tell an absent
  /// field from a default one.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DailyLog")]
  public class DailyLog : global::ProtoBuf.IExtensible {
    private bool _nobilityReward = default(bool);
    private bool _worship = default(bool);
    private string _recordDay = string.Empty;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"nobilityReward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool nobilityReward
    {
      get { return _nobilityReward; }
      set { _nobilityReward = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"worship", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool worship
    {
      get { return _worship; }
      set { _worship = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"recordDay", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string recordDay
    {
      get { return _recordDay; }
      set { _recordDay = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// id, heroId and dragonId are stored as plain ints with no checks. name and soldiers are strings
  /// the class keeps without parsing, at tags 2 and 5 between the ints.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BattalionSaver")]
  public class BattalionSaver : global::ProtoBuf.IExtensible {
    private string _name = string.Empty;
    private string _soldiers = string.Empty;
  
    private int _id = default(int);
    private int _heroId = default(int);
    /// <summary>
    /// Tag 4 varint. A dragonId of 0 is the default and is therefore not written, so a decoded 0
    /// means either an explicit 0 or no value sent.
    /// </summary>
    private int _dragonId = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"heroId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int heroId
    {
      get { return _heroId; }
      set { _heroId = value; }
    }
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"dragonId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int dragonId
    {
      get { return _dragonId; }
      set { _dragonId = value; }
    }
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"soldiers", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string soldiers
    {
      get { return _soldiers; }
      set { _soldiers = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// An int at tag 1 and a string at tag 2. NotificationDisabled uses the same layout, so equal
  /// values encode to identical bytes, and the bytes alone do not say which contract they belong
  /// to.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UserVassalTitle")]
  public class UserVassalTitle : global::ProtoBuf.IExtensible {
    private string _tid = string.Empty;
  
    private int _id = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"tid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string tid
    {
      get { return _tid; }
      set { _tid = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Five fields: strings at tags 2 and 4 and ints at tags 1, 3 and 5, so the encoded order
  /// interleaves the two kinds.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UserUnionGift")]
  public class UserUnionGift : global::ProtoBuf.IExtensible {
    private string _gid = string.Empty;
    private string _thingId = string.Empty;
  
    private int _id = default(int);
    /// <summary>
    /// A plain 32-bit int; nothing in this class compares it against a clock or clears the gift
    /// when it passes.
    /// </summary>
    private int _expiredTime = default(int);
    private int _thingNumber = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"gid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string gid
    {
      get { return _gid; }
      set { _gid = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"expiredTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int expiredTime
    {
      get { return _expiredTime; }
      set { _expiredTime = value; }
    }
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"thingId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string thingId
    {
      get { return _thingId; }
      set { _thingId = value; }
    }
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"thingNumber", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int thingNumber
    {
      get { return _thingNumber; }
      set { _thingNumber = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Here the enum property is declared after the string: guideId uses tag 2 and type uses tag 3,
  /// so the encoded order is id, guideId, type.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Guide")]
  public class Guide : global::ProtoBuf.IExtensible {
    private int _id = default(int);
    /// <summary>
    /// Initialized to TYPE_NOVICE (0), which equals both default(GuideType) and the DefaultValue on
    /// type. A novice guide therefore omits tag 3, while a trigger guide writes key 0x18 then 0x01.
    /// </summary>
    private Guide.GuideType _type = Guide.GuideType.TYPE_NOVICE;
    private string _guideId = string.Empty;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"guideId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string guideId
    {
      get { return _guideId; }
      set { _guideId = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(Guide.GuideType.TYPE_NOVICE)]
    public Guide.GuideType type
    {
      get { return _type; }
      set { _type = value; }
    }
    /// <summary>
    /// Sits before the nested enum here and after it in UserOfficerApply; member position within a
    /// class has no effect on serialization.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    
    /// <summary>
    /// Zero is a named member here, so a type field that was never set still holds a valid member,
    /// unlike UserOfficerApply.UnionOfficer, whose members start at 1.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"GuideType")]
    public enum GuideType
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"TYPE_NOVICE", Value=0)]
      TYPE_NOVICE = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"TYPE_TRIGGER", Value=1)]
      TYPE_TRIGGER = 1
    }
  
  }
  
  /// <summary>
  /// Same layout as UserVassalTitle: an int id at tag 1 and a string nid at tag 2, both omitted
  /// when at their defaults.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"NotificationDisabled")]
  public class NotificationDisabled : global::ProtoBuf.IExtensible {
    private string _nid = string.Empty;
  
    private int _id = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"nid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string nid
    {
      get { return _nid; }
      set { _nid = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// An int id at tag 1 plus two string identifiers at tags 2 and 3. With both strings empty, only
  /// a non-zero id is written.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"EventAwardLog")]
  public class EventAwardLog : global::ProtoBuf.IExtensible {
    private string _eid = string.Empty;
    private string _awardId = string.Empty;
  
    private int _id = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"eid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string eid
    {
      get { return _eid; }
      set { _eid = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"awardId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string awardId
    {
      get { return _awardId; }
      set { _awardId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Four independent flags at tags 1 to 4, all false by default. Only true flags reach the wire,
  /// so setting a flag back to false and re-serializing drops it rather than writing an explicit
  /// false.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UserFirstLog")]
  public class UserFirstLog : global::ProtoBuf.IExtensible {
    private bool _enterUnion = default(bool);
    private bool _purchaseCastleFund = default(bool);
    private bool _score = default(bool);
    private bool _bindingAccount = default(bool);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"enterUnion", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool enterUnion
    {
      get { return _enterUnion; }
      set { _enterUnion = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"purchaseCastleFund", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool purchaseCastleFund
    {
      get { return _purchaseCastleFund; }
      set { _purchaseCastleFund = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"score", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool score
    {
      get { return _score; }
      set { _score = value; }
    }
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"bindingAccount", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool bindingAccount
    {
      get { return _bindingAccount; }
      set { _bindingAccount = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Declares no members of its own. Any field decoded into it is kept in the extension object and
  /// written back out from there on serialize.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"OnDemandCustomData")]
  public class OnDemandCustomData : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Same empty shape as OnDemandCustomData under a different contract name. The two encode
  /// identically, and the Name matters only where message names are used, such as schema output.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"OnDemandCustomListData")]
  public class OnDemandCustomListData : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
