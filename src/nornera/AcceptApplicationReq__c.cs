/*
 * Carries one required application id under the protobuf contract name AcceptApplicationReq;
 * protobuf-net builds an instance through the parameterless constructor and fills the field on
 * read.
 */
using System;
using global::System.Text;
using ProtoBuf;
namespace nornera
{
    namespace proto
    {
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"AcceptApplicationReq")]
        public partial class AcceptApplicationReq : global::ProtoBuf.IExtensible
        {
            public AcceptApplicationReq() { }
            
            private int _applyId;
            /// <summary>
            /// IsRequired makes the id go out on every write, even when it is 0; an id of 150, for
            /// example, encodes as tag byte 0x08 followed by varint 0x96 0x01.
            /// </summary>
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"applyId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int applyId
            {
                get { return _applyId; }
                set { _applyId = value; }
            }
            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
    }
}
