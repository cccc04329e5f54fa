/*
 * Asks for troop data for one id. A rallyId of 0 is not written, so the request is then empty on
 * the wire and the reader sees 0.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetRallyTroopsReq")]
  public class GetRallyTroopsReq : global::ProtoBuf.IExtensible
  {
    public GetRallyTroopsReq() {}

    /// <summary>
    /// The id is written as a varint under tag 1. A negative id would take ten bytes.
    /// </summary>
    private int _rallyId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rallyId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int rallyId
    {
      get { return _rallyId; }
      set { _rallyId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
