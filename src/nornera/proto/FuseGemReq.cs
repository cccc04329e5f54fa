/*
 * Request message with a boolean fuseAll flag and an integer gem id. Both fields are optional and
 * are omitted from the payload while they hold false and 0. Unknown incoming fields are kept
 * through the extension store.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"FuseGemReq")]
  public class FuseGemReq : global::ProtoBuf.IExtensible
  {
    public FuseGemReq() {}

    /// <summary>
    /// Tag 1. False is the default and is never serialized, so only a true value adds bytes to the
    /// message.
    /// </summary>
    private bool _fuseAll;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"fuseAll", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool fuseAll
    {
      get { return _fuseAll; }
      set { _fuseAll = value; }
    }
    private int _gemId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"gemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int gemId
    {
      get { return _gemId; }
      set { _gemId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
