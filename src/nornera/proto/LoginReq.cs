/*
 * Carries the client's login request as a protobuf-net message. Six fields are required and always
 * written: locale, timestamp, apkPlatform and v1 to v3, on tags 3, 4, 5, 9, 10 and 11. The other
 * six (uid, deviceToken, version, deviceModel, passport and bindingPassport) are optional. Each
 * optional field defaults to 0 or an empty string and is left out while at that default.
 * Declaration order differs from tag order, so the tags alone define the format.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LoginReq")]
  public class LoginReq : global::ProtoBuf.IExtensible
  {
    public LoginReq() {}
    
    /// <summary>
    /// A uid of 0 equals the default, so field 1 is left off the wire and a reader sees the same 0.
    /// </summary>
    private int _uid = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int uid
    {
      get { return _uid; }
      set { _uid = value; }
    }
    /// <summary>
    /// Carries tag 6 although it is declared second. It is empty by default and then not sent.
    /// </summary>
    private string _deviceToken = "";
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"deviceToken", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string deviceToken
    {
      get { return _deviceToken; }
      set { _deviceToken = value; }
    }
    /// <summary>
    /// Required string with no initializer, so a fresh LoginReq holds null here until it is set.
    /// </summary>
    private string _locale;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"locale", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string locale
    {
      get { return _locale; }
      set { _locale = value; }
    }
    /// <summary>
    /// Required 64-bit value, written as a varint even when it is 0.
    /// </summary>
    private long _timestamp;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"timestamp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long timestamp
    {
      get { return _timestamp; }
      set { _timestamp = value; }
    }
    private string _apkPlatform;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"apkPlatform", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string apkPlatform
    {
      get { return _apkPlatform; }
      set { _apkPlatform = value; }
    }
    private string _version = "";
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"version", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string version
    {
      get { return _version; }
      set { _version = value; }
    }
    private string _deviceModel = "";
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"deviceModel", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string deviceModel
    {
      get { return _deviceModel; }
      set { _deviceModel = value; }
    }
    /// <summary>
    /// v1, v2 and v3 are required ints on tags 9 to 11. Each is written even at 0, and a negative
    /// value costs ten bytes under TwosComplement varint encoding.
    /// </summary>
    private int _v1;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"v1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int v1
    {
      get { return _v1; }
      set { _v1 = value; }
    }
    private int _v2;
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"v2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int v2
    {
      get { return _v2; }
      set { _v2 = value; }
    }
    private int _v3;
    [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"v3", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int v3
    {
      get { return _v3; }
      set { _v3 = value; }
    }
    /// <summary>
    /// passport (tag 12) and bindingPassport (tag 13) are optional strings that stay off the wire
    /// while empty.
    /// </summary>
    private string _passport = "";
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"passport", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string passport
    {
      get { return _passport; }
      set { _passport = value; }
    }
    private string _bindingPassport = "";
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"bindingPassport", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string bindingPassport
    {
      get { return _bindingPassport; }
      set { _bindingPassport = value; }
    }
    /// <summary>
    /// Keeps fields with undeclared tags so a read-then-write does not drop them.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
