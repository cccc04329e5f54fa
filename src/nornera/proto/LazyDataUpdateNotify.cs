/*
 * Notification message with an unionDiplomacy int and an optional nested UnreadMail, under tags 1
 * and 2.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LazyDataUpdateNotify")]
  public class LazyDataUpdateNotify : global::ProtoBuf.IExtensible
  {
    public LazyDataUpdateNotify() {}

    private int _unionDiplomacy;
    /// <summary>
    /// The same name appears as field 6 of LazyLoginDataResp; there it sits beside a list of
    /// UnreadMail, while here a single UnreadMail is carried.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"unionDiplomacy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int unionDiplomacy
    {
      get { return _unionDiplomacy; }
      set { _unionDiplomacy = value; }
    }
    private UnreadMail _unreadMail = null;
    /// <summary>
    /// Null by default and not written while null, so a receiver must test for null before reading
    /// it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"unreadMail", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public UnreadMail unreadMail
    {
      get { return _unreadMail; }
      set { _unreadMail = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
