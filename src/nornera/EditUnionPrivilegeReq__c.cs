/*
 * Request combining a required string pid, a required position from the nested UnionPos enum and a
 * required selected flag, written as fields 1 to 3. The class declares no constructor, so it gets
 * the compiler's public parameterless one, which protobuf-net uses to create instances on read.
 * All three fields are written on every serialize, including a false selected value and
 * UNION_POS_R1.
 */
using System;
using global::System.Text;
using ProtoBuf;
namespace nornera
{
    namespace proto
    {
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"EditUnionPrivilegeReq")]
        public partial class EditUnionPrivilegeReq : global::ProtoBuf.IExtensible
        {
            private string _pid;
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"pid", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string pid
            {
                get { return _pid; }
                set { _pid = value; }
            }
            private EditUnionPrivilegeReq.UnionPos _unionPos;
            /// <summary>
            /// The enum goes over the wire as its number, so UNION_POS_OFFICER travels as varint 4;
            /// a new instance holds UNION_POS_R1, the member with value 0.
            /// </summary>
            [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"unionPos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public EditUnionPrivilegeReq.UnionPos unionPos
            {
                get { return _unionPos; }
                set { _unionPos = value; }
            }

            private bool _selected;
            [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"selected", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public bool selected
            {
                get { return _selected; }
                set { _selected = value; }
            }
            private global::ProtoBuf.IExtension extensionObject;

            /// <summary>
            /// Each ProtoEnum Value must match the number the other side uses; renumbering a member
            /// breaks messages encoded under the old numbers.
            /// </summary>
            [global::ProtoBuf.ProtoContract(Name = @"UnionPos")]
            public enum UnionPos
            {
                [ProtoBuf.ProtoEnum(Name = @"UNION_POS_R1", Value = 0)]
                UNION_POS_R1 = 0,
                [ProtoBuf.ProtoEnum(Name = @"UNION_POS_R2", Value = 1)]
                UNION_POS_R2 = 1,
                [ProtoBuf.ProtoEnum(Name = @"UNION_POS_R3", Value = 2)]
                UNION_POS_R3 = 2,
                [ProtoBuf.ProtoEnum(Name = @"UNION_POS_R4", Value = 3)]
                UNION_POS_R4 = 3,
                [ProtoBuf.ProtoEnum(Name = @"UNION_POS_OFFICER", Value = 4)]
                UNION_POS_OFFICER = 4,
                [ProtoBuf.ProtoEnum(Name = @"UNION_POS_LEADER", Value = 5)]
                UNION_POS_LEADER = 5
            }

            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
    }
}
