/*
 * Request message naming a kingdom as text and an openTime int, under tags 1 and 2, both optional.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"InitTempleReq")]
  public class InitTempleReq : global::ProtoBuf.IExtensible
  {
    public InitTempleReq() {}

    private string _kingdom = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"kingdom", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string kingdom
    {
      get { return _kingdom; }
      set { _kingdom = value; }
    }
    private int _openTime;
    /// <summary>
    /// openTime is a 32-bit int, so any value beyond Int32 range cannot be stored; 0 is the
    /// default, is not written, and reads back as 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"openTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int openTime
    {
      get { return _openTime; }
      set { _openTime = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
