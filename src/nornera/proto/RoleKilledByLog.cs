/*
 * Describes one role-killed entry as a protobuf-net message with six optional fields, numbered 1
 * to 6. protobuf-net matches these fields by number rather than by property name, so a field's
 * number must never change once data has been encoded.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RoleKilledByLog")]
  public class RoleKilledByLog : global::ProtoBuf.IExtensible
  {
    public RoleKilledByLog() {}

    private int _id;
    /// <summary>
    /// Varint field 1: an id of 5 goes out as key 0x08 then 0x05, while an id of 0 equals
    /// DefaultValue and is left out entirely.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    /// <summary>
    /// The initializer and DefaultValue must agree. That way an unset name is skipped on write, and
    /// a message without field 2 reads back with the same value.
    /// </summary>
    private string _userName = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"userName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string userName
    {
      get { return _userName; }
      set { _userName = value; }
    }
    private string _unionTag = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"unionTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string unionTag
    {
      get { return _unionTag; }
      set { _unionTag = value; }
    }
    private string _userLeader = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"userLeader", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string userLeader
    {
      get { return _userLeader; }
      set { _userLeader = value; }
    }
    private int _userLevel;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"userLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int userLevel
    {
      get { return _userLevel; }
      set { _userLevel = value; }
    }
    private int _killedTime;
    /// <summary>
    /// TwosComplement keeps a negative killedTime readable, but such a value then costs ten bytes,
    /// since the int is sign-extended to 64 bits before varint encoding.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"killedTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int killedTime
    {
      get { return _killedTime; }
      set { _killedTime = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
