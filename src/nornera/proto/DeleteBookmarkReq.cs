/*
 * Names the bookmark by bookmarkId, the single field of DeleteBookmarkReq.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DeleteBookmarkReq")]
  public class DeleteBookmarkReq : global::ProtoBuf.IExtensible
  {
    public DeleteBookmarkReq() {}

    private int _bookmarkId;
    /// <summary>
    /// bookmarkId uses tag 1 and varint encoding. Leaving it at 0 sends an empty message, which
    /// decodes to bookmarkId 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"bookmarkId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int bookmarkId
    {
      get { return _bookmarkId; }
      set { _bookmarkId = value; }
    }
    /// <summary>
    /// Unknown incoming fields are stored here.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
