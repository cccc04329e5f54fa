/*
 * Defines a message contract that bundles 47 repeated collections of per-user records, numbered 1
 * to 47, so protobuf-net can write them to and read them from one protocol buffer payload. Each
 * collection is a read-only field holding a List created with the object, exposed through a
 * getter-only property whose ProtoMember attribute fixes its field number and name. When reading,
 * the library fills these existing lists in place rather than assigning new ones. Any field
 * numbers it does not recognise are kept in the extension object, so they survive a read followed
 * by a rewrite.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace nornera.proto
{
    /// <summary>
    /// The contract name is used when protobuf-net emits a schema for this type and is not written
    /// into the binary payload, so the wire bytes depend only on field numbers. Serializable also
    /// lets .NET's field-based serializers handle the type, and those see the private backing
    /// fields, including the extension object, rather than the properties.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UserListData")]
    public class UserListData : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Holds data for field numbers this contract does not declare. It stays null until the
        /// library asks for it with createIfMissing set to true, which happens while reading
        /// unknown fields. Because it is kept per instance, copying only the 47 lists into another
        /// object leaves those unknown fields out of that object's next write.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Readonly with an initializer, so the list exists from construction and can never be null
        /// or swapped for another instance; callers change its contents with Add, Remove or Clear.
        /// An empty list contributes no bytes to the payload, and a reader sees it as empty again,
        /// so "no buildings" cannot be told apart from "field absent".
        /// </summary>
        private readonly global::System.Collections.Generic.List<nornera.proto.Building> _buildings = new global::System.Collections.Generic.List<nornera.proto.Building>();
        /// <summary>
        /// Field number 1 with DataFormat.Default makes each element a length-delimited
        /// sub-message, wire type 2. Its tag is (1 &lt;&lt; 3) | 2 = 10, one byte per element. Each
        /// element is written as its own tag and length pair in list order, and is read back in the
        /// same order.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name=@"buildings", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<nornera.proto.Building> buildings
        {
            // With no setter, protobuf-net reads field 1 by calling Add on the list this getter
            // returns. Merging a payload that holds two buildings into an instance that already
            // holds three leaves five entries, not two, so a full replacement needs the list
            // cleared first.
            get { return _buildings; }
        }

        private readonly global::System.Collections.Generic.List<nornera.proto.ResourceProduce> _resourceProduces = new global::System.Collections.Generic.List<nornera.proto.ResourceProduce>();
        /// <summary>
        /// Numbers 1 through 15, like this 2, keep the tag to a single byte: (2 &lt;&lt; 3) | 2 =
        /// 18.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name=@"resourceProduces", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<nornera.proto.ResourceProduce> resourceProduces
        {
            get { return _resourceProduces; }
        }

        private readonly global::System.Collections.Generic.List<nornera.proto.Soldier> _soldiers = new global::System.Collections.Generic.List<nornera.proto.Soldier>();
        /// <summary>
        /// The property name and the Name string do not affect the binary form; only the number 3
        /// identifies this field to a reader. Reusing 3 for a different collection would make
        /// readers try to parse stored soldiers as the new element type.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, Name=@"soldiers", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<nornera.proto.Soldier> soldiers
        {
            get { return _soldiers; }
        }

        private readonly global::System.Collections.Generic.List<nornera.proto.SoldierRecruit> _soldierRecruits = new global::System.Collections.Generic.List<nornera.proto.SoldierRecruit>();
        [global::ProtoBuf.ProtoMember(4, Name=@"soldierRecruits", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<nornera.proto.SoldierRecruit> soldierRecruits
        {
            get { return _soldierRecruits; }
        }

        private readonly global::System.Collections.Generic.List<nornera.proto.CityAppearance> _cityAppearances = new global::System.Collections.Generic.List<nornera.proto.CityAppearance>();
        [global::ProtoBuf.ProtoMember(5, Name=@"cityAppearances", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<nornera.proto.CityAppearance> cityAppearances
        {
            get { return _cityAppearances; }
        }

        /// <summary>
        /// Fields are written in ascending number order, so a payload holds all buildings before
        /// any resourceProduces. Readers accept any order, and a field number that appears more
        /// than once simply appends again.
        /// </summary>
        private readonly global::System.Collections.Generic.List<nornera.proto.CityOfficer> _cityOfficers = new global::System.Collections.Generic.List<nornera.proto.CityOfficer>();
        [global::ProtoBuf.ProtoMember(6, Name=@"cityOfficers", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<nornera.proto.CityOfficer> cityOfficers
        {
            get { return _cityOfficers; }
        }

        private readonly global::System.Collections.Generic.List<nornera.proto.Goods> _goodss = new global::System.Collections.Generic.List<nornera.proto.Goods>();
        /// <summary>
        /// The name goodss, with its doubled s, is part of the contract as written. Renaming the
        /// property changes nothing on the wire, but it does change the emitted schema and every
        /// caller that reads the property.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7, Name=@"goodss", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<nornera.proto.Goods> goodss
        {
            get { return _goodss; }
        }

        private readonly global::System.Collections.Generic.List<nornera.proto.Hero> _heros = new global::System.Collections.Generic.List<nornera.proto.Hero>();
        [global::ProtoBuf.ProtoMember(8, Name=@"heros", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<nornera.proto.Hero> heros
        {
            get { return _heros; }
        }

        private readonly global::System.Collections.Generic.List<nornera.proto.Technology> _technologys = new global::System.Collections.Generic.List<nornera.proto.Technology>();
        [global::ProtoBuf.ProtoMember(9, Name=@"technologys", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<nornera.proto.Technology> technologys
        {
            get { return _technologys; }
        }

        private readonly global::System.Collections.Generic.List<nornera.proto.HeroFragment> _heroFragments = new global::System.Collections.Generic.List<nornera.proto.HeroFragment>();
        [global::ProtoBuf.ProtoMember(10, Name=@"heroFragments", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<nornera.proto.HeroFragment> heroFragments
        {
            get { return _heroFragments; }
        }

        private readonly global::System.Collections.Generic.List<nornera.proto.Armor> _armors = new global::System.Collections.Generic.List<nornera.proto.Armor>();
        [global::ProtoBuf.ProtoMember(11, Name=@"armors", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<nornera.proto.Armor> armors
        {
            get { return _armors; }
        }

        private readonly global::System.Collections.Generic.List<nornera.proto.Gem> _gems = new global::System.Collections.Generic.List<nornera.proto.Gem>();
        [global::ProtoBuf.ProtoMember(12, Name=@"gems", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<nornera.proto.Gem> gems
        {
            get { return _gems; }
        }

        private readonly global::System.Collections.Generic.List<nornera.proto.Material> _materials = new global::System.Collections.Generic.List<nornera.proto.Material>();
        [global::ProtoBuf.ProtoMember(13, Name=@"materials", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<nornera.proto.Material> materials
        {
            get { return _materials; }
        }

        private readonly global::System.Collections.Generic.List<nornera.proto.Dragon> _dragons = new global::System.Collections.Generic.List<nornera.proto.Dragon>();
        [global::ProtoBuf.ProtoMember(14, Name=@"dragons", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<nornera.proto.Dragon> dragons
        {
            get { return _dragons; }
        }

        private readonly global::System.Collections.Generic.List<nornera.proto.SoldierHeal> _soldierHeals = new global::System.Collections.Generic.List<nornera.proto.SoldierHeal>();
        [global::ProtoBuf.ProtoMember(15, Name=@"soldierHeals", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<nornera.proto.SoldierHeal> soldierHeals
        {
            get { return _soldierHeals; }
        }

        private readonly global::System.Collections.Generic.List<nornera.proto.TreasureFragment> _treasureFragments = new global::System.Collections.Generic.List<nornera.proto.TreasureFragment>();
        /// <summary>
        /// Field 16 is the first whose tag needs two bytes: (16 &lt;&lt; 3) | 2 = 130, which is
        /// above 127, so the varint spills into a second byte as 0x82 0x01. Every element of fields
        /// 16 to 47 therefore costs one more byte of overhead than an element of fields 1 to 15.
        /// </summary>
        [global::ProtoBuf.ProtoMember(16, Name=@"treasureFragments", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<nornera.proto.TreasureFragment> treasureFragments
        {
            get { return _treasureFragments; }
        }

        private readonly global::System.Collections.Generic.List<nornera.proto.Treasure> _treasures = new global::System.Collections.Generic.List<nornera.proto.Treasure>();
        [global::ProtoBuf.ProtoMember(17, Name=@"treasures", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<nornera.proto.Treasure> treasures
        {
            get { return _treasures; }
        }

        private readonly global::System.Collections.Generic.List<nornera.proto.TreasureLog> _treasureLogs = new global::System.Collections.Generic.List<nornera.proto.TreasureLog>();
        [global::ProtoBuf.ProtoMember(18, Name=@"treasureLogs", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<nornera.proto.TreasureLog> treasureLogs
        {
            get { return _treasureLogs; }
        }

        private readonly global::System.Collections.Generic.List<nornera.proto.UserBuff> _userBuffs = new global::System.Collections.Generic.List<nornera.proto.UserBuff>();
        [global::ProtoBuf.ProtoMember(19, Name=@"userBuffs", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<nornera.proto.UserBuff> userBuffs
        {
            get { return _userBuffs; }
        }

        private readonly global::System.Collections.Generic.List<nornera.proto.UserBuffTemporary> _userBuffTemporarys = new global::System.Collections.Generic.List<nornera.proto.UserBuffTemporary>();
        [global::ProtoBuf.ProtoMember(20, Name=@"userBuffTemporarys", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<nornera.proto.UserBuffTemporary> userBuffTemporarys
        {
            get { return _userBuffTemporarys; }
        }

        private readonly global::System.Collections.Generic.List<nornera.proto.UserLeaderBuff> _userLeaderBuffs = new global::System.Collections.Generic.List<nornera.proto.UserLeaderBuff>();
        [global::ProtoBuf.ProtoMember(21, Name=@"userLeaderBuffs", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<nornera.proto.UserLeaderBuff> userLeaderBuffs
        {
            get { return _userLeaderBuffs; }
        }

        private readonly global::System.Collections.Generic.List<nornera.proto.Market> _markets = new global::System.Collections.Generic.List<nornera.proto.Market>();
        [global::ProtoBuf.ProtoMember(22, Name=@"markets", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<nornera.proto.Market> markets
        {
            get { return _markets; }
        }

        private readonly global::System.Collections.Generic.List<nornera.proto.AdvanceMarket> _advanceMarkets = new global::System.Collections.Generic.List<nornera.proto.AdvanceMarket>();
        [global::ProtoBuf.ProtoMember(23, Name=@"advanceMarkets", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<nornera.proto.AdvanceMarket> advanceMarkets
        {
            get { return _advanceMarkets; }
        }

        private readonly global::System.Collections.Generic.List<nornera.proto.DragonSkill> _dragonSkills = new global::System.Collections.Generic.List<nornera.proto.DragonSkill>();
        [global::ProtoBuf.ProtoMember(24, Name=@"dragonSkills", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<nornera.proto.DragonSkill> dragonSkills
        {
            get { return _dragonSkills; }
        }

        /// <summary>
        /// Each element is a separate sub-message, so a payload holding only prisoners decodes with
        /// the other 46 lists left empty. Two payloads concatenated decode as one object whose
        /// lists hold the entries of both.
        /// </summary>
        private readonly global::System.Collections.Generic.List<nornera.proto.Prisoner> _prisoners = new global::System.Collections.Generic.List<nornera.proto.Prisoner>();
        [global::ProtoBuf.ProtoMember(25, Name=@"prisoners", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<nornera.proto.Prisoner> prisoners
        {
            get { return _prisoners; }
        }

        private readonly global::System.Collections.Generic.List<nornera.proto.GoodsShopLog> _goodsShopLogs = new global::System.Collections.Generic.List<nornera.proto.GoodsShopLog>();
        [global::ProtoBuf.ProtoMember(26, Name=@"goodsShopLogs", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<nornera.proto.GoodsShopLog> goodsShopLogs
        {
            get { return _goodsShopLogs; }
        }

        private readonly global::System.Collections.Generic.List<nornera.proto.RoleKillLog> _roleKillLogs = new global::System.Collections.Generic.List<nornera.proto.RoleKillLog>();
        [global::ProtoBuf.ProtoMember(27, Name=@"roleKillLogs", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<nornera.proto.RoleKillLog> roleKillLogs
        {
            get { return _roleKillLogs; }
        }

        private readonly global::System.Collections.Generic.List<nornera.proto.RoleKilledByLog> _roleKilledByLogs = new global::System.Collections.Generic.List<nornera.proto.RoleKilledByLog>();
        [global::ProtoBuf.ProtoMember(28, Name=@"roleKilledByLogs", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<nornera.proto.RoleKilledByLog> roleKilledByLogs
        {
            get { return _roleKilledByLogs; }
        }

        private readonly global::System.Collections.Generic.List<nornera.proto.ArmorMemory> _armorMemorys = new global::System.Collections.Generic.List<nornera.proto.ArmorMemory>();
        [global::ProtoBuf.ProtoMember(29, Name=@"armorMemorys", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<nornera.proto.ArmorMemory> armorMemorys
        {
            get { return _armorMemorys; }
        }

        /// <summary>
        /// troopss is used as it stands. As with every member here, its list is handed out by
        /// reference, so code that keeps the returned list and edits it later changes what the next
        /// serialization writes.
        /// </summary>
        private readonly global::System.Collections.Generic.List<nornera.proto.Troops> _troopss = new global::System.Collections.Generic.List<nornera.proto.Troops>();
        [global::ProtoBuf.ProtoMember(30, Name=@"troopss", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<nornera.proto.Troops> troopss
        {
            get { return _troopss; }
        }

        private readonly global::System.Collections.Generic.List<nornera.proto.UserTaskStatistics> _userTaskStatisticss = new global::System.Collections.Generic.List<nornera.proto.UserTaskStatistics>();
        [global::ProtoBuf.ProtoMember(31, Name=@"userTaskStatisticss", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<nornera.proto.UserTaskStatistics> userTaskStatisticss
        {
            get { return _userTaskStatisticss; }
        }

        private readonly global::System.Collections.Generic.List<nornera.proto.Talent> _talents = new global::System.Collections.Generic.List<nornera.proto.Talent>();
        [global::ProtoBuf.ProtoMember(32, Name=@"talents", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<nornera.proto.Talent> talents
        {
            get { return _talents; }
        }

        private readonly global::System.Collections.Generic.List<nornera.proto.TalentMemory> _talentMemorys = new global::System.Collections.Generic.List<nornera.proto.TalentMemory>();
        [global::ProtoBuf.ProtoMember(33, Name=@"talentMemorys", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<nornera.proto.TalentMemory> talentMemorys
        {
            get { return _talentMemorys; }
        }

        private readonly global::System.Collections.Generic.List<nornera.proto.TimeTask> _timeTasks = new global::System.Collections.Generic.List<nornera.proto.TimeTask>();
        [global::ProtoBuf.ProtoMember(34, Name=@"timeTasks", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<nornera.proto.TimeTask> timeTasks
        {
            get { return _timeTasks; }
        }

        private readonly global::System.Collections.Generic.List<nornera.proto.BarbarianGoods> _barbarianGoodss = new global::System.Collections.Generic.List<nornera.proto.BarbarianGoods>();
        [global::ProtoBuf.ProtoMember(35, Name=@"barbarianGoodss", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<nornera.proto.BarbarianGoods> barbarianGoodss
        {
            get { return _barbarianGoodss; }
        }

        private readonly global::System.Collections.Generic.List<nornera.proto.TargetTroops> _targetTroopss = new global::System.Collections.Generic.List<nornera.proto.TargetTroops>();
        [global::ProtoBuf.ProtoMember(36, Name=@"targetTroopss", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<nornera.proto.TargetTroops> targetTroopss
        {
            get { return _targetTroopss; }
        }

        /// <summary>
        /// List&lt;T&gt; is not synchronized, so calling Add on any of these lists while another
        /// thread serializes the object can make the enumeration throw.
        /// </summary>
        private readonly global::System.Collections.Generic.List<nornera.proto.Task> _tasks = new global::System.Collections.Generic.List<nornera.proto.Task>();
        [global::ProtoBuf.ProtoMember(37, Name=@"tasks", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<nornera.proto.Task> tasks
        {
            get { return _tasks; }
        }

        private readonly global::System.Collections.Generic.List<nornera.proto.UserBlacklist> _userBlacklists = new global::System.Collections.Generic.List<nornera.proto.UserBlacklist>();
        [global::ProtoBuf.ProtoMember(38, Name=@"userBlacklists", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<nornera.proto.UserBlacklist> userBlacklists
        {
            get { return _userBlacklists; }
        }

        private readonly global::System.Collections.Generic.List<nornera.proto.Bookmark> _bookmarks = new global::System.Collections.Generic.List<nornera.proto.Bookmark>();
        [global::ProtoBuf.ProtoMember(39, Name=@"bookmarks", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<nornera.proto.Bookmark> bookmarks
        {
            get { return _bookmarks; }
        }

        private readonly global::System.Collections.Generic.List<nornera.proto.UserOfficerApply> _userOfficerApplys = new global::System.Collections.Generic.List<nornera.proto.UserOfficerApply>();
        [global::ProtoBuf.ProtoMember(40, Name=@"userOfficerApplys", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<nornera.proto.UserOfficerApply> userOfficerApplys
        {
            get { return _userOfficerApplys; }
        }

        private readonly global::System.Collections.Generic.List<nornera.proto.UserPointEvent> _userPointEvents = new global::System.Collections.Generic.List<nornera.proto.UserPointEvent>();
        /// <summary>
        /// DataFormat.Default matters here only because the elements are messages. It does not
        /// request packed encoding, which protobuf reserves for repeated scalar fields.
        /// </summary>
        [global::ProtoBuf.ProtoMember(41, Name=@"userPointEvents", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<nornera.proto.UserPointEvent> userPointEvents
        {
            get { return _userPointEvents; }
        }

        private readonly global::System.Collections.Generic.List<nornera.proto.BattalionSaver> _battalionSavers = new global::System.Collections.Generic.List<nornera.proto.BattalionSaver>();
        [global::ProtoBuf.ProtoMember(42, Name=@"battalionSavers", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<nornera.proto.BattalionSaver> battalionSavers
        {
            get { return _battalionSavers; }
        }

        private readonly global::System.Collections.Generic.List<nornera.proto.UserVassalTitle> _userVassalTitles = new global::System.Collections.Generic.List<nornera.proto.UserVassalTitle>();
        [global::ProtoBuf.ProtoMember(43, Name=@"userVassalTitles", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<nornera.proto.UserVassalTitle> userVassalTitles
        {
            get { return _userVassalTitles; }
        }

        private readonly global::System.Collections.Generic.List<nornera.proto.UserUnionGift> _userUnionGifts = new global::System.Collections.Generic.List<nornera.proto.UserUnionGift>();
        [global::ProtoBuf.ProtoMember(44, Name=@"userUnionGifts", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<nornera.proto.UserUnionGift> userUnionGifts
        {
            get { return _userUnionGifts; }
        }

        private readonly global::System.Collections.Generic.List<nornera.proto.NotificationDisabled> _notificationDisableds = new global::System.Collections.Generic.List<nornera.proto.NotificationDisabled>();
        [global::ProtoBuf.ProtoMember(45, Name=@"notificationDisableds", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<nornera.proto.NotificationDisabled> notificationDisableds
        {
            get { return _notificationDisableds; }
        }

        private readonly global::System.Collections.Generic.List<nornera.proto.EventAwardLog> _eventAwardLogs = new global::System.Collections.Generic.List<nornera.proto.EventAwardLog>();
        [global::ProtoBuf.ProtoMember(46, Name=@"eventAwardLogs", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<nornera.proto.EventAwardLog> eventAwardLogs
        {
            get { return _eventAwardLogs; }
        }

        private readonly global::System.Collections.Generic.List<nornera.proto.Guide> _guides = new global::System.Collections.Generic.List<nornera.proto.Guide>();
        /// <summary>
        /// guides holds the highest number, 47; its tag is (47 &lt;&lt; 3) | 2 = 378, encoded as
        /// 0xFA 0x02. A member added after it would take 48 or higher. Reusing a number below 48
        /// would change how existing payloads decode.
        /// </summary>
        [global::ProtoBuf.ProtoMember(47, Name=@"guides", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<nornera.proto.Guide> guides
        {
            get { return _guides; }
        }

        /// <summary>
        /// This is an explicit interface implementation, so it can be reached only through an
        /// IExtensible reference. Passing the field by ref lets the helper allocate and store a new
        /// extension when createIfMissing is true and none exists yet. With false and nothing
        /// stored, it returns null without allocating, which is the case for payloads that contain
        /// only fields 1 to 47.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
