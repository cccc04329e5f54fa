/*
 * Describes one timed record tied to a kingdom: an integer id, kingdom and hashId strings, and a
 * start and end time, mapped to tags 1 to 5 for protobuf-net. CustomListData carries these records
 * in its kingdomBuffs list. Any field equal to its default (0 or "") is left out on write and
 * comes back as that default on read.
 */
using System;
using ProtoBuf;

namespace nornera.proto {
  #region KingdomBuff
  [global::System.Serializable, ProtoBuf.ProtoContract(Name=@"KingdomBuff")]
  public class KingdomBuff : ProtoBuf.IExtensible {
    /// <summary>
    /// An id of 0 matches the default and is not written, so an empty message reads back with id 0.
    /// </summary>
    private int _id = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private string _kingdom = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"kingdom", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string kingdom
    {
      get { return _kingdom; }
      set { _kingdom = value; }
    }
    /// <summary>
    /// hashId is kept as an opaque string; nothing here computes or checks it.
    /// </summary>
    private string _hashId = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"hashId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string hashId
    {
      get { return _hashId; }
      set { _hashId = value; }
    }
    /// <summary>
    /// Times are 32-bit signed ints defaulting to 0, and neither start nor end is ordered against
    /// the other here.
    /// </summary>
    private int _startTime = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"startTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int startTime
    {
      get { return _startTime; }
      set { _startTime = value; }
    }
    private int _endTime = default(int);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"endTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int endTime
    {
      get { return _endTime; }
      set { _endTime = value; }
    }
    /// <summary>
    /// Stores tags this class does not declare, so fields added to the message elsewhere survive a
    /// round trip through this type.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;
  
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  #endregion

}
