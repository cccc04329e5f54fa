namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"StartTechnologyReq")]
  public class StartTechnologyReq : global::ProtoBuf.IExtensible
  {
    public StartTechnologyReq() {}

    /// <summary>
    /// Only true is written, as 08 01; false matches the DefaultValue and is omitted.
    /// </summary>
    private bool _immediately;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"immediately", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool immediately
    {
      get { return _immediately; }
      set { _immediately = value; }
    }
    /// <summary>
    /// tid is written length-prefixed after key 0x12, and only when it is not empty.
    /// </summary>
    private string _tid = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"tid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string tid
    {
      get { return _tid; }
      set { _tid = value; }
    }
    /// <summary>
    /// Kept for unknown tags so they are written back.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
