/*
 * Requests a binding passport for an account as a protobuf-net message. It uses the same three
 * fields and tags as BindingAccountReq: a required binding type (tag 1), a required account (tag
 * 2) and an optional account name (tag 3).
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetBindingPassportReq")]
  public class GetBindingPassportReq : global::ProtoBuf.IExtensible
  {
    public GetBindingPassportReq() {}
    
    private string _bindingAccountName = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"bindingAccountName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string bindingAccountName
    {
      get { return _bindingAccountName; }
      set { _bindingAccountName = value; }
    }
    /// <summary>
    /// Required enum field 1 is written on every serialization. With no initializer, it holds
    /// default(BindingType) until set.
    /// </summary>
    private BindingType _bindingType;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"bindingType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public BindingType bindingType
    {
      get { return _bindingType; }
      set { _bindingType = value; }
    }
    /// <summary>
    /// Required string with no initializer, so it is null on a fresh instance.
    /// </summary>
    private string _bindingAccount;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"bindingAccount", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string bindingAccount
    {
      get { return _bindingAccount; }
      set { _bindingAccount = value; }
    }
    /// <summary>
    /// Keeps fields with undeclared tags so they are written back after a read.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
