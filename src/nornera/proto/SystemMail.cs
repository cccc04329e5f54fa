namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SystemMail")]
  public class SystemMail : global::ProtoBuf.IExtensible
  {
    public SystemMail() {}

    /// <summary>
    /// content is empty by default and is then not written.
    /// </summary>
    private string _content = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"content", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string content
    {
      get { return _content; }
      set { _content = value; }
    }
    /// <summary>
    /// The list stays one instance per object. Reading appends each tag 2 entry, and an empty list
    /// writes no bytes.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ThingInfo> _awards = new global::System.Collections.Generic.List<ThingInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"awards", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ThingInfo> awards
    {
      get { return _awards; }
    }
    /// <summary>
    /// inviteUnionId is omitted when 0, so a mail read without this field shows 0.
    /// </summary>
    private int _inviteUnionId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"inviteUnionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int inviteUnionId
    {
      get { return _inviteUnionId; }
      set { _inviteUnionId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
