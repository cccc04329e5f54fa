/*
 * Declares protobuf-net contracts for three messages: a player profile (User), the player's
 * resource counters (UserResource), and a message of integer id lists grouped by category
 * (DeleteListData). Each scalar property maps a private backing field to a fixed wire tag through
 * ProtoMember, and protobuf-net reads and writes through those properties. A value equal to its
 * DefaultValue is left off the wire, so on decode the receiver keeps the field initializer. The
 * list properties have no setters, so decoding appends into the lists the field initializers
 * created. Each class keeps one extension slot that holds fields with unmapped tags, so that data
 * survives a decode followed by a re-encode.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using scg = global::System.Collections.Generic;
namespace nornera.proto {

  #region Messages
  /// <summary>
  /// Player profile message with wire tags 1 to 19. Tags 6 and 7 are not assigned, so data arriving
  /// under them goes to the extension slot rather than to a property. Keys for tags 1 to 15 fit in
  /// one byte; tags 16 to 19 need two.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"User")]
  [global::System.Serializable]
  public class User : global::ProtoBuf.IExtensible {
    /// <summary>
    /// protobuf-net builds an instance through this parameterless constructor before it reads any
    /// field, so the initializers below run first and every absent field keeps its initializer.
    /// </summary>
    public User() {
    }

    /// <summary>
    /// Zero is both the initializer and the DefaultValue, so a uid of 0 is never written and reads
    /// back as 0. A uid of 150 is written as key byte 0x08 followed by the varint bytes 0x96 0x01.
    /// </summary>
    private int _uid;
    /// <summary>
    /// TwosComplement is a plain varint: a negative int is sign-extended to 64 bits and takes ten
    /// bytes, which holds for every int field in this class.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int uid {
      get { return _uid; }
      set { _uid = value; }
    }

    /// <summary>
    /// Initialized to the empty string, which also matches DefaultValue, so an empty name is not
    /// sent. A non-empty name goes out as key 0x12 ((2 &lt;&lt; 3) | 2), then a length, then the
    /// UTF-8 bytes.
    /// </summary>
    private string _name = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string name {
      get { return _name; }
      set { _name = value; }
    }

    /// <summary>
    /// The initializer and DefaultValue must stay equal: the encoder skips STATE_NORMAL and the
    /// decoder, finding no tag 3, leaves the initializer in place. If the two differed, a value
    /// equal to the attribute would silently decode as the initializer.
    /// </summary>
    private global::nornera.proto.User.UserState _state = global::nornera.proto.User.UserState.STATE_NORMAL;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(global::nornera.proto.User.UserState.STATE_NORMAL)]
    public global::nornera.proto.User.UserState state {
      get { return _state; }
      set { _state = value; }
    }

    /// <summary>
    /// A plain signed int: this class stores a negative value as is and puts no bounds on it.
    /// </summary>
    private int _diamond;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"diamond", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int diamond {
      get { return _diamond; }
      set { _diamond = value; }
    }

    /// <summary>
    /// FixedSize writes the float as four little-endian IEEE bytes under key 0x2D ((5 &lt;&lt; 3) |
    /// 5) rather than as a varint. A value of 0.0f equals the default and is skipped.
    /// </summary>
    private float _payDollar;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"payDollar", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float payDollar {
      get { return _payDollar; }
      set { _payDollar = value; }
    }

    private int _level;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int level {
      get { return _level; }
      set { _level = value; }
    }

    private int _vipLevel;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"vipLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int vipLevel {
      get { return _vipLevel; }
      set { _vipLevel = value; }
    }

    private string _locale = "";
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"locale", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string locale {
      get { return _locale; }
      set { _locale = value; }
    }

    private int _currentTalentGroup;
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"currentTalentGroup", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int currentTalentGroup {
      get { return _currentTalentGroup; }
      set { _currentTalentGroup = value; }
    }

    private string _nobility = "";
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"nobility", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string nobility {
      get { return _nobility; }
      set { _nobility = value; }
    }

    /// <summary>
    /// With 0 as the default, a unionId of 0 is not sent, and after decoding it can't be told apart
    /// from a field that was never set.
    /// </summary>
    private int _unionId;
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"unionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int unionId {
      get { return _unionId; }
      set { _unionId = value; }
    }

    /// <summary>
    /// The default is rank R1 (0), so a member at R1 sends no tag 14; the receiver gets R1 either
    /// way. The members COUNT and CHECK carry no ProtoEnum attribute.
    /// </summary>
    private global::nornera.proto.User.UnionPos _unionPos = global::nornera.proto.User.UnionPos.UNION_POS_R1;
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"unionPos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(global::nornera.proto.User.UnionPos.UNION_POS_R1)]
    public global::nornera.proto.User.UnionPos unionPos {
      get { return _unionPos; }
      set { _unionPos = value; }
    }

    /// <summary>
    /// Kept in its own field, apart from unionPos. Nothing in this class ties the two together, so
    /// each can be set without the other. NONE (0) is skipped on write.
    /// </summary>
    private global::nornera.proto.User.UnionOfficer _unionOfficer = global::nornera.proto.User.UnionOfficer.UNION_OFFICER_NONE;
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"unionOfficer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(global::nornera.proto.User.UnionOfficer.UNION_OFFICER_NONE)]
    public global::nornera.proto.User.UnionOfficer unionOfficer {
      get { return _unionOfficer; }
      set { _unionOfficer = value; }
    }

    /// <summary>
    /// Tag 16 is the first tag here that needs a two-byte key: (16 &lt;&lt; 3) | 2 = 130, written
    /// as 0x82 0x01.
    /// </summary>
    private string _kingdom = "";
    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"kingdom", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string kingdom {
      get { return _kingdom; }
      set { _kingdom = value; }
    }

    private int _regTime;
    [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"regTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int regTime {
      get { return _regTime; }
      set { _regTime = value; }
    }

    /// <summary>
    /// NO_BINDING (0) is the default and is skipped on write. bindingAccountName is a separate
    /// field that this class never clears when this one changes.
    /// </summary>
    private global::nornera.proto.User.BindingType _bindingType = global::nornera.proto.User.BindingType.NO_BINDING;
    [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"bindingType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(global::nornera.proto.User.BindingType.NO_BINDING)]
    public global::nornera.proto.User.BindingType bindingType {
      get { return _bindingType; }
      set { _bindingType = value; }
    }

    private string _bindingAccountName = "";
    [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"bindingAccountName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string bindingAccountName {
      get { return _bindingAccountName; }
      set { _bindingAccountName = value; }
    }

    #region Nested types
    /// <summary>
    /// STATE_LOCK uses a negative value, so it is the only member of this enum whose varint
    /// encoding is ten bytes long.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"UserState")]
    public enum UserState {
      [global::ProtoBuf.ProtoEnum(Name=@"STATE_NORMAL", Value=0)] STATE_NORMAL = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"STATE_LOCK", Value=-1)] STATE_LOCK = -1,
    }

    /// <summary>
    /// The six members mapped with ProtoEnum take the values 0 to 5 in declaration order; the
    /// members after them have no ProtoEnum attribute.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"UnionPos")]
    public enum UnionPos {
      [global::ProtoBuf.ProtoEnum(Name=@"UNION_POS_R1", Value=0)] UNION_POS_R1 = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"UNION_POS_R2", Value=1)] UNION_POS_R2 = 1,
      [global::ProtoBuf.ProtoEnum(Name=@"UNION_POS_R3", Value=2)] UNION_POS_R3 = 2,
      [global::ProtoBuf.ProtoEnum(Name=@"UNION_POS_R4", Value=3)] UNION_POS_R4 = 3,
      [global::ProtoBuf.ProtoEnum(Name=@"UNION_POS_OFFICER", Value=4)] UNION_POS_OFFICER = 4,
      [global::ProtoBuf.ProtoEnum(Name=@"UNION_POS_LEADER", Value=5)] UNION_POS_LEADER = 5,
      // Client-side only, never sent: the rank count, applicant rows, and the officer group's slots (the
      // officer rank's group: member groups and the transfer list show it as slots).
      UNION_POS_COUNT = 6,
      /// <summary>
      /// Sits past UNION_POS_COUNT, so a loop that runs from 0 to COUNT - 1 never reaches it.
      /// </summary>
      UNION_POS_CHECK = 7,
      /// <summary>
      /// Shares the value 4 with UNION_POS_OFFICER, so at run time the two are one value. A switch
      /// can't list both as cases, an equality test can't tell them apart, and ToString on 4 may
      /// return either name.
      /// </summary>
      UNION_POS_UNKNOWN = UNION_POS_OFFICER,
    }

    [global::ProtoBuf.ProtoContract(Name=@"UnionOfficer")]
    public enum UnionOfficer {
      [global::ProtoBuf.ProtoEnum(Name=@"UNION_OFFICER_NONE", Value=0)] UNION_OFFICER_NONE = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"UNION_OFFICER_COMMANDER", Value=1)] UNION_OFFICER_COMMANDER = 1,
      [global::ProtoBuf.ProtoEnum(Name=@"UNION_OFFICER_INSTRUCTOR", Value=2)] UNION_OFFICER_INSTRUCTOR = 2,
      [global::ProtoBuf.ProtoEnum(Name=@"UNION_OFFICER_DIPLOMAT", Value=3)] UNION_OFFICER_DIPLOMAT = 3,
      [global::ProtoBuf.ProtoEnum(Name=@"UNION_OFFICER_RECRUITER", Value=4)] UNION_OFFICER_RECRUITER = 4,
    }

    [global::ProtoBuf.ProtoContract(Name=@"BindingType")]
    public enum BindingType {
      [global::ProtoBuf.ProtoEnum(Name=@"NO_BINDING", Value=0)] NO_BINDING = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"FACEBOOK", Value=1)] FACEBOOK = 1,
    }

    #endregion

    /// <summary>
    /// Holds fields whose tags this class does not map, including 6 and 7. It stays null until
    /// something asks for it with createIfMissing set to true. It is not itself a ProtoMember.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// An explicit interface implementation, so it can be called only through an IExtensible
    /// reference. Extensible.GetExtensionObject creates the slot through the ref argument when
    /// createIfMissing is true; otherwise it returns the slot's current contents.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

  }

  /// <summary>
  /// Resource counters on tags 1 to 9 with no gaps. Every field is a number with a default of 0, so
  /// a zero balance is not written and decodes back to zero.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"UserResource")]
  [global::System.Serializable]
  public class UserResource : global::ProtoBuf.IExtensible {
    public UserResource() {
    }

    private int _exp;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int exp {
      get { return _exp; }
      set { _exp = value; }
    }

    private int _vipPoint;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"vipPoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int vipPoint {
      get { return _vipPoint; }
      set { _vipPoint = value; }
    }

    private int _stamina;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"stamina", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int stamina {
      get { return _stamina; }
      set { _stamina = value; }
    }

    private int _staminaRecoverTime;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"staminaRecoverTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int staminaRecoverTime {
      get { return _staminaRecoverTime; }
      set { _staminaRecoverTime = value; }
    }

    /// <summary>
    /// Tags 5, 6 and 8 are longs, encoded as full 64-bit varints, so values up to
    /// 9223372036854775807 round-trip. The int counters in this class stop at 2147483647.
    /// </summary>
    private long _dragonSoul;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"dragonSoul", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long dragonSoul {
      get { return _dragonSoul; }
      set { _dragonSoul = value; }
    }

    private long _obsidian;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"obsidian", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long obsidian {
      get { return _obsidian; }
      set { _obsidian = value; }
    }

    private int _elvenArrow;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"elvenArrow", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int elvenArrow {
      get { return _elvenArrow; }
      set { _elvenArrow = value; }
    }

    private long _heroSoul;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"heroSoul", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long heroSoul {
      get { return _heroSoul; }
      set { _heroSoul = value; }
    }

    private int _unionCoins;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"unionCoins", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int unionCoins {
      get { return _unionCoins; }
      set { _unionCoins = value; }
    }

    /// <summary>
    /// Same extension slot as in User; here it catches any tag other than 1 to 9.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

  }

  /// <summary>
  /// Forty-seven repeated int fields on tags 1 to 47 in order, each holding ids under one category
  /// name. None of them sets IsPacked, so each id is written with its own key: three ids under tag
  /// 1 cost three key bytes plus their varints.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"DeleteListData")]
  [global::System.Serializable]
  public class DeleteListData : global::ProtoBuf.IExtensible {
    /// <summary>
    /// The lists come from field initializers, so a new instance holds 47 empty lists and none of
    /// them is ever null.
    /// </summary>
    public DeleteListData() {
    }

    /// <summary>
    /// There is no setter, so protobuf-net adds decoded ids to this existing list. Decoding into an
    /// instance that already holds ids appends rather than replaces, duplicates are kept, and order
    /// follows the wire.
    /// </summary>
    private readonly scg::List<int> _buildingIds = new scg::List<int>();
    /// <summary>
    /// Repeated fields have no DefaultValue, and an empty list writes nothing. A message with every
    /// list empty and no extension data encodes to zero bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"buildingIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public scg::List<int> buildingIds {
      // Returns the live list, so callers add or remove ids in place. Because the field is
      // readonly, Clear() is the only way to reset it.
      get { return _buildingIds; }
    }

    private readonly scg::List<int> _resourceProduceIds = new scg::List<int>();
    /// <summary>
    /// Ids are TwosComplement varints, so a negative id takes ten bytes plus its key byte; ids from
    /// 0 to 127 take one byte.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"resourceProduceIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public scg::List<int> resourceProduceIds {
      get { return _resourceProduceIds; }
    }

    private readonly scg::List<int> _soldierIds = new scg::List<int>();
    [global::ProtoBuf.ProtoMember(3, Name=@"soldierIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public scg::List<int> soldierIds {
      get { return _soldierIds; }
    }

    private readonly scg::List<int> _soldierRecruitIds = new scg::List<int>();
    [global::ProtoBuf.ProtoMember(4, Name=@"soldierRecruitIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public scg::List<int> soldierRecruitIds {
      get { return _soldierRecruitIds; }
    }

    private readonly scg::List<int> _cityAppearanceIds = new scg::List<int>();
    [global::ProtoBuf.ProtoMember(5, Name=@"cityAppearanceIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public scg::List<int> cityAppearanceIds {
      get { return _cityAppearanceIds; }
    }

    private readonly scg::List<int> _cityOfficerIds = new scg::List<int>();
    [global::ProtoBuf.ProtoMember(6, Name=@"cityOfficerIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public scg::List<int> cityOfficerIds {
      get { return _cityOfficerIds; }
    }

    private readonly scg::List<int> _goodsIds = new scg::List<int>();
    [global::ProtoBuf.ProtoMember(7, Name=@"goodsIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public scg::List<int> goodsIds {
      get { return _goodsIds; }
    }

    private readonly scg::List<int> _heroIds = new scg::List<int>();
    [global::ProtoBuf.ProtoMember(8, Name=@"heroIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public scg::List<int> heroIds {
      get { return _heroIds; }
    }

    private readonly scg::List<int> _technologyIds = new scg::List<int>();
    [global::ProtoBuf.ProtoMember(9, Name=@"technologyIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public scg::List<int> technologyIds {
      get { return _technologyIds; }
    }

    private readonly scg::List<int> _heroFragmentIds = new scg::List<int>();
    [global::ProtoBuf.ProtoMember(10, Name=@"heroFragmentIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public scg::List<int> heroFragmentIds {
      get { return _heroFragmentIds; }
    }

    private readonly scg::List<int> _armorIds = new scg::List<int>();
    [global::ProtoBuf.ProtoMember(11, Name=@"armorIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public scg::List<int> armorIds {
      get { return _armorIds; }
    }

    private readonly scg::List<int> _gemIds = new scg::List<int>();
    [global::ProtoBuf.ProtoMember(12, Name=@"gemIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public scg::List<int> gemIds {
      get { return _gemIds; }
    }

    private readonly scg::List<int> _materialIds = new scg::List<int>();
    [global::ProtoBuf.ProtoMember(13, Name=@"materialIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public scg::List<int> materialIds {
      get { return _materialIds; }
    }

    private readonly scg::List<int> _dragonIds = new scg::List<int>();
    [global::ProtoBuf.ProtoMember(14, Name=@"dragonIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public scg::List<int> dragonIds {
      get { return _dragonIds; }
    }

    /// <summary>
    /// Tag 15 is the last tag whose key fits in one byte ((15 &lt;&lt; 3) | 0 = 120). From tag 16
    /// on, each id in these lists costs a two-byte key.
    /// </summary>
    private readonly scg::List<int> _soldierHealIds = new scg::List<int>();
    [global::ProtoBuf.ProtoMember(15, Name=@"soldierHealIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public scg::List<int> soldierHealIds {
      get { return _soldierHealIds; }
    }

    private readonly scg::List<int> _treasureFragmentIds = new scg::List<int>();
    [global::ProtoBuf.ProtoMember(16, Name=@"treasureFragmentIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public scg::List<int> treasureFragmentIds {
      get { return _treasureFragmentIds; }
    }

    private readonly scg::List<int> _treasureIds = new scg::List<int>();
    [global::ProtoBuf.ProtoMember(17, Name=@"treasureIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public scg::List<int> treasureIds {
      get { return _treasureIds; }
    }

    private readonly scg::List<int> _treasureLogIds = new scg::List<int>();
    [global::ProtoBuf.ProtoMember(18, Name=@"treasureLogIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public scg::List<int> treasureLogIds {
      get { return _treasureLogIds; }
    }

    private readonly scg::List<int> _userBuffIds = new scg::List<int>();
    [global::ProtoBuf.ProtoMember(19, Name=@"userBuffIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public scg::List<int> userBuffIds {
      get { return _userBuffIds; }
    }

    private readonly scg::List<int> _userBuffTemporaryIds = new scg::List<int>();
    [global::ProtoBuf.ProtoMember(20, Name=@"userBuffTemporaryIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public scg::List<int> userBuffTemporaryIds {
      get { return _userBuffTemporaryIds; }
    }

    private readonly scg::List<int> _userLeaderBuffIds = new scg::List<int>();
    [global::ProtoBuf.ProtoMember(21, Name=@"userLeaderBuffIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public scg::List<int> userLeaderBuffIds {
      get { return _userLeaderBuffIds; }
    }

    private readonly scg::List<int> _marketIds = new scg::List<int>();
    [global::ProtoBuf.ProtoMember(22, Name=@"marketIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public scg::List<int> marketIds {
      get { return _marketIds; }
    }

    private readonly scg::List<int> _advanceMarketIds = new scg::List<int>();
    [global::ProtoBuf.ProtoMember(23, Name=@"advanceMarketIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public scg::List<int> advanceMarketIds {
      get { return _advanceMarketIds; }
    }

    private readonly scg::List<int> _dragonSkillIds = new scg::List<int>();
    [global::ProtoBuf.ProtoMember(24, Name=@"dragonSkillIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public scg::List<int> dragonSkillIds {
      get { return _dragonSkillIds; }
    }

    private readonly scg::List<int> _prisonerIds = new scg::List<int>();
    [global::ProtoBuf.ProtoMember(25, Name=@"prisonerIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public scg::List<int> prisonerIds {
      get { return _prisonerIds; }
    }

    private readonly scg::List<int> _goodsShopLogIds = new scg::List<int>();
    [global::ProtoBuf.ProtoMember(26, Name=@"goodsShopLogIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public scg::List<int> goodsShopLogIds {
      get { return _goodsShopLogIds; }
    }

    private readonly scg::List<int> _roleKillLogIds = new scg::List<int>();
    [global::ProtoBuf.ProtoMember(27, Name=@"roleKillLogIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public scg::List<int> roleKillLogIds {
      get { return _roleKillLogIds; }
    }

    private readonly scg::List<int> _roleKilledByLogIds = new scg::List<int>();
    [global::ProtoBuf.ProtoMember(28, Name=@"roleKilledByLogIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public scg::List<int> roleKilledByLogIds {
      get { return _roleKilledByLogIds; }
    }

    private readonly scg::List<int> _armorMemoryIds = new scg::List<int>();
    [global::ProtoBuf.ProtoMember(29, Name=@"armorMemoryIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public scg::List<int> armorMemoryIds {
      get { return _armorMemoryIds; }
    }

    /// <summary>
    /// troopsIds (tag 30) and targetTroopsIds (tag 36) are separate lists, and no code in this
    /// class moves ids between them.
    /// </summary>
    private readonly scg::List<int> _troopsIds = new scg::List<int>();
    [global::ProtoBuf.ProtoMember(30, Name=@"troopsIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public scg::List<int> troopsIds {
      get { return _troopsIds; }
    }

    private readonly scg::List<int> _userTaskStatisticsIds = new scg::List<int>();
    [global::ProtoBuf.ProtoMember(31, Name=@"userTaskStatisticsIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public scg::List<int> userTaskStatisticsIds {
      get { return _userTaskStatisticsIds; }
    }

    private readonly scg::List<int> _talentIds = new scg::List<int>();
    [global::ProtoBuf.ProtoMember(32, Name=@"talentIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public scg::List<int> talentIds {
      get { return _talentIds; }
    }

    private readonly scg::List<int> _talentMemoryIds = new scg::List<int>();
    [global::ProtoBuf.ProtoMember(33, Name=@"talentMemoryIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public scg::List<int> talentMemoryIds {
      get { return _talentMemoryIds; }
    }

    private readonly scg::List<int> _timeTaskIds = new scg::List<int>();
    [global::ProtoBuf.ProtoMember(34, Name=@"timeTaskIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public scg::List<int> timeTaskIds {
      get { return _timeTaskIds; }
    }

    private readonly scg::List<int> _barbarianGoodsIds = new scg::List<int>();
    [global::ProtoBuf.ProtoMember(35, Name=@"barbarianGoodsIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public scg::List<int> barbarianGoodsIds {
      get { return _barbarianGoodsIds; }
    }

    private readonly scg::List<int> _targetTroopsIds = new scg::List<int>();
    [global::ProtoBuf.ProtoMember(36, Name=@"targetTroopsIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public scg::List<int> targetTroopsIds {
      get { return _targetTroopsIds; }
    }

    private readonly scg::List<int> _taskIds = new scg::List<int>();
    [global::ProtoBuf.ProtoMember(37, Name=@"taskIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public scg::List<int> taskIds {
      get { return _taskIds; }
    }

    private readonly scg::List<int> _userBlacklistIds = new scg::List<int>();
    [global::ProtoBuf.ProtoMember(38, Name=@"userBlacklistIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public scg::List<int> userBlacklistIds {
      get { return _userBlacklistIds; }
    }

    private readonly scg::List<int> _bookmarkIds = new scg::List<int>();
    [global::ProtoBuf.ProtoMember(39, Name=@"bookmarkIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public scg::List<int> bookmarkIds {
      get { return _bookmarkIds; }
    }

    private readonly scg::List<int> _userOfficerApplyIds = new scg::List<int>();
    [global::ProtoBuf.ProtoMember(40, Name=@"userOfficerApplyIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public scg::List<int> userOfficerApplyIds {
      get { return _userOfficerApplyIds; }
    }

    private readonly scg::List<int> _userPointEventIds = new scg::List<int>();
    [global::ProtoBuf.ProtoMember(41, Name=@"userPointEventIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public scg::List<int> userPointEventIds {
      get { return _userPointEventIds; }
    }

    private readonly scg::List<int> _battalionSaverIds = new scg::List<int>();
    [global::ProtoBuf.ProtoMember(42, Name=@"battalionSaverIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public scg::List<int> battalionSaverIds {
      get { return _battalionSaverIds; }
    }

    private readonly scg::List<int> _userVassalTitleIds = new scg::List<int>();
    [global::ProtoBuf.ProtoMember(43, Name=@"userVassalTitleIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public scg::List<int> userVassalTitleIds {
      get { return _userVassalTitleIds; }
    }

    private readonly scg::List<int> _userUnionGiftIds = new scg::List<int>();
    [global::ProtoBuf.ProtoMember(44, Name=@"userUnionGiftIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public scg::List<int> userUnionGiftIds {
      get { return _userUnionGiftIds; }
    }

    private readonly scg::List<int> _notificationDisabledIds = new scg::List<int>();
    [global::ProtoBuf.ProtoMember(45, Name=@"notificationDisabledIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public scg::List<int> notificationDisabledIds {
      get { return _notificationDisabledIds; }
    }

    private readonly scg::List<int> _eventAwardLogIds = new scg::List<int>();
    [global::ProtoBuf.ProtoMember(46, Name=@"eventAwardLogIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public scg::List<int> eventAwardLogIds {
      get { return _eventAwardLogIds; }
    }

    /// <summary>
    /// The highest tag here. Its key is (47 &lt;&lt; 3) | 0 = 376, written as 0xF8 0x02, so a
    /// single id of 5 under this tag takes three bytes.
    /// </summary>
    private readonly scg::List<int> _guideIds = new scg::List<int>();
    [global::ProtoBuf.ProtoMember(47, Name=@"guideIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public scg::List<int> guideIds {
      get { return _guideIds; }
    }

    /// <summary>
    /// Any tag this class does not map, such as 48 or above, lands here on decode and is written
    /// back on encode.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

  }

  #endregion

}

#endregion Designer generated code
