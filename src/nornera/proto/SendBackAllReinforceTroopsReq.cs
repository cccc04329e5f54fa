/*
 * Declares a protobuf-net message with no fields; with no extension data stored, it serializes to
 * zero bytes.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SendBackAllReinforceTroopsReq")]
  public class SendBackAllReinforceTroopsReq : global::ProtoBuf.IExtensible
  {
    public SendBackAllReinforceTroopsReq() {}

    /// <summary>
    /// Still present so that unknown fields read from the wire are preserved.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
