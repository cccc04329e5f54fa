/*
 * Declares protobuf-net message contracts as plain data holders. Each property carries a protobuf
 * field number, and protobuf-net's serializer turns these classes into wire bytes and back;
 * nothing in these classes calls anything else. Every class whose name ends in Resp puts a RetCode
 * at tag 1, next to optional payload fields. Members marked IsRequired are written even when they
 * hold 0, false or an empty string. Optional members whose value equals their declared default are
 * left off the wire, and the field initializers give readers that same default back. Each class
 * implements IExtensible, which lazily stores fields the class does not declare so they survive a
 * read and rewrite.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace nornera.proto
{
  /// <summary>
  /// Three required strings sit at tags 1 to 3. Because they are required, an empty string is still
  /// sent as a zero-length field. The contract Name is schema metadata only: the wire holds tag
  /// numbers, so renaming a property is harmless, but renumbering a tag makes old and new peers
  /// misread each other.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ConfigReq")]
  public class ConfigReq : global::ProtoBuf.IExtensible
  {
    
    private string _configHash;
    private string _configI18nHash;
    private string _locale;
		/// <summary>
		/// Starts null. Extensible.GetExtensionObject allocates it only when called with
		/// createIfMissing true, which the serializer does when it meets a tag this class does not
		/// declare. Those stored fields are written back out when the object is serialized again.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// Only the number 1 identifies this value on the wire; neither Name nor the C# property name
    /// is transmitted.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"configHash", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string configHash
    {
      get { return _configHash; }
      set { _configHash = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"configI18nHash", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string configI18nHash
    {
      get { return _configI18nHash; }
      set { _configI18nHash = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"locale", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string locale
    {
      get { return _locale; }
      set { _locale = value; }
    }

		#region IExtensible
		/// <summary>
		/// This is an explicit interface implementation, so it can be reached only through an
		/// IExtensible reference, and protobuf-net is what calls it. With false it returns the
		/// current store, possibly null, without allocating.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
  }
  
  /// <summary>
  /// The code is required and always present. The two payloads are opaque byte arrays, and this
  /// class does not interpret them.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"ConfigResp")]
  public class ConfigResp : global::ProtoBuf.IExtensible
  {

    private RetCode _code;
    private byte[] _config;
    private byte[] _configI18n;
		private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// TwosComplement writes the enum's numeric value as a plain varint after the tag byte.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public RetCode code
    {
      get { return _code; }
      set { _code = value; }
    }
    /// <summary>
    /// With a null default, a null array is not written, and a reader that receives no tag 2 keeps
    /// null. Callers must check for null before using the bytes.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(null)]
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"config", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public byte[] config
    {
      get { return _config; }
      set { _config = value; }
    }
    [global::System.ComponentModel.DefaultValue(null)]
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"configI18n", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public byte[] configI18n
    {
      get { return _configI18n; }
      set { _configI18n = value; }
    }

		#region IExtensible
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
  }
  
  /// <summary>
  /// Asks by a single integer id, with an optional flag whose default is false.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"LoadUserInfoReq")]
  public class LoadUserInfoReq : global::ProtoBuf.IExtensible
  {

    private int _searchUid;
    /// <summary>
    /// The initializer matches the DefaultValue below. A false flag is therefore never sent, and a
    /// receiver cannot tell false apart from absent.
    /// </summary>
    private bool _reinforce = default(bool);
		private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// TwosComplement is a plain varint: 300, for example, becomes the bytes 0xAC 0x02 after the
    /// tag. A negative id is sign-extended to 64 bits first and always costs ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"searchUid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int searchUid
    {
      get { return _searchUid; }
      set { _searchUid = value; }
    }

    [global::System.ComponentModel.DefaultValue(default(bool))]
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"reinforce", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool reinforce
    {
      get { return _reinforce; }
      set { _reinforce = value; }
    }

		#region IExtensible
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
  }
  
  /// <summary>
  /// Pairs a required result code with an optional nested UserInfo, which is written as a
  /// length-prefixed submessage under tag 2.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"LoadUserInfoResp")]
  public class LoadUserInfoResp : global::ProtoBuf.IExtensible
  {
    
    private RetCode _code;
    private UserInfo _userInfo;
		private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public RetCode code
    {
      get { return _code; }
      set { _code = value; }
    }
    /// <summary>
    /// A null userInfo is simply omitted. Readers must expect null whenever no tag 2 arrives, for
    /// example alongside a failure code.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(null)]
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"userInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public UserInfo userInfo
    {
      get { return _userInfo; }
      set { _userInfo = value; }
    }

		#region IExtensible
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
  }
  
  /// <summary>
  /// Asks for many ids at once, plus an optional flag.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"LoadUsersInfoReq")]
  public class LoadUsersInfoReq : global::ProtoBuf.IExtensible
  {
    
    /// <summary>
    /// The list is readonly and created at construction, so the getter never returns null even
    /// after reading a message with no ids. With no setter, protobuf-net appends each incoming
    /// element to this same list, so deserializing into an existing instance adds to the ids it
    /// already held. Without IsPacked, each id gets its own tag 1 header, and an empty list writes
    /// nothing at all.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _searchUids = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMemberAttribute(1, Name=@"searchUids", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> searchUids
    {
      get { return _searchUids; }
    }
  
    /// <summary>
    /// False is the default and is not transmitted, exactly as with the reinforce flag of the
    /// single-user request.
    /// </summary>
    private bool _isFaraway = default(bool);
    [global::System.ComponentModel.DefaultValue(default(bool))]
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"isFaraway", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isFaraway
    {
      get { return _isFaraway; }
      set { _isFaraway = value; }
    }
    /// <summary>
    /// Declared after the properties, unlike in the other classes; field order in the class has no
    /// effect on the wire, where tag numbers alone decide placement.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;

		#region IExtensible
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
  }
  
  /// <summary>
  /// Returns a result code and zero or more UserInfo entries.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"LoadUsersInfoResp")]
  public class LoadUsersInfoResp : global::ProtoBuf.IExtensible
  {
    
    private RetCode _code;
    /// <summary>
    /// The list is appended to on read, like the id list in the request. Each entry is written as
    /// its own length-delimited tag 2 record, so their order on the wire follows the list order.
    /// </summary>
    private readonly global::System.Collections.Generic.List<UserInfo> _userInfos = new global::System.Collections.Generic.List<UserInfo>();
		private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public RetCode code
    {
      get { return _code; }
      set { _code = value; }
    }
    [global::ProtoBuf.ProtoMemberAttribute(2, Name=@"userInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<UserInfo> userInfos
    {
      get { return _userInfos; }
    }
  
		#region IExtensible
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
  }
  
  /// <summary>
  /// Both the id and the name are required, so both are written even when they are 0 or empty.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"LoadUserInfoWithNameReq")]
  public class LoadUserInfoWithNameReq : global::ProtoBuf.IExtensible
  {

    private int _searchUid;
    private string _name;
		private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"searchUid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int searchUid
    {
      get { return _searchUid; }
      set { _searchUid = value; }
    }
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }

		#region IExtensible
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
  }
  
  /// <summary>
  /// Holds a single required name string at tag 1.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"SearchUserReq")]
  public class SearchUserReq : global::ProtoBuf.IExtensible
  {
    
    private string _name;
		private global::ProtoBuf.IExtension extensionObject;
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }

		#region IExtensible
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
  }
  
  /// <summary>
  /// Returns a result code, a repeated list of ThingInfo records at tag 2, and an optional string
  /// at tag 3.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"ThingsResp")]
  public class ThingsResp : global::ProtoBuf.IExtensible
  {
    
    private RetCode _code;
    private readonly global::System.Collections.Generic.List<ThingInfo> _things = new global::System.Collections.Generic.List<ThingInfo>();
    /// <summary>
    /// The initializer matches DefaultValue(""). An empty id is skipped on write, and an absent one
    /// reads back as "" rather than null, so callers can compare it without a null check.
    /// </summary>
    private string _treasurePackId = "";
		private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public RetCode code
    {
      get { return _code; }
      set { _code = value; }
    }
    [global::ProtoBuf.ProtoMemberAttribute(2, Name=@"things", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ThingInfo> things
    {
      get { return _things; }
    }
  
    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"treasurePackId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string treasurePackId
    {
      get { return _treasurePackId; }
      set { _treasurePackId = value; }
    }

		#region IExtensible
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
  }
  
  /// <summary>
  /// Every field is optional with an empty-string default, so a caller sets only the names it wants
  /// checked. A field left at "" never reaches the wire and cannot be told apart from one that was
  /// never set.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"CheckExistReq")]
  public class CheckExistReq : global::ProtoBuf.IExtensible
  {

    private string _userName = "";
    private string _unionName = "";
    private string _unionTag = "";
    private string _kingdom = "";
		private global::ProtoBuf.IExtension extensionObject;

    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"userName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string userName
    {
      get { return _userName; }
      set { _userName = value; }
    }
    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"unionName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string unionName
    {
      get { return _unionName; }
      set { _unionName = value; }
    }
    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"unionTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string unionTag
    {
      get { return _unionTag; }
      set { _unionTag = value; }
    }
    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"kingdom", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string kingdom
    {
      get { return _kingdom; }
      set { _kingdom = value; }
    }

		#region IExtensible
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
  }
  
  /// <summary>
  /// The exist flag defaults to false and is omitted when false, so an absent tag 2 and a false
  /// answer read identically; only the code tells success from failure.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"CheckExistResp")]
  public class CheckExistResp : global::ProtoBuf.IExtensible
  {

    private RetCode _code;
    private bool _exist = default(bool);
		private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public RetCode code
    {
      get { return _code; }
      set { _code = value; }
    }

    [global::System.ComponentModel.DefaultValue(default(bool))]
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"exist", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool exist
    {
      get { return _exist; }
      set { _exist = value; }
    }

		#region IExtensible
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
  }
  
  /// <summary>
  /// Holds one required integer id and nothing else.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"LoadUserStatisticsInfoReq")]
  public class LoadUserStatisticsInfoReq : global::ProtoBuf.IExtensible
  {
    
    private int _searchUid;
		private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"searchUid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int searchUid
    {
      get { return _searchUid; }
      set { _searchUid = value; }
    }

		#region IExtensible
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
  }
  
  /// <summary>
  /// Like the user-info response, the statistics payload is an optional nested message that reads
  /// back as null when absent.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"LoadUserStatisticsInfoResp")]
  public class LoadUserStatisticsInfoResp : global::ProtoBuf.IExtensible
  {
    
    private RetCode _code;
    private UserDataStatistics _userDataStatistics;
		private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public RetCode code
    {
      get { return _code; }
      set { _code = value; }
    }
    [global::System.ComponentModel.DefaultValue(null)]
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"userDataStatistics", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public UserDataStatistics userDataStatistics
    {
      get { return _userDataStatistics; }
      set { _userDataStatistics = value; }
    }

		#region IExtensible
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
  }
  
  /// <summary>
  /// The one field is optional with default "". Sending an empty language produces an empty message
  /// body unless extension data is held.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"ModifySettingsReq")]
  public class ModifySettingsReq : global::ProtoBuf.IExtensible
  {
    private string _language = "";
		private global::ProtoBuf.IExtension extensionObject;

    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"language", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string language
    {
      get { return _language; }
      set { _language = value; }
    }

		#region IExtensible
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"TranslateReq")]
  public class TranslateReq : global::ProtoBuf.IExtensible
  {

    /// <summary>
    /// The text is required and has no initializer, so a fresh instance holds null until assigned.
    /// </summary>
    private string _text;
    /// <summary>
    /// This optional id defaults to "", so it is sent only when non-empty.
    /// </summary>
    private string _id = "";
		private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"text", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string text
    {
      get { return _text; }
      set { _text = value; }
    }
    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string id
    {
      get { return _id; }
      set { _id = value; }
    }

		#region IExtensible
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
  }
  
  /// <summary>
  /// Apart from the code, both strings are optional and read back as "" when missing, so a failed
  /// translation yields empty text rather than null.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"TranslateResp")]
  public class TranslateResp : global::ProtoBuf.IExtensible
  {
    
    private RetCode _code;
    private string _text = "";
    private string _id = "";
		private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public RetCode code
    {
      get { return _code; }
      set { _code = value; }
    }
    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"text", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string text
    {
      get { return _text; }
      set { _text = value; }
    }
    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string id
    {
      get { return _id; }
      set { _id = value; }
    }

		#region IExtensible
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
  }
  
  /// <summary>
  /// Both members are required. TYPE_NOVICE, whose value is 0, is still written explicitly instead
  /// of being dropped as a default.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"SaveGuideReq")]
  public class SaveGuideReq : global::ProtoBuf.IExtensible
  {
    
    private string _guideId;
    private nornera.proto.SaveGuideReq.GuideType _type;
		private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"guideId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string guideId
    {
      get { return _guideId; }
      set { _guideId = value; }
    }
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public nornera.proto.SaveGuideReq.GuideType type
    {
      get { return _type; }
      set { _type = value; }
    }

		#region IExtensible
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
    /// <summary>
    /// Nested in SaveGuideReq, so its full name is SaveGuideReq.GuideType. Each ProtoEnum Value is
    /// the number sent on the wire, so changing those numbers changes what peers receive.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"GuideType")]
    public enum GuideType
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"TYPE_NOVICE", Value=0)]
      TYPE_NOVICE = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"TYPE_TRIGGER", Value=1)]
      TYPE_TRIGGER = 1
    }
  
  }
  
  /// <summary>
  /// The timestamp is optional with a default of 0. A zero timestamp writes nothing, leaving the
  /// message body empty unless extension data is present.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"HeartbeatReq")]
  public class HeartbeatReq : global::ProtoBuf.IExtensible
  {

    /// <summary>
    /// The initializer matches the declared default, so a heartbeat read without tag 1 reports 0.
    /// </summary>
    private long _timestamp = default(long);
		private global::ProtoBuf.IExtension extensionObject;

    [global::System.ComponentModel.DefaultValue(default(long))]
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"timestamp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long timestamp
    {
      get { return _timestamp; }
      set { _timestamp = value; }
    }

		#region IExtensible
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
  }
  
  /// <summary>
  /// Carries a result code and an optional 64-bit offset.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"HeartbeatResp")]
  public class HeartbeatResp : global::ProtoBuf.IExtensible
  {
    
    private RetCode _code;
    private long _timeOffset = default(long);
		private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public RetCode code
    {
      get { return _code; }
      set { _code = value; }
    }

    /// <summary>
    /// A zero offset is omitted and reads back as 0. Under TwosComplement a negative offset costs
    /// ten bytes, where ZigZag would fit -1 into one byte.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(default(long))]
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"timeOffset", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long timeOffset
    {
      get { return _timeOffset; }
      set { _timeOffset = value; }
    }

		#region IExtensible
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
  }

}
