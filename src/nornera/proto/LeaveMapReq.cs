/*
 * Request message holding a single kingdom string under tag 1.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LeaveMapReq")]
  public class LeaveMapReq : global::ProtoBuf.IExtensible
  {
    public LeaveMapReq() {}

    private string _kingdom = "";
    /// <summary>
    /// An empty kingdom is the default and is not sent; decoding gives back an empty string rather
    /// than null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"kingdom", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string kingdom
    {
      get { return _kingdom; }
      set { _kingdom = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
