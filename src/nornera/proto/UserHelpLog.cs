/*
 * Pairs a help day marker with a union coin count as a small protobuf-net message whose unknown
 * fields are kept for re-serialization.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UserHelpLog")]
  public class UserHelpLog : global::ProtoBuf.IExtensible
  {
    public UserHelpLog() {}

    /// <summary>
    /// The empty-string initializer equals the DefaultValue, so an empty helpDay is not written and
    /// reads back as empty.
    /// </summary>
    private string _helpDay = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"helpDay", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string helpDay
    {
      get { return _helpDay; }
      set { _helpDay = value; }
    }
    /// <summary>
    /// A zero coin count is likewise omitted and reads back as zero.
    /// </summary>
    private int _unionCoins;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"unionCoins", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int unionCoins
    {
      get { return _unionCoins; }
      set { _unionCoins = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
