/*
 * Describes one marquee record with an id, mid, a params string, an end time and a kingdom, mapped
 * to tags 1 to 5 for protobuf-net. CustomListData carries these records in its marquees list.
 * Unlike KingdomBuff it has no start time, so its tag numbers differ from KingdomBuff's for the
 * same-named fields.
 */
using System;
using ProtoBuf;

namespace nornera.proto {
  #region Marquee
  [global::System.Serializable, ProtoBuf.ProtoContract(Name=@"Marquee")]
  public class Marquee : ProtoBuf.IExtensible {
    private int _id = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private string _mid = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"mid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string mid
    {
      get { return _mid; }
      set { _mid = value; }
    }
    private string _params = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"params", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string @params
    {
      get { return _params; }
      set { _params = value; }
    }
    /// <summary>
    /// Tag 4 is endTime here, while tag 4 in KingdomBuff is startTime, so the two messages do not
    /// decode as each other.
    /// </summary>
    private int _endTime = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"endTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int endTime
    {
      get { return _endTime; }
      set { _endTime = value; }
    }
    /// <summary>
    /// kingdom sits at tag 5 here but at tag 2 in KingdomBuff.
    /// </summary>
    private string _kingdom = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"kingdom", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string kingdom
    {
      get { return _kingdom; }
      set { _kingdom = value; }
    }
    private ProtoBuf.IExtension extensionObject;
  
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  #endregion

}
