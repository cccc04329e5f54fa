/*
 * Builds a protobuf-net request holding a flag and a union id, both optional, so a freshly
 * constructed request serializes to nothing.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LoadUnionMembersReq")]
  public class LoadUnionMembersReq : global::ProtoBuf.IExtensible
  {
    public LoadUnionMembersReq() {}

    private bool _isFaraway;
    /// <summary>
    /// A bool is sent as a varint 0 or 1; false equals the default and is omitted, so only true
    /// appears on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"isFaraway", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool isFaraway
    {
      get { return _isFaraway; }
      set { _isFaraway = value; }
    }
    private int _unionId;
    /// <summary>
    /// Zero is the default and is never written, so a request with unionId 0 looks the same as one
    /// without it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"unionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int unionId
    {
      get { return _unionId; }
      set { _unionId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
