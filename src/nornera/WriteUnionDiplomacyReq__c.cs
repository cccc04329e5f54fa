/*
 * Request pairing a required unionId with a required message string, written by protobuf-net as
 * fields 1 and 2 of the contract WriteUnionDiplomacyReq.
 */
using System;
using global::System.Text;
using ProtoBuf;
namespace nornera
{
    namespace proto
    {
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"WriteUnionDiplomacyReq")]
        public partial class WriteUnionDiplomacyReq : global::ProtoBuf.IExtensible
        {
            public WriteUnionDiplomacyReq() { }
            
            private int _unionId;
            /// <summary>
            /// Always written, 0 included, as a TwosComplement varint.
            /// </summary>
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"unionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int unionId
            {
                get { return _unionId; }
                set { _unionId = value; }
            }
            private string _message;
            /// <summary>
            /// Without an initializer, message is null until assigned; once set, it goes out as
            /// length-prefixed UTF-8 under tag byte 0x12, even when empty.
            /// </summary>
            [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"message", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string message
            {
                get { return _message; }
                set { _message = value; }
            }
            private global::ProtoBuf.IExtension extensionObject;
            /// <summary>
            /// Returns the unknown-field store, creating it on demand.
            /// </summary>
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
    }
}
