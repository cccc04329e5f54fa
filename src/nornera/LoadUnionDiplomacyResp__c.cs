/*
 * Reply holding a required RetCode and a repeated list of UnionDiplomacy entries, serialized by
 * protobuf-net as fields 1 and 2.
 */
using System;
using global::System.Text;
using ProtoBuf;
using System.Collections.Generic;
namespace nornera
{
    namespace proto
    {
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LoadUnionDiplomacyResp")]
        public partial class LoadUnionDiplomacyResp : global::ProtoBuf.IExtensible
        {
            public LoadUnionDiplomacyResp() { }
            
            private RetCode _code;
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public RetCode code
            {
                get { return _code; }
                set { _code = value; }
            }
            private readonly List<UnionDiplomacy> _unionDiplomacys = new List<UnionDiplomacy>();
            /// <summary>
            /// The property is get-only over a readonly list, so protobuf-net adds decoded entries
            /// to the existing list; each entry becomes its own field-2 record, and an empty list
            /// writes nothing.
            /// </summary>
            [global::ProtoBuf.ProtoMember(2, Name = @"unionDiplomacys", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public List<UnionDiplomacy> unionDiplomacys
            {
                // Callers fill the reply through unionDiplomacys.Add, because the list itself
                // cannot be replaced.
                get { return _unionDiplomacys; }
            }
                private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
    }
}
