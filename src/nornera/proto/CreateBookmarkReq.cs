/*
 * Builds a bookmark creation request from a kingdom, a title, a BookmarkType and an xy integer,
 * tagged 1 to 4 in that order. Every field is optional and is omitted when it equals its default.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CreateBookmarkReq")]
  public class CreateBookmarkReq : global::ProtoBuf.IExtensible
  {
    public CreateBookmarkReq() {}

    /// <summary>
    /// The strings start as empty, so an unset kingdom or title is not null after construction. An
    /// empty string equals the default and is not written.
    /// </summary>
    private string _kingdom = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"kingdom", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string kingdom
    {
      get { return _kingdom; }
      set { _kingdom = value; }
    }
    private string _title = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"title", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string title
    {
      get { return _title; }
      set { _title = value; }
    }
    private BookmarkType _type;
    /// <summary>
    /// Encoded as the enum's underlying integer. The BookmarkType member with value zero is the
    /// default and is left off the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(BookmarkType))]
    public BookmarkType type
    {
      get { return _type; }
      set { _type = value; }
    }
    private int _xy;
    /// <summary>
    /// xy is an ordinary 32-bit varint with tag 4. A value of 0 is omitted, and a negative value
    /// takes ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"xy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int xy
    {
      get { return _xy; }
      set { _xy = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
