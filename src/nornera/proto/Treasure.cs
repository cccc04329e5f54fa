/*
 * Defines a protobuf-net message with six optional fields, ints and strings under tags 1 to 6,
 * plus an extension store. Tags 5 and 6 are declared first and tags 1 to 4 after them. The
 * serializer identifies each field by its tag, so this arrangement changes nothing about the
 * encoding.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace nornera.proto
{

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Treasure")]
    public class Treasure : global::ProtoBuf.IExtensible
    {
        private int _id;
        /// <summary>
        /// kingdom and tid start empty to match their DefaultValue attributes, so unset strings are
        /// not written.
        /// </summary>
        private string _kingdom = "";
        private int _xy;
        private string _tid = "";
        private int _troopsId;
        /// <summary>
        /// An int with zero as its default. Zero is left off the wire, so a reader sees the same 0
        /// as when the field was never set.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name = @"troopsId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int troopsId
        {
            get { return _troopsId; }
            set { _troopsId = value; }
        }
        private int _disappearTime;
        /// <summary>
        /// An int with no unit fixed here. As a varint, a negative value would cost ten bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name = @"disappearTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int disappearTime
        {
            get { return _disappearTime; }
            set { _disappearTime = value; }
        }

        /// <summary>
        /// Keeps tags unknown to this contract so they round-trip through read and write.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"kingdom", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string kingdom
        {
            get { return _kingdom; }
            set { _kingdom = value; }
        }
        /// <summary>
        /// xy is a single int field, not a pair, and this class does no packing or unpacking of it.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"xy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int xy
        {
            get { return _xy; }
            set { _xy = value; }
        }
        [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name = @"tid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string tid
        {
            get { return _tid; }
            set { _tid = value; }
        }
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
