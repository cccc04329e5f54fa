/*
 * Request with a required 64-bit leastPowerLimit and a required freeAdd flag, written by
 * protobuf-net as fields 1 and 2 of the contract EditUnionRecruitmentLimitReq.
 */
using System;
using global::System.Text;
using ProtoBuf;
namespace nornera
{
    namespace proto
    {
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"EditUnionRecruitmentLimitReq")]
        public partial class EditUnionRecruitmentLimitReq : global::ProtoBuf.IExtensible
        {
            public EditUnionRecruitmentLimitReq() { }
            
            private long _leastPowerLimit;
            /// <summary>
            /// A long encoded as a TwosComplement varint: values up to 127 take one byte, larger
            /// ones grow by one byte per 7 bits, and any negative value takes ten.
            /// </summary>
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"leastPowerLimit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public long leastPowerLimit
            {
                get { return _leastPowerLimit; }
                set { _leastPowerLimit = value; }
            }
            private bool _freeAdd;
            /// <summary>
            /// Required, so false is written explicitly as 0x10 0x00 rather than omitted.
            /// </summary>
            [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"freeAdd", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public bool freeAdd
            {
                get { return _freeAdd; }
                set { _freeAdd = value; }
            }
            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
    }
}
