namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SummonHeroReq")]
  public class SummonHeroReq : global::ProtoBuf.IExtensible
  {
    public SummonHeroReq() {}

    /// <summary>
    /// Omitted when 0, so a request with fragmentId 0 is empty on the wire and reads back as 0.
    /// </summary>
    private int _fragmentId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"fragmentId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int fragmentId
    {
      get { return _fragmentId; }
      set { _fragmentId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
