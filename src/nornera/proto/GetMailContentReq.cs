/*
 * Request message with two optional integers: a group id and a start index. Both fields are
 * skipped when 0, so a request for group 0 starting at index 0 encodes to an empty payload.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetMailContentReq")]
  public class GetMailContentReq : global::ProtoBuf.IExtensible
  {
    public GetMailContentReq() {}

    private int _groupId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"groupId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int groupId
    {
      get { return _groupId; }
      set { _groupId = value; }
    }
    /// <summary>
    /// Tag 2. An index of 0 is the default and is not written. The receiver still reads 0 for it.
    /// </summary>
    private int _startIndex;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"startIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int startIndex
    {
      get { return _startIndex; }
      set { _startIndex = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
