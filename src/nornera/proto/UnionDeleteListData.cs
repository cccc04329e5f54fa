/*
 * Carries nine lists of integer ids at tags 1 to 9, in the same tag order as the object lists in
 * UnionListData: privileges, rally tasks, applications, technologies, helps, resource needs,
 * reinforce tasks, vortexes and territories. Each list is created at construction, exposed without
 * a setter and never null, so callers fill or clear it in place. An empty list produces no output,
 * and a message with no ids decodes to nine empty lists.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace nornera.proto {
  #region UnionDeleteListData
  [global::System.Serializable, ProtoBuf.ProtoContract(Name=@"UnionDeleteListData")]
  public class UnionDeleteListData : ProtoBuf.IExtensible {
    /// <summary>
    /// The list is not declared packed, so each id is written with its own tag-1 key. Reading
    /// merges into an existing instance by appending to this list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _unionPrivilegeIds = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(1, Name=@"unionPrivilegeIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> unionPrivilegeIds
    {
      get { return _unionPrivilegeIds; }
    }
  
    /// <summary>
    /// All of these id lists use TwosComplement varints: an id of 300 needs 9 bits and takes two
    /// bytes, while a negative id takes ten.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _rallyTaskIds = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMemberAttribute(2, Name=@"rallyTaskIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> rallyTaskIds
    {
      get { return _rallyTaskIds; }
    }
  
    /// <summary>
    /// unionApplyIds at tag 3 line up with unionApplys at tag 3 in UnionListData; the same tag
    /// numbers are used on both sides for every pair.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _unionApplyIds = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMemberAttribute(3, Name=@"unionApplyIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> unionApplyIds
    {
      get { return _unionApplyIds; }
    }
  
    private readonly global::System.Collections.Generic.List<int> _unionTechnologyIds = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMemberAttribute(4, Name=@"unionTechnologyIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> unionTechnologyIds
    {
      get { return _unionTechnologyIds; }
    }
  
    private readonly global::System.Collections.Generic.List<int> _unionHelpIds = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMemberAttribute(5, Name=@"unionHelpIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> unionHelpIds
    {
      get { return _unionHelpIds; }
    }
  
    /// <summary>
    /// Duplicate ids are kept as given, since List&lt;int&gt; does no de-duplication.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _resourceNeedIds = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMemberAttribute(6, Name=@"resourceNeedIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> resourceNeedIds
    {
      get { return _resourceNeedIds; }
    }
  
    private readonly global::System.Collections.Generic.List<int> _reinforceTaskIds = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMemberAttribute(7, Name=@"reinforceTaskIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> reinforceTaskIds
    {
      get { return _reinforceTaskIds; }
    }
  
    /// <summary>
    /// vortexIds at tag 8 and unionTerritoryIds at tag 9 still use one-byte keys, because field
    /// numbers up to 15 fit in one.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _vortexIds = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMemberAttribute(8, Name=@"vortexIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> vortexIds
    {
      get { return _vortexIds; }
    }
  
    private readonly global::System.Collections.Generic.List<int> _unionTerritoryIds = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMemberAttribute(9, Name=@"unionTerritoryIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> unionTerritoryIds
    {
      get { return _unionTerritoryIds; }
    }
  
    /// <summary>
    /// Stores fields from incoming data that this class does not declare, created lazily by
    /// GetExtensionObject.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;
  
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  #endregion

}
