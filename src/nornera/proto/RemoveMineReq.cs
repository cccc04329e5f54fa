/*
 * Request with a buyAndUse flag (tag 1) and a mine id (tag 2), both optional.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RemoveMineReq")]
  public class RemoveMineReq : global::ProtoBuf.IExtensible
  {
    public RemoveMineReq() {}

    private bool _buyAndUse;
    /// <summary>
    /// Only true is sent. False is omitted and reads back as false.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"buyAndUse", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool buyAndUse
    {
      get { return _buyAndUse; }
      set { _buyAndUse = value; }
    }
    private int _mineId;
    /// <summary>
    /// Plain varint. A mineId of 0 is skipped on write, so the receiver cannot tell it from an
    /// unset field.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"mineId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int mineId
    {
      get { return _mineId; }
      set { _mineId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
