/*
 * Collects the four strings used to create a union: language, unionFlag, unionName and unionTag.
 * They are sent as fields 1 to 4 of CreateUnionReq.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CreateUnionReq")]
  public class CreateUnionReq : global::ProtoBuf.IExtensible
  {
    public CreateUnionReq() {}

    /// <summary>
    /// Each string field begins empty and has an empty DefaultValue, so an empty value is omitted
    /// on write and an absent one reads back as empty. This class performs no length or content
    /// check on any of the four.
    /// </summary>
    private string _language = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"language", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string language
    {
      get { return _language; }
      set { _language = value; }
    }
    private string _unionFlag = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"unionFlag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string unionFlag
    {
      get { return _unionFlag; }
      set { _unionFlag = value; }
    }
    private string _unionName = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"unionName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string unionName
    {
      get { return _unionName; }
      set { _unionName = value; }
    }
    private string _unionTag = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"unionTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string unionTag
    {
      get { return _unionTag; }
      set { _unionTag = value; }
    }
    /// <summary>
    /// Holds fields from the wire that this contract lacks, so they are kept rather than dropped.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
