/*
 * Request carrying one required technologyId, written as field 1 of the contract
 * ResearchUnionTechnologyReq, with the same layout as CancelRecommendUnionTechnologyReq.
 */
using System;
using global::System.Text;
using ProtoBuf;
namespace nornera
{
    namespace proto
    {
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ResearchUnionTechnologyReq")]
        public partial class ResearchUnionTechnologyReq : global::ProtoBuf.IExtensible
        {
            public ResearchUnionTechnologyReq() { }
            
            private int _technologyId;
            /// <summary>
            /// Always written, 0 included; an id of 5 encodes as the two bytes 0x08 0x05.
            /// </summary>
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"technologyId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int technologyId
            {
                get { return _technologyId; }
                set { _technologyId = value; }
            }
            private global::ProtoBuf.IExtension extensionObject;
            /// <summary>
            /// Returns the unknown-field store, which is built only when createIfMissing is true.
            /// </summary>
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
    }
}
