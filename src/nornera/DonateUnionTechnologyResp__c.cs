/*
 * Reply carrying a required RetCode and an optional critRatio integer; protobuf-net always writes
 * the code and writes critRatio only when it is non-zero.
 */
using System;
using global::System.Text;
using ProtoBuf;
namespace nornera
{
    namespace proto
    {
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"DonateUnionTechnologyResp")]
        public partial class DonateUnionTechnologyResp : global::ProtoBuf.IExtensible
        {
            public DonateUnionTechnologyResp() { }
            
            private RetCode _code;
            /// <summary>
            /// Required, so field 1 is sent in every reply, including when code holds its default
            /// value.
            /// </summary>
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public RetCode code
            {
                get { return _code; }
                set { _code = value; }
            }
            private int _critRatio = default(int);
            /// <summary>
            /// With a default of 0, a critRatio of 0 and a reply without field 2 look the same to
            /// the reader, because both read as 0.
            /// </summary>
            [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"critRatio", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            [global::System.ComponentModel.DefaultValue(default(int))]
            public int critRatio
            {
                get { return _critRatio; }
                set { _critRatio = value; }
            }
            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
    }
}
