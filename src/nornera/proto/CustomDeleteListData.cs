/*
 * Carries three lists of integer ids at tags 1 to 3: common event ids, kingdom buff ids and
 * marquee ids, in the same tag order as the object lists in CustomListData. The lists are created
 * once and exposed without setters, so callers add or clear entries in place rather than assigning
 * new lists. An empty list writes nothing, and a message without a tag decodes to an empty list.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace nornera.proto {
  #region CustomDeleteListData
  [global::System.Serializable, ProtoBuf.ProtoContract(Name=@"CustomDeleteListData")]
  public class CustomDeleteListData : ProtoBuf.IExtensible {
    /// <summary>
    /// The list is not marked packed, so each id is written with its own tag-1 key. Deserializing
    /// into an existing instance appends to this list instead of replacing it.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _commonEventIds = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMemberAttribute(1, Name=@"commonEventIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> commonEventIds
    {
      get { return _commonEventIds; }
    }
  
    /// <summary>
    /// Duplicates are kept as given, since List&lt;int&gt; does no de-duplication.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _kingdomBuffIds = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMemberAttribute(2, Name=@"kingdomBuffIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> kingdomBuffIds
    {
      get { return _kingdomBuffIds; }
    }
  
    private readonly global::System.Collections.Generic.List<int> _marqueeIds = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMemberAttribute(3, Name=@"marqueeIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> marqueeIds
    {
      get { return _marqueeIds; }
    }
  
    private ProtoBuf.IExtension extensionObject;
  
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  #endregion

}
