/*
 * Answers a mail outline request with a RetCode result, a list of outlines and an int total. The
 * list and the total travel independently: nothing here ties totalNumber to outlineMails.Count.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetOutlineMailResp")]
  public class GetOutlineMailResp : global::ProtoBuf.IExtensible
  {
    public GetOutlineMailResp() {}

    private RetCode _code;
    /// <summary>
    /// IsRequired is true, so code is written even when it holds RetCode's zero value, unlike the
    /// optional fields in this message.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public RetCode code
    {
      get { return _code; }
      set { _code = value; }
    }
    /// <summary>
    /// Readonly and filled by appending on read; when no outlines are sent it stays empty rather
    /// than becoming null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<OutlineMail> _outlineMails = new global::System.Collections.Generic.List<OutlineMail>();
    [global::ProtoBuf.ProtoMember(2, Name=@"outlineMails", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<OutlineMail> outlineMails
    {
      get { return _outlineMails; }
    }
    /// <summary>
    /// A total of 0 is the default and is not written, so it cannot be told apart from a missing
    /// field.
    /// </summary>
    private int _totalNumber;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"totalNumber", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int totalNumber
    {
      get { return _totalNumber; }
      set { _totalNumber = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
