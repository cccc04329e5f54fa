/*
 * Declares an eight-field protobuf-net message whose members share names and types with part of
 * MarchingTroops but use different field numbers. Bytes of one message decoded as the other would
 * therefore put values into the wrong properties. Each property simply stores its value, and
 * protobuf-net handles the encoding from the attributes. Unknown fields are retained in an
 * extension object.
 */
namespace nornera.proto
{
  [global::System.SerializableAttribute()]
  [global::ProtoBuf.ProtoContract(Name=@"WorldBattle")]
  public class WorldBattle : global::ProtoBuf.IExtensible
  {
    public WorldBattle() {}
    
    private int _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private int _xy;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"xy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int xy
    {
      get { return _xy; }
      set { _xy = value; }
    }
    private int _targetXy;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"targetXy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int targetXy
    {
      get { return _targetXy; }
      set { _targetXy = value; }
    }
    private string _soldiers = string.Empty;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"soldiers", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string soldiers
    {
      get { return _soldiers; }
      set { _soldiers = value; }
    }
    /// <summary>
    /// Here source4Grid is field 5 with the key 0x28, whereas the same-named field in
    /// MarchingTroops is number 14.
    /// </summary>
    private bool _source4Grid;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"source4Grid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(default(bool))]
    public bool source4Grid
    {
      get { return _source4Grid; }
      set { _source4Grid = value; }
    }
    private bool _target4Grid;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"target4Grid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(default(bool))]
    public bool target4Grid
    {
      get { return _target4Grid; }
      set { _target4Grid = value; }
    }
    /// <summary>
    /// Field 7 gives the one-byte key 0x38, unlike field 19 in MarchingTroops, which needs two
    /// bytes.
    /// </summary>
    private int _battleStartTime;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"battleStartTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int battleStartTime
    {
      get { return _battleStartTime; }
      set { _battleStartTime = value; }
    }
    /// <summary>
    /// protobuf-net writes fields in ascending number order, so uid, number 8, follows
    /// battleStartTime on the wire.
    /// </summary>
    private int _uid;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int uid
    {
      get { return _uid; }
      set { _uid = value; }
    }
    /// <summary>
    /// Null until protobuf-net needs to store an unknown field, at which point
    /// Extensible.GetExtensionObject creates it.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
      }
  
}
