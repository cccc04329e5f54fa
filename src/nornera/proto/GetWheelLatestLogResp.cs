/*
 * Returns a RetCode result and a list of WheelLog entries. The entries are kept in the order the
 * sender wrote them.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetWheelLatestLogResp")]
  public class GetWheelLatestLogResp : global::ProtoBuf.IExtensible
  {
    public GetWheelLatestLogResp() {}

    private RetCode _code;
    /// <summary>
    /// Required, so it is written even when it holds RetCode's zero value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public RetCode code
    {
      get { return _code; }
      set { _code = value; }
    }
    /// <summary>
    /// Readonly and filled by appending during deserialization; it is empty when no logs are sent.
    /// </summary>
    private readonly global::System.Collections.Generic.List<WheelLog> _wheelLogs = new global::System.Collections.Generic.List<WheelLog>();
    [global::ProtoBuf.ProtoMember(2, Name=@"wheelLogs", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<WheelLog> wheelLogs
    {
      get { return _wheelLogs; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
