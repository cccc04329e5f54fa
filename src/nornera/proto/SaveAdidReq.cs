/*
 * Wraps a single optional string field, adid, as protobuf field 1 for the serializer.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SaveAdidReq")]
  public class SaveAdidReq : global::ProtoBuf.IExtensible
  {
    public SaveAdidReq() {}

    private string _adid = "";
    /// <summary>
    /// Strings use wire type 2, so a set adid is written as key 0x0A, then a length varint, then
    /// its UTF-8 bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"adid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string adid
    {
      get { return _adid; }
      set { _adid = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
