/*
 * Request naming a target by targetUid along with amounts of five resources: crystal, food, iron,
 * rock and wood. Field numbers follow alphabetical member order, which puts targetUid at 5 between
 * rock and wood. Those numbers, not the order of declaration, decide the wire layout. Unknown
 * fields are kept in extensionObject.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TransportReq")]
  public class TransportReq : global::ProtoBuf.IExtensible
  {
    public TransportReq() {}

    /// <summary>
    /// Each amount is an int written only when nonzero, so a request moving just food and wood
    /// sends only fields 2 and 6 plus targetUid. A negative amount is not rejected here and would
    /// take ten varint bytes.
    /// </summary>
    private int _crystal;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"crystal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int crystal
    {
      get { return _crystal; }
      set { _crystal = value; }
    }
    private int _food;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"food", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int food
    {
      get { return _food; }
      set { _food = value; }
    }
    private int _iron;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"iron", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int iron
    {
      get { return _iron; }
      set { _iron = value; }
    }
    private int _rock;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"rock", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int rock
    {
      get { return _rock; }
      set { _rock = value; }
    }
    /// <summary>
    /// A targetUid of 0 is omitted like the amounts, so a reader sees the same 0 whether or not it
    /// was sent.
    /// </summary>
    private int _targetUid;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"targetUid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int targetUid
    {
      get { return _targetUid; }
      set { _targetUid = value; }
    }
    private int _wood;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"wood", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int wood
    {
      get { return _wood; }
      set { _wood = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
