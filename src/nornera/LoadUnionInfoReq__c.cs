/*
 * Request carrying one required unionId, written by protobuf-net as field 1 of the contract
 * LoadUnionInfoReq.
 */
using System;
using global::System.Text;
using ProtoBuf;
namespace nornera
{
    namespace proto
    {
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LoadUnionInfoReq")]
        public partial class LoadUnionInfoReq : global::ProtoBuf.IExtensible
        {
            public LoadUnionInfoReq() { }
            
            private int _unionId;
            /// <summary>
            /// Required, so 0 is still sent; a negative id would be encoded as a ten-byte
            /// TwosComplement varint.
            /// </summary>
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"unionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int unionId
            {
                get { return _unionId; }
                set { _unionId = value; }
            }
            private global::ProtoBuf.IExtension extensionObject;
            /// <summary>
            /// Returns the store of unknown wire fields, creating it only on demand.
            /// </summary>
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
    }
}
