/*
 * Request with an optional giftId and an optional openAll flag; both are skipped on write when
 * left at their defaults, so a fresh instance encodes to no bytes at all.
 */
using System;
using global::System.Text;
using ProtoBuf;
namespace nornera
{
    namespace proto
    {
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"OpenUnionGiftReq")]
        public partial class OpenUnionGiftReq : global::ProtoBuf.IExtensible
        {
            public OpenUnionGiftReq() { }
            
            private int _giftId = default(int);
            /// <summary>
            /// A giftId of 0 is never sent and an absent field 1 reads as 0, so the receiver cannot
            /// tell 0 from "not sent".
            /// </summary>
            [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"giftId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            [global::System.ComponentModel.DefaultValue(default(int))]
            public int giftId
            {
                get { return _giftId; }
                set { _giftId = value; }
            }
            private bool _openAll = default(bool);
            /// <summary>
            /// Only true reaches the wire, as tag 0x10 followed by byte 0x01.
            /// </summary>
            [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"openAll", DataFormat = global::ProtoBuf.DataFormat.Default)]
            [global::System.ComponentModel.DefaultValue(default(bool))]
            public bool openAll
            {
                get { return _openAll; }
                set { _openAll = value; }
            }
            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
    }
}
