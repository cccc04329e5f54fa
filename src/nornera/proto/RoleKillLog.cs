/*
 * Wire record for one kill-log entry with six optional fields under tags 1 to 6. It holds an id,
 * three strings about the prisoner (name, union tag, leader), a prisoner level and a killed time.
 * Integers go out as plain varints and strings as length-prefixed UTF-8. Any field still at its
 * default, 0 or an empty string, is omitted and reads back as that default.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RoleKillLog")]
  public class RoleKillLog : global::ProtoBuf.IExtensible
  {
    public RoleKillLog() {}

    private int _id;
    /// <summary>
    /// Tag 1. An id of 0 is not written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private string _prisonerName = "";
    /// <summary>
    /// Tag 2. An empty name equals the default and is skipped.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"prisonerName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string prisonerName
    {
      get { return _prisonerName; }
      set { _prisonerName = value; }
    }
    private string _prisonerUnionTag = "";
    /// <summary>
    /// Tag 3. It is a plain string and is never validated here.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"prisonerUnionTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string prisonerUnionTag
    {
      get { return _prisonerUnionTag; }
      set { _prisonerUnionTag = value; }
    }
    private string _prisonerLeader = "";
    /// <summary>
    /// Tag 4. It is a string passed through unchanged.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"prisonerLeader", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string prisonerLeader
    {
      get { return _prisonerLeader; }
      set { _prisonerLeader = value; }
    }
    private int _prisonerLevel;
    /// <summary>
    /// Tag 5. This class applies no range. For example, level 30 takes one byte, while a negative
    /// level takes ten.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"prisonerLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int prisonerLevel
    {
      get { return _prisonerLevel; }
      set { _prisonerLevel = value; }
    }
    private int _killedTime;
    /// <summary>
    /// Tag 6. It is a 32-bit int, so values above 2147483647 cannot be held. Zero is omitted and
    /// reads back as 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"killedTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int killedTime
    {
      get { return _killedTime; }
      set { _killedTime = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Unknown fields read from the wire are kept in this holder, which is created only when
    /// createIfMissing is true.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
