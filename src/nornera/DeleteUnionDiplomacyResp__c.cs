/*
 * Reply pairing a RetCode result with a diplomacy id; both fields are required, so protobuf-net
 * writes code as field 1 and the id as field 2 on every serialize.
 */
using System;
using global::System.Text;
using ProtoBuf;
namespace nornera
{
    namespace proto
    {
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"DeleteUnionDiplomacyResp")]
        public partial class DeleteUnionDiplomacyResp : global::ProtoBuf.IExtensible
        {
            public DeleteUnionDiplomacyResp() { }
            
            private RetCode _code;
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public RetCode code
            {
                get { return _code; }
                set { _code = value; }
            }
            private int _diplomacyId;
            /// <summary>
            /// Returns an id as field 2; as with field 1, a zero value is still written because the
            /// member is required.
            /// </summary>
            [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"diplomacyId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int diplomacyId
            {
                get { return _diplomacyId; }
                set { _diplomacyId = value; }
            }
            /// <summary>
            /// Unknown fields from the sender end up here and are written back out on reserialize.
            /// </summary>
            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
    }
}
