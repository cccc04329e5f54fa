/*
 * Asks for deletion of mail by a list of group ids, qualified by the nested MailType enum in field
 * 2.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DeleteMailReq")]
  public class DeleteMailReq : global::ProtoBuf.IExtensible
  {
    public DeleteMailReq() {}

    /// <summary>
    /// The field is read-only and exposed through a getter only, so the serializer fills the
    /// existing list instead of assigning a new one. Decoding into a reused instance therefore
    /// appends to its ids. Without IsPacked, each id is written as its own tagged varint, and an
    /// empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _groupIds = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(1, Name=@"groupIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> groupIds
    {
      get { return _groupIds; }
    }
    private MailType _type;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(MailType))]
    public MailType type
    {
      get { return _type; }
      set { _type = value; }
    }
    /// <summary>
    /// TYPE_SYSTEM is 0 and is therefore the default for type, so a request for TYPE_SYSTEM omits
    /// field 2 entirely.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"MailType")]
    public enum MailType
    {
      [global::ProtoBuf.ProtoEnum(Name=@"TYPE_SYSTEM", Value=0)]
      TYPE_SYSTEM = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"TYPE_PERSON", Value=1)]
      TYPE_PERSON = 1,
      [global::ProtoBuf.ProtoEnum(Name=@"TYPE_REPORT", Value=2)]
      TYPE_REPORT = 2,
      [global::ProtoBuf.ProtoEnum(Name=@"TYPE_FAVORITE", Value=3)]
      TYPE_FAVORITE = 3,
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
