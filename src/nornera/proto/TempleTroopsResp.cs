/*
 * Response describing a temple's troops. It carries a required RetCode; the commander's leader,
 * locked figure and name strings plus commanderUid; kingdom and tid; the maxPlayerNum and
 * maxTroopsNum limits; a position xy; and a repeated list of TroopsData. All scalar fields are
 * optional and omitted when equal to their defaults. A string set to null is not written, so the
 * reader gets the initializer's empty string back. Unknown fields survive a round trip through
 * extensionObject.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TempleTroopsResp")]
  public class TempleTroopsResp : global::ProtoBuf.IExtensible
  {
    public TempleTroopsResp() {}

    /// <summary>
    /// Required, so code is serialized every time, including the enum's zero value.
    /// </summary>
    private RetCode _code;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public RetCode code
    {
      get { return _code; }
      set { _code = value; }
    }
    /// <summary>
    /// The three commander strings are independent fields 2 to 4. Any of them may arrive empty
    /// while the others are set.
    /// </summary>
    private string _commanderLeader = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"commanderLeader", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string commanderLeader
    {
      get { return _commanderLeader; }
      set { _commanderLeader = value; }
    }
    private string _commanderLockedFigure = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"commanderLockedFigure", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string commanderLockedFigure
    {
      get { return _commanderLockedFigure; }
      set { _commanderLockedFigure = value; }
    }
    private string _commanderName = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"commanderName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string commanderName
    {
      get { return _commanderName; }
      set { _commanderName = value; }
    }
    /// <summary>
    /// commanderUid is a plain int. A value of 0 is omitted and reads back as 0, the same as when
    /// no commander uid was sent.
    /// </summary>
    private int _commanderUid;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"commanderUid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int commanderUid
    {
      get { return _commanderUid; }
      set { _commanderUid = value; }
    }
    private string _kingdom = "";
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"kingdom", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string kingdom
    {
      get { return _kingdom; }
      set { _kingdom = value; }
    }
    /// <summary>
    /// maxPlayerNum and maxTroopsNum are values received as sent. Nothing here checks
    /// troopsDatas.Count against them.
    /// </summary>
    private int _maxPlayerNum;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"maxPlayerNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int maxPlayerNum
    {
      get { return _maxPlayerNum; }
      set { _maxPlayerNum = value; }
    }
    private int _maxTroopsNum;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"maxTroopsNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int maxTroopsNum
    {
      get { return _maxTroopsNum; }
      set { _maxTroopsNum = value; }
    }
    private string _tid = "";
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"tid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string tid
    {
      get { return _tid; }
      set { _tid = value; }
    }
    /// <summary>
    /// The list is created once and exposed without a setter. protobuf-net adds each field-10 item
    /// into it, so it is never null, and merging into an existing instance appends rather than
    /// replaces. Each item is a length-delimited entry with key byte 82, that is (10 &lt;&lt; 3) |
    /// 2.
    /// </summary>
    private readonly global::System.Collections.Generic.List<TroopsData> _troopsDatas = new global::System.Collections.Generic.List<TroopsData>();
    [global::ProtoBuf.ProtoMember(10, Name=@"troopsDatas", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<TroopsData> troopsDatas
    {
      get { return _troopsDatas; }
    }
    /// <summary>
    /// xy is a single varint int. Small positive values take one or two bytes, while a negative
    /// value under TwosComplement costs ten.
    /// </summary>
    private int _xy;
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"xy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int xy
    {
      get { return _xy; }
      set { _xy = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
