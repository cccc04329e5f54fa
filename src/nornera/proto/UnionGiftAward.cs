/*
 * Describes one union gift award as a protobuf-net message with five optional fields. It holds an
 * int id, a string thing id, an int thing count, and int giftExp and keyEnergy values. Each field
 * starts at 0 or an empty string and is left off the wire at that value.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UnionGiftAward")]
  public class UnionGiftAward : global::ProtoBuf.IExtensible
  {
    public UnionGiftAward() {}
    
    private int _id = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    /// <summary>
    /// thingId is a string while id is an int. An empty thingId is not sent.
    /// </summary>
    private string _thingId = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"thingId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string thingId
    {
      get { return _thingId; }
      set { _thingId = value; }
    }
    /// <summary>
    /// The values on tags 3 to 5 are signed ints. A zero is omitted, and a negative value would be
    /// sent as a ten-byte varint.
    /// </summary>
    private int _thingNumber = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"thingNumber", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int thingNumber
    {
      get { return _thingNumber; }
      set { _thingNumber = value; }
    }
    private int _giftExp = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"giftExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int giftExp
    {
      get { return _giftExp; }
      set { _giftExp = value; }
    }
    private int _keyEnergy = default(int);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"keyEnergy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int keyEnergy
    {
      get { return _keyEnergy; }
      set { _keyEnergy = value; }
    }
    /// <summary>
    /// Keeps fields whose tags this class does not declare, so they survive a read followed by a
    /// write.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
