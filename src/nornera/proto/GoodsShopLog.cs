/*
 * Holds one shop log entry as a protobuf message: an id and sid naming the item, number and
 * totalNumber counts, and buyDay as text. All five fields are optional, and any field equal to its
 * default of 0 or an empty string is skipped when encoding. For example, an entry with only id 7
 * and number 2 set encodes just tags 1 and 3.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GoodsShopLog")]
  public class GoodsShopLog : global::ProtoBuf.IExtensible
  {
    public GoodsShopLog() {}

    private int _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private string _sid = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"sid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string sid
    {
      get { return _sid; }
      set { _sid = value; }
    }
    private int _number;
    /// <summary>
    /// number and totalNumber are separate ints; nothing in this class keeps one at or above the
    /// other, so any such rule belongs to the code that fills them.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int number
    {
      get { return _number; }
      set { _number = value; }
    }
    private int _totalNumber;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"totalNumber", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int totalNumber
    {
      get { return _totalNumber; }
      set { _totalNumber = value; }
    }
    /// <summary>
    /// buyDay is plain text with no format checked here; the empty default is not written, so an
    /// unset day and an empty one read back the same after a round trip.
    /// </summary>
    private string _buyDay = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"buyDay", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string buyDay
    {
      get { return _buyDay; }
      set { _buyDay = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
