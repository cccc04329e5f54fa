/*
 * Holds call tracking values as a protobuf message: normalCallDay as text with a normalCallTimes
 * count, a coolDownStartTime, a luck value and a getLuckHeroTime. All five are optional and
 * skipped when at their default, so a reader cannot tell a zero or empty value from one never set.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"HeroCallLog")]
  public class HeroCallLog : global::ProtoBuf.IExtensible
  {
    public HeroCallLog() {}

    private string _normalCallDay = "";
    /// <summary>
    /// normalCallDay and normalCallTimes travel as separate fields; this class does not reset the
    /// count when the day text changes, so that pairing is kept by the code that updates them.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"normalCallDay", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string normalCallDay
    {
      get { return _normalCallDay; }
      set { _normalCallDay = value; }
    }
    private int _normalCallTimes;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"normalCallTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int normalCallTimes
    {
      get { return _normalCallTimes; }
      set { _normalCallTimes = value; }
    }
    private int _coolDownStartTime;
    /// <summary>
    /// coolDownStartTime and getLuckHeroTime are 32-bit ints, so any time stored in them must fit
    /// in Int32 range; 0 is the default and is not written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"coolDownStartTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int coolDownStartTime
    {
      get { return _coolDownStartTime; }
      set { _coolDownStartTime = value; }
    }
    private int _luck;
    /// <summary>
    /// luck is a signed int with no bounds kept by this class.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"luck", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int luck
    {
      get { return _luck; }
      set { _luck = value; }
    }
    private int _getLuckHeroTime;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"getLuckHeroTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int getLuckHeroTime
    {
      get { return _getLuckHeroTime; }
      set { _getLuckHeroTime = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
