namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Talent")]
  public class Talent : global::ProtoBuf.IExtensible
  {
    public Talent() {}

    /// <summary>
    /// id is an int and talentId is a string. They are separate fields with tags 1 and 2, and the
    /// code ties no value of one to the other.
    /// </summary>
    private int _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private string _talentId = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"talentId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string talentId
    {
      get { return _talentId; }
      set { _talentId = value; }
    }
    /// <summary>
    /// The three levels are independent optional varints at tags 3, 4 and 5, with keys 0x18, 0x20
    /// and 0x28; any of them left at 0 is not written.
    /// </summary>
    private int _level1;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"level1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int level1
    {
      get { return _level1; }
      set { _level1 = value; }
    }
    private int _level2;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"level2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int level2
    {
      get { return _level2; }
      set { _level2 = value; }
    }
    /// <summary>
    /// level3 of 2 with the other two levels at 0 gives just 28 02 for these three fields.
    /// </summary>
    private int _level3;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"level3", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int level3
    {
      get { return _level3; }
      set { _level3 = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
