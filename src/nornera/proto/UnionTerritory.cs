/*
 * Defines UnionTerritory, a three-field message with an int id, a kingdom string and a single int
 * xy, all optional.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UnionTerritory")]
  public class UnionTerritory : global::ProtoBuf.IExtensible
  {
    public UnionTerritory() {}

    /// <summary>
    /// Key 0x08, varint. A value of 0 is omitted.
    /// </summary>
    private int _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    /// <summary>
    /// Kept as a string under tag 2, even though the other two fields are numeric. Empty is not
    /// sent.
    /// </summary>
    private string _kingdom = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"kingdom", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string kingdom
    {
      get { return _kingdom; }
      set { _kingdom = value; }
    }
    /// <summary>
    /// One int under tag 3. This class does not split it into parts, so any packing of two
    /// coordinates is decided by the code that sets and reads it.
    /// </summary>
    private int _xy;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"xy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int xy
    {
      get { return _xy; }
      set { _xy = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
