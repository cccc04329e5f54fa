/*
 * Combines a disabled flag (field 1) and an nid string (field 2) in a protobuf-net message.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SetNotificationReq")]
  public class SetNotificationReq : global::ProtoBuf.IExtensible
  {
    public SetNotificationReq() {}

    private bool _disabled;
    /// <summary>
    /// Only true is written, so the receiver reads a missing field 1 as false.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"disabled", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool disabled
    {
      get { return _disabled; }
      set { _disabled = value; }
    }
    private string _nid = "";
    /// <summary>
    /// nid uses wire type 2 under key 0x12; a value equal to the default is omitted.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"nid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string nid
    {
      get { return _nid; }
      set { _nid = value; }
    }
    /// <summary>
    /// Kept for fields that this class does not declare.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
