/*
 * Wire record describing one reinforcement entry with thirteen optional fields under tags 1 to 13.
 * Fields 1 to 8 describe the reinforcing side and its counts. Fields 9 to 13 describe the
 * initiating side under an "initiate" prefix. Integers go out as plain varints and strings as
 * length-prefixed UTF-8. Any field equal to its default, 0 or an empty string, is left off the
 * wire, and an absent field reads back as that default.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ReinforceTaskData")]
  public class ReinforceTaskData : global::ProtoBuf.IExtensible
  {
    public ReinforceTaskData() {}

    private int _reinforceId;
    /// <summary>
    /// Tag 1. Zero is omitted.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"reinforceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int reinforceId
    {
      get { return _reinforceId; }
      set { _reinforceId = value; }
    }
    private int _uid;
    /// <summary>
    /// Tag 2. As with the other ints, a negative value costs ten bytes on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int uid
    {
      get { return _uid; }
      set { _uid = value; }
    }
    private string _userName = "";
    /// <summary>
    /// Tag 3. An empty name is not written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"userName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string userName
    {
      get { return _userName; }
      set { _userName = value; }
    }
    private string _leader = "";
    /// <summary>
    /// Tag 4. It is written as a string and never parsed by this class.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"leader", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string leader
    {
      get { return _leader; }
      set { _leader = value; }
    }
    private string _lockedFigure = "";
    /// <summary>
    /// Tag 5. This is the counterpart of initiateLockedFigure at tag 12.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"lockedFigure", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string lockedFigure
    {
      get { return _lockedFigure; }
      set { _lockedFigure = value; }
    }
    private int _reinforce;
    /// <summary>
    /// Tag 6. This class does not check it against maxReinforce, so any int passes through
    /// unchanged, including values above the maximum.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"reinforce", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int reinforce
    {
      get { return _reinforce; }
      set { _reinforce = value; }
    }
    private int _maxReinforce;
    /// <summary>
    /// Tag 7. A maximum of 0 is omitted and reads back as 0, the same as unset.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"maxReinforce", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int maxReinforce
    {
      get { return _maxReinforce; }
      set { _maxReinforce = value; }
    }
    private int _targetMapType;
    /// <summary>
    /// Tag 8. It is an int rather than an enum, so no set of allowed values is enforced here.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"targetMapType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int targetMapType
    {
      get { return _targetMapType; }
      set { _targetMapType = value; }
    }
    private string _initiateName = "";
    /// <summary>
    /// Tag 9. It starts the initiating-side fields that mirror userName, leader and lockedFigure.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"initiateName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string initiateName
    {
      get { return _initiateName; }
      set { _initiateName = value; }
    }
    private string _initiateTag = "";
    /// <summary>
    /// Tag 10. An empty tag is left off the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"initiateTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string initiateTag
    {
      get { return _initiateTag; }
      set { _initiateTag = value; }
    }
    private string _initiateLeader = "";
    /// <summary>
    /// Tag 11. This mirrors leader on the initiating side.
    /// </summary>
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"initiateLeader", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string initiateLeader
    {
      get { return _initiateLeader; }
      set { _initiateLeader = value; }
    }
    private string _initiateLockedFigure = "";
    /// <summary>
    /// Tag 12. This mirrors lockedFigure.
    /// </summary>
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"initiateLockedFigure", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string initiateLockedFigure
    {
      get { return _initiateLockedFigure; }
      set { _initiateLockedFigure = value; }
    }
    private int _initiateXy;
    /// <summary>
    /// Tag 13. It is an int, so it follows the same zero-omission rule as xy elsewhere.
    /// </summary>
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"initiateXy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int initiateXy
    {
      get { return _initiateXy; }
      set { _initiateXy = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
