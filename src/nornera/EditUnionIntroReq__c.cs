/*
 * Request carrying one required intro string, written by protobuf-net as field 1 of the contract
 * EditUnionIntroReq.
 */
using System;
using global::System.Text;
using ProtoBuf;
namespace nornera
{
    namespace proto
    {
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"EditUnionIntroReq")]
        public partial class EditUnionIntroReq : global::ProtoBuf.IExtensible
        {
            public EditUnionIntroReq() { }
            
            private string _intro;
            /// <summary>
            /// Required without an initializer: the value is null until assigned, and an empty
            /// string is still put on the wire.
            /// </summary>
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"intro", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string intro
            {
                get { return _intro; }
                set { _intro = value; }
            }
            private global::ProtoBuf.IExtension extensionObject;
            /// <summary>
            /// Returns the lazily created store for unknown fields.
            /// </summary>
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
    }
}
