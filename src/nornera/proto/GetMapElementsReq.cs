/*
 * Request message with an optional integer center position, an optional kingdom string and a
 * repeated list of integer positions. Scalars at 0 or "" are skipped on write. The list is
 * read-only, is filled in place when read, and writes nothing while empty.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetMapElementsReq")]
  public class GetMapElementsReq : global::ProtoBuf.IExtensible
  {
    public GetMapElementsReq() {}

    /// <summary>
    /// Tag 1. A value of 0 is omitted, so a center of 0 cannot be told apart from no center.
    /// </summary>
    private int _centerXy;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"centerXy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int centerXy
    {
      get { return _centerXy; }
      set { _centerXy = value; }
    }
    private string _kingdom = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"kingdom", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string kingdom
    {
      get { return _kingdom; }
      set { _kingdom = value; }
    }
    /// <summary>
    /// Not packed, so each position is written as its own tag-3 entry. Two positions produce two
    /// entries, and duplicates are kept as separate elements.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _xys = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(3, Name=@"xys", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> xys
    {
      get { return _xys; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
