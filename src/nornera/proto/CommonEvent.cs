/*
 * Defines the protobuf-net contract for one event record: an integer id, a string eid, a lifecycle
 * state, start and end times, and three string payload fields, each bound to a fixed wire tag from
 * 1 to 8. CustomListData carries these records in a list. Fields left at their declared defaults
 * are not written. Incoming fields whose tags this class does not declare are kept in the
 * extension object, so a read-then-write round trip does not drop them.
 */
using System;
using ProtoBuf;

namespace nornera.proto {
  #region CommonEvent
  [global::System.Serializable, ProtoBuf.ProtoContract(Name=@"CommonEvent")]
  public class CommonEvent : ProtoBuf.IExtensible {
    /// <summary>
    /// Tag 1 uses TwosComplement, which is a plain varint: small positive ids cost one or two
    /// bytes, while a negative id takes ten.
    /// </summary>
    private int _id = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    /// <summary>
    /// Strings start as "" rather than null. Because "" matches the DefaultValue, an empty eid is
    /// skipped on write and reads back as "".
    /// </summary>
    private string _eid = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"eid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string eid
    {
      get { return _eid; }
      set { _eid = value; }
    }
    /// <summary>
    /// The default is the enum's zero member, so an event in STATE_WAIT_UPCOMING is sent with no
    /// state field at all, and a reader gets it back from this initializer.
    /// </summary>
    private CommonEvent.EventState _state = CommonEvent.EventState.STATE_WAIT_UPCOMING;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(CommonEvent.EventState.STATE_WAIT_UPCOMING)]
    public CommonEvent.EventState state
    {
      get { return _state; }
      set { _state = value; }
    }
    /// <summary>
    /// startTime and endTime are 32-bit ints defaulting to 0, so a zero time cannot be told apart
    /// from an absent field after a round trip.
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
    /// The three string fields at tags 6 to 8 are opaque here; the class neither parses nor checks
    /// their contents.
    /// </summary>
    private string _ruleCategories = "";
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"ruleCategories", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string ruleCategories
    {
      get { return _ruleCategories; }
      set { _ruleCategories = value; }
    }
    private string _pointAward = "";
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"pointAward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string pointAward
    {
      get { return _pointAward; }
      set { _pointAward = value; }
    }
    private string _rankAward = "";
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"rankAward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string rankAward
    {
      get { return _rankAward; }
      set { _rankAward = value; }
    }

    /// <summary>
    /// Members go on the wire by their numeric Value, so renaming one leaves encoded data
    /// unchanged, while renumbering changes what existing data decodes to.
    /// </summary>
    [ProtoBuf.ProtoContract(Name=@"EventState")]
    public enum EventState
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"STATE_WAIT_UPCOMING", Value=0)]
      STATE_WAIT_UPCOMING = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"STATE_UPCOMING", Value=1)]
      STATE_UPCOMING = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"STATE_START", Value=2)]
      STATE_START = 2,
            
      [global::ProtoBuf.ProtoEnum(Name=@"STATE_END", Value=3)]
      STATE_END = 3,
            
      [global::ProtoBuf.ProtoEnum(Name=@"STATE_FINISHED", Value=4)]
      STATE_FINISHED = 4
    }
  
    /// <summary>
    /// Holds fields from incoming data whose tags this class does not declare. GetExtensionObject
    /// creates it lazily when createIfMissing is true.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;
  
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  #endregion

}
