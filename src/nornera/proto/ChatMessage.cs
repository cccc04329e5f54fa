/*
 * Describes one chat entry as a protobuf-net message: a ChatType, the sender's UserInfo, the text,
 * an integer time, and optional location, report, union and rally attachments. Scalar fields are
 * skipped when at their defaults, and nested message fields are written only when non-null.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ChatMessage")]
  public class ChatMessage : global::ProtoBuf.IExtensible
  {
    public ChatMessage() {}

    private ChatType _chatType;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"chatType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(ChatType))]
    public ChatType chatType
    {
      get { return _chatType; }
      set { _chatType = value; }
    }
    /// <summary>
    /// Nested messages default to null. A decoded message leaves each one null unless its tag
    /// appeared, so readers must check before use.
    /// </summary>
    private UserInfo _userInfo = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"userInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public UserInfo userInfo
    {
      get { return _userInfo; }
      set { _userInfo = value; }
    }
    private string _msg = "";
    /// <summary>
    /// msg starts empty. An empty text is omitted and reads back as empty, not null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"msg", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string msg
    {
      get { return _msg; }
      set { _msg = value; }
    }
    private int _time;
    /// <summary>
    /// 0 is the default and is not written, so a missing time reads as 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int time
    {
      get { return _time; }
      set { _time = value; }
    }
    private LocationMessage _location = null;
    /// <summary>
    /// location, report, union and rally are separate optional tags, 5 to 8. Nothing in this class
    /// stops more than one of them being set at once.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"location", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public LocationMessage location
    {
      get { return _location; }
      set { _location = value; }
    }
    private ReportMessage _report = null;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"report", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public ReportMessage report
    {
      get { return _report; }
      set { _report = value; }
    }
    private UnionInfo _union = null;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"union", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public UnionInfo union
    {
      get { return _union; }
      set { _union = value; }
    }
    private RallyMessage _rally = null;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"rally", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public RallyMessage rally
    {
      get { return _rally; }
      set { _rally = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Keeps unknown tags, so a message decoded and re-encoded here still carries them.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
