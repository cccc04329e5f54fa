/*
 * Defines UnionHelpNotify, a one-field message that carries helperName as an optional string under
 * tag 1.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UnionHelpNotify")]
  public class UnionHelpNotify : global::ProtoBuf.IExtensible
  {
    public UnionHelpNotify() {}

    /// <summary>
    /// Written as key 0x0A, a length and the text. An empty helperName is left out, and a reader
    /// then sees "".
    /// </summary>
    private string _helperName = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"helperName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string helperName
    {
      get { return _helperName; }
      set { _helperName = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
