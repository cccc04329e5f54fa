/*
 * Request message carrying a string id, an integer armor id and a boolean flag. All three fields
 * are optional on the wire and start at the values their DefaultValue attributes name. Fields
 * still at those defaults are left out when the message is written.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ForgeArmorReq")]
  public class ForgeArmorReq : global::ProtoBuf.IExtensible
  {
    public ForgeArmorReq() {}

    /// <summary>
    /// Starts as an empty string, so an unset id reads back as "" rather than null. An empty value
    /// matches the default and is not written.
    /// </summary>
    private string _aid = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"aid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string aid
    {
      get { return _aid; }
      set { _aid = value; }
    }
    private int _armorId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"armorId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int armorId
    {
      get { return _armorId; }
      set { _armorId = value; }
    }
    /// <summary>
    /// Only written when true. For example, a request with immediately = false encodes just tags 1
    /// and 2, and the receiver sees false.
    /// </summary>
    private bool _immediately;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"immediately", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool immediately
    {
      get { return _immediately; }
      set { _immediately = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
