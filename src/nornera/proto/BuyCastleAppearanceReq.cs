/*
 * Names a castle appearance by its string value under tag 1, unlike CastleAppearanceReq, which
 * uses an integer appearanceId.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BuyCastleAppearanceReq")]
  public class BuyCastleAppearanceReq : global::ProtoBuf.IExtensible
  {
    public BuyCastleAppearanceReq() {}

    /// <summary>
    /// Starts empty to match the DefaultValue, so an empty appearance is left out when serialized
    /// and decodes back as empty.
    /// </summary>
    private string _appearance = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"appearance", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string appearance
    {
      get { return _appearance; }
      set { _appearance = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
