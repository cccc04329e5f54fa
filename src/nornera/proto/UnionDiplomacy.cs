/*
 * Describes one diplomacy record of a union as a protobuf-net message with eleven optional fields
 * on tags 1 to 11. It holds three ints (id, unionId, uid) and text fields for user name, leader,
 * union tag, union flag and message. An int time, a delete flag and a locked figure string
 * complete the record. No field is required, so each falls back to 0, false or an empty string and
 * is left off the wire while at that value.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UnionDiplomacy")]
  public class UnionDiplomacy : global::ProtoBuf.IExtensible
  {
    public UnionDiplomacy() {}
    
    /// <summary>
    /// Record id on tag 1. The default is 0, so a record with id 0 sends no field 1.
    /// </summary>
    private int _id = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private int _unionId = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"unionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int unionId
    {
      get { return _unionId; }
      set { _unionId = value; }
    }
    /// <summary>
    /// uid on tag 3 sits beside unionId on tag 2, and both are 32-bit ints omitted when 0.
    /// </summary>
    private int _uid = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int uid
    {
      get { return _uid; }
      set { _uid = value; }
    }
    /// <summary>
    /// The five text fields on tags 4 to 8 each start empty. An empty string is not sent, so a
    /// reader cannot tell it apart from an absent field.
    /// </summary>
    private string _userName = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"userName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string userName
    {
      get { return _userName; }
      set { _userName = value; }
    }
    private string _leader = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"leader", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string leader
    {
      get { return _leader; }
      set { _leader = value; }
    }
    private string _unionTag = "";
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"unionTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string unionTag
    {
      get { return _unionTag; }
      set { _unionTag = value; }
    }
    private string _unionFlag = "";
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"unionFlag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string unionFlag
    {
      get { return _unionFlag; }
      set { _unionFlag = value; }
    }
    private string _message = "";
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"message", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string message
    {
      get { return _message; }
      set { _message = value; }
    }
    /// <summary>
    /// Stored as a 32-bit int, unlike the long timestamp in LoginReq. It is written as a varint and
    /// omitted when 0.
    /// </summary>
    private int _time = default(int);
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int time
    {
      get { return _time; }
      set { _time = value; }
    }
    /// <summary>
    /// Only true puts field 10 on the wire. A reader that finds no field 10 keeps false.
    /// </summary>
    private bool _deleteFlag = default(bool);
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"deleteFlag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool deleteFlag
    {
      get { return _deleteFlag; }
      set { _deleteFlag = value; }
    }
    /// <summary>
    /// Has the same name and string type as lockedFigure in DonationRankUserInfo, but uses tag 11
    /// here instead of 8.
    /// </summary>
    private string _lockedFigure = "";
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"lockedFigure", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string lockedFigure
    {
      get { return _lockedFigure; }
      set { _lockedFigure = value; }
    }
    /// <summary>
    /// Keeps fields with undeclared tags across a read followed by a write.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
