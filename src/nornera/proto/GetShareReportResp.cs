/*
 * Answers a shared report request with a RetCode result, an int time and two optional nested
 * messages, a BattleReport and a ScoutReport. Each report is written only when it is not null.
 * Nothing in this contract stops both being set at once, or neither, so readers must null-check
 * each one.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetShareReportResp")]
  public class GetShareReportResp : global::ProtoBuf.IExtensible
  {
    public GetShareReportResp() {}

    private RetCode _code;
    /// <summary>
    /// Required, so it is written even for RetCode's zero value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public RetCode code
    {
      get { return _code; }
      set { _code = value; }
    }
    /// <summary>
    /// Starts null, which matches its DefaultValue, so it is written only after it has been
    /// assigned. If tag 2 is absent it stays null after reading.
    /// </summary>
    private BattleReport _battleReport = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"battleReport", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public BattleReport battleReport
    {
      get { return _battleReport; }
      set { _battleReport = value; }
    }
    /// <summary>
    /// Handled the same way as battleReport, but on tag 3; it is null unless the sender set it.
    /// </summary>
    private ScoutReport _scoutReport = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"scoutReport", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public ScoutReport scoutReport
    {
      get { return _scoutReport; }
      set { _scoutReport = value; }
    }
    /// <summary>
    /// A time of 0 is not written, so readers cannot tell it from a missing field.
    /// </summary>
    private int _time;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int time
    {
      get { return _time; }
      set { _time = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
