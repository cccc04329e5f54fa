/*
 * Wire message with a single optional flag, useDiamond, under tag 1.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RefreshAdvanceMarketReq")]
  public class RefreshAdvanceMarketReq : global::ProtoBuf.IExtensible
  {
    public RefreshAdvanceMarketReq() {}

    private bool _useDiamond;
    /// <summary>
    /// False is the default and is omitted. A request without the flag therefore reads back as
    /// false.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"useDiamond", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool useDiamond
    {
      get { return _useDiamond; }
      set { _useDiamond = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
