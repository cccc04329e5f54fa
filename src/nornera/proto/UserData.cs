/*
 * Bundles nineteen optional nested protobuf-net messages in fields 1 to 19, each null until
 * assigned, so a sender fills in only the parts it wants to carry and the rest cost nothing on the
 * wire. Every property is a plain reference holder with no validation or cross-field checks, so
 * any mix of parts may be set. Each part is written length-prefixed in field-number order. Unknown
 * fields from the stream are preserved through the extension object.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UserData")]
  public partial class UserData : global::ProtoBuf.IExtensible
  {
    public UserData() {}
    
    /// <summary>
    /// A null field is skipped on write, and when field 1 is absent from the input the null
    /// initializer stays, so a reader should test for null before using it.
    /// </summary>
    private global::nornera.proto.User _user = null;
    /// <summary>
    /// Sub-messages use DataFormat.Default, which protobuf-net writes as wire type 2: a tag, a
    /// varint byte length, then the nested bytes. For field 1 the tag is (1 &lt;&lt; 3) | 2 = 0x0A.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"user", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::nornera.proto.User user
    {
      get { return _user; }
      // The setter stores the reference as given, so changes made afterwards to the assigned
      // object are seen here and in whatever is serialized next.
      set { _user = value; }
    }
    private global::nornera.proto.UserResource _userResource = null;
    /// <summary>
    /// If the stream holds this field more than once, protobuf rules merge the later occurrence
    /// into the object already read instead of replacing it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"userResource", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::nornera.proto.UserResource userResource
    {
      get { return _userResource; }
      set { _userResource = value; }
    }
    private global::nornera.proto.UserRole _userRole = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"userRole", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::nornera.proto.UserRole userRole
    {
      get { return _userRole; }
      set { _userRole = value; }
    }
    private global::nornera.proto.City _city = null;
    /// <summary>
    /// Field 4 has the tag (4 &lt;&lt; 3) | 2 = 34, or 0x22, and tags stay one byte up to field 15.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"city", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::nornera.proto.City city
    {
      get { return _city; }
      set { _city = value; }
    }
    private global::nornera.proto.UserPower _userPower = null;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"userPower", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::nornera.proto.UserPower userPower
    {
      get { return _userPower; }
      set { _userPower = value; }
    }
    private global::nornera.proto.HeroCallLog _heroCallLog = null;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"heroCallLog", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::nornera.proto.HeroCallLog heroCallLog
    {
      get { return _heroCallLog; }
      set { _heroCallLog = value; }
    }
    private global::nornera.proto.EvilDragonLog _evilDragonLog = null;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"evilDragonLog", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::nornera.proto.EvilDragonLog evilDragonLog
    {
      get { return _evilDragonLog; }
      set { _evilDragonLog = value; }
    }
    private global::nornera.proto.MarketRefreshLog _marketRefreshLog = null;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"marketRefreshLog", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::nornera.proto.MarketRefreshLog marketRefreshLog
    {
      get { return _marketRefreshLog; }
      set { _marketRefreshLog = value; }
    }
    private global::nornera.proto.WallState _wallState = null;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"wallState", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::nornera.proto.WallState wallState
    {
      get { return _wallState; }
      set { _wallState = value; }
    }
    private global::nornera.proto.AlertFilter _alertFilter = null;
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"alertFilter", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::nornera.proto.AlertFilter alertFilter
    {
      get { return _alertFilter; }
      set { _alertFilter = value; }
    }
    private global::nornera.proto.UserDonationLog _userDonationLog = null;
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"userDonationLog", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::nornera.proto.UserDonationLog userDonationLog
    {
      get { return _userDonationLog; }
      set { _userDonationLog = value; }
    }
    private global::nornera.proto.TaskRefreshLog _taskRefreshLog = null;
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"taskRefreshLog", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::nornera.proto.TaskRefreshLog taskRefreshLog
    {
      get { return _taskRefreshLog; }
      set { _taskRefreshLog = value; }
    }
    private global::nornera.proto.UserHelpLog _userHelpLog = null;
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"userHelpLog", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::nornera.proto.UserHelpLog userHelpLog
    {
      get { return _userHelpLog; }
      set { _userHelpLog = value; }
    }
    private global::nornera.proto.UserChallengeLog _userChallengeLog = null;
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"userChallengeLog", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::nornera.proto.UserChallengeLog userChallengeLog
    {
      get { return _userChallengeLog; }
      set { _userChallengeLog = value; }
    }
    private global::nornera.proto.UserDataStatistics _userDataStatistics = null;
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"userDataStatistics", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::nornera.proto.UserDataStatistics userDataStatistics
    {
      get { return _userDataStatistics; }
      set { _userDataStatistics = value; }
    }
    private global::nornera.proto.ReliefResource _reliefResource = null;
    /// <summary>
    /// From this field on, the tag needs two bytes: (16 &lt;&lt; 3) | 2 = 130 is over 127, so it is
    /// written as the varint 0x82 0x01, and fields 16 to 19 each pay one extra byte when present.
    /// </summary>
    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"reliefResource", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::nornera.proto.ReliefResource reliefResource
    {
      get { return _reliefResource; }
      set { _reliefResource = value; }
    }
    private global::nornera.proto.UserPersonalData _userPersonalData = null;
    [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"userPersonalData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::nornera.proto.UserPersonalData userPersonalData
    {
      get { return _userPersonalData; }
      set { _userPersonalData = value; }
    }
    private global::nornera.proto.DailyLog _dailyLog = null;
    [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"dailyLog", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::nornera.proto.DailyLog dailyLog
    {
      get { return _dailyLog; }
      set { _dailyLog = value; }
    }
    private global::nornera.proto.UserFirstLog _userFirstLog = null;
    /// <summary>
    /// Field 19 is the last number used. A new part should take a fresh number above it, because
    /// reusing one would make older readers parse the new bytes as the old type.
    /// </summary>
    [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"userFirstLog", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::nornera.proto.UserFirstLog userFirstLog
    {
      get { return _userFirstLog; }
      set { _userFirstLog = value; }
    }
    /// <summary>
    /// Stores fields whose numbers this class does not declare, created only when first needed, so
    /// such data is not lost when this object is serialized again.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Implemented explicitly, so it is reachable only through an IExtensible reference.
    /// protobuf-net passes createIfMissing true when it must store unknown data; with false and
    /// nothing stored, the call returns null.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
