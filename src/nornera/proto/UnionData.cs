/*
 * Groups four optional nested messages for one union: Union, UnionBigGift, UnionCastle and
 * UnionDaily, at tags 1 to 4. Each starts null and is written only when set, so a payload can
 * carry any subset, and the rest stay null after reading.
 */
using System;
using ProtoBuf;

namespace nornera.proto {
  #region UnionData
  [global::System.Serializable, ProtoBuf.ProtoContract(Name=@"UnionData")]
  public class UnionData : ProtoBuf.IExtensible {
    /// <summary>
    /// Null here means tag 1 was absent from the data read, so it must be checked before any union
    /// field is used.
    /// </summary>
    private Union _union = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"union", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(Union))]
    public Union union
    {
      get { return _union; }
      set { _union = value; }
    }
    /// <summary>
    /// The nested types at tags 2 to 4 behave the same way: each is a length-delimited submessage
    /// that stays null when its tag is missing.
    /// </summary>
    private UnionBigGift _unionBigGift = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"unionBigGift", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(UnionBigGift))]
    public UnionBigGift unionBigGift
    {
      get { return _unionBigGift; }
      set { _unionBigGift = value; }
    }
    private UnionCastle _unionCastle = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"unionCastle", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(UnionCastle))]
    public UnionCastle unionCastle
    {
      get { return _unionCastle; }
      set { _unionCastle = value; }
    }
    private UnionDaily _unionDaily = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"unionDaily", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(UnionDaily))]
    public UnionDaily unionDaily
    {
      get { return _unionDaily; }
      set { _unionDaily = value; }
    }
    /// <summary>
    /// Keeps undeclared tags so that re-serializing a read instance writes them back out.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;
  
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  #endregion

}
