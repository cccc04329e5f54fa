/*
 * Request carrying one required string tid, written as field 1 of the protobuf contract
 * RecommendUnionTechnologyReq.
 */
using System;
using global::System.Text;
using ProtoBuf;
namespace nornera
{
    namespace proto
    {
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RecommendUnionTechnologyReq")]
        public partial class RecommendUnionTechnologyReq : global::ProtoBuf.IExtensible
        {
            public RecommendUnionTechnologyReq() { }
            
            private string _tid;
            /// <summary>
            /// Without an initializer, tid is null on a new instance; once set, it is written as
            /// length-prefixed UTF-8 even when empty.
            /// </summary>
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"tid", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string tid
            {
                get { return _tid; }
                set { _tid = value; }
            }
            private global::ProtoBuf.IExtension extensionObject;
            /// <summary>
            /// Exposes the lazily created unknown-field store.
            /// </summary>
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
    }
}
