/*
 * Declares the protobuf-net message contracts for map traffic: requests that carry a kingdom,
 * coordinates or a single element id, responses that pair a required RetCode with an optional
 * payload or element lists, and a message holding removeXys and removeTroopsIds alongside element
 * lists. None of the classes holds logic. protobuf-net reads the ProtoContract and ProtoMember
 * attributes to map each property to a numbered field, and it fills the getter-only lists by
 * appending to them while decoding. Each class keeps any field it does not recognise in its own
 * extension object. Field numbers, not property or wire names, decide whether two sides agree on
 * the bytes.
 */
using System;
using System.Collections.Generic;
namespace nornera.proto
{
  #region Messages

          /// <summary>
          /// Request with an optional kingdom as field 1 and a repeated int field 2 named xys. Both
          /// may be left empty: an empty xys list writes nothing for field 2, and the message still
          /// serialises. Serializable only marks the type for .NET runtime serialisation and plays
          /// no part in protobuf-net's encoding.
          /// </summary>
          [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetPureMapElementsReq")]
          public class GetPureMapElementsReq : global::ProtoBuf.IExtensible
          {
            /// <summary>
            /// protobuf-net needs this parameterless constructor to create an instance before it
            /// fills members. Field initializers run as part of construction, so every list starts
            /// empty rather than null and optional members start at their defaults.
            /// </summary>
            public GetPureMapElementsReq() {}
            
      /// <summary>
      /// _kingdom starts as string.Empty to match the DefaultValue attribute below. protobuf-net
      /// skips a non-required member whose value equals that default, so a kingdom that is never
      /// assigned adds no bytes and decodes back to the same value.
      /// </summary>
      private string _kingdom = string.Empty;
            /// <summary>
            /// Keep the initializer and DefaultValue equal. The writer omits the field when the
            /// value equals the attribute, and the reader, finding no field, leaves whatever the
            /// initializer set. If the two differed, a value would change on a round trip.
            /// </summary>
            [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"kingdom", DataFormat = global::ProtoBuf.DataFormat.Default)]
            [global::System.ComponentModel.DefaultValue("")]
            public string kingdom
            {
              get { return _kingdom; }
              set { _kingdom = value; }
            }
            /// <summary>
            /// _xys is readonly and created here, so the getter never returns null. protobuf-net
            /// adds decoded items to this existing list instead of replacing it, which is why no
            /// setter is needed.
            /// </summary>
            private readonly global::System.Collections.Generic.List<int> _xys = new global::System.Collections.Generic.List<int>();
            /// <summary>
            /// TwosComplement writes each int as a plain varint, so a negative value takes ten
            /// bytes while 300 takes two. No IsPacked is set, so every element carries its own
            /// field-2 tag, and element order is preserved.
            /// </summary>
            [global::ProtoBuf.ProtoMember(2, Name = @"xys", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public global::System.Collections.Generic.List<int> xys
            {
              // Callers fill the request by adding to this list. Reusing one instance keeps
              // entries from earlier use until the list is cleared.
              get { return _xys; }
            }
        /// <summary>
        /// Holds fields found on the wire that no ProtoMember maps, so they survive a
        /// decode-then-encode round trip. It stays null until protobuf-net asks for it with
        /// createIfMissing set to true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
            /// <summary>
            /// This is an explicit interface implementation, so the method is reachable only
            /// through an IExtensible reference. Extensible.GetExtensionObject takes the field by
            /// ref so it can create and store a new extension object the first time createIfMissing
            /// is true. With false, it returns the current value, which may be null. Every message
            /// class below repeats this pair over its own field, and no instances or types share
            /// it.
            /// </summary>
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
              { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
          }
  
          /// <summary>
          /// Response with a required code in field 1 and nine repeated element lists in fields 2
          /// to 10, one list per element type. A list that was empty when sent is absent on the
          /// wire and reads back as an empty list, never null.
          /// </summary>
          [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetPureMapElementsResp")]
          public class GetPureMapElementsResp : global::ProtoBuf.IExtensible
          {
            public GetPureMapElementsResp() {}
            
      /// <summary>
      /// _code has no initializer, so a new response holds the RetCode whose numeric value is 0
      /// until it is set. Because IsRequired is true, protobuf-net writes it every time, even at
      /// that zero value.
      /// </summary>
      private RetCode _code;
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public RetCode code
            {
              get { return _code; }
              set { _code = value; }
            }
            /// <summary>
            /// Every list here follows the pattern of xys in the request: readonly, created empty
            /// and filled by appending. Their element types are messages, so DataFormat.Default
            /// writes each item as a length-delimited sub-message under the list's tag.
            /// </summary>
            private readonly global::System.Collections.Generic.List<WorldCastle> _worldCastles = new global::System.Collections.Generic.List<WorldCastle>();
            [global::ProtoBuf.ProtoMember(2, Name = @"worldCastles", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public global::System.Collections.Generic.List<WorldCastle> worldCastles
            {
              get { return _worldCastles; }
            }
            private readonly global::System.Collections.Generic.List<WorldMine> _worldMines = new global::System.Collections.Generic.List<WorldMine>();
            [global::ProtoBuf.ProtoMember(3, Name = @"worldMines", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public global::System.Collections.Generic.List<WorldMine> worldMines
            {
              get { return _worldMines; }
            }
            private readonly global::System.Collections.Generic.List<WorldMonster> _worldMonsters = new global::System.Collections.Generic.List<WorldMonster>();
            [global::ProtoBuf.ProtoMember(4, Name = @"worldMonsters", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public global::System.Collections.Generic.List<WorldMonster> worldMonsters
            {
              get { return _worldMonsters; }
            }
            private readonly global::System.Collections.Generic.List<WorldBarbarian> _worldBarbarians = new global::System.Collections.Generic.List<WorldBarbarian>();
            [global::ProtoBuf.ProtoMember(5, Name = @"worldBarbarians", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public global::System.Collections.Generic.List<WorldBarbarian> worldBarbarians
            {
              get { return _worldBarbarians; }
            }
            private readonly global::System.Collections.Generic.List<WorldTreasure> _worldTreasures = new global::System.Collections.Generic.List<WorldTreasure>();
            [global::ProtoBuf.ProtoMember(6, Name = @"worldTreasures", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public global::System.Collections.Generic.List<WorldTreasure> worldTreasures
            {
              get { return _worldTreasures; }
            }
            private readonly global::System.Collections.Generic.List<WorldOccupyTroop> _worldOccupyTroops = new global::System.Collections.Generic.List<WorldOccupyTroop>();
            [global::ProtoBuf.ProtoMember(7, Name = @"worldOccupyTroops", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public global::System.Collections.Generic.List<WorldOccupyTroop> worldOccupyTroops
            {
              get { return _worldOccupyTroops; }
            }
            private readonly global::System.Collections.Generic.List<WorldUnionCastle> _worldUnionCastles = new global::System.Collections.Generic.List<WorldUnionCastle>();
            [global::ProtoBuf.ProtoMember(8, Name = @"worldUnionCastles", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public global::System.Collections.Generic.List<WorldUnionCastle> worldUnionCastles
            {
              get { return _worldUnionCastles; }
            }
            private readonly global::System.Collections.Generic.List<WorldVortex> _worldVortexs = new global::System.Collections.Generic.List<WorldVortex>();
            /// <summary>
            /// The Name text, including its spelling, matters only to schema tooling. The binary
            /// format carries just tag 9, so renaming the property leaves the bytes unchanged.
            /// </summary>
            [global::ProtoBuf.ProtoMember(9, Name = @"worldVortexs", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public global::System.Collections.Generic.List<WorldVortex> worldVortexs
            {
              get { return _worldVortexs; }
            }
            private readonly global::System.Collections.Generic.List<WorldTemple> _worldTemples = new global::System.Collections.Generic.List<WorldTemple>();
            [global::ProtoBuf.ProtoMember(10, Name = @"worldTemples", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public global::System.Collections.Generic.List<WorldTemple> worldTemples
            {
              get { return _worldTemples; }
            }
        private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
              { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
          }
  
          /// <summary>
          /// Request with six required scalar members (targetUid, targetXy, kingdom, heroId,
          /// dragonId and troopTask), a repeated soldiers list and two optional members,
          /// rallyTimeId and huntDmgBoost. The required ints and the enum are written on every
          /// serialisation, even when zero.
          /// </summary>
          [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MarchTroopReq")]
          public class MarchTroopReq : global::ProtoBuf.IExtensible
          {
            public MarchTroopReq() {}
            
      /// <summary>
      /// _targetUid and _targetXy start at 0 and have no DefaultValue. Because both are required, 0
      /// is still sent rather than omitted, so the receiver cannot tell an unassigned field from an
      /// explicit 0. The same holds for heroId and dragonId.
      /// </summary>
      private int _targetUid;
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"targetUid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int targetUid
            {
              get { return _targetUid; }
              set { _targetUid = value; }
            }
      private int _targetXy;
            [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"targetXy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int targetXy
            {
              get { return _targetXy; }
              set { _targetXy = value; }
            }
      /// <summary>
      /// Unlike the optional kingdom in GetPureMapElementsReq, _kingdom here has no initializer, so
      /// a new request carries null until a value is assigned.
      /// </summary>
      private string _kingdom;
            [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"kingdom", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string kingdom
            {
              get { return _kingdom; }
              set { _kingdom = value; }
            }
            /// <summary>
            /// Repeated SoldierData sub-messages in field 4, written in list order. An empty list
            /// sends no field 4 at all.
            /// </summary>
            private readonly global::System.Collections.Generic.List<SoldierData> _soldiers = new global::System.Collections.Generic.List<SoldierData>();
            [global::ProtoBuf.ProtoMember(4, Name = @"soldiers", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public global::System.Collections.Generic.List<SoldierData> soldiers
            {
              get { return _soldiers; }
            }
      private int _heroId;
            [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"heroId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int heroId
            {
              get { return _heroId; }
              set { _heroId = value; }
            }
      private int _dragonId;
            [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"dragonId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int dragonId
            {
              get { return _dragonId; }
              set { _dragonId = value; }
            }
      /// <summary>
      /// This field pairs an empty-string initializer with a matching DefaultValue, like kingdom in
      /// GetPureMapElementsReq, so leaving it unassigned sends nothing for field 7.
      /// </summary>
      private string _rallyTimeId = string.Empty;
            [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"rallyTimeId", DataFormat = global::ProtoBuf.DataFormat.Default)]
            [global::System.ComponentModel.DefaultValue("")]
            public string rallyTimeId
            {
              get { return _rallyTimeId; }
              set { _rallyTimeId = value; }
            }
      /// <summary>
      /// _troopTask starts as TASK_TRANSPORT because that member has value 0, the enum's default.
      /// The field is required and always written, so a request built without setting a task goes
      /// out as TASK_TRANSPORT.
      /// </summary>
      private MarchTroopReq.TroopTask _troopTask;
            /// <summary>
            /// TwosComplement on an enum writes its mapped integer as a varint. For example,
            /// TASK_ATTACK_MONSTER goes out as tag 8 followed by the varint 3.
            /// </summary>
            [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"troopTask", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public MarchTroopReq.TroopTask troopTask
            {
              get { return _troopTask; }
              set { _troopTask = value; }
            }
      /// <summary>
      /// Optional int with default 0. A value of 0 is left off the wire, and a reader that finds no
      /// field 9 keeps 0, so 0 and absent look the same. Any other value, such as 25, is written as
      /// tag 9 followed by the varint 25.
      /// </summary>
      private int _huntDmgBoost = default(int);
            [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"huntDmgBoost", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            [global::System.ComponentModel.DefaultValue(default(int))]
            public int huntDmgBoost
            {
              get { return _huntDmgBoost; }
              set { _huntDmgBoost = value; }
            }
        private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
              { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
                  /// <summary>
                  /// Nested in MarchTroopReq, so other code names it MarchTroopReq.TroopTask. Each
                  /// ProtoEnum attribute states the wire value explicitly, and here it matches the
                  /// C# constant. Change both together, because the attribute decides what is sent.
                  /// </summary>
                  [global::ProtoBuf.ProtoContract(Name=@"TroopTask")]
            public enum TroopTask
            {
                    
              [global::ProtoBuf.ProtoEnum(Name=@"TASK_TRANSPORT", Value=0)]
              TASK_TRANSPORT = 0,
                      
              [global::ProtoBuf.ProtoEnum(Name=@"TASK_SCOUT", Value=1)]
              TASK_SCOUT = 1,
                      
              [global::ProtoBuf.ProtoEnum(Name=@"TASK_ATTACK_CITY", Value=2)]
              TASK_ATTACK_CITY = 2,
                      
              [global::ProtoBuf.ProtoEnum(Name=@"TASK_ATTACK_MONSTER", Value=3)]
              TASK_ATTACK_MONSTER = 3,
                      
              [global::ProtoBuf.ProtoEnum(Name=@"TASK_ATTACK_BARBARIAN", Value=4)]
              TASK_ATTACK_BARBARIAN = 4,
                      
              [global::ProtoBuf.ProtoEnum(Name=@"TASK_REINFORCE", Value=5)]
              TASK_REINFORCE = 5,
                      
              [global::ProtoBuf.ProtoEnum(Name=@"TASK_COLLECT", Value=6)]
              TASK_COLLECT = 6,
                      
              [global::ProtoBuf.ProtoEnum(Name=@"TASK_DIGG", Value=7)]
              TASK_DIGG = 7,
                      
              [global::ProtoBuf.ProtoEnum(Name=@"TASK_OCCUPY_BLANK", Value=8)]
              TASK_OCCUPY_BLANK = 8,
                      
              [global::ProtoBuf.ProtoEnum(Name=@"TASK_OCCUPY_TEMPLE", Value=9)]
              TASK_OCCUPY_TEMPLE = 9,
                      
              [global::ProtoBuf.ProtoEnum(Name=@"TASK_RALLY", Value=10)]
              TASK_RALLY = 10,
                      
              /// <summary>
              /// No member uses value 11. A new member needs a number distinct from all those
              /// listed here, since only the number travels on the wire.
              /// </summary>
              [global::ProtoBuf.ProtoEnum(Name=@"TASK_OCCUPY_UNION_CASTLE", Value=12)]
              TASK_OCCUPY_UNION_CASTLE = 12,
                      
              [global::ProtoBuf.ProtoEnum(Name=@"TASK_REPLACE_COMMANDER", Value=13)]
              TASK_REPLACE_COMMANDER = 13,
                      
              [global::ProtoBuf.ProtoEnum(Name=@"TASK_ATTACK_VORTEX", Value=14)]
              TASK_ATTACK_VORTEX = 14
            }
      
          }
  
          /// <summary>
          /// Request with a required troopsId and an optional buyAndUse flag. The flag's
          /// initializer and DefaultValue are both false, so false is not written and only true
          /// adds field 2 to the message.
          /// </summary>
          [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SendBackMyTroopsReq")]
          public class SendBackMyTroopsReq : global::ProtoBuf.IExtensible
          {
            public SendBackMyTroopsReq() {}
            
      private int _troopsId;
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"troopsId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int troopsId
            {
              get { return _troopsId; }
              set { _troopsId = value; }
            }
      private bool _buyAndUse = default(bool);
            /// <summary>
            /// DataFormat.Default for a bool writes a one-byte varint, 1 for true.
            /// </summary>
            [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"buyAndUse", DataFormat = global::ProtoBuf.DataFormat.Default)]
            [global::System.ComponentModel.DefaultValue(default(bool))]
            public bool buyAndUse
            {
              get { return _buyAndUse; }
              set { _buyAndUse = value; }
            }
        private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
              { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
          }
  
          /// <summary>
          /// Message with two repeated int fields, removeXys (1) and removeTroopsIds (2), followed
          /// by twelve repeated element lists in fields 3 to 14. Unlike GetPureMapElementsResp it
          /// has no code field, and it adds union territories, marching troops and battles. Tags
          /// for the shared lists differ between the two classes: worldCastles is 2 there and 3
          /// here. Bytes written as one type therefore would not decode correctly as the other.
          /// </summary>
          [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MapElementNotify")]
          public class MapElementNotify : global::ProtoBuf.IExtensible
          {
            public MapElementNotify() {}
            
            /// <summary>
            /// removeXys uses the same unpacked varint encoding as xys in GetPureMapElementsReq.
            /// Duplicate values are kept as separate entries, because a List does no
            /// de-duplication.
            /// </summary>
            private readonly global::System.Collections.Generic.List<int> _removeXys = new global::System.Collections.Generic.List<int>();
            [global::ProtoBuf.ProtoMember(1, Name = @"removeXys", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public global::System.Collections.Generic.List<int> removeXys
            {
              get { return _removeXys; }
            }
            
            /// <summary>
            /// removeTroopsIds is independent of removeXys. Either list, both or neither may be
            /// empty, and nothing ties their lengths together.
            /// </summary>
            private readonly global::System.Collections.Generic.List<int> _removeTroopsIds = new global::System.Collections.Generic.List<int>();
            [global::ProtoBuf.ProtoMember(2, Name = @"removeTroopsIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public global::System.Collections.Generic.List<int> removeTroopsIds
            {
              get { return _removeTroopsIds; }
            }
            private readonly global::System.Collections.Generic.List<WorldCastle> _worldCastles = new global::System.Collections.Generic.List<WorldCastle>();
            [global::ProtoBuf.ProtoMember(3, Name = @"worldCastles", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public global::System.Collections.Generic.List<WorldCastle> worldCastles
            {
              get { return _worldCastles; }
            }
            private readonly global::System.Collections.Generic.List<WorldMine> _worldMines = new global::System.Collections.Generic.List<WorldMine>();
            [global::ProtoBuf.ProtoMember(4, Name = @"worldMines", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public global::System.Collections.Generic.List<WorldMine> worldMines
            {
              get { return _worldMines; }
            }
            private readonly global::System.Collections.Generic.List<WorldMonster> _worldMonsters = new global::System.Collections.Generic.List<WorldMonster>();
            [global::ProtoBuf.ProtoMember(5, Name = @"worldMonsters", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public global::System.Collections.Generic.List<WorldMonster> worldMonsters
            {
              get { return _worldMonsters; }
            }
            private readonly global::System.Collections.Generic.List<WorldBarbarian> _worldBarbarians = new global::System.Collections.Generic.List<WorldBarbarian>();
            [global::ProtoBuf.ProtoMember(6, Name = @"worldBarbarians", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public global::System.Collections.Generic.List<WorldBarbarian> worldBarbarians
            {
              get { return _worldBarbarians; }
            }
            private readonly global::System.Collections.Generic.List<WorldTreasure> _worldTreasures = new global::System.Collections.Generic.List<WorldTreasure>();
            [global::ProtoBuf.ProtoMember(7, Name = @"worldTreasures", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public global::System.Collections.Generic.List<WorldTreasure> worldTreasures
            {
              get { return _worldTreasures; }
            }
            private readonly global::System.Collections.Generic.List<WorldOccupyTroop> _worldOccupyTroops = new global::System.Collections.Generic.List<WorldOccupyTroop>();
            [global::ProtoBuf.ProtoMember(8, Name = @"worldOccupyTroops", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public global::System.Collections.Generic.List<WorldOccupyTroop> worldOccupyTroops
            {
              get { return _worldOccupyTroops; }
            }
            private readonly global::System.Collections.Generic.List<WorldUnionCastle> _worldUnionCastles = new global::System.Collections.Generic.List<WorldUnionCastle>();
            [global::ProtoBuf.ProtoMember(9, Name = @"worldUnionCastles", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public global::System.Collections.Generic.List<WorldUnionCastle> worldUnionCastles
            {
              get { return _worldUnionCastles; }
            }
            private readonly global::System.Collections.Generic.List<WorldUnionTerritory> _worldUnionTerritorys = new global::System.Collections.Generic.List<WorldUnionTerritory>();
            [global::ProtoBuf.ProtoMember(10, Name = @"worldUnionTerritorys", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public global::System.Collections.Generic.List<WorldUnionTerritory> worldUnionTerritorys
            {
              get { return _worldUnionTerritorys; }
            }
            private readonly global::System.Collections.Generic.List<MarchingTroops> _marchingTroopss = new global::System.Collections.Generic.List<MarchingTroops>();
            /// <summary>
            /// The double s in marchingTroopss is part of both the property and the wire Name.
            /// Renaming the property alone leaves tag 11 and the encoded bytes unchanged.
            /// </summary>
            [global::ProtoBuf.ProtoMember(11, Name = @"marchingTroopss", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public global::System.Collections.Generic.List<MarchingTroops> marchingTroopss
            {
              get { return _marchingTroopss; }
            }
            private readonly global::System.Collections.Generic.List<WorldVortex> _worldVortexs = new global::System.Collections.Generic.List<WorldVortex>();
            [global::ProtoBuf.ProtoMember(12, Name = @"worldVortexs", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public global::System.Collections.Generic.List<WorldVortex> worldVortexs
            {
              get { return _worldVortexs; }
            }
            private readonly global::System.Collections.Generic.List<WorldTemple> _worldTemples = new global::System.Collections.Generic.List<WorldTemple>();
            [global::ProtoBuf.ProtoMember(13, Name = @"worldTemples", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public global::System.Collections.Generic.List<WorldTemple> worldTemples
            {
              get { return _worldTemples; }
            }
            private readonly global::System.Collections.Generic.List<WorldBattle> _worldBattles = new global::System.Collections.Generic.List<WorldBattle>();
            /// <summary>
            /// Tag 14 is the highest field number used in this file. A member added to this class
            /// must take a tag not listed above, since reusing one would make older and newer
            /// readers misread each other's data.
            /// </summary>
            [global::ProtoBuf.ProtoMember(14, Name = @"worldBattles", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public global::System.Collections.Generic.List<WorldBattle> worldBattles
            {
              get { return _worldBattles; }
            }
        private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
              { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
          }
  
          /// <summary>
          /// Request with two required fields, targetXy and kingdom. As in MarchTroopReq, kingdom
          /// has no initializer and starts null rather than empty.
          /// </summary>
          [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ScoutReq")]
          public class ScoutReq : global::ProtoBuf.IExtensible
          {
            public ScoutReq() {}
            
      private int _targetXy;
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"targetXy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int targetXy
            {
              get { return _targetXy; }
              set { _targetXy = value; }
            }
      private string _kingdom;
            [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"kingdom", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string kingdom
            {
              get { return _kingdom; }
              set { _kingdom = value; }
            }
        private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
              { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
          }
  
          /// <summary>
          /// Message whose only member is a required mineId. An instance left at mineId 0 still
          /// encodes as tag 1 followed by the varint 0, two bytes in all.
          /// </summary>
          [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"EndCollectReq")]
          public class EndCollectReq : global::ProtoBuf.IExtensible
          {
            public EndCollectReq() {}
            
      private int _mineId;
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"mineId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int mineId
            {
              get { return _mineId; }
              set { _mineId = value; }
            }
        private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
              { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
          }
  
          /// <summary>
          /// Same shape as EndCollectReq, with treasureId as field 1. The two are distinct types,
          /// so protobuf-net keeps separate metadata for each even though their encoded bytes look
          /// alike.
          /// </summary>
          [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"EndDiggReq")]
          public class EndDiggReq : global::ProtoBuf.IExtensible
          {
            public EndDiggReq() {}
            
      private int _treasureId;
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"treasureId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int treasureId
            {
              get { return _treasureId; }
              set { _treasureId = value; }
            }
        private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
              { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
          }
  
          /// <summary>
          /// Request with a required gid string and three optional fields. kingdom, targetXy and
          /// buyAndUse start at their DefaultValue settings, so a request that sets only gid
          /// encodes field 1 alone. Setting targetXy to 0 explicitly produces the same bytes as
          /// never setting it.
          /// </summary>
          [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TransferReq")]
          public class TransferReq : global::ProtoBuf.IExtensible
          {
            public TransferReq() {}
            
      /// <summary>
      /// _gid has no initializer, so it starts null until assigned.
      /// </summary>
      private string _gid;
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"gid", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string gid
            {
              get { return _gid; }
              set { _gid = value; }
            }
      private string _kingdom = string.Empty;
            [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"kingdom", DataFormat = global::ProtoBuf.DataFormat.Default)]
            [global::System.ComponentModel.DefaultValue("")]
            public string kingdom
            {
              get { return _kingdom; }
              set { _kingdom = value; }
            }
      private int _targetXy = default(int);
            [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"targetXy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            [global::System.ComponentModel.DefaultValue(default(int))]
            public int targetXy
            {
              get { return _targetXy; }
              set { _targetXy = value; }
            }
      private bool _buyAndUse = default(bool);
            [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"buyAndUse", DataFormat = global::ProtoBuf.DataFormat.Default)]
            [global::System.ComponentModel.DefaultValue(default(bool))]
            public bool buyAndUse
            {
              get { return _buyAndUse; }
              set { _buyAndUse = value; }
            }
        private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
              { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
          }
  
          /// <summary>
          /// Request holding only a required kingdom, which has no initializer and starts null
          /// until assigned.
          /// </summary>
          [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetImmigrantGoodsReq")]
          public class GetImmigrantGoodsReq : global::ProtoBuf.IExtensible
          {
            public GetImmigrantGoodsReq() {}
            
      private string _kingdom;
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"kingdom", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string kingdom
            {
              get { return _kingdom; }
              set { _kingdom = value; }
            }
        private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
              { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
          }
  
          /// <summary>
          /// Response pairing the required code with an optional number.
          /// </summary>
          [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetImmigrantGoodsResp")]
          public class GetImmigrantGoodsResp : global::ProtoBuf.IExtensible
          {
            public GetImmigrantGoodsResp() {}
            
      private RetCode _code;
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public RetCode code
            {
              get { return _code; }
              set { _code = value; }
            }
      /// <summary>
      /// A number of 0 is omitted, so a reader sees 0 whether the sender wrote 0 or sent nothing
      /// for field 2.
      /// </summary>
      private int _number = default(int);
            [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            [global::System.ComponentModel.DefaultValue(default(int))]
            public int number
            {
              get { return _number; }
              set { _number = value; }
            }
        private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
              { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
          }
  
          /// <summary>
          /// Message whose only member is a required mineId, encoded as a varint like the id in
          /// EndCollectReq.
          /// </summary>
          [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MineInfoReq")]
          public class MineInfoReq : global::ProtoBuf.IExtensible
          {
            public MineInfoReq() {}
            
      private int _mineId;
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"mineId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int mineId
            {
              get { return _mineId; }
              set { _mineId = value; }
            }
        private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
              { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
          }
  
          /// <summary>
          /// Response with a required code and an optional MineInfo sub-message.
          /// </summary>
          [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MineInfoResp")]
          public class MineInfoResp : global::ProtoBuf.IExtensible
          {
            public MineInfoResp() {}
            
      private RetCode _code;
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public RetCode code
            {
              get { return _code; }
              set { _code = value; }
            }
      /// <summary>
      /// _mineInfo starts null, matching DefaultValue(null). A null value is left off the wire, and
      /// a reader that finds no field 2 gets null, so check it before use. Nothing in this type
      /// ties a non-null mineInfo to any particular code value.
      /// </summary>
      private MineInfo _mineInfo = null;
            [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"mineInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
            [global::System.ComponentModel.DefaultValue(null)]
            public MineInfo mineInfo
            {
              get { return _mineInfo; }
              set { _mineInfo = value; }
            }
        private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
              { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
          }
  
          /// <summary>
          /// Message whose only member is a required monsterId.
          /// </summary>
          [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MonsterInfoReq")]
          public class MonsterInfoReq : global::ProtoBuf.IExtensible
          {
            public MonsterInfoReq() {}
            
      private int _monsterId;
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"monsterId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int monsterId
            {
              get { return _monsterId; }
              set { _monsterId = value; }
            }
        private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
              { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
          }
  
          /// <summary>
          /// Same shape as MineInfoResp: a required code, and a monsterInfo that starts null and is
          /// omitted while null.
          /// </summary>
          [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MonsterInfoResp")]
          public class MonsterInfoResp : global::ProtoBuf.IExtensible
          {
            public MonsterInfoResp() {}
            
      private RetCode _code;
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public RetCode code
            {
              get { return _code; }
              set { _code = value; }
            }
      /// <summary>
      /// After decoding, monsterInfo is null whenever field 2 was absent, whatever value code
      /// carries.
      /// </summary>
      private MonsterInfo _monsterInfo = null;
            [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"monsterInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
            [global::System.ComponentModel.DefaultValue(null)]
            public MonsterInfo monsterInfo
            {
              get { return _monsterInfo; }
              set { _monsterInfo = value; }
            }
        private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
              { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
          }
  
          /// <summary>
          /// Message whose only member is a required barbarianId.
          /// </summary>
          [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BarbarianInfoReq")]
          public class BarbarianInfoReq : global::ProtoBuf.IExtensible
          {
            public BarbarianInfoReq() {}
            
      private int _barbarianId;
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"barbarianId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int barbarianId
            {
              get { return _barbarianId; }
              set { _barbarianId = value; }
            }
        private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
              { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
          }
  
          /// <summary>
          /// Same shape as MineInfoResp: a required code, and a barbarianInfo that may still be
          /// null after decoding.
          /// </summary>
          [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BarbarianInfoResp")]
          public class BarbarianInfoResp : global::ProtoBuf.IExtensible
          {
            public BarbarianInfoResp() {}
            
      private RetCode _code;
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public RetCode code
            {
              get { return _code; }
              set { _code = value; }
            }
      private BarbarianInfo _barbarianInfo = null;
            [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"barbarianInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
            [global::System.ComponentModel.DefaultValue(null)]
            public BarbarianInfo barbarianInfo
            {
              get { return _barbarianInfo; }
              set { _barbarianInfo = value; }
            }
        private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
              { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
          }
  
          /// <summary>
          /// Message whose only member is a required treasureId, in the same single-id shape as the
          /// other info requests.
          /// </summary>
          [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TreasureInfoReq")]
          public class TreasureInfoReq : global::ProtoBuf.IExtensible
          {
            public TreasureInfoReq() {}
            
      private int _treasureId;
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"treasureId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int treasureId
            {
              get { return _treasureId; }
              set { _treasureId = value; }
            }
        private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
              { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
          }

  #endregion
  
}
