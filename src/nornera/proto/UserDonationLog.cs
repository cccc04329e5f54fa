/*
 * Carries a player's donation counters and a day marker for diamond donations as a protobuf-net
 * message with four optional members. Fields left at zero or the empty string are not written, and
 * a reader that finds them absent keeps the initial values set here.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UserDonationLog")]
  public class UserDonationLog : global::ProtoBuf.IExtensible
  {
    public UserDonationLog() {}

    private int _donationTimes;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"donationTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int donationTimes
    {
      get { return _donationTimes; }
      set { _donationTimes = value; }
    }
    /// <summary>
    /// donationStartTime is a 32-bit int sent as a varint; nothing in this class relates it to
    /// donationTimes, so callers keep the two in step.
    /// </summary>
    private int _donationStartTime;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"donationStartTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int donationStartTime
    {
      get { return _donationStartTime; }
      set { _donationStartTime = value; }
    }
    /// <summary>
    /// Initialized to the empty string to match its DefaultValue, so an unset day round-trips as ""
    /// rather than null.
    /// </summary>
    private string _diamondDonationDay = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"diamondDonationDay", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string diamondDonationDay
    {
      get { return _diamondDonationDay; }
      set { _diamondDonationDay = value; }
    }
    private int _diamondDonationTimes;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"diamondDonationTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int diamondDonationTimes
    {
      get { return _diamondDonationTimes; }
      set { _diamondDonationTimes = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
