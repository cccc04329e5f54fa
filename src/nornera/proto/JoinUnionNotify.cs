/*
 * Notification message carrying two optional nested messages, a UnionData and a UnionListData,
 * under tags 1 and 2.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"JoinUnionNotify")]
  public class JoinUnionNotify : global::ProtoBuf.IExtensible
  {
    public JoinUnionNotify() {}

    private UnionData _unionData = null;
    /// <summary>
    /// Starts null and stays null unless set or received; a null value is not written, so readers
    /// must check for null before use.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"unionData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public UnionData unionData
    {
      get { return _unionData; }
      set { _unionData = value; }
    }
    private UnionListData _unionListData = null;
    /// <summary>
    /// Independent of unionData: either, both or neither may be present after decoding.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"unionListData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public UnionListData unionListData
    {
      get { return _unionListData; }
      set { _unionListData = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
