/*
 * Reply holding a required RetCode, a repeated list of UnionInfo and a required unionNumber
 * integer, serialized by protobuf-net as fields 1 to 3.
 */
using System;
using global::System.Text;
using ProtoBuf;
using System.Collections.Generic;
namespace nornera
{
    namespace proto
    {
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SearchUnionsResp")]
        public partial class SearchUnionsResp : global::ProtoBuf.IExtensible
        {
            public SearchUnionsResp() { }
            
            private RetCode _code;
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public RetCode code
            {
                get { return _code; }
                set { _code = value; }
            }
            private readonly List<UnionInfo> _unionInfos = new List<UnionInfo>();
            /// <summary>
            /// Readonly and get-only: protobuf-net appends decoded entries to this list, so on a
            /// fresh instance the count after a read equals the number of field-2 records received;
            /// an empty list writes nothing.
            /// </summary>
            [global::ProtoBuf.ProtoMember(2, Name = @"unionInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public List<UnionInfo> unionInfos
            {
                get { return _unionInfos; }
            }
        
            private int _unionNumber;
            /// <summary>
            /// Required and separate from unionInfos, so its value is sent as it is and need not
            /// equal unionInfos.Count.
            /// </summary>
            [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"unionNumber", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int unionNumber
            {
                get { return _unionNumber; }
                set { _unionNumber = value; }
            }
            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
    }
}
