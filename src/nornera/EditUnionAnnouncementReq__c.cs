/*
 * Request carrying one required announcement string as field 1 of the protobuf contract
 * EditUnionAnnouncementReq.
 */
using System;
using global::System.Text;
using ProtoBuf;
namespace nornera
{
    namespace proto
    {
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"EditUnionAnnouncementReq")]
        public partial class EditUnionAnnouncementReq : global::ProtoBuf.IExtensible
        {
            public EditUnionAnnouncementReq() { }
            
            private string _announcement;
            /// <summary>
            /// Without an initializer the property is null until set; once set, even an empty
            /// string is written because the member is required.
            /// </summary>
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"announcement", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string announcement
            {
                get { return _announcement; }
                set { _announcement = value; }
            }
            private global::ProtoBuf.IExtension extensionObject;
            /// <summary>
            /// Unknown wire fields are kept here so they survive a round trip.
            /// </summary>
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
    }
}
