/*
 * Carries the world-map objects around one position as a protobuf-net message: an int centre, a
 * list of ints and twelve lists of nested messages, each on a fixed tag from 1 to 14. The
 * serializer reads and writes through the property getters. For the lists it adds to the instances
 * created here rather than replacing them, which is why those properties have no setters. Fields
 * the contract does not know are kept in the extension object and written back out, so a message
 * from a newer sender round-trips without loss.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetMapElementsResp")]
  public class GetMapElementsResp : global::ProtoBuf.IExtensible
  {
    public GetMapElementsResp() {}

    /// <summary>
    /// A value equal to the DefaultValue of 0 is not written, so a reader cannot tell a centre of 0
    /// from an absent field; both come back as 0.
    /// </summary>
    private int _centerXy;
    /// <summary>
    /// The tag number, not the name, identifies the field on the wire. Renaming the property is
    /// harmless, but changing or reusing tag 1 breaks compatibility with the other side.
    /// TwosComplement writes a plain varint: 300 takes two bytes, while any negative value takes
    /// ten.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"centerXy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int centerXy
    {
      get { return _centerXy; }
      set { _centerXy = value; }
    }
    /// <summary>
    /// The list is created once and never replaced. Reading a message appends to it, so
    /// deserializing into an object that already holds items adds to them rather than overwriting
    /// them.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _forbidXys = new global::System.Collections.Generic.List<int>();
    /// <summary>
    /// With no IsPacked setting, each int is written unpacked, under its own tag 2 key. An empty
    /// list writes nothing and reads back as empty, never null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"forbidXys", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> forbidXys
    {
      get { return _forbidXys; }
    }
    /// <summary>
    /// Each element is written as a length-prefixed nested message under tag 3, and list order is
    /// kept through a round trip.
    /// </summary>
    private readonly global::System.Collections.Generic.List<MarchingTroops> _marchingTroopss = new global::System.Collections.Generic.List<MarchingTroops>();
    [global::ProtoBuf.ProtoMember(3, Name=@"marchingTroopss", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<MarchingTroops> marchingTroopss
    {
      get { return _marchingTroopss; }
    }
    /// <summary>
    /// The lists on tags 4 to 14 follow the same pattern: each is readonly, empty by default, and
    /// filled by appending, one nested message per element.
    /// </summary>
    private readonly global::System.Collections.Generic.List<WorldBarbarian> _worldBarbarians = new global::System.Collections.Generic.List<WorldBarbarian>();
    [global::ProtoBuf.ProtoMember(4, Name=@"worldBarbarians", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<WorldBarbarian> worldBarbarians
    {
      get { return _worldBarbarians; }
    }
    private readonly global::System.Collections.Generic.List<WorldBattle> _worldBattles = new global::System.Collections.Generic.List<WorldBattle>();
    [global::ProtoBuf.ProtoMember(5, Name=@"worldBattles", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<WorldBattle> worldBattles
    {
      get { return _worldBattles; }
    }
    private readonly global::System.Collections.Generic.List<WorldCastle> _worldCastles = new global::System.Collections.Generic.List<WorldCastle>();
    [global::ProtoBuf.ProtoMember(6, Name=@"worldCastles", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<WorldCastle> worldCastles
    {
      get { return _worldCastles; }
    }
    private readonly global::System.Collections.Generic.List<WorldMine> _worldMines = new global::System.Collections.Generic.List<WorldMine>();
    [global::ProtoBuf.ProtoMember(7, Name=@"worldMines", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<WorldMine> worldMines
    {
      get { return _worldMines; }
    }
    private readonly global::System.Collections.Generic.List<WorldMonster> _worldMonsters = new global::System.Collections.Generic.List<WorldMonster>();
    [global::ProtoBuf.ProtoMember(8, Name=@"worldMonsters", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<WorldMonster> worldMonsters
    {
      get { return _worldMonsters; }
    }
    private readonly global::System.Collections.Generic.List<WorldOccupyTroop> _worldOccupyTroops = new global::System.Collections.Generic.List<WorldOccupyTroop>();
    [global::ProtoBuf.ProtoMember(9, Name=@"worldOccupyTroops", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<WorldOccupyTroop> worldOccupyTroops
    {
      get { return _worldOccupyTroops; }
    }
    private readonly global::System.Collections.Generic.List<WorldTemple> _worldTemples = new global::System.Collections.Generic.List<WorldTemple>();
    [global::ProtoBuf.ProtoMember(10, Name=@"worldTemples", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<WorldTemple> worldTemples
    {
      get { return _worldTemples; }
    }
    private readonly global::System.Collections.Generic.List<WorldTreasure> _worldTreasures = new global::System.Collections.Generic.List<WorldTreasure>();
    [global::ProtoBuf.ProtoMember(11, Name=@"worldTreasures", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<WorldTreasure> worldTreasures
    {
      get { return _worldTreasures; }
    }
    private readonly global::System.Collections.Generic.List<WorldUnionCastle> _worldUnionCastles = new global::System.Collections.Generic.List<WorldUnionCastle>();
    [global::ProtoBuf.ProtoMember(12, Name=@"worldUnionCastles", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<WorldUnionCastle> worldUnionCastles
    {
      get { return _worldUnionCastles; }
    }
    private readonly global::System.Collections.Generic.List<WorldUnionTerritory> _worldUnionTerritorys = new global::System.Collections.Generic.List<WorldUnionTerritory>();
    [global::ProtoBuf.ProtoMember(13, Name=@"worldUnionTerritorys", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<WorldUnionTerritory> worldUnionTerritorys
    {
      get { return _worldUnionTerritorys; }
    }
    private readonly global::System.Collections.Generic.List<WorldVortex> _worldVortexs = new global::System.Collections.Generic.List<WorldVortex>();
    [global::ProtoBuf.ProtoMember(14, Name=@"worldVortexs", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<WorldVortex> worldVortexs
    {
      get { return _worldVortexs; }
    }
    /// <summary>
    /// Stays null until the serializer or a caller asks for it with createIfMissing set; it holds
    /// any tags this contract does not declare.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Passes the field by ref to Extensible.GetExtensionObject, so a store created there is kept
    /// on this instance for later calls.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
