/*
 * Describes a protobuf-net message of eleven optional fields: the integers id, fromUid and time,
 * the bool unRead, and seven strings for sender and recipient details and content. Each field is
 * skipped when it equals its zero, false or empty default. Unknown fields met while reading are
 * held in the extension object.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PersonMail")]
  public class PersonMail : global::ProtoBuf.IExtensible
  {
    public PersonMail() {}

    private int _id;
    /// <summary>
    /// id 0 is the default, so it is not written and reads back as 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private int _fromUid;
    /// <summary>
    /// A varint like id; fromUid 150 becomes the bytes 10 96 01.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"fromUid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int fromUid
    {
      get { return _fromUid; }
      set { _fromUid = value; }
    }
    private string _fromName = "";
    /// <summary>
    /// The strings in this class all start empty, so none returns null after construction or after
    /// a read with the field missing.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"fromName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string fromName
    {
      get { return _fromName; }
      set { _fromName = value; }
    }
    private string _fromTag = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"fromTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string fromTag
    {
      get { return _fromTag; }
      set { _fromTag = value; }
    }
    private string _fromFace = "";
    /// <summary>
    /// fromFace is field 5, length-prefixed UTF-8 when non-empty.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"fromFace", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string fromFace
    {
      get { return _fromFace; }
      set { _fromFace = value; }
    }
    private string _fromLockedFigure = "";
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"fromLockedFigure", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string fromLockedFigure
    {
      get { return _fromLockedFigure; }
      set { _fromLockedFigure = value; }
    }
    private string _toName = "";
    /// <summary>
    /// toName and toTag, at 7 and 8, follow the same empty-default rule as the from fields.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"toName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string toName
    {
      get { return _toName; }
      set { _toName = value; }
    }
    private string _toTag = "";
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"toTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string toTag
    {
      get { return _toTag; }
      set { _toTag = value; }
    }
    private string _content = "";
    /// <summary>
    /// A content of "hi" would be written as 4A 02 68 69: the key, the length, then the UTF-8
    /// bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"content", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string content
    {
      get { return _content; }
      set { _content = value; }
    }
    private int _time;
    /// <summary>
    /// Its key byte is 50; tags up to 15 keep one-byte keys, so every field here does.
    /// </summary>
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int time
    {
      get { return _time; }
      set { _time = value; }
    }
    private bool _unRead;
    /// <summary>
    /// Unlike OutlineMail's int unRead, this is a bool; only true is sent, as 58 01.
    /// </summary>
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"unRead", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool unRead
    {
      get { return _unRead; }
      set { _unRead = value; }
    }
    /// <summary>
    /// Created only when createIfMissing is true; otherwise GetExtensionObject can return null
    /// while no unknown field has been stored.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
