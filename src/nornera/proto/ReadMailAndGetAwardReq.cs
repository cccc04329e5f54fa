/*
 * Request listing mail group ids as a repeated field under tag 1, with no other data.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ReadMailAndGetAwardReq")]
  public class ReadMailAndGetAwardReq : global::ProtoBuf.IExtensible
  {
    public ReadMailAndGetAwardReq() {}

    private readonly global::System.Collections.Generic.List<int> _groupIds = new global::System.Collections.Generic.List<int>();
    /// <summary>
    /// The list is unpacked, so each id is written as its own tag-and-varint pair. For example,
    /// three ids produce three tag 1 entries. An empty list writes nothing.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"groupIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> groupIds
    {
      // Getter only. Callers fill the list through Add, and deserialization appends into this same
      // instance, which always exists.
      get { return _groupIds; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
