/*
 * Request message with an immediately flag and a repeated list of SoldierData, under tags 1 and 2.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"HealSoldierReq")]
  public class HealSoldierReq : global::ProtoBuf.IExtensible
  {
    public HealSoldierReq() {}

    private bool _immediately;
    /// <summary>
    /// A bool at its default false is skipped when writing, so only true ever appears on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"immediately", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool immediately
    {
      get { return _immediately; }
      set { _immediately = value; }
    }
    /// <summary>
    /// Created once with no setter: callers add to this instance, and protobuf-net appends decoded
    /// items to it, writing each element as its own tag 2 record.
    /// </summary>
    private readonly global::System.Collections.Generic.List<SoldierData> _soldiers = new global::System.Collections.Generic.List<SoldierData>();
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
