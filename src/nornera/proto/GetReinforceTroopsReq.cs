/*
 * Asks for troop data by reinforceId. If the id is 0 it is not written, and the message is then
 * empty on the wire.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetReinforceTroopsReq")]
  public class GetReinforceTroopsReq : global::ProtoBuf.IExtensible
  {
    public GetReinforceTroopsReq() {}

    private int _reinforceId;
    /// <summary>
    /// The id is written as a varint under tag 1. A negative value would take ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"reinforceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int reinforceId
    {
      get { return _reinforceId; }
      set { _reinforceId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
