/*
 * Defines a protobuf-net message with a state from the nested StateType enum under tag 1, five int
 * fields under tags 2 to 6, and an extension store for undeclared fields. The class only holds
 * values. It does not move between states or check that the time fields agree with the current
 * state.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace nornera.proto
{

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"WallState")]
    public class WallState : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Left uninitialized, so it begins as STATE_NORMAL (0), the declared default.
        /// </summary>
        private StateType _state;
        /// <summary>
        /// STATE_NORMAL is skipped on write. Any other state goes out as its number, for example
        /// STATE_FIRE as 2.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(StateType.STATE_NORMAL)]
        public StateType state
        {
            get { return _state; }
            set { _state = value; }
        }
        private int _hourRate;
        /// <summary>
        /// hourRate is a plain int, and this class applies no rate and does no arithmetic with it.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"hourRate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int hourRate
        {
            get { return _hourRate; }
            set { _hourRate = value; }
        }
        private int _originLoseHealth;
        /// <summary>
        /// A signed int. Zero is the default and is omitted, and negative values cost ten bytes as
        /// a varint.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"originLoseHealth", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int originLoseHealth
        {
            get { return _originLoseHealth; }
            set { _originLoseHealth = value; }
        }
        private int _stateStartTime;
        /// <summary>
        /// stateStartTime, fireEndTime and stateEndTime each default to 0 and are omitted while 0,
        /// with no ordering enforced between them.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name = @"stateStartTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int stateStartTime
        {
            get { return _stateStartTime; }
            set { _stateStartTime = value; }
        }
        private int _fireEndTime;
        [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name = @"fireEndTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int fireEndTime
        {
            get { return _fireEndTime; }
            set { _fireEndTime = value; }
        }
        private int _stateEndTime;
        [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name = @"stateEndTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int stateEndTime
        {
            get { return _stateEndTime; }
            set { _stateEndTime = value; }
        }
        /// <summary>
        /// Holds unknown tags from incoming data so they are written back out.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// ProtoEnum fixes the wire values 0 to 3. Changing one would make existing data decode to
        /// a different state.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"StateType")]
        public enum StateType
        {

            [global::ProtoBuf.ProtoEnum(Name = @"STATE_NORMAL", Value = 0)]
            STATE_NORMAL = 0,
            [global::ProtoBuf.ProtoEnum(Name = @"STATE_BROKEN", Value = 1)]
            STATE_BROKEN = 1,
            [global::ProtoBuf.ProtoEnum(Name = @"STATE_FIRE", Value = 2)]
            STATE_FIRE = 2,
            [global::ProtoBuf.ProtoEnum(Name = @"STATE_DESTROYED", Value = 3)]
            STATE_DESTROYED = 3,
        }
        /// <summary>
        /// Explicit interface member that returns the extension store, creating it only when
        /// createIfMissing is true.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
