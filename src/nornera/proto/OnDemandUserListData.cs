/*
 * Carries twelve boolean flags as a protobuf-net message in fields 1 through 12, each defaulting
 * to false. A field equal to its DefaultValue is not written, so only flags set to true reach the
 * wire, and a receiver cannot tell a false flag from one that was never sent. Fields this class
 * does not declare are kept in the extension object and round-tripped.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"OnDemandUserListData")]
  public partial class OnDemandUserListData : global::ProtoBuf.IExtensible
  {
    public OnDemandUserListData() {}
    
    private bool _gem = default(bool);
    /// <summary>
    /// Each true flag costs two bytes: a one-byte tag, because field numbers up to 15 fit in a
    /// single tag byte, then the value byte 0x01. For this field the tag is (1 &lt;&lt; 3) | 0 =
    /// 0x08, so setting this and bookmark gives 0x08 0x01 0x58 0x01, four bytes in all.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"gem", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool gem
    {
      get { return _gem; }
      set { _gem = value; }
    }
    private bool _dragonSkill = default(bool);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"dragonSkill", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool dragonSkill
    {
      get { return _dragonSkill; }
      set { _dragonSkill = value; }
    }
    private bool _treasureLog = default(bool);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"treasureLog", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool treasureLog
    {
      get { return _treasureLog; }
      set { _treasureLog = value; }
    }
    private bool _goodsShopLog = default(bool);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"goodsShopLog", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool goodsShopLog
    {
      get { return _goodsShopLog; }
      set { _goodsShopLog = value; }
    }
    private bool _roleKillLog = default(bool);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"roleKillLog", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool roleKillLog
    {
      get { return _roleKillLog; }
      set { _roleKillLog = value; }
    }
    private bool _roleKilledByLog = default(bool);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"roleKilledByLog", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool roleKilledByLog
    {
      get { return _roleKilledByLog; }
      set { _roleKilledByLog = value; }
    }
    private bool _armorMemory = default(bool);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"armorMemory", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool armorMemory
    {
      get { return _armorMemory; }
      set { _armorMemory = value; }
    }
    private bool _cityAppearance = default(bool);
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"cityAppearance", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool cityAppearance
    {
      get { return _cityAppearance; }
      set { _cityAppearance = value; }
    }
    private bool _barbarianGoods = default(bool);
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"barbarianGoods", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool barbarianGoods
    {
      get { return _barbarianGoods; }
      set { _barbarianGoods = value; }
    }
    private bool _userBlacklist = default(bool);
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"userBlacklist", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool userBlacklist
    {
      get { return _userBlacklist; }
      set { _userBlacklist = value; }
    }
    private bool _bookmark = default(bool);
    /// <summary>
    /// Field 11 gives the tag (11 &lt;&lt; 3) | 0 = 88, or 0x58, which is still one byte; a flag
    /// numbered 16 or above would need a two-byte tag.
    /// </summary>
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"bookmark", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool bookmark
    {
      get { return _bookmark; }
      set { _bookmark = value; }
    }
    private bool _userOfficerApply = default(bool);
    /// <summary>
    /// This is the highest field number in the message. A new flag needs an unused number above 12,
    /// because reusing a number would make older readers decode the new value as this flag.
    /// </summary>
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"userOfficerApply", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool userOfficerApply
    {
      get { return _userOfficerApply; }
      set { _userOfficerApply = value; }
    }
    /// <summary>
    /// Holds the unknown fields captured during deserialization; it stays null until protobuf-net
    /// asks for it with createIfMissing set.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
