/*
 * Wire message for the PlayWheelReq contract with one optional flag. protobuf-net maps the
 * property to field tag 1, and the extension slot keeps any fields it does not recognise.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PlayWheelReq")]
  public class PlayWheelReq : global::ProtoBuf.IExtensible
  {
    public PlayWheelReq() {}

    private bool _batch;
    /// <summary>
    /// Tag 1 uses the plain boolean encoding. False equals the declared default, so false is left
    /// off the wire, and a message without tag 1 reads back as false.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"batch", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool batch
    {
      get { return _batch; }
      set { _batch = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// protobuf-net calls this to reach stored unknown fields. The holder is created only when
    /// createIfMissing is true.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
