/*
 * Reply carrying a required RetCode and an optional UnionInfo, written by protobuf-net as fields 1
 * and 2 of the contract LoadUnionInfoResp.
 */
using System;
using global::System.Text;
using ProtoBuf;
namespace nornera
{
    namespace proto
    {
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LoadUnionInfoResp")]
        public partial class LoadUnionInfoResp : global::ProtoBuf.IExtensible
        {
            public LoadUnionInfoResp() { }
            
            private RetCode _code;
            /// <summary>
            /// Required, so the result code is present in every serialized reply.
            /// </summary>
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public RetCode code
            {
                get { return _code; }
                set { _code = value; }
            }
            private UnionInfo _unionInfo = null;
            /// <summary>
            /// Optional with a default of null: a null unionInfo is not written, and a reply
            /// without field 2 reads back with unionInfo null, so readers must check it before
            /// dereferencing.
            /// </summary>
            [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"unionInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
            [global::System.ComponentModel.DefaultValue(null)]
            public UnionInfo unionInfo
            {
                get { return _unionInfo; }
                set { _unionInfo = value; }
            }
            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
    }
}
