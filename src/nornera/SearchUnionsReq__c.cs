/*
 * Request with an optional keyWord string, a required language string and a required startIndex
 * integer, written by protobuf-net as fields 1 to 3 of the contract SearchUnionsReq.
 */
using System;
using global::System.Text;
using ProtoBuf;
namespace nornera
{
    namespace proto
    {
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SearchUnionsReq")]
        public partial class SearchUnionsReq : global::ProtoBuf.IExtensible
        {
            public SearchUnionsReq() { }
            
            private string _keyWord = string.Empty;
            /// <summary>
            /// Defaults to the empty string, which is not written; a request without field 1
            /// therefore reads back with keyWord empty.
            /// </summary>
            [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"keyWord", DataFormat = global::ProtoBuf.DataFormat.Default)]
            [global::System.ComponentModel.DefaultValue("")]
            public string keyWord
            {
                get { return _keyWord; }
                set { _keyWord = value; }
            }
            private string _language;
            /// <summary>
            /// Required without an initializer, so language is null until set and is sent on every
            /// serialize once assigned.
            /// </summary>
            [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"language", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string language
            {
                get { return _language; }
                set { _language = value; }
            }

            private int _startIndex;
            /// <summary>
            /// Required, so a startIndex of 0 is still written explicitly.
            /// </summary>
            [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"startIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int startIndex
            {
                get { return _startIndex; }
                set { _startIndex = value; }
            }
            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
    }
}
