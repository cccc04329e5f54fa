/*
 * Defines the protobuf-net contract for a union's profile: id, text fields, power values,
 * membership counts, gift progress, language, leader, kingdom and troops killed, mapped to tags 1
 * to 18. UnionData embeds one instance as its union field. Every field is optional and is left out
 * of the output when it equals its DefaultValue, so zero, false and "" all read back the same as
 * an absent field. Unrecognized tags from incoming data are retained in the extension object.
 */
using System;
using ProtoBuf;

namespace nornera.proto {
  #region Union
  [global::System.Serializable, ProtoBuf.ProtoContract(Name=@"Union")]
  public class Union : ProtoBuf.IExtensible {
    /// <summary>
    /// unionId is a plain varint int; negative values are allowed but cost ten bytes each on the
    /// wire.
    /// </summary>
    private int _unionId = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"unionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int unionId
    {
      get { return _unionId; }
      set { _unionId = value; }
    }
    /// <summary>
    /// The five string fields at tags 2 to 6 are length-delimited UTF-8, and all of them start as
    /// "", never null, after construction.
    /// </summary>
    private string _name = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }
    private string _tag = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"tag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string tag
    {
      get { return _tag; }
      set { _tag = value; }
    }
    private string _flag = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"flag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string flag
    {
      get { return _flag; }
      set { _flag = value; }
    }
    private string _intro = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"intro", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string intro
    {
      get { return _intro; }
      set { _intro = value; }
    }
    private string _announcement = "";
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"announcement", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string announcement
    {
      get { return _announcement; }
      set { _announcement = value; }
    }
    /// <summary>
    /// power and leastPowerLimit are 64-bit longs, so values past int.MaxValue (2,147,483,647)
    /// survive a round trip. For example, a power of 3,000,000,000 needs 32 bits and is written as
    /// a five-byte varint.
    /// </summary>
    private long _power = default(long);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long power
    {
      get { return _power; }
      set { _power = value; }
    }
    private long _leastPowerLimit = default(long);
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"leastPowerLimit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long leastPowerLimit
    {
      get { return _leastPowerLimit; }
      set { _leastPowerLimit = value; }
    }
    /// <summary>
    /// false is the default and is never written; only true appears in the output.
    /// </summary>
    private bool _freeAdd = default(bool);
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"freeAdd", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool freeAdd
    {
      get { return _freeAdd; }
      set { _freeAdd = value; }
    }
    /// <summary>
    /// member and maxMember are independent ints, and nothing here keeps member at or below
    /// maxMember.
    /// </summary>
    private int _member = default(int);
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"member", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int member
    {
      get { return _member; }
      set { _member = value; }
    }
    private int _maxMember = default(int);
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"maxMember", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int maxMember
    {
      get { return _maxMember; }
      set { _maxMember = value; }
    }
    private int _shareTime = default(int);
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"shareTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int shareTime
    {
      get { return _shareTime; }
      set { _shareTime = value; }
    }
    /// <summary>
    /// giftExp and giftLevel are stored separately; the class does not derive one from the other.
    /// </summary>
    private int _giftExp = default(int);
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"giftExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int giftExp
    {
      get { return _giftExp; }
      set { _giftExp = value; }
    }
    private int _giftLevel = default(int);
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"giftLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int giftLevel
    {
      get { return _giftLevel; }
      set { _giftLevel = value; }
    }
    /// <summary>
    /// language is a free string at tag 15, with no format check here.
    /// </summary>
    private string _language = "";
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"language", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string language
    {
      get { return _language; }
      set { _language = value; }
    }
    /// <summary>
    /// leader is an int at tag 16, while kingdom at tag 17 is a string, matching the string kingdom
    /// fields of KingdomBuff and Marquee.
    /// </summary>
    private int _leader = default(int);
    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"leader", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int leader
    {
      get { return _leader; }
      set { _leader = value; }
    }
    private string _kingdom = "";
    [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"kingdom", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string kingdom
    {
      get { return _kingdom; }
      set { _kingdom = value; }
    }
    /// <summary>
    /// troopsKilled is the third long field. At tag 18 its key takes two bytes, because tags from
    /// 16 upward no longer fit in a single key byte ((16 &lt;&lt; 3) = 128).
    /// </summary>
    private long _troopsKilled = default(long);
    [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"troopsKilled", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long troopsKilled
    {
      get { return _troopsKilled; }
      set { _troopsKilled = value; }
    }
    /// <summary>
    /// Holds fields from incoming data whose tags this class does not declare; created on demand by
    /// GetExtensionObject.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;
  
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  #endregion

}
