/*
 * Carries recruitId as the only field, number 1, of CompleteRecruitReq.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CompleteRecruitReq")]
  public class CompleteRecruitReq : global::ProtoBuf.IExtensible
  {
    public CompleteRecruitReq() {}

    private int _recruitId;
    /// <summary>
    /// The wire uses tag 1, not the property name. Renaming recruitId leaves the format unchanged,
    /// but changing the number breaks compatibility with the other side.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"recruitId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int recruitId
    {
      get { return _recruitId; }
      set { _recruitId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
