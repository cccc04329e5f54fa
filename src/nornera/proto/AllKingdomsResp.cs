/*
 * Shapes the AllKingdomsResp protobuf message: a required code in field 1 and a repeated list of
 * Kingdom entries in field 2.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AllKingdomsResp")]
  public class AllKingdomsResp : global::ProtoBuf.IExtensible
  {
    public AllKingdomsResp() {}

    private RetCode _code;
    /// <summary>
    /// IsRequired means code is always written, even when it holds its zero value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public RetCode code
    {
      get { return _code; }
      set { _code = value; }
    }
    /// <summary>
    /// The list exists from construction and has no setter, so decoding appends entries to it
    /// rather than replacing it; an empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<Kingdom> _kingdoms = new global::System.Collections.Generic.List<Kingdom>();
    [global::ProtoBuf.ProtoMember(2, Name=@"kingdoms", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<Kingdom> kingdoms
    {
      get { return _kingdoms; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
