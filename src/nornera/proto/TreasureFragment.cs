/*
 * Defines a protobuf-net message of three optional fields: an int id under tag 1, a string tid
 * under tag 2 and an int number under tag 3. It also keeps storage for undeclared fields, so
 * unknown tags survive re-serialization.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace nornera.proto
{

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"TreasureFragment")]
    public class TreasureFragment : global::ProtoBuf.IExtensible
    {
        private int _id;
        /// <summary>
        /// Empty by default to match the DefaultValue of tag 2, so the field is omitted until set.
        /// </summary>
        private string _tid = "";
        private int _number;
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
        /// number accepts any int, including zero or negatives. Zero is treated as unset and is not
        /// written.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int number
        {
            get { return _number; }
            set { _number = value; }
        }
        /// <summary>
        /// Creates the extension store on demand when called with createIfMissing true.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
