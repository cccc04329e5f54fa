/*
 * Carries one task entry through protobuf-net as an int id, a string tid and a receiveAward flag.
 * Each member is identified on the wire by its field number, so renumbering a member breaks
 * exchange with the other side. Unknown fields read from a stream are kept in extensionObject.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Task")]
  public class Task : global::ProtoBuf.IExtensible
  {
    public Task() {}

    private int _id;
    /// <summary>
    /// Because of the DefaultValue attribute, an id of 0 is not written at all, so a reader cannot
    /// tell 0 from an id that was never sent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private string _tid = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"tid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string tid
    {
      get { return _tid; }
      set { _tid = value; }
    }
    private bool _receiveAward;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"receiveAward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool receiveAward
    {
      get { return _receiveAward; }
      set { _receiveAward = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
