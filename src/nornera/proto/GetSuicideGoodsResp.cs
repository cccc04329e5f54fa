/*
 * Replies with a required RetCode on tag 1 and an optional integer count on tag 2, serialized by
 * protobuf-net.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetSuicideGoodsResp")]
  public class GetSuicideGoodsResp : global::ProtoBuf.IExtensible
  {
    public GetSuicideGoodsResp() {}
    
    /// <summary>
    /// A count of 0 is the DefaultValue and is not written, so a reply without field 2 reads back
    /// as 0.
    /// </summary>
    private int _number = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int number
    {
      get { return _number; }
      set { _number = value; }
    }
    /// <summary>
    /// Field 1 is required and always written. Its place at the end of the class has no effect on
    /// the tag.
    /// </summary>
    private RetCode _code;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public RetCode code
    {
      get { return _code; }
      set { _code = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
