/*
 * Holds one saved armor set as the ArmorMemory protobuf message: an id, a name and six slot ids
 * for helmet, clothes, trousers, boots, weapon and accessory, in fields 1 to 8. All fields are
 * optional, with defaults of 0 or empty string that are not written.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ArmorMemory")]
  public class ArmorMemory : global::ProtoBuf.IExtensible
  {
    public ArmorMemory() {}

    private int _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    /// <summary>
    /// name defaults to empty string, not null, so an unnamed set reads back as empty.
    /// </summary>
    private string _name = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }
    private int _helmetId;
    /// <summary>
    /// Each slot id left at 0 equals its default and is not written, so a reader gets 0 for that
    /// slot whether it was sent as 0 or never sent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"helmetId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int helmetId
    {
      get { return _helmetId; }
      set { _helmetId = value; }
    }
    private int _clothesId;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"clothesId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int clothesId
    {
      get { return _clothesId; }
      set { _clothesId = value; }
    }
    private int _trousersId;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"trousersId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int trousersId
    {
      get { return _trousersId; }
      set { _trousersId = value; }
    }
    private int _bootsId;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"bootsId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int bootsId
    {
      get { return _bootsId; }
      set { _bootsId = value; }
    }
    private int _weaponId;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"weaponId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int weaponId
    {
      get { return _weaponId; }
      set { _weaponId = value; }
    }
    /// <summary>
    /// Tags 3 to 8 fix the slot identity on the wire; reordering the properties in this class does
    /// not change the encoding, but changing a tag does.
    /// </summary>
    private int _accessoryId;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"accessoryId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int accessoryId
    {
      get { return _accessoryId; }
      set { _accessoryId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
