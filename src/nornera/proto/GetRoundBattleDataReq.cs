/*
 * Identifies battle data by two ints, groupId and reportUid. Each is an optional varint, so if
 * both are 0 the request is empty on the wire and the reader sees 0 for each.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetRoundBattleDataReq")]
  public class GetRoundBattleDataReq : global::ProtoBuf.IExtensible
  {
    public GetRoundBattleDataReq() {}

    private int _groupId;
    /// <summary>
    /// The id goes on tag 1; a value of 0 is not written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"groupId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int groupId
    {
      get { return _groupId; }
      set { _groupId = value; }
    }
    private int _reportUid;
    /// <summary>
    /// The id goes on tag 2, independent of groupId, and is also skipped when 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"reportUid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int reportUid
    {
      get { return _reportUid; }
      set { _reportUid = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
