/*
 * Describes one castle as a protobuf-net message: owner uid, xy, display strings, union and level,
 * three end-time ints, a prisoner flag and a repeated list of title ids. Scalars and strings are
 * plain get/set pairs; the list is exposed read-only and filled in place. Zero numbers, false,
 * empty strings and an empty list all write nothing, so a reader cannot tell an explicit zero from
 * an absent field.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"WorldCastle")]
  public class WorldCastle : global::ProtoBuf.IExtensible
  {
    public WorldCastle() {}

    /// <summary>
    /// uid and unionId are separate ints that the class does not link, and a unionId of 0 is simply
    /// not written.
    /// </summary>
    private int _uid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int uid
    {
      get { return _uid; }
      set { _uid = value; }
    }
    private int _xy;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"xy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int xy
    {
      get { return _xy; }
      set { _xy = value; }
    }
    private string _name = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }
    private string _tag = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"tag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string tag
    {
      get { return _tag; }
      set { _tag = value; }
    }
    private int _unionId;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"unionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int unionId
    {
      get { return _unionId; }
      set { _unionId = value; }
    }
    private int _level;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    /// <summary>
    /// leader and lockedFigure start as "" like name and tag, matching their DefaultValue, so unset
    /// strings read back as empty rather than null.
    /// </summary>
    private string _leader = "";
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"leader", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string leader
    {
      get { return _leader; }
      set { _leader = value; }
    }
    private string _lockedFigure = "";
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"lockedFigure", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string lockedFigure
    {
      get { return _lockedFigure; }
      set { _lockedFigure = value; }
    }
    /// <summary>
    /// protectEndTime, resourceProtectEndTime and fireEndTime are three independent ints under
    /// fields 9 to 11; setting one never changes another.
    /// </summary>
    private int _protectEndTime;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"protectEndTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int protectEndTime
    {
      get { return _protectEndTime; }
      set { _protectEndTime = value; }
    }
    private int _resourceProtectEndTime;
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"resourceProtectEndTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int resourceProtectEndTime
    {
      get { return _resourceProtectEndTime; }
      set { _resourceProtectEndTime = value; }
    }
    private int _fireEndTime;
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"fireEndTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int fireEndTime
    {
      get { return _fireEndTime; }
      set { _fireEndTime = value; }
    }
    private bool _hasPrisoner;
    /// <summary>
    /// A bool with DataFormat.Default goes out as a one-byte varint, so true costs two bytes with
    /// the tag and false is omitted.
    /// </summary>
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"hasPrisoner", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool hasPrisoner
    {
      get { return _hasPrisoner; }
      set { _hasPrisoner = value; }
    }
    /// <summary>
    /// Readonly and created here, so the list is never null and callers add or clear entries
    /// instead of replacing it; because protobuf-net adds decoded items to the existing list,
    /// deserializing into an instance that already holds titles appends to them rather than
    /// replacing them.
    /// </summary>
    private readonly global::System.Collections.Generic.List<string> _vassalTitleIds = new global::System.Collections.Generic.List<string>();
    /// <summary>
    /// A repeated field has no IsRequired or DefaultValue; each string is written as its own tagged
    /// entry in list order, and duplicates stay as separate entries.
    /// </summary>
    [global::ProtoBuf.ProtoMember(13, Name=@"vassalTitleIds", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> vassalTitleIds
    {
      get { return _vassalTitleIds; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
