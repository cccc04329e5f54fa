/*
 * Notification carrying a repeated list of MarchingTroops messages under tag 1.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RelatedTroopsNotify")]
  public class RelatedTroopsNotify : global::ProtoBuf.IExtensible
  {
    public RelatedTroopsNotify() {}

    private readonly global::System.Collections.Generic.List<MarchingTroops> _marchingTroopss = new global::System.Collections.Generic.List<MarchingTroops>();
    /// <summary>
    /// Each MarchingTroops is written as its own length-prefixed entry under tag 1. An empty list
    /// produces no bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"marchingTroopss", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<MarchingTroops> marchingTroopss
    {
      // Read-only reference. Deserialization appends to this list, and callers add items instead
      // of assigning a new list.
      get { return _marchingTroopss; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
