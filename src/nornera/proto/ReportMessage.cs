/*
 * Wire message naming a report kind with a nested enum under tag 1 and a group id under tag 2.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ReportMessage")]
  public class ReportMessage : global::ProtoBuf.IExtensible
  {
    public ReportMessage() {}

    private ReportType _reportType;
    /// <summary>
    /// Enums go out as their integer value. ATTACK is 0 and equals the default, so it is never
    /// written, and a message without tag 1 reads back as ATTACK.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"reportType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(ReportType))]
    public ReportType reportType
    {
      get { return _reportType; }
      set { _reportType = value; }
    }
    private int _groupId;
    /// <summary>
    /// Plain varint. Zero is omitted.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"groupId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int groupId
    {
      get { return _groupId; }
      set { _groupId = value; }
    }
    /// <summary>
    /// The two enum values are bound to the wire numbers 0 and 1 by ProtoEnum. Changing those
    /// numbers would change how existing messages decode.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"ReportType")]
    public enum ReportType
    {
      [global::ProtoBuf.ProtoEnum(Name=@"ATTACK", Value=0)]
      ATTACK = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"SCOUT", Value=1)]
      SCOUT = 1,
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
