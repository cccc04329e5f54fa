/*
 * Holds one flag, useArrow, as field 1 of the AttackEvilDragonReq protobuf message.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AttackEvilDragonReq")]
  public class AttackEvilDragonReq : global::ProtoBuf.IExtensible
  {
    public AttackEvilDragonReq() {}

    private bool _useArrow;
    /// <summary>
    /// False equals the declared default, so only true is written; an absent field reads back as
    /// false.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"useArrow", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool useArrow
    {
      get { return _useArrow; }
      set { _useArrow = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
