/*
 * Reply holding a required RetCode, a repeated list of ThingInfo and two optional integers,
 * keyEnergy and giftExp, as fields 1 to 4. protobuf-net writes code on every serialize, one
 * field-2 record per list entry, and each integer only when it is non-zero.
 */
using System;
using global::System.Text;
using ProtoBuf;
using System.Collections.Generic;
namespace nornera
{
    namespace proto
    {
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"OpenUnionGiftResp")]
        public partial class OpenUnionGiftResp : global::ProtoBuf.IExtensible
        {
            public OpenUnionGiftResp() { }
            
            private RetCode _code;
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public RetCode code
            {
                get { return _code; }
                set { _code = value; }
            }
            private readonly List<ThingInfo> _things = new List<ThingInfo>();
            /// <summary>
            /// The list is readonly and has no setter, so decoded items are appended to it and
            /// callers add items instead of assigning a new list; when the list is empty, nothing
            /// is written for field 2.
            /// </summary>
            [global::ProtoBuf.ProtoMember(2, Name = @"things", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public List<ThingInfo> things
            {
                get { return _things; }
            }
        
            private int _keyEnergy = default(int);
            /// <summary>
            /// With a default of 0, a keyEnergy of 0 is omitted and an absent field 3 reads back as
            /// 0; giftExp below follows the same rule with field 4.
            /// </summary>
            [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"keyEnergy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            [global::System.ComponentModel.DefaultValue(default(int))]
            public int keyEnergy
            {
                get { return _keyEnergy; }
                set { _keyEnergy = value; }
            }
            private int _giftExp = default(int);
            [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"giftExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            [global::System.ComponentModel.DefaultValue(default(int))]
            public int giftExp
            {
                get { return _giftExp; }
                set { _giftExp = value; }
            }
            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
    }
}
