/*
 * Request that selects one value of the nested RankType enum, sent as required field 1 of the
 * contract LoadDonationRankReq.
 */
using System;
using global::System.Text;
using ProtoBuf;
namespace nornera
{
    namespace proto
    {
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LoadDonationRankReq")]
        public partial class LoadDonationRankReq : global::ProtoBuf.IExtensible
        {
            public LoadDonationRankReq() { }
            
            private LoadDonationRankReq.RankType _rankType;
            /// <summary>
            /// Required, so even RANK_TYPE_DAY, whose value is 0, is written; it is also the value
            /// a new instance holds before rankType is set.
            /// </summary>
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"rankType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public LoadDonationRankReq.RankType rankType
            {
                get { return _rankType; }
                set { _rankType = value; }
            }
            private global::ProtoBuf.IExtension extensionObject;

            /// <summary>
            /// The wire carries only the number, so RANK_TYPE_TOTAL is sent as varint 2; these
            /// Value numbers must stay fixed for both sides to agree.
            /// </summary>
            [global::ProtoBuf.ProtoContract(Name = @"RankType")]
            public enum RankType
            {
                [ProtoBuf.ProtoEnum(Name = @"RANK_TYPE_DAY", Value = 0)]
                RANK_TYPE_DAY = 0,
                [ProtoBuf.ProtoEnum(Name = @"RANK_TYPE_WEEK", Value = 1)]
                RANK_TYPE_WEEK = 1,
                [ProtoBuf.ProtoEnum(Name = @"RANK_TYPE_TOTAL", Value = 2)]
                RANK_TYPE_TOTAL = 2
            }

            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
    }
}
