/*
 * Reply message that pairs a RetCode result with an optional integer group id. The serializer maps
 * each property to its tag number, and any fields this class does not declare are kept in the
 * extension store. Because the result code is marked required, it is written even when it holds
 * the enum's zero value.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"FavorMailResp")]
  public class FavorMailResp : global::ProtoBuf.IExtensible
  {
    public FavorMailResp() {}

    private RetCode _code;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public RetCode code
    {
      get { return _code; }
      set { _code = value; }
    }
    /// <summary>
    /// With IsRequired false and a DefaultValue of 0, a group id of 0 is never written, so a reader
    /// cannot tell an explicit 0 from a missing field.
    /// </summary>
    private int _groupId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"groupId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int groupId
    {
      get { return _groupId; }
      set { _groupId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
