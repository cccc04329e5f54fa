/*
 * Pairs a dragonId with a DragonPosition as fields 1 and 2 of the AppointDragonReq protobuf
 * message; the enum is nested in the class.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AppointDragonReq")]
  public class AppointDragonReq : global::ProtoBuf.IExtensible
  {
    public AppointDragonReq() {}

    private int _dragonId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"dragonId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int dragonId
    {
      get { return _dragonId; }
      set { _dragonId = value; }
    }
    private DragonPosition _position;
    /// <summary>
    /// Encoded as the enum's integer; POSITION_NONE, being 0 and the default, is not written, so a
    /// request with only a dragonId carries that member.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"position", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(DragonPosition))]
    public DragonPosition position
    {
      get { return _position; }
      set { _position = value; }
    }
    /// <summary>
    /// Member values travel as numbers, so adding members must keep 0 and 1 unchanged.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"DragonPosition")]
    public enum DragonPosition
    {
      [global::ProtoBuf.ProtoEnum(Name=@"POSITION_NONE", Value=0)]
      POSITION_NONE = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"POSITION_MILITARY", Value=1)]
      POSITION_MILITARY = 1,
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
