/*
 * Answers a binding-passport request as a protobuf-net message. It holds a required result code
 * (tag 1), a required passport string (tag 2) and an optional createUser flag (tag 3).
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetBindingPassportResp")]
  public class GetBindingPassportResp : global::ProtoBuf.IExtensible
  {
    public GetBindingPassportResp() {}
    
    /// <summary>
    /// Declared before code but carries tag 2. The wire format follows tag numbers, not declaration
    /// order.
    /// </summary>
    private string _bindingPassport;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"bindingPassport", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string bindingPassport
    {
      get { return _bindingPassport; }
      set { _bindingPassport = value; }
    }
    /// <summary>
    /// False is the default, so only a true value puts field 3 on the wire.
    /// </summary>
    private bool _createUser = default(bool);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"createUser", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool createUser
    {
      get { return _createUser; }
      set { _createUser = value; }
    }
    /// <summary>
    /// Required field 1 holds the result code. It is written even when it equals default(RetCode).
    /// </summary>
    private RetCode _code;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public RetCode code
    {
      get { return _code; }
      set { _code = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
