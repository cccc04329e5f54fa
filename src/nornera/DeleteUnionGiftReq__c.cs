/*
 * Request with an optional giftId and an optional deleteAll flag; protobuf-net writes each only
 * when it differs from its default, so an instance left untouched serializes to no bytes.
 */
using System;
using global::System.Text;
using ProtoBuf;
namespace nornera
{
    namespace proto
    {
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"DeleteUnionGiftReq")]
        public partial class DeleteUnionGiftReq : global::ProtoBuf.IExtensible
        {
            public DeleteUnionGiftReq() { }
            
            private int _giftId = default(int);
            /// <summary>
            /// DefaultValue(0) matches the field initializer: a giftId of 0 is skipped on write,
            /// and a missing field 1 reads back as 0, so the receiver cannot tell the two cases
            /// apart.
            /// </summary>
            [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"giftId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            [global::System.ComponentModel.DefaultValue(default(int))]
            public int giftId
            {
                get { return _giftId; }
                set { _giftId = value; }
            }
            private bool _deleteAll = default(bool);
            /// <summary>
            /// Only true is put on the wire, as tag 0x10 then 0x01; false is left out and reads
            /// back as false.
            /// </summary>
            [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"deleteAll", DataFormat = global::ProtoBuf.DataFormat.Default)]
            [global::System.ComponentModel.DefaultValue(default(bool))]
            public bool deleteAll
            {
                get { return _deleteAll; }
                set { _deleteAll = value; }
            }
            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
    }
}
