/*
 * Answers a troop request with a RetCode result and a list of TroopsData. Each list element is a
 * length-prefixed nested message under tag 2.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetRallyTroopsResp")]
  public class GetRallyTroopsResp : global::ProtoBuf.IExtensible
  {
    public GetRallyTroopsResp() {}

    private RetCode _code;
    /// <summary>
    /// IsRequired makes code appear on the wire even for RetCode's zero value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public RetCode code
    {
      get { return _code; }
      set { _code = value; }
    }
    /// <summary>
    /// The list is created here and filled by appending on read, so the property needs no setter
    /// and never returns null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<TroopsData> _troopsDatas = new global::System.Collections.Generic.List<TroopsData>();
    [global::ProtoBuf.ProtoMember(2, Name=@"troopsDatas", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<TroopsData> troopsDatas
    {
      get { return _troopsDatas; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
