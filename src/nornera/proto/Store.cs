namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Store")]
  public class Store : global::ProtoBuf.IExtensible
  {
    public Store() {}

    /// <summary>
    /// Both strings start empty and are written only when non-empty, with keys 0x0A and 0x12.
    /// </summary>
    private string _purchaseKey = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"purchaseKey", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string purchaseKey
    {
      get { return _purchaseKey; }
      set { _purchaseKey = value; }
    }
    private string _purchaseGroupId = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"purchaseGroupId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string purchaseGroupId
    {
      get { return _purchaseGroupId; }
      set { _purchaseGroupId = value; }
    }
    /// <summary>
    /// endTime is a signed 32-bit varint at tag 3, key 0x18. A value of 0 is omitted on write, and
    /// a missing field reads back as 0.
    /// </summary>
    private int _endTime;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"endTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int endTime
    {
      get { return _endTime; }
      set { _endTime = value; }
    }
    /// <summary>
    /// Tag 4, key 0x20; only true is put on the wire.
    /// </summary>
    private bool _noExtraDiamond;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"noExtraDiamond", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool noExtraDiamond
    {
      get { return _noExtraDiamond; }
      set { _noExtraDiamond = value; }
    }
    /// <summary>
    /// Unknown fields are kept here across deserialize and serialize.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
