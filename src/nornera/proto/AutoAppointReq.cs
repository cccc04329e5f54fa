/*
 * Sends a batch of placements for the AutoAppointReq protobuf message as a repeated field of
 * nested PositionData messages. Each PositionData has heroId, index and position in tags 1 to 3,
 * the same layout as AppointReq, so one request carries several such placements.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AutoAppointReq")]
  public class AutoAppointReq : global::ProtoBuf.IExtensible
  {
    public AutoAppointReq() {}

    /// <summary>
    /// The list is created once and has no setter; callers add to it and decoding appends to it, so
    /// reusing an instance for a second decode keeps the earlier entries. An empty list puts
    /// nothing on the wire.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PositionData> _positions = new global::System.Collections.Generic.List<PositionData>();
    [global::ProtoBuf.ProtoMember(1, Name=@"positions", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<PositionData> positions
    {
      get { return _positions; }
    }
    /// <summary>
    /// Nested message type; in each entry a field left at 0 is omitted, as in AppointReq.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PositionData")]
    public class PositionData : global::ProtoBuf.IExtensible
    {
      public PositionData() {}

      private int _heroId;
      [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"heroId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(int))]
      public int heroId
      {
        get { return _heroId; }
        set { _heroId = value; }
      }
      private int _index;
      [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(int))]
      public int index
      {
        get { return _index; }
        set { _index = value; }
      }
      private int _position;
      [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"position", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(int))]
      public int position
      {
        get { return _position; }
        set { _position = value; }
      }
      /// <summary>
      /// Each element keeps its own unknown fields, separate from the outer message's
      /// extensionObject.
      /// </summary>
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
