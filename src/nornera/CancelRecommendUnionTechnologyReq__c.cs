/*
 * Wire message with one required technology id, serialized by protobuf-net as field 1 of the
 * contract CancelRecommendUnionTechnologyReq.
 */
using System;
using global::System.Text;
using ProtoBuf;
namespace nornera
{
    namespace proto
    {
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CancelRecommendUnionTechnologyReq")]
        public partial class CancelRecommendUnionTechnologyReq : global::ProtoBuf.IExtensible
        {
            public CancelRecommendUnionTechnologyReq() { }
            
            private int _technologyId;
            /// <summary>
            /// Always written, even when 0; as a TwosComplement varint a negative id costs ten
            /// bytes, while small positive ids take one or two.
            /// </summary>
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"technologyId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int technologyId
            {
                get { return _technologyId; }
                set { _technologyId = value; }
            }
            /// <summary>
            /// Keeps unknown fields read from the wire so that a reserialized copy carries them
            /// back out.
            /// </summary>
            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
    }
}
