/*
 * Sends one required integer, crystal, on tag 1 of a protobuf-net message.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PostRewardReq")]
  public class PostRewardReq : global::ProtoBuf.IExtensible
  {
    public PostRewardReq() {}
    
    /// <summary>
    /// Required and without an initializer, so the value is written on the wire even when it is 0.
    /// </summary>
    private int _crystal;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"crystal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int crystal
    {
      get { return _crystal; }
      set { _crystal = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
