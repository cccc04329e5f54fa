/*
 * Sends a list of help ids as repeated field 1 of DoUnionHelpReq.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DoUnionHelpReq")]
  public class DoUnionHelpReq : global::ProtoBuf.IExtensible
  {
    public DoUnionHelpReq() {}

    /// <summary>
    /// The list is created up front and never replaced, so helpIds is not null. An empty list
    /// writes nothing, and duplicates are sent as given.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _helpIds = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(1, Name=@"helpIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> helpIds
    {
      get { return _helpIds; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
