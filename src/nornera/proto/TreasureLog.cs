/*
 * Defines a protobuf-net message with seven optional fields under tags 1 to 7, one of which takes
 * the nested LogType enum, plus an extension store. All backing fields are grouped at the top and
 * the nested enum sits after the properties, but position in the source has no effect on the
 * encoding. Each field equal to its default is omitted when written.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace nornera.proto
{

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"TreasureLog")]
    public class TreasureLog : global::ProtoBuf.IExtensible
    {
        private int _id;
        private string _tid = "";
        /// <summary>
        /// Starts at 0, which is TYPE_DISAPPEAR, matching the property's DefaultValue.
        /// </summary>
        private LogType _type;
        private int _xy;
        private int _time;
        /// <summary>
        /// unionTag and userName start empty, so their getters return text and the serializer skips
        /// them until they are set.
        /// </summary>
        private string _unionTag = "";
        private string _userName = "";
        private global::ProtoBuf.IExtension extensionObject;
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"tid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string tid
        {
            get { return _tid; }
            set { _tid = value; }
        }
        /// <summary>
        /// TYPE_DISAPPEAR is 0 and the default, so it is never written, and a decoder cannot tell
        /// it apart from a message lacking tag 3. TYPE_DUG_BY_OTHER, for example, goes out as tag 3
        /// with value 2.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(LogType.TYPE_DISAPPEAR)]
        public LogType type
        {
            get { return _type; }
            set { _type = value; }
        }
        [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name = @"xy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int xy
        {
            get { return _xy; }
            set { _xy = value; }
        }
        /// <summary>
        /// time is a signed int, and this class does not set its unit or epoch.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name = @"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int time
        {
            get { return _time; }
            set { _time = value; }
        }
        [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name = @"unionTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string unionTag
        {
            get { return _unionTag; }
            set { _unionTag = value; }
        }
        [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name = @"userName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string userName
        {
            get { return _userName; }
            set { _userName = value; }
        }

        /// <summary>
        /// The three members map to wire values 0, 1 and 2 as given by ProtoEnum. Stored data
        /// carries those numbers, not the names.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"LogType")]
        public enum LogType
        {

            [global::ProtoBuf.ProtoEnum(Name = @"TYPE_DISAPPEAR", Value = 0)]
            TYPE_DISAPPEAR = 0,
            [global::ProtoBuf.ProtoEnum(Name = @"TYPE_DUG", Value = 1)]
            TYPE_DUG = 1,
            [global::ProtoBuf.ProtoEnum(Name = @"TYPE_DUG_BY_OTHER", Value = 2)]
            TYPE_DUG_BY_OTHER = 2,
        }
        /// <summary>
        /// Forwards to the library helper, which builds the store for unknown tags only when
        /// createIfMissing is true.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
