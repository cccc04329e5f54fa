/*
 * Carries a technologyId integer at tag 1 as a protobuf-net message.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CancelTechnologyReq")]
  public class CancelTechnologyReq : global::ProtoBuf.IExtensible
  {
    public CancelTechnologyReq() {}

    private int _technologyId;
    /// <summary>
    /// Encoded as a signed varint. A technologyId of 0 equals the DefaultValue and is not written,
    /// so a decoder sees 0 either way.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"technologyId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int technologyId
    {
      get { return _technologyId; }
      set { _technologyId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
