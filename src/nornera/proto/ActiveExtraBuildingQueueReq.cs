/*
 * Carries one integer, number, as field 1 of the ActiveExtraBuildingQueueReq protobuf message,
 * with a hook that keeps any fields the class does not declare.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ActiveExtraBuildingQueueReq")]
  public class ActiveExtraBuildingQueueReq : global::ProtoBuf.IExtensible
  {
    public ActiveExtraBuildingQueueReq() {}

    private int _number;
    /// <summary>
    /// Left at 0, number matches its DefaultValue and is not written, so a reader sees 0 whether it
    /// was sent as 0 or never sent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int number
    {
      get { return _number; }
      set { _number = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
