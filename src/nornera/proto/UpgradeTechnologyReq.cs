/*
 * Defines UpgradeTechnologyReq, a message carrying an immediately flag and a technologyId.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UpgradeTechnologyReq")]
  public class UpgradeTechnologyReq : global::ProtoBuf.IExtensible
  {
    public UpgradeTechnologyReq() {}

    /// <summary>
    /// In this message the flag sits at tag 1 (key 0x08) and the id at tag 2, so the tag numbers,
    /// not the field names, decide what a peer decodes. A false flag is omitted.
    /// </summary>
    private bool _immediately;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"immediately", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool immediately
    {
      get { return _immediately; }
      set { _immediately = value; }
    }
    /// <summary>
    /// Tag 2 varint with key 0x10. A technologyId of 0 is not sent.
    /// </summary>
    private int _technologyId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"technologyId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int technologyId
    {
      get { return _technologyId; }
      set { _technologyId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
