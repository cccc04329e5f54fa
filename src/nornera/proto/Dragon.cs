/*
 * Defines a protobuf-net message with six optional fields, plus an extension store for undeclared
 * fields. Three are ints, one is a string, and two take values of nested enums. Properties appear
 * out of tag order, and the backing fields for state and position sit below their properties. The
 * serializer follows the tag numbers 1 to 6, not the order in the source.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace nornera.proto
{

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Dragon")]
    public class Dragon : global::ProtoBuf.IExtensible
    {
        private int _id;
        /// <summary>
        /// Initialized empty to match the DefaultValue of tag 2, so an unset gid is not written.
        /// </summary>
        private string _gid = "";
        private int _level;
        /// <summary>
        /// The enum is sent as its integer value. STATE_FREE (0) is the default and is not written,
        /// so a Dragon decoded from data lacking tag 4 reports STATE_FREE.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(DragonState.STATE_FREE)]
        public global::nornera.proto.Dragon.DragonState state
        {
            get { return _state; }
            set { _state = value; }
        }

        /// <summary>
        /// Uses the same scheme as state. POSITION_NONE (0) equals both the attribute and the
        /// uninitialized backing field, so it is omitted on write and is what a reader gets when
        /// tag 5 is absent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"position", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(DragonPosition.POSITION_NONE)]
        public global::nornera.proto.Dragon.DragonPosition position
        {
            get { return _position; }
            set { _position = value; }
        }

        /// <summary>
        /// Carried as one length-prefixed UTF-8 string. This class does not split or check its
        /// contents.
        /// </summary>
        private string _auraIds = "";
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"auraIds", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string auraIds
        {
            get { return _auraIds; }
            set { _auraIds = value; }
        }
        /// <summary>
        /// These backing fields need no initializer because each enum's zero member equals the
        /// declared default.
        /// </summary>
        private DragonState _state;
        private DragonPosition _position;

        /// <summary>
        /// Nested enum contracts. The ProtoEnum Value fixes each member's wire number, so renaming
        /// a member leaves encoded data intact, but changing a Value changes how stored data
        /// decodes.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"DragonState")]
        public enum DragonState
        {

            [global::ProtoBuf.ProtoEnum(Name = @"STATE_FREE", Value = 0)]
            STATE_FREE = 0,
            [global::ProtoBuf.ProtoEnum(Name = @"STATE_EXPEDITION", Value = 1)]
            STATE_EXPEDITION = 1,
        }

        [global::ProtoBuf.ProtoContract(Name = @"DragonPosition")]
        public enum DragonPosition
        {

            [global::ProtoBuf.ProtoEnum(Name = @"POSITION_NONE", Value = 0)]
            POSITION_NONE = 0,
            [global::ProtoBuf.ProtoEnum(Name = @"POSITION_MILITARY", Value = 1)]
            POSITION_MILITARY = 1,
        }

        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"gid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string gid
        {
            get { return _gid; }
            set { _gid = value; }
        }
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }
        /// <summary>
        /// Stores unknown tags met while reading, so they are written back out on the next
        /// serialization.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
