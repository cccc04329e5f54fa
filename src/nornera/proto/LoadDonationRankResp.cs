/*
 * Response message with a required RetCode and a repeated list of DonationRankUserInfo entries,
 * under tags 1 and 2.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LoadDonationRankResp")]
  public class LoadDonationRankResp : global::ProtoBuf.IExtensible
  {
    public LoadDonationRankResp() {}

    private RetCode _code;
    /// <summary>
    /// Always written, even when 0, because IsRequired is true.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public RetCode code
    {
      get { return _code; }
      set { _code = value; }
    }
    private readonly global::System.Collections.Generic.List<DonationRankUserInfo> _donationRankUserInfos = new global::System.Collections.Generic.List<DonationRankUserInfo>();
    /// <summary>
    /// Elements keep the order they were added or received in, since each is written as a separate
    /// tag 2 record in list order; decoding appends to this fixed list.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"donationRankUserInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<DonationRankUserInfo> donationRankUserInfos
    {
      get { return _donationRankUserInfos; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
