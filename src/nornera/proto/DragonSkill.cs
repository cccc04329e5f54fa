/*
 * Defines a protobuf-net message with four optional fields under tags 1 to 4: an int, a string and
 * two more ints. It also keeps storage for undeclared fields so they round-trip. Values equal to
 * their defaults, zero or empty, are left off the wire.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace nornera.proto
{

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"DragonSkill")]
    public class DragonSkill : global::ProtoBuf.IExtensible
    {
        private int _id;
        /// <summary>
        /// Initialized to the empty string to match its DefaultValue, so an unset instance
        /// serializes with tag 2 omitted.
        /// </summary>
        private string _sid = "";
        private int _level;
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"sid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string sid
        {
            get { return _sid; }
            set { _sid = value; }
        }
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }
        private int _activeTime;
        /// <summary>
        /// Stored as a signed 32-bit int with varint encoding. Negative values cost ten bytes, and
        /// zero is treated as absent.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name = @"activeTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int activeTime
        {
            get { return _activeTime; }
            set { _activeTime = value; }
        }
        /// <summary>
        /// Stays null unless the serializer meets unknown tags or asks for the store to be created.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
