/*
 * Defines a protobuf-net message for a union castle: the owning union's id and tag, xy and level,
 * a state from the nested enum with its start and end times, an original health, a float rate, and
 * the commander and occupying union ids. The serializer maps tags 1 to 11 onto these properties.
 * The ints go as varints, while secondRate is a fixed four-byte float. A field equal to its
 * default is not sent, so a fresh instance on the reading side already holds it. Fields with other
 * tags are kept by the extension object and written back out.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"WorldUnionCastle")]
  public class WorldUnionCastle : global::ProtoBuf.IExtensible
  {
    public WorldUnionCastle() {}

    /// <summary>
    /// Tag 1 here is unionId, unlike the other world messages, where tag 1 is id or xy. Each
    /// contract numbers its own fields, so tags cannot be copied from one class to another.
    /// </summary>
    private int _unionId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"unionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int unionId
    {
      get { return _unionId; }
      set { _unionId = value; }
    }
    private int _xy;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"xy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int xy
    {
      get { return _xy; }
      set { _xy = value; }
    }
    private int _level;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    private string _unionTag = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"unionTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string unionTag
    {
      get { return _unionTag; }
      set { _unionTag = value; }
    }
    /// <summary>
    /// STATE_NORMAL (0) is the default and is not written, so a castle sent without field 5 reads
    /// as normal.
    /// </summary>
    private UnionCastleState _unionCastleState;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"unionCastleState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(UnionCastleState))]
    public UnionCastleState unionCastleState
    {
      get { return _unionCastleState; }
      set { _unionCastleState = value; }
    }
    /// <summary>
    /// stateStartTime and stateEndTime are independent int fields. Nothing in this class keeps them
    /// in order or ties them to unionCastleState.
    /// </summary>
    private int _stateStartTime;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"stateStartTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int stateStartTime
    {
      get { return _stateStartTime; }
      set { _stateStartTime = value; }
    }
    private int _stateEndTime;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"stateEndTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int stateEndTime
    {
      get { return _stateEndTime; }
      set { _stateEndTime = value; }
    }
    private int _originHealth;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"originHealth", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int originHealth
    {
      get { return _originHealth; }
      set { _originHealth = value; }
    }
    /// <summary>
    /// FixedSize gives a 32-bit fixed field (wire type 5), four bytes whenever it is written. 0f is
    /// the default and is skipped. Changing the DataFormat changes the wire type, and a peer still
    /// expecting the fixed form could no longer read the field.
    /// </summary>
    private float _secondRate;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"secondRate", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float secondRate
    {
      get { return _secondRate; }
      set { _secondRate = value; }
    }
    private int _commanderUid;
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"commanderUid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int commanderUid
    {
      get { return _commanderUid; }
      set { _commanderUid = value; }
    }
    /// <summary>
    /// A separate field from unionId (tag 1), with its own tag 11. Both default to 0, so a 0 in
    /// either is not sent.
    /// </summary>
    private int _occupyUnionId;
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"occupyUnionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int occupyUnionId
    {
      get { return _occupyUnionId; }
      set { _occupyUnionId = value; }
    }
    /// <summary>
    /// The values on the wire are the ProtoEnum Values 0 to 2, and they must agree with the
    /// numbering the other side uses.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"UnionCastleState")]
    public enum UnionCastleState
    {
      [global::ProtoBuf.ProtoEnum(Name=@"STATE_NORMAL", Value=0)]
      STATE_NORMAL = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"STATE_INIT", Value=1)]
      STATE_INIT = 1,
      [global::ProtoBuf.ProtoEnum(Name=@"STATE_DESTROYING", Value=2)]
      STATE_DESTROYING = 2,
    }
    /// <summary>
    /// Stays null until asked for with createIfMissing true. It then holds every field whose tag is
    /// not one of 1 to 11.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
