/*
 * Holds a divideAll flag in field 1 and a gemId in field 2 of DivideGemReq.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DivideGemReq")]
  public class DivideGemReq : global::ProtoBuf.IExtensible
  {
    public DivideGemReq() {}

    private bool _divideAll;
    /// <summary>
    /// A bool is written as a varint 1 or 0. False is the default and is not written, so only
    /// divideAll = true adds bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"divideAll", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool divideAll
    {
      get { return _divideAll; }
      set { _divideAll = value; }
    }
    private int _gemId;
    /// <summary>
    /// gemId 0 is likewise omitted. This class does not check how divideAll and gemId relate to
    /// each other.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"gemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int gemId
    {
      get { return _gemId; }
      set { _gemId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
