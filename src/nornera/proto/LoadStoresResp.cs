/*
 * Describes a protobuf-net response message that pairs a result code with a list of stores; the
 * serializer reads and writes both through the public properties.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LoadStoresResp")]
  public class LoadStoresResp : global::ProtoBuf.IExtensible
  {
    public LoadStoresResp() {}

    private RetCode _code;
    /// <summary>
    /// Marked required, so the code is written on every serialize, even when it holds the enum's
    /// zero value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public RetCode code
    {
      get { return _code; }
      set { _code = value; }
    }
    /// <summary>
    /// Get-only and created up front, so it is never null; deserializing adds each received store
    /// to this list, and an empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<Store> _stores = new global::System.Collections.Generic.List<Store>();
    [global::ProtoBuf.ProtoMember(2, Name=@"stores", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<Store> stores
    {
      get { return _stores; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
