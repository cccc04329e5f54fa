/*
 * Holds one title entry as a protobuf message: a tid string, a uid with its userName and unionTag,
 * and leader and lockedFigure strings. All six fields are optional; strings start empty and the
 * int at 0, and any field equal to its default is skipped when encoding. For example, an entry
 * with only tid set encodes just tag 1, and decoding it gives empty strings and a uid of 0 for the
 * rest.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"KingdomTitlesData")]
  public class KingdomTitlesData : global::ProtoBuf.IExtensible
  {
    public KingdomTitlesData() {}

    private string _tid = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"tid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string tid
    {
      get { return _tid; }
      set { _tid = value; }
    }
    private int _uid;
    /// <summary>
    /// uid and userName are stored side by side with no check that they refer to the same user.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int uid
    {
      get { return _uid; }
      set { _uid = value; }
    }
    private string _userName = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"userName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string userName
    {
      get { return _userName; }
      set { _userName = value; }
    }
    private string _unionTag = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"unionTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string unionTag
    {
      get { return _unionTag; }
      set { _unionTag = value; }
    }
    private string _leader = "";
    /// <summary>
    /// The class gives leader and lockedFigure no format; their meaning depends on the code that
    /// fills them.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"leader", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string leader
    {
      get { return _leader; }
      set { _leader = value; }
    }
    private string _lockedFigure = "";
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"lockedFigure", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string lockedFigure
    {
      get { return _lockedFigure; }
      set { _lockedFigure = value; }
    }
    /// <summary>
    /// Collects fields under undeclared tags so they are carried through a decode and re-encode of
    /// this entry.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
