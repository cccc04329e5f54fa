/*
 * Request holding one required diplomacy id, written by protobuf-net as field 1 of the contract
 * DeleteUnionDiplomacyReq.
 */
using System;
using global::System.Text;
using ProtoBuf;
namespace nornera
{
    namespace proto
    {
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"DeleteUnionDiplomacyReq")]
        public partial class DeleteUnionDiplomacyReq : global::ProtoBuf.IExtensible
        {
            public DeleteUnionDiplomacyReq() { }
            
            private int _diplomacyId;
            /// <summary>
            /// Required, so 0 is still sent rather than omitted, and the receiver sees an explicit
            /// value in every case.
            /// </summary>
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"diplomacyId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int diplomacyId
            {
                get { return _diplomacyId; }
                set { _diplomacyId = value; }
            }
            private global::ProtoBuf.IExtension extensionObject;
            /// <summary>
            /// Creates the unknown-field store lazily, and only when createIfMissing is true.
            /// </summary>
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
    }
}
