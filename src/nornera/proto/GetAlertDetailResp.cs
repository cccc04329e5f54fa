/*
 * Reply message describing one alert in detail. It holds a required RetCode, optional scalar
 * fields about the sender, its leader, hero, dragon, alliance and positions, and two repeated
 * lists: UserBuff entries and SoldierInfo entries. The nested AlertType enum classifies the alert,
 * and the nested SoldierInfo message pairs a soldier id string with a count. Scalars at their
 * defaults are skipped on write. Lists are appended to while reading, and unknown fields on either
 * class survive a round trip through their own extension stores.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetAlertDetailResp")]
  public class GetAlertDetailResp : global::ProtoBuf.IExtensible
  {
    public GetAlertDetailResp() {}

    /// <summary>
    /// Required, so tag 1 is always written even when the code is the enum's zero value.
    /// </summary>
    private RetCode _code;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public RetCode code
    {
      get { return _code; }
      set { _code = value; }
    }
    /// <summary>
    /// Tag 2. A false value is not sent.
    /// </summary>
    private bool _accurate;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"accurate", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool accurate
    {
      get { return _accurate; }
      set { _accurate = value; }
    }
    /// <summary>
    /// Read-only list, so callers fill or clear it in place and cannot replace it. The deserializer
    /// adds each incoming UserBuff to this same instance. An empty list writes nothing for tag 3.
    /// </summary>
    private readonly global::System.Collections.Generic.List<UserBuff> _buffs = new global::System.Collections.Generic.List<UserBuff>();
    [global::ProtoBuf.ProtoMember(3, Name=@"buffs", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<UserBuff> buffs
    {
      get { return _buffs; }
    }
    /// <summary>
    /// The dragon fields at tags 4 and 5 default to "" and 0. A reply that carries no dragon data
    /// therefore leaves them at those values.
    /// </summary>
    private string _dragonId = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"dragonId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string dragonId
    {
      get { return _dragonId; }
      set { _dragonId = value; }
    }
    /// <summary>
    /// Omitted when 0, so a dragon level of 0 and an absent level read the same.
    /// </summary>
    private int _dragonLevel;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"dragonLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int dragonLevel
    {
      get { return _dragonLevel; }
      set { _dragonLevel = value; }
    }
    private string _heroId = "";
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"heroId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string heroId
    {
      get { return _heroId; }
      set { _heroId = value; }
    }
    private int _heroLevel;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"heroLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int heroLevel
    {
      get { return _heroLevel; }
      set { _heroLevel = value; }
    }
    private int _heroStar;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"heroStar", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int heroStar
    {
      get { return _heroStar; }
      set { _heroStar = value; }
    }
    private string _leader = "";
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"leader", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string leader
    {
      get { return _leader; }
      set { _leader = value; }
    }
    /// <summary>
    /// Tags 9 through 11 are independent optional strings, each skipped when empty.
    /// </summary>
    private string _lockedFigure = "";
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"lockedFigure", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string lockedFigure
    {
      get { return _lockedFigure; }
      set { _lockedFigure = value; }
    }
    private string _resource = "";
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"resource", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string resource
    {
      get { return _resource; }
      set { _resource = value; }
    }
    /// <summary>
    /// Tag 12. False is the default and is not written.
    /// </summary>
    private bool _showDragon;
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"showDragon", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool showDragon
    {
      get { return _showDragon; }
      set { _showDragon = value; }
    }
    /// <summary>
    /// Holds the nested SoldierInfo messages. It is filled through the getter like the buff list,
    /// so one entry is added per occurrence of tag 13 in the payload.
    /// </summary>
    private readonly global::System.Collections.Generic.List<SoldierInfo> _soldiers = new global::System.Collections.Generic.List<SoldierInfo>();
    [global::ProtoBuf.ProtoMember(13, Name=@"soldiers", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<SoldierInfo> soldiers
    {
      get { return _soldiers; }
    }
    /// <summary>
    /// Target and source positions at tags 14 and 20 are each a single int, written as plain
    /// varints and omitted when 0.
    /// </summary>
    private int _targetXY;
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"targetXY", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int targetXY
    {
      get { return _targetXY; }
      set { _targetXY = value; }
    }
    /// <summary>
    /// The default is ATTACK (0). An ATTACK alert is therefore never written, and a reader that
    /// finds no tag 15 reports ATTACK.
    /// </summary>
    private AlertType _type;
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(AlertType))]
    public AlertType type
    {
      get { return _type; }
      set { _type = value; }
    }
    /// <summary>
    /// Tag 16, skipped when 0.
    /// </summary>
    private int _uid;
    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int uid
    {
      get { return _uid; }
      set { _uid = value; }
    }
    /// <summary>
    /// Alliance id and tag at 17 and 18 are separate optional fields. Either can be present without
    /// the other.
    /// </summary>
    private int _unionId;
    [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"unionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int unionId
    {
      get { return _unionId; }
      set { _unionId = value; }
    }
    private string _unionTag = "";
    [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"unionTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string unionTag
    {
      get { return _unionTag; }
      set { _unionTag = value; }
    }
    private string _userName = "";
    [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"userName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string userName
    {
      get { return _userName; }
      set { _userName = value; }
    }
    /// <summary>
    /// Tag 20. This property name keeps its capital letters on the wire.
    /// </summary>
    private int _XY;
    [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"XY", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int XY
    {
      get { return _XY; }
      set { _XY = value; }
    }
    /// <summary>
    /// Wire values run 0 through 6. The numeric values, not the member names, are what is encoded,
    /// so renaming members keeps compatibility while renumbering them does not.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"AlertType")]
    public enum AlertType
    {
      [global::ProtoBuf.ProtoEnum(Name=@"ATTACK", Value=0)]
      ATTACK = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"CONFLICT", Value=1)]
      CONFLICT = 1,
      [global::ProtoBuf.ProtoEnum(Name=@"RALLY", Value=2)]
      RALLY = 2,
      [global::ProtoBuf.ProtoEnum(Name=@"RALLY_MARCH", Value=3)]
      RALLY_MARCH = 3,
      [global::ProtoBuf.ProtoEnum(Name=@"REINFORCE", Value=4)]
      REINFORCE = 4,
      [global::ProtoBuf.ProtoEnum(Name=@"SCOUT", Value=5)]
      SCOUT = 5,
      [global::ProtoBuf.ProtoEnum(Name=@"TRANSPORT", Value=6)]
      TRANSPORT = 6,
    }
    /// <summary>
    /// Nested message used only by the soldiers list. It has its own tag numbering starting at 1
    /// and its own extension store.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SoldierInfo")]
    public class SoldierInfo : global::ProtoBuf.IExtensible
    {
      public SoldierInfo() {}

      /// <summary>
      /// Empty by default, and not written when empty.
      /// </summary>
      private string _sid = "";
      [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"sid", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue("")]
      public string sid
      {
        get { return _sid; }
        set { _sid = value; }
      }
      /// <summary>
      /// A count of 0 is skipped. For example, an entry with sid set and number 0 encodes only tag
      /// 1.
      /// </summary>
      private int _number;
      [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(int))]
      public int number
      {
        get { return _number; }
        set { _number = value; }
      }
      /// <summary>
      /// Unknown fields found inside a SoldierInfo entry are kept here, separate from the outer
      /// message's store.
      /// </summary>
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    /// <summary>
    /// Created lazily by the library when createIfMissing is true. It holds unrecognized fields of
    /// the outer reply.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
