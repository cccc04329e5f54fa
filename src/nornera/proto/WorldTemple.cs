/*
 * Defines a protobuf-net message for one temple: an int id, a string tid, a state from the nested
 * TempleState enum, the union's id and tag, and a commander uid. Each property is found on the
 * wire by its tag number, not its name. A property that equals its declared default is not sent,
 * so the receiver reads that same default back. Fields with tags that are not listed are kept in
 * the extension object and written out again.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"WorldTemple")]
  public class WorldTemple : global::ProtoBuf.IExtensible
  {
    public WorldTemple() {}

    private int _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    /// <summary>
    /// Unlike the int id of tag 1, tid is a length-prefixed string. It starts as "" so that a
    /// message without tag 2 never leaves it null.
    /// </summary>
    private string _tid = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"tid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string tid
    {
      get { return _tid; }
      set { _tid = value; }
    }
    /// <summary>
    /// Sent as the member's ProtoEnum Value in varint form. STATE_PROTECTED (0) is the default and
    /// is omitted, so a temple without field 3 reads back as protected.
    /// </summary>
    private TempleState _templeState;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"templeState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(TempleState))]
    public TempleState templeState
    {
      get { return _templeState; }
      set { _templeState = value; }
    }
    private int _unionId;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"unionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int unionId
    {
      get { return _unionId; }
      set { _unionId = value; }
    }
    private string _unionTag = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"unionTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string unionTag
    {
      get { return _unionTag; }
      set { _unionTag = value; }
    }
    private int _commanderUid;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"commanderUid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int commanderUid
    {
      get { return _commanderUid; }
      set { _commanderUid = value; }
    }
    /// <summary>
    /// Nested in WorldTemple, so other code names it WorldTemple.TempleState. Only the numbers 0 to
    /// 3 travel on the wire. Renaming a member is harmless, but renumbering one breaks agreement
    /// with whoever sends or reads these messages.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"TempleState")]
    public enum TempleState
    {
      [global::ProtoBuf.ProtoEnum(Name=@"STATE_PROTECTED", Value=0)]
      STATE_PROTECTED = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"STATE_FIGHT", Value=1)]
      STATE_FIGHT = 1,
      [global::ProtoBuf.ProtoEnum(Name=@"STATE_NOT_OPEN", Value=2)]
      STATE_NOT_OPEN = 2,
      [global::ProtoBuf.ProtoEnum(Name=@"STATE_UNOCCUPIED", Value=3)]
      STATE_UNOCCUPIED = 3,
    }
    /// <summary>
    /// Keeps the data of any tags other than 1 to 6 that arrive, so serializing this object again
    /// does not drop them.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
