/*
 * Pairs a scout flag and a soldierNumber count as fields 1 and 2 of the AlertFilter protobuf
 * message; both are optional and fall back to false and 0.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AlertFilter")]
  public class AlertFilter : global::ProtoBuf.IExtensible
  {
    public AlertFilter() {}

    private bool _scout;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"scout", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool scout
    {
      get { return _scout; }
      set { _scout = value; }
    }
    private int _soldierNumber;
    /// <summary>
    /// Written as a plain varint, so a negative count takes ten bytes; 0 equals the default and is
    /// omitted.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"soldierNumber", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int soldierNumber
    {
      get { return _soldierNumber; }
      set { _soldierNumber = value; }
    }
    /// <summary>
    /// Holds unknown fields read from the wire so they survive a later re-serialization of this
    /// object.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
