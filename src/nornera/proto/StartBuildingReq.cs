namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"StartBuildingReq")]
  public class StartBuildingReq : global::ProtoBuf.IExtensible
  {
    public StartBuildingReq() {}

    private string _bid = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"bid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string bid
    {
      get { return _bid; }
      set { _bid = value; }
    }
    /// <summary>
    /// false is the default and is not written. true goes out as the two bytes 10 01: the key for
    /// tag 2, then the varint 1.
    /// </summary>
    private bool _immediately;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"immediately", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool immediately
    {
      get { return _immediately; }
      set { _immediately = value; }
    }
    /// <summary>
    /// land starts empty; when non-empty it is sent length-prefixed with key byte 0x1A.
    /// </summary>
    private string _land = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"land", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string land
    {
      get { return _land; }
      set { _land = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
