/*
 * Carries a protobuf-net response made of a required result code followed by two optional integer
 * counters, reinforce and reinforcePlayers, under field numbers 1 to 3.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LoadUnionCastleReinforceResp")]
  public class LoadUnionCastleReinforceResp : global::ProtoBuf.IExtensible
  {
    public LoadUnionCastleReinforceResp() {}

    private RetCode _code;
    /// <summary>
    /// Required, so it is always written; the two optional fields below are dropped whenever they
    /// equal zero.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public RetCode code
    {
      get { return _code; }
      set { _code = value; }
    }
    private int _reinforce;
    /// <summary>
    /// Plain varint encoding: a negative value would take ten bytes on the wire, while zero takes
    /// none because it matches the default.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"reinforce", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int reinforce
    {
      get { return _reinforce; }
      set { _reinforce = value; }
    }
    private int _reinforcePlayers;
    /// <summary>
    /// Field 3; a receiver that gets no field 3 leaves this at 0, which looks the same as an
    /// explicit zero.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"reinforcePlayers", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int reinforcePlayers
    {
      get { return _reinforcePlayers; }
      set { _reinforcePlayers = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
