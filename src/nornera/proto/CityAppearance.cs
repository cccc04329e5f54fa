/*
 * Pairs an integer id with an appearance string as a protobuf-net message, with id at tag 1 and
 * appearance at tag 2.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CityAppearance")]
  public class CityAppearance : global::ProtoBuf.IExtensible
  {
    public CityAppearance() {}

    private int _id;
    /// <summary>
    /// An id of 0 equals the default and is omitted when written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private string _appearance = "";
    /// <summary>
    /// The string starts empty to match its DefaultValue. An empty appearance is omitted on write,
    /// and an absent one decodes as empty.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"appearance", DataFormat = global::ProtoBuf.DataFormat.Default)]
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
