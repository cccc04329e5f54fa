#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace nornera.proto
{

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"AdvanceMarket")]
    public class AdvanceMarket : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Backing fields are declared apart from their properties. Only the ProtoMember tag on
        /// each property identifies a field on the wire, so moving declarations is harmless, but
        /// renumbering a tag breaks compatibility with data already encoded.
        /// </summary>
        private int _id;
        /// <summary>
        /// Starts as an empty string so it equals the declared DefaultValue. The serializer can
        /// then omit it, and the getter returns text on a fresh instance.
        /// </summary>
        private string _needThingId = "";
        /// <summary>
        /// TwosComplement writes the int as a plain varint. Zero matches the default and is left
        /// out, small positive numbers take one or two bytes, and any negative value takes ten
        /// bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"needThingId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string needThingId
        {
            get { return _needThingId; }
            set { _needThingId = value; }
        }
        private int _needThingNumber;
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"needThingNumber", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int needThingNumber
        {
            get { return _needThingNumber; }
            set { _needThingNumber = value; }
        }
        private string _thingId = "";
        [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name = @"thingId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string thingId
        {
            get { return _thingId; }
            set { _thingId = value; }
        }
        private int _thingNumber;
        [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name = @"thingNumber", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int thingNumber
        {
            get { return _thingNumber; }
            set { _thingNumber = value; }
        }
        private bool _sold;
        /// <summary>
        /// A bool is written as a one-byte varint. False matches the default and is skipped, so a
        /// reader sees a missing field and an explicit false the same way.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name = @"sold", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(default(bool))]
        public bool sold
        {
            get { return _sold; }
            set { _sold = value; }
        }
        private bool _lock;
        /// <summary>
        /// The @ prefix lets the C# keyword lock serve as the property name, while the wire name
        /// stays lock.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name = @"lock", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(default(bool))]
        public bool @lock
        {
            get { return _lock; }
            set { _lock = value; }
        }
        private int _seq;
        [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = false, Name = @"seq", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int seq
        {
            get { return _seq; }
            set { _seq = value; }
        }
        /// <summary>
        /// Holds fields from incoming data that the contract does not declare, so they survive a
        /// read-modify-write round trip.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Explicit interface implementation, hidden from the public members. The library helper
        /// creates the store through the ref parameter when createIfMissing is true, and otherwise
        /// returns the current one, which may be null.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
