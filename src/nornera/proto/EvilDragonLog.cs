/*
 * Defines a protobuf-net message with three int counters under tags 1 to 3 and one string under
 * tag 4, with an extension store for undeclared fields. Nothing here checks ranges, and the class
 * ties freeAttackTimes to freeAttackDay in no way. Each value equal to its default, zero or empty,
 * is omitted on write.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace nornera.proto
{

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"EvilDragonLog")]
    public class EvilDragonLog : global::ProtoBuf.IExtensible
    {
        private int _percent;
        /// <summary>
        /// No bound is enforced here despite the name; any int, negative included, is stored and
        /// encoded.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"percent", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int percent
        {
            get { return _percent; }
            set { _percent = value; }
        }
        private int _critTimes;
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"critTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int critTimes
        {
            get { return _critTimes; }
            set { _critTimes = value; }
        }
        private int _freeAttackTimes;
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"freeAttackTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int freeAttackTimes
        {
            get { return _freeAttackTimes; }
            set { _freeAttackTimes = value; }
        }
        private string _freeAttackDay = "";
        /// <summary>
        /// Plain text rather than a date type. The serializer carries it unchanged, and the empty
        /// default is omitted on write.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name = @"freeAttackDay", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string freeAttackDay
        {
            get { return _freeAttackDay; }
            set { _freeAttackDay = value; }
        }
        /// <summary>
        /// Created lazily by the library helper below. It keeps undeclared tags from incoming data
        /// so they are not lost on re-serialization.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
