/*
 * Message with no declared fields: protobuf-net encodes an instance as zero bytes unless unknown
 * fields were kept from an earlier read.
 */
using System;
using global::System.Text;
using ProtoBuf;
namespace nornera
{
    namespace proto
    {
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ResetDonationTimesReq")]
        public partial class ResetDonationTimesReq : global::ProtoBuf.IExtensible
        {
            public ResetDonationTimesReq() { }
            /// <summary>
            /// Holds those unknown fields and stays unset until it is first requested.
            /// </summary>
            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
    }
}
