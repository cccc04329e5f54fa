/*
 * Carries three repeated submessage lists at tags 1 to 3: CommonEvent, KingdomBuff and Marquee
 * records, matching the tag order of the id lists in CustomDeleteListData. Each list exists from
 * construction and is never null, so an empty list simply writes nothing. Each element is encoded
 * as its own length-delimited entry.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace nornera.proto {
  #region CustomListData
  [global::System.Serializable, ProtoBuf.ProtoContract(Name=@"CustomListData")]
  public class CustomListData : ProtoBuf.IExtensible {
    /// <summary>
    /// Reading merges into this list, so reusing an instance for a second payload keeps the earlier
    /// events and appends the new ones after them.
    /// </summary>
    private readonly global::System.Collections.Generic.List<CommonEvent> _commonEvents = new global::System.Collections.Generic.List<CommonEvent>();
    [global::ProtoBuf.ProtoMember(1, Name=@"commonEvents", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CommonEvent> commonEvents
    {
      get { return _commonEvents; }
    }
  
    /// <summary>
    /// Element order is preserved: items are written in list order and read back in the order they
    /// appear.
    /// </summary>
    private readonly global::System.Collections.Generic.List<KingdomBuff> _kingdomBuffs = new global::System.Collections.Generic.List<KingdomBuff>();
    [global::ProtoBuf.ProtoMemberAttribute(2, Name=@"kingdomBuffs", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<KingdomBuff> kingdomBuffs
    {
      get { return _kingdomBuffs; }
    }
  
    private readonly global::System.Collections.Generic.List<Marquee> _marquees = new global::System.Collections.Generic.List<Marquee>();
    [global::ProtoBuf.ProtoMemberAttribute(3, Name=@"marquees", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<Marquee> marquees
    {
      get { return _marquees; }
    }
  
    private ProtoBuf.IExtension extensionObject;
  
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  #endregion

}
