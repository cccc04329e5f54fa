/*
 * Defines a protobuf-net message of three optional int fields under tags 1 to 3, plus an extension
 * store. All three default to zero and are omitted from the output while they stay zero.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace nornera.proto
{

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MarketRefreshLog")]
    public class MarketRefreshLog : global::ProtoBuf.IExtensible
    {
        private int _coolDownStartTime;
        /// <summary>
        /// Held as a signed int with no unit or epoch fixed by this class. It is encoded as a
        /// varint, so values beyond the int range cannot be represented.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"coolDownStartTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int coolDownStartTime
        {
            get { return _coolDownStartTime; }
            set { _coolDownStartTime = value; }
        }
        private int _advanceCoolDownStartTime;
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"advanceCoolDownStartTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int advanceCoolDownStartTime
        {
            get { return _advanceCoolDownStartTime; }
            set { _advanceCoolDownStartTime = value; }
        }
        private int _advanceRefreshTimes;
        /// <summary>
        /// A plain counter. Nothing here caps or resets it, and the setter accepts any int.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"advanceRefreshTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int advanceRefreshTimes
        {
            get { return _advanceRefreshTimes; }
            set { _advanceRefreshTimes = value; }
        }
        /// <summary>
        /// Remains null until the library helper is asked to create it or the serializer finds
        /// unknown tags to keep.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
