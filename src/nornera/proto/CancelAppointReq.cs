/*
 * Holds one officerId integer at tag 1 for protobuf-net serialization.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CancelAppointReq")]
  public class CancelAppointReq : global::ProtoBuf.IExtensible
  {
    public CancelAppointReq() {}

    private int _officerId;
    /// <summary>
    /// Varint-encoded and optional. An officerId of 0 is omitted, and a decoder that sees no tag 1
    /// leaves the field at 0. Negative ids take ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"officerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int officerId
    {
      get { return _officerId; }
      set { _officerId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
