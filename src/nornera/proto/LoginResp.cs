/*
 * Returns the outcome of a login as a protobuf-net message. It holds a required RetCode on tag 1,
 * plus optional fields for how the user was identified and six nested data blocks. The blocks are
 * user, user list, union, union list, custom and custom list. A time offset and three strings
 * follow. The nested blocks start null and are written only when set, so a reader must check each
 * one for null. The nested LoginType enum lists the wire values the loginType field can carry.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LoginResp")]
  public class LoginResp : global::ProtoBuf.IExtensible
  {
    public LoginResp() {}
    
    /// <summary>
    /// NEW_USER (0) is both the initializer and the DefaultValue. A response for a new user
    /// therefore carries no field 2 and decodes back to NEW_USER.
    /// </summary>
    private LoginResp.LoginType _loginType = LoginResp.LoginType.NEW_USER;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"loginType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(LoginResp.LoginType.NEW_USER)]
    public LoginResp.LoginType loginType
    {
      get { return _loginType; }
      set { _loginType = value; }
    }
    /// <summary>
    /// Each of the six message-typed fields on tags 3 to 8 defaults to null. protobuf-net writes
    /// nothing for a null reference, so an absent block stays null after reading.
    /// </summary>
    private UserData _userData = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"userData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public UserData userData
    {
      get { return _userData; }
      set { _userData = value; }
    }
    private UserListData _userListData = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"userListData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public UserListData userListData
    {
      get { return _userListData; }
      set { _userListData = value; }
    }
    private UnionData _unionData = null;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"unionData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public UnionData unionData
    {
      get { return _unionData; }
      set { _unionData = value; }
    }
    private UnionListData _unionListData = null;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"unionListData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public UnionListData unionListData
    {
      get { return _unionListData; }
      set { _unionListData = value; }
    }
    private CustomData _customData = null;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"customData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CustomData customData
    {
      get { return _customData; }
      set { _customData = value; }
    }
    private CustomListData _customListData = null;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"customListData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CustomListData customListData
    {
      get { return _customListData; }
      set { _customListData = value; }
    }
    /// <summary>
    /// Signed 64-bit offset on tag 9. The default of 0 is not sent.
    /// </summary>
    private long _timeOffset = default(long);
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"timeOffset", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long timeOffset
    {
      get { return _timeOffset; }
      set { _timeOffset = value; }
    }
    /// <summary>
    /// apkUrl, passport and changeLog (tags 10 to 12) are optional strings, sent only when not
    /// empty.
    /// </summary>
    private string _apkUrl = "";
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"apkUrl", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string apkUrl
    {
      get { return _apkUrl; }
      set { _apkUrl = value; }
    }
    private string _passport = "";
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"passport", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string passport
    {
      get { return _passport; }
      set { _passport = value; }
    }
    private string _changeLog = "";
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"changeLog", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string changeLog
    {
      get { return _changeLog; }
      set { _changeLog = value; }
    }
    /// <summary>
    /// Required result code on tag 1, declared last. It is written on every serialization, even at
    /// default(RetCode).
    /// </summary>
    private RetCode _code;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public RetCode code
    {
      get { return _code; }
      set { _code = value; }
    }
    /// <summary>
    /// Stores fields with tags this class does not declare, so they are written back out after a
    /// read.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

    /// <summary>
    /// Wire values run from 0 to 3. Each ProtoEnum Value equals its C# value, so the raw number and
    /// the member agree.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"LoginType")]
    public enum LoginType
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"NEW_USER", Value=0)]
      NEW_USER = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"UID", Value=1)]
      UID = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"BINDING_PASSPORT", Value=2)]
      BINDING_PASSPORT = 2,
            
      [global::ProtoBuf.ProtoEnum(Name=@"PASSPORT", Value=3)]
      PASSPORT = 3
    }
  
  }
  
}
