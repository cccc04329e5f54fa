/*
 * Defines a protobuf-net message with seven optional fields. Tags 1 and 2 are two ids, tag 3 is a
 * state from the nested PrisonerState enum, tags 4 and 5 are two int times, and tags 6 and 7 are
 * two int amounts. The enum lists seven states; this class stores whichever one it is given and
 * enforces no transition order or agreement between the state and the time fields. Properties
 * appear out of tag order, and the serializer goes by the tag numbers alone.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace nornera.proto
{

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Prisoner")]
    public class Prisoner : global::ProtoBuf.IExtensible
    {
        private int _id;
        private int _prisonerUid;
        /// <summary>
        /// No initializer is needed: an int-backed enum starts at 0, which is
        /// PRISONER_STATE_NORMAL, the declared default.
        /// </summary>
        private PrisonerState _prisonerState;
        /// <summary>
        /// The state is written as its integer value, and PRISONER_STATE_NORMAL (0) is skipped. A
        /// prisoner in PRISONER_STATE_KILL_WAIT writes tag 3 with value 2, while one in the normal
        /// state writes no tag 3 at all.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"prisonerState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(PrisonerState.PRISONER_STATE_NORMAL)]
        public PrisonerState prisonerState
        {
            get { return _prisonerState; }
            set { _prisonerState = value; }
        }
        private int _stateStartTime;
        /// <summary>
        /// stateStartTime and stateEndTime are independent ints, and nothing checks that the end
        /// comes after the start.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name = @"stateStartTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int stateStartTime
        {
            get { return _stateStartTime; }
            set { _stateStartTime = value; }
        }
        private int _stateEndTime;
        [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name = @"stateEndTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int stateEndTime
        {
            get { return _stateEndTime; }
            set { _stateEndTime = value; }
        }

        private int _ransom;
        /// <summary>
        /// ransom and reward take any int, and zero values are omitted from the encoding.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name = @"ransom", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int ransom
        {
            get { return _ransom; }
            set { _ransom = value; }
        }
        private int _reward;
        [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name = @"reward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int reward
        {
            get { return _reward; }
            set { _reward = value; }
        }

        /// <summary>
        /// Holds undeclared tags read from incoming data so they are written back unchanged.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// ProtoEnum Value fixes each member's number, giving the range 0 to 6. Data written with
        /// these numbers must keep decoding to the same states, so a new state needs a new number
        /// rather than a reused one.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"PrisonerState")]
        public enum PrisonerState
        {

            [global::ProtoBuf.ProtoEnum(Name = @"PRISONER_STATE_NORMAL", Value = 0)]
            PRISONER_STATE_NORMAL = 0,
            [global::ProtoBuf.ProtoEnum(Name = @"PRISONER_STATE_ESCAPE_WAIT", Value = 1)]
            PRISONER_STATE_ESCAPE_WAIT = 1,
            [global::ProtoBuf.ProtoEnum(Name = @"PRISONER_STATE_KILL_WAIT", Value = 2)]
            PRISONER_STATE_KILL_WAIT = 2,
            [global::ProtoBuf.ProtoEnum(Name = @"PRISONER_STATE_COULD_KILL", Value = 3)]
            PRISONER_STATE_COULD_KILL = 3,
            [global::ProtoBuf.ProtoEnum(Name = @"PRISONER_STATE_POISONING", Value = 4)]
            PRISONER_STATE_POISONING = 4,
            [global::ProtoBuf.ProtoEnum(Name = @"PRISONER_STATE_BACK", Value = 5)]
            PRISONER_STATE_BACK = 5,
            [global::ProtoBuf.ProtoEnum(Name = @"PRISONER_STATE_KILLED", Value = 6)]
            PRISONER_STATE_KILLED = 6,
        }

        /// <summary>
        /// id and prisonerUid are separate int fields under tags 1 and 2, and this class defines no
        /// relation between them.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"prisonerUid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int prisonerUid
        {
            get { return _prisonerUid; }
            set { _prisonerUid = value; }
        }

        /// <summary>
        /// Explicit interface member. It forwards to the library helper, which creates the store
        /// only when createIfMissing is true.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
