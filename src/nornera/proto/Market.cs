/*
 * Defines a protobuf-net message with eight optional fields under tags 1 to 8, plus an extension
 * store, and holds data only. The tag numbers and field types line up with AdvanceMarket, with
 * needResource fields where that class has needThing fields. The serializer writes only the fields
 * that differ from their declared defaults: zero, empty string or false.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace nornera.proto
{

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Market")]
    public class Market : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Backing fields sit apart from their properties. Field identity on the wire comes from
        /// each property's ProtoMember tag, not from where it is declared.
        /// </summary>
        private int _id;
        /// <summary>
        /// The empty-string initializer matches the DefaultValue of tag 2, so a new Market writes
        /// nothing for this field until it holds non-empty text.
        /// </summary>
        private string _needResourceId = "";
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"needResourceId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string needResourceId
        {
            get { return _needResourceId; }
            set { _needResourceId = value; }
        }
        /// <summary>
        /// A signed int encoded as a varint. Zero is omitted, and a negative amount would take ten
        /// bytes on the wire.
        /// </summary>
        private int _needResourceNumber;
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"needResourceNumber", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int needResourceNumber
        {
            get { return _needResourceNumber; }
            set { _needResourceNumber = value; }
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
        /// Tags 6 and 7 are bools. A reader cannot tell an explicit false from a missing field,
        /// since false is the default and is skipped.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name = @"sold", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(default(bool))]
        public bool sold
        {
            get { return _sold; }
            set { _sold = value; }
        }
        private bool _lock;
        [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name = @"lock", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(default(bool))]
        public bool @lock
        {
            get { return _lock; }
            set { _lock = value; }
        }
        private int _seq;
        /// <summary>
        /// seq is an ordinary int field; this class neither increments nor compares it.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = false, Name = @"seq", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int seq
        {
            get { return _seq; }
            set { _seq = value; }
        }
        /// <summary>
        /// Keeps fields this contract does not declare, so data from a wider schema survives being
        /// read and written again.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
