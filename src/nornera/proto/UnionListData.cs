/*
 * Carries nine repeated submessage lists at tags 1 to 9: union privileges, rally tasks,
 * applications, technologies, helps, resource needs, reinforce tasks, vortexes and territories,
 * matching the tag order of the id lists in UnionDeleteListData. Each list is created once, has no
 * setter and is never null. An empty list writes nothing, and reading data without a given tag
 * leaves that list empty. Each element is encoded as its own length-delimited entry.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace nornera.proto {
  #region UnionListData
  [global::System.Serializable, ProtoBuf.ProtoContract(Name=@"UnionListData")]
  public class UnionListData : ProtoBuf.IExtensible {
    /// <summary>
    /// Reading merges into this existing list, so deserializing a second payload into the same
    /// instance appends to the privileges already present.
    /// </summary>
    private readonly global::System.Collections.Generic.List<UnionPrivilege> _unionPrivileges = new global::System.Collections.Generic.List<UnionPrivilege>();
    [global::ProtoBuf.ProtoMember(1, Name=@"unionPrivileges", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<UnionPrivilege> unionPrivileges
    {
      get { return _unionPrivileges; }
    }
  
    /// <summary>
    /// Order is preserved: elements are written in list order and read back in the order they
    /// appear.
    /// </summary>
    private readonly global::System.Collections.Generic.List<RallyTask> _rallyTasks = new global::System.Collections.Generic.List<RallyTask>();
    [global::ProtoBuf.ProtoMemberAttribute(2, Name=@"rallyTasks", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<RallyTask> rallyTasks
    {
      get { return _rallyTasks; }
    }
  
    private readonly global::System.Collections.Generic.List<UnionApply> _unionApplys = new global::System.Collections.Generic.List<UnionApply>();
    [global::ProtoBuf.ProtoMemberAttribute(3, Name=@"unionApplys", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<UnionApply> unionApplys
    {
      get { return _unionApplys; }
    }
  
    private readonly global::System.Collections.Generic.List<UnionTechnology> _unionTechnologys = new global::System.Collections.Generic.List<UnionTechnology>();
    [global::ProtoBuf.ProtoMemberAttribute(4, Name=@"unionTechnologys", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<UnionTechnology> unionTechnologys
    {
      get { return _unionTechnologys; }
    }
  
    private readonly global::System.Collections.Generic.List<UnionHelp> _unionHelps = new global::System.Collections.Generic.List<UnionHelp>();
    [global::ProtoBuf.ProtoMemberAttribute(5, Name=@"unionHelps", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<UnionHelp> unionHelps
    {
      get { return _unionHelps; }
    }
  
    /// <summary>
    /// Lists do no de-duplication, so two ResourceNeed entries with equal contents both survive a
    /// round trip.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ResourceNeed> _resourceNeeds = new global::System.Collections.Generic.List<ResourceNeed>();
    [global::ProtoBuf.ProtoMemberAttribute(6, Name=@"resourceNeeds", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ResourceNeed> resourceNeeds
    {
      get { return _resourceNeeds; }
    }
  
    private readonly global::System.Collections.Generic.List<ReinforceTask> _reinforceTasks = new global::System.Collections.Generic.List<ReinforceTask>();
    [global::ProtoBuf.ProtoMemberAttribute(7, Name=@"reinforceTasks", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ReinforceTask> reinforceTasks
    {
      get { return _reinforceTasks; }
    }
  
    /// <summary>
    /// The binary encoding keys on tag numbers, not on these Name strings or the plural spellings
    /// vortexs and unionTerritorys. Renaming a property leaves existing data readable, but changing
    /// a tag number does not.
    /// </summary>
    private readonly global::System.Collections.Generic.List<Vortex> _vortexs = new global::System.Collections.Generic.List<Vortex>();
    [global::ProtoBuf.ProtoMemberAttribute(8, Name=@"vortexs", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<Vortex> vortexs
    {
      get { return _vortexs; }
    }
  
    private readonly global::System.Collections.Generic.List<UnionTerritory> _unionTerritorys = new global::System.Collections.Generic.List<UnionTerritory>();
    [global::ProtoBuf.ProtoMemberAttribute(9, Name=@"unionTerritorys", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<UnionTerritory> unionTerritorys
    {
      get { return _unionTerritorys; }
    }
  
    /// <summary>
    /// Holds undeclared incoming fields so a read-then-write round trip keeps them.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;
  
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  #endregion

}
