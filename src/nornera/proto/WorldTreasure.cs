/*
 * Defines a protobuf-net message for one treasure: its id, xy, string tid, uid and unionId, a
 * diggingUid and an endTime. Each int is a varint under its own tag, and tid is a length-prefixed
 * string. Fields equal to their default, 0 or "", are skipped when written and come back as that
 * default when read. Unknown tags survive through the extension object.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"WorldTreasure")]
  public class WorldTreasure : global::ProtoBuf.IExtensible
  {
    public WorldTreasure() {}

    private int _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private int _xy;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"xy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int xy
    {
      get { return _xy; }
      set { _xy = value; }
    }
    /// <summary>
    /// Starts as "" to match its DefaultValue, so an empty tid is never sent and a missing one
    /// reads as empty, not null.
    /// </summary>
    private string _tid = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"tid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string tid
    {
      get { return _tid; }
      set { _tid = value; }
    }
    private int _uid;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int uid
    {
      get { return _uid; }
      set { _uid = value; }
    }
    private int _unionId;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"unionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int unionId
    {
      get { return _unionId; }
      set { _unionId = value; }
    }
    /// <summary>
    /// Because 0 is the DefaultValue, a diggingUid of 0 is not written. The receiver cannot tell an
    /// explicit 0 from a field that was never set.
    /// </summary>
    private int _diggingUid;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"diggingUid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int diggingUid
    {
      get { return _diggingUid; }
      set { _diggingUid = value; }
    }
    /// <summary>
    /// A plain int sent as a varint. Nothing in this class relates it to any clock or to the other
    /// fields.
    /// </summary>
    private int _endTime;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"endTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int endTime
    {
      get { return _endTime; }
      set { _endTime = value; }
    }
    /// <summary>
    /// Created on demand by GetExtensionObject, and holds fields whose tags this class does not
    /// declare.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
