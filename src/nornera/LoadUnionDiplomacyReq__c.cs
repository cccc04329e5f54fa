/*
 * Request carrying a required unionId as field 1 of the protobuf contract LoadUnionDiplomacyReq.
 */
using System;
using global::System.Text;
using ProtoBuf;
namespace nornera
{
    namespace proto
    {
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LoadUnionDiplomacyReq")]
        public partial class LoadUnionDiplomacyReq : global::ProtoBuf.IExtensible
        {
            public LoadUnionDiplomacyReq() { }
            
            private int _unionId;
            /// <summary>
            /// Written on every serialize, 0 included; an id of 300 encodes as tag 0x08 followed by
            /// varint 0xAC 0x02.
            /// </summary>
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"unionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int unionId
            {
                get { return _unionId; }
                set { _unionId = value; }
            }
            private global::ProtoBuf.IExtension extensionObject;
            /// <summary>
            /// Unknown fields are held in extensionObject, which is created only when
            /// createIfMissing is true.
            /// </summary>
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
    }
}
