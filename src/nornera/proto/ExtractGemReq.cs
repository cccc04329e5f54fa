/*
 * Names an armorId and a gemPosition, fields 1 and 2 of ExtractGemReq, both as optional varint
 * integers.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ExtractGemReq")]
  public class ExtractGemReq : global::ProtoBuf.IExtensible
  {
    public ExtractGemReq() {}

    private int _armorId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"armorId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int armorId
    {
      get { return _armorId; }
      set { _armorId = value; }
    }
    private int _gemPosition;
    /// <summary>
    /// gemPosition is not range-checked in this class. A value of 0 equals the default, so for
    /// armorId 5 and gemPosition 0 only field 1 is written, and the receiver still reads position
    /// 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"gemPosition", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int gemPosition
    {
      get { return _gemPosition; }
      set { _gemPosition = value; }
    }
    /// <summary>
    /// Unknown fields are kept here for re-sending.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
