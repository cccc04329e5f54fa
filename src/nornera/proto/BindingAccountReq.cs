/*
 * Carries a request that binds an account, as a protobuf-net message named BindingAccountReq. It
 * holds a required binding type on tag 1, a required account string on tag 2 and an optional
 * display name on tag 3.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BindingAccountReq")]
  public class BindingAccountReq : global::ProtoBuf.IExtensible
  {
    public BindingAccountReq() {}
    
    /// <summary>
    /// Optional field 3 starts as an empty string. protobuf-net does not write it while it equals
    /// the empty DefaultValue.
    /// </summary>
    private string _bindingAccountName = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"bindingAccountName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string bindingAccountName
    {
      get { return _bindingAccountName; }
      set { _bindingAccountName = value; }
    }
    private BindingType _bindingType;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"bindingType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public BindingType bindingType
    {
      get { return _bindingType; }
      set { _bindingType = value; }
    }
    /// <summary>
    /// Required field 2 has no initializer, so a new instance holds null here until a caller sets
    /// it.
    /// </summary>
    private string _bindingAccount;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"bindingAccount", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string bindingAccount
    {
      get { return _bindingAccount; }
      set { _bindingAccount = value; }
    }
    /// <summary>
    /// Holds fields read from the wire whose tags this class does not declare, so they survive a
    /// read followed by a write. GetExtensionObject creates this store only when createIfMissing is
    /// true.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
