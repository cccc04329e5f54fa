/*
 * Carries the BattleReport protobuf message: a win flag, a map type and a reason, the attacking
 * and defending sides as BSide sub-messages, where it happened as a kingdom string and an integer
 * happenXy, an optional ReliefResource, a repeated list of ThingInfo entries and a repeated list
 * of integer uids. Scalar fields are omitted at their defaults, message fields when null and lists
 * when empty.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BattleReport")]
  public class BattleReport : global::ProtoBuf.IExtensible
  {
    public BattleReport() {}

    private bool _win;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"win", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool win
    {
      get { return _win; }
      set { _win = value; }
    }
    private MapType _mapType;
    /// <summary>
    /// MAP_TYPE_CASTLE is 0 and the default, so a castle report leaves field 2 out.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"mapType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(MapType))]
    public MapType mapType
    {
      get { return _mapType; }
      set { _mapType = value; }
    }
    private Reason _reason;
    /// <summary>
    /// reason uses a Reason type declared outside this class; its value 0 is the default and is not
    /// written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"reason", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(Reason))]
    public Reason reason
    {
      get { return _reason; }
      set { _reason = value; }
    }
    private BSide _attack = null;
    /// <summary>
    /// attack and defence start null; a null side is not encoded and reads back as null, so code
    /// using a report should check both before reading them.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"attack", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public BSide attack
    {
      get { return _attack; }
      set { _attack = value; }
    }
    private BSide _defence = null;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"defence", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public BSide defence
    {
      get { return _defence; }
      set { _defence = value; }
    }
    private string _happenKingdom = "";
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"happenKingdom", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string happenKingdom
    {
      get { return _happenKingdom; }
      set { _happenKingdom = value; }
    }
    private int _happenXy;
    /// <summary>
    /// happenXy is a single int; this class holds no rule for building or splitting it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"happenXy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int happenXy
    {
      get { return _happenXy; }
      set { _happenXy = value; }
    }
    private ReliefResource _resource = null;
    /// <summary>
    /// resource stays null unless set or present on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"resource", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public ReliefResource resource
    {
      get { return _resource; }
      set { _resource = value; }
    }
    /// <summary>
    /// Both lists are read-only properties created at construction; decoding appends to them, and
    /// entries are written in list order.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ThingInfo> _things = new global::System.Collections.Generic.List<ThingInfo>();
    [global::ProtoBuf.ProtoMember(9, Name=@"things", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ThingInfo> things
    {
      get { return _things; }
    }
    private readonly global::System.Collections.Generic.List<int> _barbarianGoodsFullUids = new global::System.Collections.Generic.List<int>();
    /// <summary>
    /// No IsPacked option is set, so each uid is written with its own tag 10 as a varint rather
    /// than as one packed block.
    /// </summary>
    [global::ProtoBuf.ProtoMember(10, Name=@"barbarianGoodsFullUids", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> barbarianGoodsFullUids
    {
      get { return _barbarianGoodsFullUids; }
    }
    /// <summary>
    /// Values 0 to 2 are sent as numbers; keep them stable when adding map types.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"MapType")]
    public enum MapType
    {
      [global::ProtoBuf.ProtoEnum(Name=@"MAP_TYPE_CASTLE", Value=0)]
      MAP_TYPE_CASTLE = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"MAP_TYPE_BARBARIAN", Value=1)]
      MAP_TYPE_BARBARIAN = 1,
      [global::ProtoBuf.ProtoEnum(Name=@"MAP_TYPE_VORTEX", Value=2)]
      MAP_TYPE_VORTEX = 2,
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
