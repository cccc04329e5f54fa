namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetTreasureDetailReq")]
  public class GetTreasureDetailReq : global::ProtoBuf.IExtensible
  {
    public GetTreasureDetailReq() {}

    private int _treasureId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"treasureId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int treasureId
    {
      get { return _treasureId; }
      set { _treasureId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
