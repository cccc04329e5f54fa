/*
 * Notification carrying four optional integer ids under tags 1 to 4, with no nested data. Each id
 * is sent as a plain varint and omitted when zero, so a receiver sees 0 for any id the sender left
 * unset. Unknown fields are kept in the extension holder.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RallyReinforceTroopsNotify")]
  public class RallyReinforceTroopsNotify : global::ProtoBuf.IExtensible
  {
    public RallyReinforceTroopsNotify() {}

    private int _rallyId;
    /// <summary>
    /// Tag 1. Zero is omitted, as with every id in this message.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rallyId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int rallyId
    {
      get { return _rallyId; }
      set { _rallyId = value; }
    }
    private int _reinforceId;
    /// <summary>
    /// Tag 2. It is kept separate from rallyId, and nothing here checks that the two belong
    /// together.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"reinforceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int reinforceId
    {
      get { return _reinforceId; }
      set { _reinforceId = value; }
    }
    private int _tempId;
    /// <summary>
    /// Tag 3. A negative value would be encoded in ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"tempId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int tempId
    {
      get { return _tempId; }
      set { _tempId = value; }
    }
    private int _unionCastleUnionId;
    /// <summary>
    /// Tag 4. A value of 0 reads the same as an absent field.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"unionCastleUnionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int unionCastleUnionId
    {
      get { return _unionCastleUnionId; }
      set { _unionCastleUnionId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
