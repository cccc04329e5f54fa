/*
 * Request message holding only tempId as optional varint field 1. Since the field is optional with
 * a DefaultValue of 0, a tempId of 0 produces an empty message body. Unknown incoming fields are
 * retained in extensionObject.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TempleInfoReq")]
  public class TempleInfoReq : global::ProtoBuf.IExtensible
  {
    public TempleInfoReq() {}

    private int _tempId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"tempId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int tempId
    {
      get { return _tempId; }
      set { _tempId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
