/*
 * Asks for details on several ids at once through one repeated int field. An empty list sends an
 * empty message.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetTreasureDetailReq")]
  public class GetTreasureDetailReq : global::ProtoBuf.IExtensible
  {
    public GetTreasureDetailReq() {}

    /// <summary>
    /// Each id is written unpacked under its own tag 1 key, and duplicates are kept as they are.
    /// Reading appends to this list, which is never replaced.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _treasureId = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(1, Name=@"treasureId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> treasureId
    {
      get { return _treasureId; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
