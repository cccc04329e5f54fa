/*
 * Declares a three-field protobuf-net message: two optional strings and one optional int. Each has
 * a fixed field number and a default, and protobuf-net omits any field whose value equals that
 * default.
 */
namespace nornera.proto
{
  [global::System.SerializableAttribute()]
  [global::ProtoBuf.ProtoContract(Name=@"ImprisonedLordInfo")]
  public class ImprisonedLordInfo : global::ProtoBuf.IExtensible
  {
    public ImprisonedLordInfo() {}
    
    private string _name = string.Empty;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }
    private string _unionTag = string.Empty;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"unionTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string unionTag
    {
      get { return _unionTag; }
      set { _unionTag = value; }
    }
    /// <summary>
    /// TwosComplement writes reward as a plain varint. The value 100 takes one byte after the key
    /// 0x18 ((3 &lt;&lt; 3) | 0), while any negative value takes ten bytes.
    /// </summary>
    private int _reward;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"reward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int reward
    {
      get { return _reward; }
      set { _reward = value; }
    }
    /// <summary>
    /// Keeps fields this contract does not declare, so re-serializing preserves them.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
