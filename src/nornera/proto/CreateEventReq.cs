/*
 * Describes an event to create. It sends eid and kingdom as length-prefixed strings in fields 1
 * and 2, and startTime as an int varint in field 3.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CreateEventReq")]
  public class CreateEventReq : global::ProtoBuf.IExtensible
  {
    public CreateEventReq() {}

    /// <summary>
    /// The setter accepts null, and the serializer writes nothing for a null string. On the
    /// receiving side the field then keeps its empty initial value.
    /// </summary>
    private string _eid = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"eid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string eid
    {
      get { return _eid; }
      set { _eid = value; }
    }
    private string _kingdom = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"kingdom", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string kingdom
    {
      get { return _kingdom; }
      set { _kingdom = value; }
    }
    private int _startTime;
    /// <summary>
    /// startTime is a 32-bit int. A zero startTime is the default and is not sent, so the receiver
    /// reads 0 when the field is absent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"startTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int startTime
    {
      get { return _startTime; }
      set { _startTime = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
