/*
 * Reply message carrying a required RetCode, eight repeated lists of different report and mail
 * message types, and an optional total count. Each list is read-only and is filled in place during
 * deserialization. A reply can populate any mix of lists, and empty ones add nothing to the
 * payload. Tag numbers run 1 to 10, with the count at 9 sitting between the list tags.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetMailContentResp")]
  public class GetMailContentResp : global::ProtoBuf.IExtensible
  {
    public GetMailContentResp() {}

    private RetCode _code;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public RetCode code
    {
      get { return _code; }
      set { _code = value; }
    }
    /// <summary>
    /// Each list at tags 2 to 8 and 10 follows the same rule. It is exposed only through a getter,
    /// and incoming items are appended to this instance.
    /// </summary>
    private readonly global::System.Collections.Generic.List<BattleReport> _battleReport = new global::System.Collections.Generic.List<BattleReport>();
    [global::ProtoBuf.ProtoMember(2, Name=@"battleReport", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<BattleReport> battleReport
    {
      get { return _battleReport; }
    }
    private readonly global::System.Collections.Generic.List<BeScoutReport> _beScoutReport = new global::System.Collections.Generic.List<BeScoutReport>();
    [global::ProtoBuf.ProtoMember(3, Name=@"beScoutReport", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<BeScoutReport> beScoutReport
    {
      get { return _beScoutReport; }
    }
    private readonly global::System.Collections.Generic.List<CollectReport> _collectReport = new global::System.Collections.Generic.List<CollectReport>();
    [global::ProtoBuf.ProtoMember(4, Name=@"collectReport", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CollectReport> collectReport
    {
      get { return _collectReport; }
    }
    private readonly global::System.Collections.Generic.List<HuntReport> _huntReport = new global::System.Collections.Generic.List<HuntReport>();
    [global::ProtoBuf.ProtoMember(5, Name=@"huntReport", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<HuntReport> huntReport
    {
      get { return _huntReport; }
    }
    private readonly global::System.Collections.Generic.List<PersonMail> _personMail = new global::System.Collections.Generic.List<PersonMail>();
    [global::ProtoBuf.ProtoMember(6, Name=@"personMail", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PersonMail> personMail
    {
      get { return _personMail; }
    }
    private readonly global::System.Collections.Generic.List<ScoutReport> _scoutReport = new global::System.Collections.Generic.List<ScoutReport>();
    [global::ProtoBuf.ProtoMember(7, Name=@"scoutReport", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ScoutReport> scoutReport
    {
      get { return _scoutReport; }
    }
    private readonly global::System.Collections.Generic.List<SystemMail> _systemMail = new global::System.Collections.Generic.List<SystemMail>();
    [global::ProtoBuf.ProtoMember(8, Name=@"systemMail", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<SystemMail> systemMail
    {
      get { return _systemMail; }
    }
    /// <summary>
    /// Tag 9, a plain count omitted when 0. Nothing in this class ties it to the lengths of the
    /// lists.
    /// </summary>
    private int _totalNumber;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"totalNumber", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int totalNumber
    {
      get { return _totalNumber; }
      set { _totalNumber = value; }
    }
    /// <summary>
    /// Tag 10 is declared after the count at tag 9. Field order in the class does not have to
    /// follow tag order, and the wire numbers are what must stay stable.
    /// </summary>
    private readonly global::System.Collections.Generic.List<TransportReport> _transportReport = new global::System.Collections.Generic.List<TransportReport>();
    [global::ProtoBuf.ProtoMember(10, Name=@"transportReport", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<TransportReport> transportReport
    {
      get { return _transportReport; }
    }
    /// <summary>
    /// Holds fields with tag numbers this class does not declare, so they are kept when a message
    /// is read and written again.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
