/*
 * Carries number and soldierId as fields 1 and 2 of DismissWoundedSoldierReq. It uses the same tag
 * layout as DismissSoldierReq but is a distinct message type.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DismissWoundedSoldierReq")]
  public class DismissWoundedSoldierReq : global::ProtoBuf.IExtensible
  {
    public DismissWoundedSoldierReq() {}

    private int _number;
    /// <summary>
    /// Zero is the default for both fields. A request with number 0 therefore sends only soldierId,
    /// and the receiver reads the missing number as 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int number
    {
      get { return _number; }
      set { _number = value; }
    }
    private int _soldierId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"soldierId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int soldierId
    {
      get { return _soldierId; }
      set { _soldierId = value; }
    }
    /// <summary>
    /// Unknown fields collect here.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
