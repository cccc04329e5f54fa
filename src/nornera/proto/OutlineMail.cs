/*
 * Describes a protobuf-net message of eight optional fields plus a nested MailType enum that types
 * field 2. Integers, the enum and the bool are varints, and strings are length-prefixed. Every
 * field equal to its zero, false or empty default is left out, so a system-type mail with no other
 * values set writes nothing.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"OutlineMail")]
  public class OutlineMail : global::ProtoBuf.IExtensible
  {
    public OutlineMail() {}

    private int _groupId;
    /// <summary>
    /// groupId 0 is the default and is not written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"groupId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int groupId
    {
      get { return _groupId; }
      set { _groupId = value; }
    }
    private MailType _type;
    /// <summary>
    /// The default is TYPE_SYSTEM, value 0, so system mails send no field 2; the other kinds send
    /// 1, 2 or 3.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(MailType))]
    public MailType type
    {
      get { return _type; }
      set { _type = value; }
    }
    private string _mailTypeId = "";
    /// <summary>
    /// A string id kept separate from the type enum; it starts empty and is only written when
    /// non-empty.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"mailTypeId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string mailTypeId
    {
      get { return _mailTypeId; }
      set { _mailTypeId = value; }
    }
    private string _title = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"title", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string title
    {
      get { return _title; }
      set { _title = value; }
    }
    private string _fromWhere = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"fromWhere", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string fromWhere
    {
      get { return _fromWhere; }
      set { _fromWhere = value; }
    }
    private int _time;
    /// <summary>
    /// Stored as a plain int varint; zero is omitted, and negatives would cost ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int time
    {
      get { return _time; }
      set { _time = value; }
    }
    private int _unRead;
    /// <summary>
    /// An int here, unlike the bool unRead in PersonMail, so it can carry values other than 0 and
    /// 1; 0 is not sent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"unRead", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int unRead
    {
      get { return _unRead; }
      set { _unRead = value; }
    }
    private bool _hasUnGetAward;
    /// <summary>
    /// Only true is written, as 40 01 under field 8.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"hasUnGetAward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool hasUnGetAward
    {
      get { return _hasUnGetAward; }
      set { _hasUnGetAward = value; }
    }
    /// <summary>
    /// Nested inside OutlineMail, so outside code names it OutlineMail.MailType; each ProtoEnum
    /// value equals the C# value, which keeps wire numbers and enum members aligned.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"MailType")]
    public enum MailType
    {
      [global::ProtoBuf.ProtoEnum(Name=@"TYPE_SYSTEM", Value=0)]
      TYPE_SYSTEM = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"TYPE_PERSON", Value=1)]
      TYPE_PERSON = 1,
      [global::ProtoBuf.ProtoEnum(Name=@"TYPE_REPORT", Value=2)]
      TYPE_REPORT = 2,
      [global::ProtoBuf.ProtoEnum(Name=@"TYPE_FAVORITE", Value=3)]
      TYPE_FAVORITE = 3,
    }
    /// <summary>
    /// Filled lazily by Extensible.GetExtensionObject with any unrecognised fields read, so they
    /// can be written back out when the message is serialized again.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
