/*
 * Wraps a single refreshTime integer for protobuf-net as varint field 1. A value of 0 equals its
 * DefaultValue and is left off the wire. Unknown fields read from the stream are held in
 * extensionObject, so they survive re-serialization.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TaskRefreshLog")]
  public class TaskRefreshLog : global::ProtoBuf.IExtensible
  {
    public TaskRefreshLog() {}

    private int _refreshTime;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"refreshTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int refreshTime
    {
      get { return _refreshTime; }
      set { _refreshTime = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
