/*
 * Request carrying one required applyId, written by protobuf-net as field 1 of the contract
 * RefuseApplicationReq; its layout matches AcceptApplicationReq field for field.
 */
using System;
using global::System.Text;
using ProtoBuf;
namespace nornera
{
    namespace proto
    {
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RefuseApplicationReq")]
        public partial class RefuseApplicationReq : global::ProtoBuf.IExtensible
        {
            public RefuseApplicationReq() { }
            
            private int _applyId;
            /// <summary>
            /// Required, so an id of 0 is still written; a new instance holds 0 until applyId is
            /// set.
            /// </summary>
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"applyId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int applyId
            {
                get { return _applyId; }
                set { _applyId = value; }
            }
            private global::ProtoBuf.IExtension extensionObject;
            /// <summary>
            /// Returns the store for unknown wire fields.
            /// </summary>
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
    }
}
