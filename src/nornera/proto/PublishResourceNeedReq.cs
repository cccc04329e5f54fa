/*
 * Wire message with five resource amounts, each an optional 64-bit field under its own tag from 1
 * to 5. Any amount left at zero is not written at all, so an all-zero request serializes to
 * nothing but its unknown fields.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PublishResourceNeedReq")]
  public class PublishResourceNeedReq : global::ProtoBuf.IExtensible
  {
    public PublishResourceNeedReq() {}

    private long _crystal;
    /// <summary>
    /// Each long uses a plain varint. Small positive amounts stay short, for example 100 in one
    /// byte, but a negative value always costs ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"crystal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long crystal
    {
      get { return _crystal; }
      set { _crystal = value; }
    }
    private long _food;
    /// <summary>
    /// Tag 2. It has the same encoding and default rule as crystal, so zero food is skipped on
    /// write and reads back as zero.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"food", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long food
    {
      get { return _food; }
      set { _food = value; }
    }
    private long _iron;
    /// <summary>
    /// Tag 3. The tag numbers, not the property names, identify fields on the wire, so renumbering
    /// breaks compatibility with existing senders.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"iron", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long iron
    {
      get { return _iron; }
      set { _iron = value; }
    }
    private long _rock;
    /// <summary>
    /// Tag 4. Zero is omitted, as with the other amounts.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"rock", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long rock
    {
      get { return _rock; }
      set { _rock = value; }
    }
    private long _wood;
    /// <summary>
    /// Tag 5, the last of the five amounts. Zero is likewise omitted.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"wood", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long wood
    {
      get { return _wood; }
      set { _wood = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
