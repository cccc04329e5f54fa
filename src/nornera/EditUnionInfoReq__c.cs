/*
 * Request for editing union details in which all four string members are optional: unionName,
 * unionTag, unionFlag and language go out as fields 1 to 4, each only when it differs from the
 * empty string. A reader cannot tell an unsent member from one set to empty, because both read
 * back as the empty string.
 */
using System;
using global::System.Text;
using ProtoBuf;
namespace nornera
{
    namespace proto
    {
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"EditUnionInfoReq")]
        public partial class EditUnionInfoReq : global::ProtoBuf.IExtensible
        {
            public EditUnionInfoReq() { }
            
            private string _unionName = string.Empty;
            /// <summary>
            /// The string.Empty initializer and DefaultValue("") must agree; if they differed, an
            /// untouched instance would still write field 1.
            /// </summary>
            [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"unionName", DataFormat = global::ProtoBuf.DataFormat.Default)]
            [global::System.ComponentModel.DefaultValue("")]
            public string unionName
            {
                get { return _unionName; }
                set { _unionName = value; }
            }
            private string _unionTag = string.Empty;
            [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"unionTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
            [global::System.ComponentModel.DefaultValue("")]
            public string unionTag
            {
                get { return _unionTag; }
                set { _unionTag = value; }
            }
            private string _unionFlag = string.Empty;
            [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"unionFlag", DataFormat = global::ProtoBuf.DataFormat.Default)]
            [global::System.ComponentModel.DefaultValue("")]
            public string unionFlag
            {
                get { return _unionFlag; }
                set { _unionFlag = value; }
            }
            private string _language = string.Empty;
            /// <summary>
            /// Written as field 4 only when non-empty; like the other three members, it is encoded
            /// as length-prefixed UTF-8 text.
            /// </summary>
            [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"language", DataFormat = global::ProtoBuf.DataFormat.Default)]
            [global::System.ComponentModel.DefaultValue("")]
            public string language
            {
                get { return _language; }
                set { _language = value; }
            }
            private global::ProtoBuf.IExtension extensionObject;
            /// <summary>
            /// Extension data read from the wire survives here and is written out again alongside
            /// the four known fields.
            /// </summary>
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
    }
}
