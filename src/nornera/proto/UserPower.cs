/*
 * Breaks a player's power down by source as a protobuf-net message: one 64-bit total plus seven
 * float components. The class only stores what it is given and never sums the components into
 * power, so the total and its parts agree only if whoever fills the message makes them agree.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UserPower")]
  public class UserPower : global::ProtoBuf.IExtensible
  {
    public UserPower() {}

    /// <summary>
    /// As a TwosComplement varint, a total such as 1,000,000 takes three value bytes plus the tag,
    /// while any negative total takes ten.
    /// </summary>
    private long _power;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long power
    {
      get { return _power; }
      set { _power = value; }
    }
    /// <summary>
    /// Each component is a fixed four-byte float, exact for whole numbers only up to 16,777,216, so
    /// large components may not match power, which keeps full 64-bit precision.
    /// </summary>
    private float _buildingPower;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"buildingPower", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float buildingPower
    {
      get { return _buildingPower; }
      set { _buildingPower = value; }
    }
    private float _technicPower;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"technicPower", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float technicPower
    {
      get { return _technicPower; }
      set { _technicPower = value; }
    }
    private float _taskPower;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"taskPower", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float taskPower
    {
      get { return _taskPower; }
      set { _taskPower = value; }
    }
    private float _heroPower;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"heroPower", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float heroPower
    {
      get { return _heroPower; }
      set { _heroPower = value; }
    }
    private float _soldierPower;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"soldierPower", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float soldierPower
    {
      get { return _soldierPower; }
      set { _soldierPower = value; }
    }
    private float _dragonPower;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"dragonPower", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float dragonPower
    {
      get { return _dragonPower; }
      set { _dragonPower = value; }
    }
    private float _rolePower;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"rolePower", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float rolePower
    {
      get { return _rolePower; }
      set { _rolePower = value; }
    }
    /// <summary>
    /// Receives any field numbers this class does not declare, so data written under a larger
    /// contract passes through a read and write unchanged.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
