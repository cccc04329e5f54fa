/*
 * Replies to a mail deletion with a required RetCode and a list of group ids, fields 1 and 2 of
 * DeleteMailResp.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DeleteMailResp")]
  public class DeleteMailResp : global::ProtoBuf.IExtensible
  {
    public DeleteMailResp() {}

    private RetCode _code;
    /// <summary>
    /// Required, so it is always written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public RetCode code
    {
      get { return _code; }
      set { _code = value; }
    }
    /// <summary>
    /// Only a getter is exposed, so callers add to groupIds rather than replace it. Decoding
    /// appends each received id in wire order, and duplicates are kept.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _groupIds = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(2, Name=@"groupIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> groupIds
    {
      get { return _groupIds; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
