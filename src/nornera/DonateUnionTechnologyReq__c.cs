/*
 * Request with a required string tid and an optional useDiamond flag, serialized by protobuf-net
 * as fields 1 and 2 of the contract DonateUnionTechnologyReq.
 */
using System;
using global::System.Text;
using ProtoBuf;
namespace nornera
{
    namespace proto
    {
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"DonateUnionTechnologyReq")]
        public partial class DonateUnionTechnologyReq : global::ProtoBuf.IExtensible
        {
            public DonateUnionTechnologyReq() { }
            
            private string _tid;
            /// <summary>
            /// Required and without an initializer, so a new instance holds null until tid is set;
            /// the string goes out as length-prefixed UTF-8.
            /// </summary>
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"tid", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string tid
            {
                get { return _tid; }
                set { _tid = value; }
            }
            private bool _useDiamond = default(bool);
            /// <summary>
            /// Optional with default false: only true is written, and an absent field 2 leaves the
            /// flag false.
            /// </summary>
            [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"useDiamond", DataFormat = global::ProtoBuf.DataFormat.Default)]
            [global::System.ComponentModel.DefaultValue(default(bool))]
            public bool useDiamond
            {
                get { return _useDiamond; }
                set { _useDiamond = value; }
            }
            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
    }
}
