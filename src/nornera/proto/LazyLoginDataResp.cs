/*
 * Response message bundling a required RetCode with repeated lists of ChatChannelData,
 * MarchingTroops, ThingInfo awards, Store and UnreadMail entries, plus an unionDiplomacy int. The
 * lists are readonly and filled by appending, so each decode should use a fresh instance to keep
 * results from mixing. Fields keep tags 1 to 7 in the order declared.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LazyLoginDataResp")]
  public class LazyLoginDataResp : global::ProtoBuf.IExtensible
  {
    public LazyLoginDataResp() {}

    private RetCode _code;
    /// <summary>
    /// IsRequired makes protobuf-net write the code even when it is 0, so this field is always
    /// present on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public RetCode code
    {
      get { return _code; }
      set { _code = value; }
    }
    private readonly global::System.Collections.Generic.List<ChatChannelData> _chatChannelDatas = new global::System.Collections.Generic.List<ChatChannelData>();
    /// <summary>
    /// Each ChatChannelData is written as a separate tag 2 record in list order, and read back in
    /// the same order.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"chatChannelDatas", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ChatChannelData> chatChannelDatas
    {
      get { return _chatChannelDatas; }
    }
    private readonly global::System.Collections.Generic.List<MarchingTroops> _marchingTroopss = new global::System.Collections.Generic.List<MarchingTroops>();
    /// <summary>
    /// The binary encoding binds this field by tag 3, not by the name marchingTroopss, so the tag
    /// must stay fixed while the name can change.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name=@"marchingTroopss", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<MarchingTroops> marchingTroopss
    {
      get { return _marchingTroopss; }
    }
    private readonly global::System.Collections.Generic.List<ThingInfo> _nobilityAwards = new global::System.Collections.Generic.List<ThingInfo>();
    /// <summary>
    /// nobilityAwards holds ThingInfo entries; an empty list writes nothing under tag 4.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, Name=@"nobilityAwards", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ThingInfo> nobilityAwards
    {
      get { return _nobilityAwards; }
    }
    private readonly global::System.Collections.Generic.List<Store> _stores = new global::System.Collections.Generic.List<Store>();
    [global::ProtoBuf.ProtoMember(5, Name=@"stores", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<Store> stores
    {
      get { return _stores; }
    }
    private int _unionDiplomacy;
    /// <summary>
    /// Same name as LazyDataUpdateNotify.unionDiplomacy; here it is tag 6, and 0 is omitted as
    /// there.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"unionDiplomacy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int unionDiplomacy
    {
      get { return _unionDiplomacy; }
      set { _unionDiplomacy = value; }
    }
    private readonly global::System.Collections.Generic.List<UnreadMail> _unreadMails = new global::System.Collections.Generic.List<UnreadMail>();
    /// <summary>
    /// An empty list writes nothing, so an empty list and an absent field decode identically.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, Name=@"unreadMails", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<UnreadMail> unreadMails
    {
      get { return _unreadMails; }
    }
    /// <summary>
    /// Preserves fields under undeclared tags across a decode and re-encode of the response.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
