/*
 * Reply pairing a required RetCode with a required UnionDiplomacy entry, written by protobuf-net
 * as fields 1 and 2 of the contract WriteUnionDiplomacyResp.
 */
using System;
using global::System.Text;
using ProtoBuf;
namespace nornera
{
    namespace proto
    {
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"WriteUnionDiplomacyResp")]
        public partial class WriteUnionDiplomacyResp : global::ProtoBuf.IExtensible
        {
            public WriteUnionDiplomacyResp() { }
            
            private RetCode _code;
            /// <summary>
            /// Present in every serialized reply, whatever its value.
            /// </summary>
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public RetCode code
            {
                get { return _code; }
                set { _code = value; }
            }
            private UnionDiplomacy _unionDiplomacy;
            /// <summary>
            /// Without an initializer, unionDiplomacy is null on a new instance; unlike the
            /// optional unionInfo in LoadUnionInfoResp, the contract marks it required, so it is
            /// written on every serialize once assigned.
            /// </summary>
            [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"unionDiplomacy", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public UnionDiplomacy unionDiplomacy
            {
                get { return _unionDiplomacy; }
                set { _unionDiplomacy = value; }
            }
            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
    }
}
