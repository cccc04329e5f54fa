/*
 * Request message with a rallyId int and a repeated list of SoldierData, under tags 1 and 2.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"JoinRallyReq")]
  public class JoinRallyReq : global::ProtoBuf.IExtensible
  {
    public JoinRallyReq() {}

    private int _rallyId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rallyId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int rallyId
    {
      get { return _rallyId; }
      set { _rallyId = value; }
    }
    private readonly global::System.Collections.Generic.List<SoldierData> _soldiers = new global::System.Collections.Generic.List<SoldierData>();
    /// <summary>
    /// Readonly list with only a getter: fill it with Add before serializing, and note that
    /// decoding into an existing instance appends to whatever it already holds.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"soldiers", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<SoldierData> soldiers
    {
      get { return _soldiers; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
