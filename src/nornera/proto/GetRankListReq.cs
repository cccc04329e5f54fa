/*
 * Asks for one ranking, chosen by a RankType. The enum's default is KILL_ALL, so asking for
 * KILL_ALL sends an empty message, and a reader that finds no tag 1 also gets KILL_ALL.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetRankListReq")]
  public class GetRankListReq : global::ProtoBuf.IExtensible
  {
    public GetRankListReq() {}

    /// <summary>
    /// Starts as KILL_ALL, 0, which equals the DefaultValue and is therefore not written.
    /// </summary>
    private RankType _rankType;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rankType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(RankType))]
    public RankType rankType
    {
      get { return _rankType; }
      set { _rankType = value; }
    }
    /// <summary>
    /// The eight members are numbered 0 to 7, and the numbers in ProtoEnum Value are what go on the
    /// wire. Keep them in step with the peer; reordering the names is harmless, but changing a
    /// number is not.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"RankType")]
    public enum RankType
    {
      [global::ProtoBuf.ProtoEnum(Name=@"KILL_ALL", Value=0)]
      KILL_ALL = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"KILL_SERVER", Value=1)]
      KILL_SERVER = 1,
      [global::ProtoBuf.ProtoEnum(Name=@"KILL_UNION_ALL", Value=2)]
      KILL_UNION_ALL = 2,
      [global::ProtoBuf.ProtoEnum(Name=@"KILL_UNION_SERVER", Value=3)]
      KILL_UNION_SERVER = 3,
      [global::ProtoBuf.ProtoEnum(Name=@"POWER_ALL", Value=4)]
      POWER_ALL = 4,
      [global::ProtoBuf.ProtoEnum(Name=@"POWER_SERVER", Value=5)]
      POWER_SERVER = 5,
      [global::ProtoBuf.ProtoEnum(Name=@"POWER_UNION_ALL", Value=6)]
      POWER_UNION_ALL = 6,
      [global::ProtoBuf.ProtoEnum(Name=@"POWER_UNION_SERVER", Value=7)]
      POWER_UNION_SERVER = 7,
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
