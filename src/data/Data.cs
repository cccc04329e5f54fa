/*
 * Holds the client's copy of player, alliance and custom game state as one shared object reached
 * through Inst. Single protocol records and lists of protocol objects are stored side by side.
 * Incoming protocol messages enter through the Init overloads, which copy only the members that
 * are present and sort each list they receive. Alliance updates and DeleteUnion also raise a
 * DataNotification change event for each replaced member so listeners can refresh. The lookup
 * methods scan those lists and return the first match, null, or a new list of all matches. Clear
 * swaps in a fresh instance, so code must read Inst again afterward instead of keeping an older
 * reference.
 */
using System.Collections.Generic;

namespace data
{
    public partial class Data
    {
        /// <summary>
        /// Backing store for Inst. It stays null until Inst is first read, and Clear replaces it
        /// with a new object rather than emptying the current one.
        /// </summary>
        private static Data _instance = null;
        /// <summary>
        /// Clear sets this back to 0 on the fresh instance, as the last step after the reset calls.
        /// </summary>
        public long TimeOffset { get; set; }// 本地时间与服务器（秒）间时间差

        #region 用户信息
        /// <summary>
        /// Player records. Each stays null until Init(UserData) receives a non-null member of the
        /// same name, and a later message that omits a member keeps the previous record instead of
        /// clearing it.
        /// </summary>
        public nornera.proto.User _user = null;
        public nornera.proto.UserResource _userResource = null;
        public nornera.proto.UserRole _userRole = null;
        public nornera.proto.City _city = null;
        public nornera.proto.UserPower _userPower = null;
        public nornera.proto.HeroCallLog _heroCallLog = null;
        public nornera.proto.EvilDragonLog _evilDragonLog = null;
        public nornera.proto.MarketRefreshLog _marketRefreshLog = null;
        public nornera.proto.WallState _wallState = null;
        public nornera.proto.AlertFilter _alertFilter = null;
        public nornera.proto.UserDonationLog _userDonationLog = null;
        public nornera.proto.TaskRefreshLog _taskRefreshLog = null;
        public nornera.proto.UserHelpLog _userHelpLog = null;
        public nornera.proto.UserChallengeLog _userChallengeLog = null;
        public nornera.proto.UserDataStatistics _userDataStatistics = null;
        public nornera.proto.ReliefResource _reliefResource = null;
        public nornera.proto.UserPersonalData _userPersonalData = null;
        public nornera.proto.DailyLog _dailyLog = null;
        public nornera.proto.UserFirstLog _userFirstLog = null;
        #endregion
        #region 点击加载数据
        /// <summary>
        /// Each list starts null. Init(UserListData) assigns and sorts many of them, but not all of
        /// them. CityAppearances, Gems, TreasureLogs, DragonSkills, GoodsShopLogs,
        /// UserOfficerApplys, Bookmarks and UserBlacklists, among others, are not set by that
        /// method, so the lookups over them see only what other assignments put there.
        /// </summary>
        public List<nornera.proto.Building> _buildings = null;// 建筑
        public List<nornera.proto.ResourceProduce> _resourceProduces = null;// 资源生产
        public List<nornera.proto.Soldier> _soldiers = null;// 士兵
        public List<nornera.proto.SoldierRecruit> _soldierRecruits = null;// 士兵征兵
        public List<nornera.proto.CityAppearance> _cityAppearances = null;// 城市外形
        public List<nornera.proto.CityOfficer> _cityOfficers = null;// 军官点击
        public List<nornera.proto.Goods> _goodss = null;// 道具
        public List<nornera.proto.Hero> _heros = null;// 英雄
        public List<nornera.proto.Technology> _technologys = null;// 科技
        public List<nornera.proto.HeroFragment> _heroFragments = null;// 英雄碎片
        public List<nornera.proto.Armor> _armors = null;// 装备
        public List<nornera.proto.Gem> _gems = null;// 宝石
        public List<nornera.proto.Material> _materials = null;// 材料
        public List<nornera.proto.Dragon> _dragons = null;// 龙
        public List<nornera.proto.SoldierHeal> _soldierHeals = null;// 医院
        public List<nornera.proto.TreasureFragment> _treasureFragments = null;// 宝物碎片
        public List<nornera.proto.Treasure> _treasures = null;// 宝物
        public List<nornera.proto.TreasureLog> _treasureLogs = null;// 宝物点击
        public List<nornera.proto.UserBuff> _userBuffs = null;// 城市BUFF
        public List<nornera.proto.UserBuffTemporary> _userBuffTemporarys = null;// 城市临时BUFF
        public List<nornera.proto.UserLeaderBuff> _userLeaderBuffs = null;// 领主BUFF
        public List<nornera.proto.Market> _markets = null;// 市场
        public List<nornera.proto.AdvanceMarket> _advanceMarkets = null;// 谈判
        public List<nornera.proto.DragonSkill> _dragonSkills = null;// 龙技能
        public List<nornera.proto.Prisoner> _prisoners = null;// 监狱
        public List<nornera.proto.GoodsShopLog> _goodsShopLogs = null;// 新道具商城
        public List<nornera.proto.RoleKillLog> _roleKillLogs = null;// 击杀
        public List<nornera.proto.RoleKilledByLog> _roleKilledByLogs = null;// 被击杀（无）
        public List<nornera.proto.ArmorMemory> _armorMemorys = null;// 装备打造配方
        public List<nornera.proto.Troops> _troopss = null;// 军团
        public List<nornera.proto.UserTaskStatistics> _userTaskStatisticss = null;// 主线任务
        public List<nornera.proto.Talent> _talents = null;// 天赋
        public List<nornera.proto.TalentMemory> _talentMemorys = null;// 天赋配方
        public List<nornera.proto.TimeTask> _timeTasks = null;// 时间任务（无）
        public List<nornera.proto.BarbarianGoods> _barbarianGoodss = null;// 蛮族礼物
        public List<nornera.proto.TargetTroops> _targetTroopss = null;// 目标集结军
        public List<nornera.proto.Task> _tasks = null;// 任务
        public List<nornera.proto.UserBlacklist> _userBlacklists = null;// 黑名单
        public List<nornera.proto.Bookmark> _bookmarks = null;// 书签
        public List<nornera.proto.UserOfficerApply> _userOfficerApplys = null;// 头衔申请
        public List<nornera.proto.UserPointEvent> _userPointEvents = null;// 积分事件
        public List<nornera.proto.BattalionSaver> _battalionSavers = null;// 士兵补充
        public List<nornera.proto.UserVassalTitle> _userVassalTitles = null;// 附属国头衔
        public List<nornera.proto.UserUnionGift> _userUnionGifts = null;// 联盟礼包
        public List<nornera.proto.NotificationDisabled> _notificationDisableds = null;// 推送
        public List<nornera.proto.EventAwardLog> _eventAwardLogs = null;// 活动奖励
        public List<nornera.proto.Guide> _guides = null;// 引导
        #endregion
        #region 联盟信息
        /// <summary>
        /// Alliance records. Init(UnionData) sets each one with its own change notification, and
        /// DeleteUnion replaces each with a new empty object rather than null.
        /// </summary>
        public nornera.proto.Union _union = null;
        public nornera.proto.UnionBigGift _unionBigGift = null;
        public nornera.proto.UnionCastle _unionCastle = null;
        public nornera.proto.UnionDaily _unionDaily = null;
        #endregion
        #region 点击加载数据
        /// <summary>
        /// Alliance lists. DeleteUnion replaces all nine of these with empty lists, and none of
        /// them is assigned by the Init overloads.
        /// </summary>
        public List<nornera.proto.UnionPrivilege> _unionPrivileges = null;// 官员权限
        public List<nornera.proto.RallyTask> _rallyTasks = null;// 大厅
        public List<nornera.proto.UnionApply> _unionApplys = null;// 申请
        public List<nornera.proto.UnionTechnology> _unionTechnologys = null;// 联盟科技
        public List<nornera.proto.UnionHelp> _unionHelps = null;// 联盟帮助
        public List<nornera.proto.ResourceNeed> _resourceNeeds = null;// 援助
        public List<nornera.proto.ReinforceTask> _reinforceTasks = null;// 驻防
        public List<nornera.proto.Vortex> _vortexs = null;// 漩涡
        public List<nornera.proto.UnionTerritory> _unionTerritorys = null;// 地域
        #endregion

        #region 自定义数据
        /// <summary>
        /// Replaced only when Init(CustomData) carries a non-null commonSwitch.
        /// </summary>
        public nornera.proto.CommonSwitch _commonSwitch = null;
        #endregion
        #region 点击加载数据
        /// <summary>
        /// KingdomBuffByTypeId is the lookup that reads the kingdom buff list.
        /// </summary>
        public List<nornera.proto.CommonEvent> _commonEvents = null;// 通用事件
        public List<nornera.proto.KingdomBuff> _kingdomBuffs = null;// 领地任务
        public List<nornera.proto.Marquee> _marquees = null;// 跑马灯
        #endregion

        /*
         * 根据参数获取点击数据列表
         */
        #region
        #region 城市数据
        // 建筑
        public List<nornera.proto.Building> GetBuildingsByBid(string bid)
        {
            // Collects every building whose bid equals the argument, in list order, into a new
            // list. That list is returned even when empty, so callers never get null. The
            // buildings inside are the same objects held in Buildings: editing one changes the
            // stored data, while adding or removing entries in the result does not change
            // Buildings. String == compares by value, so a null bid matches buildings whose bid is
            // null.
            List<nornera.proto.Building> list = new List<nornera.proto.Building>();
            foreach (nornera.proto.Building building in Buildings)
            {
                if (building.bid == bid)
                {
                    list.Add(building);
                }
            }
            return list;
        }
        /// <summary>
        /// Returns the first building with the given land in the current order of Buildings, or
        /// null. If two buildings share a land, the one that BuildingCompare placed first during
        /// Init(UserListData) is returned.
        /// </summary>
        public nornera.proto.Building BuildingByLand(string land)
        {
            foreach (nornera.proto.Building building in Buildings)
            {
                if (building.land == land)
                {
                    return building;
                }
            }
            return null;
        }
        // 士兵
        public nornera.proto.Soldier SoldierBySid(string sid)
        {
            // Scans Soldiers for the first sid match and returns null when there is none, like the
            // other single-result lookups here, so callers must check for null before using the
            // result.
            foreach (nornera.proto.Soldier soldier in Soldiers)
            {
                if (soldier.sid == sid)
                {
                    return soldier;
                }
            }
            return null;
        }
        // 士兵征兵
        public nornera.proto.SoldierRecruit SoldierRecruitBySid(string sid)
        {
            // Matches on sid alone. When recruit entries for several buildings share a sid, the
            // first in list order is returned; use the overload that also takes buildingId to
            // reach one building's entry.
            foreach (nornera.proto.SoldierRecruit soldierRecruit in SoldierRecruits)
            {
                if (soldierRecruit.sid == sid)
                {
                    return soldierRecruit;
                }
            }
            return null;
        }
        /// <summary>
        /// Both fields must match. For example, buildingId 3 with sid "a" skips an entry for
        /// building 3 with another sid and an entry for building 4 with sid "a", and returns null
        /// if those are the only entries.
        /// </summary>
        public nornera.proto.SoldierRecruit SoldierRecruitBySid(int buildingId, string sid)
        {
            foreach (nornera.proto.SoldierRecruit soldierRecruit in SoldierRecruits)
            {
                if (soldierRecruit.buildingId == buildingId
                    && soldierRecruit.sid == sid)
                {
                    return soldierRecruit;
                }
            }
            return null;
        }
        /// <summary>
        /// Ignores sid and returns the first recruit entry for the building, or null when no entry
        /// carries that buildingId.
        /// </summary>
        public nornera.proto.SoldierRecruit SoldierRecruitByBuildingId(int buildingId)
        {
            foreach (nornera.proto.SoldierRecruit soldierRecruit in SoldierRecruits)
            {
                if (soldierRecruit.buildingId == buildingId)
                {
                    return soldierRecruit;
                }
            }
            return null;
        }
        // 伤兵司令部
        public List<nornera.proto.Soldier> WoundedSoldiers()
        {
            // Builds a new list of soldiers whose woundedCount is above zero. Entries with a count
            // of zero, or a negative count, are left out, and an empty list is returned when none
            // qualify. The soldier objects are shared with Soldiers.
            List<nornera.proto.Soldier> soldiers = new List<nornera.proto.Soldier>();
            foreach (nornera.proto.Soldier soldier in Soldiers)
            {
                if (soldier.woundedCount > 0)
                {
                    soldiers.Add(soldier);
                }
            }
            return soldiers;
        }
        // 军官
        public nornera.proto.CityOfficer CityOfficerByHero(int heroId)
        {
            // Exact integer match on heroId. Returns null when no officer entry carries that
            // heroId.
            foreach (nornera.proto.CityOfficer cityOfficer in CityOfficers)
            {
                if (cityOfficer.heroId == heroId)
                {
                    return cityOfficer;
                }
            }
            return null;
        }
        // 外观
        public nornera.proto.CityAppearance CityAppearanceByAId(string appearance)
        {
            // Compares the appearance string field with the argument and returns the first equal
            // entry, or null.
            foreach (nornera.proto.CityAppearance cityAppearance in CityAppearances)
            {
                if (cityAppearance.appearance == appearance)
                {
                    return cityAppearance;
                }
            }
            return null;
        }
        #endregion
        #region 城市资源
        // 资源生产
        public nornera.proto.ResourceProduce ResourceProduceByBuildingId(int buildingId)
        {
            // Linear search of ResourceProduces by buildingId. The first entry for that building
            // is returned, or null if none has it.
            foreach (nornera.proto.ResourceProduce resourceBuild in ResourceProduces)
            {
                if (resourceBuild.buildingId == buildingId)
                {
                    return resourceBuild;
                }
            }
            return null;
        }
        #endregion
        #region 道具
        // 道具
        public nornera.proto.Goods GoodsByGid(string gid)
        {
            // Returns the first Goods entry with the given gid, or null when Goodss has no such
            // gid. After Init(UserListData), the GoodsCompare order decides which entry comes
            // first if a gid repeats.
            foreach (nornera.proto.Goods goods in Goodss)
            {
                if (goods.gid == gid)
                {
                    return goods;
                }
            }
            return null;
        }
        public nornera.proto.GoodsShopLog GoodsShopLogBySid(string sid)
        {
            // Returns the first shop log entry whose sid equals the argument, or null.
            foreach (nornera.proto.GoodsShopLog goods in GoodsShopLogs)
            {
                if (goods.sid == sid)
                {
                    return goods;
                }
            }
            return null;
        }
        #endregion
        #region 英雄
        // 英雄
        public nornera.proto.Hero HeroByHid(string hid)
        {
            // Returns the first hero with a matching hid, or null. Once Init(UserListData) has
            // run, Heros is in HeroCompare order, and that order decides ties.
            foreach (nornera.proto.Hero hero in Heros)
            {
                if (hero.hid == hid)
                {
                    return hero;
                }
            }
            return null;
        }
        // 英雄碎片
        public nornera.proto.HeroFragment HeroFragmentByHid(string hid)
        {
            // Reads the hid field of HeroFragment, the same key name that HeroByHid reads on Hero.
            // Returns null when no fragment entry has that hid.
            foreach (nornera.proto.HeroFragment hero in HeroFragments)
            {
                if (hero.hid == hid)
                {
                    return hero;
                }
            }
            return null;
        }
        // 科技
        public nornera.proto.Technology TechnologyByTid(string tid)
        {
            // Returns the first technology whose tid equals the argument, or null.
            // UnionTechnologyByTid uses the same key name but searches the alliance list instead.
            foreach (nornera.proto.Technology technology in Technologys)
            {
                if (technology.tid == tid)
                {
                    return technology;
                }
            }
            return null;
        }
        #endregion
        #region 装备
        // 装备
        public List<nornera.proto.Armor> ArmorsByAid(string aid)
        {
            // Returns every armor with the given aid, not just the first, so several entries
            // sharing one aid all come back. The result is a new list, empty when nothing matches.
            List<nornera.proto.Armor> list = new List<nornera.proto.Armor>();
            foreach (nornera.proto.Armor armor in Armors)
            {
                if (armor.aid == aid)
                {
                    list.Add(armor);
                }
            }
            return list;
        }
        // 材料
        public nornera.proto.Material MaterialByMid(string mid)
        {
            // Returns the first material whose mid equals the argument, or null.
            foreach (nornera.proto.Material material in Materials)
            {
                if (material.mid == mid)
                {
                    return material;
                }
            }
            return null;
        }
        // 宝石
        public nornera.proto.Gem GemByGid(string gid)
        {
            // Returns the first gem whose gid equals the argument, or null.
            foreach (nornera.proto.Gem gem in Gems)
            {
                if (gem.gid == gid)
                {
                    return gem;
                }
            }
            return null;
        }
        #endregion
        #region 宝物
        // 宝物
        public nornera.proto.TreasureFragment TreasureFragmentByTid(string tid)
        {
            // All three treasure lookups key on tid, so one tid can fetch the fragment, the
            // treasure and its log entry in turn. Each returns null on its own when its list lacks
            // that tid.
            foreach (nornera.proto.TreasureFragment treasure in TreasureFragments)
            {
                if (treasure.tid == tid)
                {
                    return treasure;
                }
            }
            return null;
        }
        // 宝物
        public nornera.proto.Treasure TreasureByTid(string tid)
        {
            // Returns the first treasure whose tid equals the argument, or null.
            foreach (nornera.proto.Treasure treasure in Treasures)
            {
                if (treasure.tid == tid)
                {
                    return treasure;
                }
            }
            return null;
        }
        // 宝物
        public nornera.proto.TreasureLog TreasureLogByTid(string tid)
        {
            // Searches TreasureLogs by tid and returns the first match, or null.
            foreach (nornera.proto.TreasureLog treasureLog in TreasureLogs)
            {
                if (treasureLog.tid == tid)
                {
                    return treasureLog;
                }
            }
            return null;
        }
        #endregion
        #region BUFF
        // 城市BUFF
        public nornera.proto.UserBuff UserBuffByBuffId(string buffId)
        {
            // Returns the first city buff with the given buffId, or null.
            foreach (nornera.proto.UserBuff userBuff in UserBuffs)
            {
                if (userBuff.buffId == buffId)
                {
                    return userBuff;
                }
            }
            return null;
        }
        // 城市临时BUFF
        public nornera.proto.UserBuffTemporary UserBuffTemporaryByBuffId(string buffId)
        {
            // Returns only the first temporary buff with this buffId. When entries with different
            // buffType values share the id, use UserBuffTemporaryListByBuffId or
            // UserBuffTemporaryByTypeId to reach the others.
            foreach (nornera.proto.UserBuffTemporary userBuffTemporary in UserBuffTemporarys)
            {
                if (userBuffTemporary.buffId == buffId)
                {
                    return userBuffTemporary;
                }
            }
            return null;
        }
        public List<nornera.proto.UserBuffTemporary> UserBuffTemporaryListByBuffId(string buffId)
        {
            // Collects every temporary buff that shares buffId into a new list, which is empty if
            // none match.
            List<nornera.proto.UserBuffTemporary> list = new List<nornera.proto.UserBuffTemporary>();
            foreach (nornera.proto.UserBuffTemporary userBuffTemporary in UserBuffTemporarys)
            {
                if (userBuffTemporary.buffId == buffId)
                {
                    list.Add(userBuffTemporary);
                }
            }
            return list;
        }
        public nornera.proto.UserBuffTemporary UserBuffTemporaryByTypeId(string buffId, nornera.proto.UserBuffTemporary.BuffType type)
        {
            // Requires both buffId and buffType to match, which picks one entry among several
            // sharing a buffId. Returns null if that pairing is absent.
            foreach (nornera.proto.UserBuffTemporary userBuffTemporary in UserBuffTemporarys)
            {
                if (userBuffTemporary.buffId == buffId && userBuffTemporary.buffType == type)
                {
                    return userBuffTemporary;
                }
            }
            return null;
        }
        // 领主BUFF
        public nornera.proto.UserLeaderBuff UserLeaderBuffByBuffId(string buffId)
        {
            // Returns the first leader buff with the given buffId, or null.
            foreach (nornera.proto.UserLeaderBuff userLeaderBuff in UserLeaderBuffs)
            {
                if (userLeaderBuff.buffId == buffId)
                {
                    return userLeaderBuff;
                }
            }
            return null;
        }
        #endregion
        #region 龙
        // 龙
        public nornera.proto.Dragon DragonByDid(string did)
        {
            // The did argument is compared with each dragon's gid field. The first equal dragon is
            // returned, or null.
            foreach (nornera.proto.Dragon dragon in Dragons)
            {
                if (dragon.gid == did)
                {
                    return dragon;
                }
            }
            return null;
        }
        // 龙技能
        public nornera.proto.DragonSkill DragonSkillBySid(string sid)
        {
            // Returns the first dragon skill whose sid equals the argument, or null.
            foreach (nornera.proto.DragonSkill dragonSkill in DragonSkills)
            {
                if (dragonSkill.sid == sid)
                {
                    return dragonSkill;
                }
            }
            return null;
        }
        #endregion
        #region 监狱
        public nornera.proto.Prisoner PrisonerByUid(int prisonerUid)
        {
            // Matches prisonerUid as an int and returns the first prisoner entry with that uid, or
            // null.
            foreach (nornera.proto.Prisoner prisoner in Prisoners)
            {
                if (prisoner.prisonerUid == prisonerUid)
                {
                    return prisoner;
                }
            }
            return null;
        }
        #endregion
        #endregion
        #region 联盟数据
        // 官职
        public nornera.proto.UnionPrivilege UnionPrivilegeByPid(string pid)
        {
            // Returns the first privilege entry whose pid equals the argument, or null. After
            // DeleteUnion the list is empty, so this returns null.
            foreach (nornera.proto.UnionPrivilege unionPrivilege in UnionPrivileges)
            {
                if (unionPrivilege.pid == pid)
                {
                    return unionPrivilege;
                }
            }
            return null;
        }
        // 联盟科技
        public nornera.proto.UnionTechnology UnionTechnologyByTid(string tid)
        {
            // Searches the alliance technology list, not Technologys, by tid, and returns the
            // first match or null.
            foreach (nornera.proto.UnionTechnology unionTechnology in UnionTechnologys)
            {
                if (unionTechnology.tid == tid)
                {
                    return unionTechnology;
                }
            }
            return null;
        }
        // 集结
        public nornera.proto.RallyTask RallyTaskByTroopsId(int troopsId)
        {
            // Returns the first rally task for the given troopsId, or null.
            foreach (nornera.proto.RallyTask rallyTask in RallyTasks)
            {
                if (rallyTask.troopsId == troopsId)
                {
                    return rallyTask;
                }
            }
            return null;
        }
        // 头衔申请
        public nornera.proto.UserOfficerApply UserOfficerApplyByOfficer(int unionOfficer)
        {
            foreach (nornera.proto.UserOfficerApply userOfficerApply in UserOfficerApplys)
            {
                // unionOfficer is cast to int so it can be compared with the integer argument. For
                // instance, an argument of 2 matches an entry whose unionOfficer has the
                // underlying value 2.
                int officer = (int)userOfficerApply.unionOfficer;

                if (officer == unionOfficer)
                {
                    return userOfficerApply;
                }
            }
            return null;
        }
        // 联盟积分
        public nornera.proto.UserPointEvent UserPointEventByEventId(int eventId)
        {
            // Returns the first point event whose eventId equals the argument, or null.
            foreach (nornera.proto.UserPointEvent userPointEvent in UserPointEvents)
            {
                if (userPointEvent.eventId == eventId)
                {
                    return userPointEvent;
                }
            }
            return null;
        }
        #endregion
        #region 自定义数据
        // 领地任务
        public nornera.proto.KingdomBuff KingdomBuffByTypeId(string hashId)
        {
            // The argument is compared with each entry's hashId field.
            foreach (nornera.proto.KingdomBuff kingdomBuff in KingdomBuffs)
            {
                // Equals is called on the stored hashId, so each entry reached before a match
                // needs a non-null hashId. A null argument matches nothing.
                if (kingdomBuff.hashId.Equals(hashId))
                {
                    return kingdomBuff;
                }
            }
            return null;
        }
        #endregion

        #region 单例数据
        /// <summary>
        /// Creates the instance on first read and returns that same object until Clear swaps in a
        /// new one.
        /// </summary>
        public static Data Inst
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new Data();
                }
                return _instance;
            }
        }
        #endregion

        #region 对象数据
        /// <summary>
        /// 数据层清空
        /// </summary>
        public void Clear()
        {
            // Only the static reference is replaced. The object Clear is called on keeps its data,
            // so code that holds an old Data reference instead of reading Inst again still sees
            // the old state.
            _instance = new Data();
            // ResetOnDemand, ResetOnDemandUnion and ResetOnDemandCustom run on the new object, in
            // that order, after it is already stored, so Inst returns it while they run.
            _instance.ResetOnDemand();
            _instance.ResetOnDemandUnion();
            _instance.ResetOnDemandCustom();
            _instance.TimeOffset = 0;
        }
        /// <summary>
        /// 删除联盟
        /// </summary>
        public void DeleteUnion()
        {
            // Each member is replaced with a new empty object or list, not null, and its change is
            // announced right after. A listener woken by one notification already sees that member
            // emptied, while members later in the sequence still hold their old values.
            Union = new nornera.proto.Union();
            DataNotification.Inst.SendDataChange(DataType.UNION);
            UnionBigGift = new nornera.proto.UnionBigGift();
            DataNotification.Inst.SendDataChange(DataType.UNION_BIG_GIFT);
            UnionCastle = new nornera.proto.UnionCastle();
            DataNotification.Inst.SendDataChange(DataType.UNION_CASTLE);
            UnionDaily = new nornera.proto.UnionDaily();
            DataNotification.Inst.SendDataChange(DataType.UNION_DAILY);
            // The nine alliance lists are emptied the same way, so lookups such as
            // UnionPrivilegeByPid and RallyTaskByTroopsId then find nothing and return null.
            UnionPrivileges = new List<nornera.proto.UnionPrivilege>();
            DataNotification.Inst.SendDataChange(DataType.UNION_PRIVILEGES);
            RallyTasks = new List<nornera.proto.RallyTask>();
            DataNotification.Inst.SendDataChange(DataType.RALLY_TASKS);
            UnionApplys = new List<nornera.proto.UnionApply>();
            DataNotification.Inst.SendDataChange(DataType.UNION_APPLYS);
            UnionTechnologys = new List<nornera.proto.UnionTechnology>();
            DataNotification.Inst.SendDataChange(DataType.UNION_TECHNOLOGYS);
            UnionHelps = new List<nornera.proto.UnionHelp>();
            DataNotification.Inst.SendDataChange(DataType.UNION_HELPS);
            ResourceNeeds = new List<nornera.proto.ResourceNeed>();
            DataNotification.Inst.SendDataChange(DataType.RESOURCE_NEEDS);
            ReinforceTasks = new List<nornera.proto.ReinforceTask>();
            DataNotification.Inst.SendDataChange(DataType.REINFORCE_TASKS);
            Vortexs = new List<nornera.proto.Vortex>();
            DataNotification.Inst.SendDataChange(DataType.VORTEXS);
            UnionTerritorys = new List<nornera.proto.UnionTerritory>();
            DataNotification.Inst.SendDataChange(DataType.UNION_TERRITORYS);
        }
        /// <summary>
        /// 首次初始化
        /// </summary>
        /// <param name="userData"></param>
        public void Init(nornera.proto.UserData userData)
        {
            // Each member is copied only when present, so a message carrying a subset updates just
            // those records and keeps the rest. Unlike Init(UnionData), this method sends no
            // change notifications.
            if (userData.user != null)
            {
                User = userData.user;
            }
            if (userData.userResource != null)
            {
                UserResource = userData.userResource;
            }
            if (userData.userRole != null)
            {
                UserRole = userData.userRole;
            }
            if (userData.city != null)
            {
                City = userData.city;
            }
            if (userData.userPower != null)
            {
                UserPower = userData.userPower;
            }
            if (userData.heroCallLog != null)
            {
                HeroCallLog = userData.heroCallLog;
            }
            if (userData.evilDragonLog != null)
            {
                EvilDragonLog = userData.evilDragonLog;
            }
            if (userData.marketRefreshLog != null)
            {
                MarketRefreshLog = userData.marketRefreshLog;
            }
            if (userData.wallState != null)
            {
                WallState = userData.wallState;
            }
            if (userData.alertFilter != null)
            {
                AlertFilter = userData.alertFilter;
            }
            if (userData.userDonationLog != null)
            {
                UserDonationLog = userData.userDonationLog;
            }
            if (userData.taskRefreshLog != null)
            {
                TaskRefreshLog = userData.taskRefreshLog;
            }
            if (userData.userHelpLog != null)
            {
                UserHelpLog = userData.userHelpLog;
            }
            if (userData.userChallengeLog != null)
            {
                UserChallengeLog = userData.userChallengeLog;
            }
            if (userData.userDataStatistics != null)
            {
                UserDataStatistics = userData.userDataStatistics;
            }
            if (userData.reliefResource != null)
            {
                ReliefResource = userData.reliefResource;
            }
            if (userData.userPersonalData != null)
            {
                UserPersonalData = userData.userPersonalData;
            }
            if (userData.dailyLog != null)
            {
                DailyLog = userData.dailyLog;
            }
            if (userData.userFirstLog != null)
            {
                UserFirstLog = userData.userFirstLog;
            }
        }
        /// <summary>
        /// 自定义数据
        /// </summary>
        /// <param name="customData"></param>
        public void Init(nornera.proto.CustomData customData)
        {
            // Only commonSwitch is read from CustomData. A null value keeps the previous switch
            // record.
            if (customData.commonSwitch != null)
            {
                CommonSwitch = customData.commonSwitch;
            }
        }
        /// <summary>
        /// 联盟数据
        /// </summary>
        /// <param name="unionData"></param>
        public void Init(nornera.proto.UnionData unionData)
        {
            // Each present member is stored first and then announced with its DataType, so
            // listeners that read Data in response see the new value. Absent members produce
            // neither an update nor a notification.
            if (unionData.union != null)
            {
                Union = unionData.union;
                DataNotification.Inst.SendDataChange(DataType.UNION);
            }
            if (unionData.unionBigGift != null)
            {
                UnionBigGift = unionData.unionBigGift;
                DataNotification.Inst.SendDataChange(DataType.UNION_BIG_GIFT);
            }
            if (unionData.unionCastle != null)
            {
                UnionCastle = unionData.unionCastle;
                DataNotification.Inst.SendDataChange(DataType.UNION_CASTLE);
            }
            if (unionData.unionDaily != null)
            {
                UnionDaily = unionData.unionDaily;
                DataNotification.Inst.SendDataChange(DataType.UNION_DAILY);
            }
        }
        /// <summary>
        /// 按需更新
        /// </summary>
        /// <param name="onDemandUserData"></param>
        /// <param name="userData"></param>
        public void OnDemand(nornera.proto.OnDemandUserData onDemandUserData, nornera.proto.UserData userData)
        {
        }
        public void OnDemand(nornera.proto.OnDemandUnionData onDemandUnionData, nornera.proto.UnionData unionData)
        {
        }
        /// <summary>
        /// 按需自定义更新
        /// </summary>
        /// <param name="onDemandCustomData"></param>
        /// <param name="customData"></param>
        public void OnDemand(nornera.proto.OnDemandCustomData onDemandCustomData, nornera.proto.CustomData customData)
        {
        }
        /// <summary>
        /// 首次列表数据
        /// </summary>
        /// <param name="userListData"></param>
        public void Init(nornera.proto.UserListData userListData)
        {
            // Each present list replaces the stored one and is then sorted in place with its
            // matching comparer, so the first-match results of the lookups follow that order.
            // Absent lists keep their earlier contents and order, and no change notifications are
            // sent.
            if (userListData.buildings != null)
            {
                Buildings = userListData.buildings;
                // List.Sort is not stable, so buildings that BuildingCompare ranks equal can end
                // up in any relative order. BuildingByLand then returns whichever of them lands
                // first.
                Buildings.Sort(new BuildingCompare());
            }
            if (userListData.resourceProduces != null)
            {
                ResourceProduces = userListData.resourceProduces;
                ResourceProduces.Sort(new ResourceProduceCompare());
            }
            if (userListData.soldiers != null)
            {
                Soldiers = userListData.soldiers;
                Soldiers.Sort(new SoldierCompare());
            }
            if (userListData.soldierRecruits != null)
            {
                SoldierRecruits = userListData.soldierRecruits;
                // This order decides which entry SoldierRecruitBySid and
                // SoldierRecruitByBuildingId return when several entries match.
                SoldierRecruits.Sort(new SoldierRecruitCompare());
            }
            if (userListData.cityOfficers != null)
            {
                CityOfficers = userListData.cityOfficers;
                CityOfficers.Sort(new CityOfficerCompare());
            }
            if (userListData.goodss != null)
            {
                Goodss = userListData.goodss;
                Goodss.Sort(new GoodsCompare());
            }
            if (userListData.heros != null)
            {
                Heros = userListData.heros;
                Heros.Sort(new HeroCompare());
            }
            if (userListData.technologys != null)
            {
                Technologys = userListData.technologys;
                Technologys.Sort(new TechnologyCompare());
            }
            if (userListData.heroFragments != null)
            {
                HeroFragments = userListData.heroFragments;
                HeroFragments.Sort(new HeroFragmentCompare());
            }
            if (userListData.armors != null)
            {
                Armors = userListData.armors;
                Armors.Sort(new ArmorCompare());
            }
            if (userListData.materials != null)
            {
                Materials = userListData.materials;
                Materials.Sort(new MaterialCompare());
            }
            if (userListData.dragons != null)
            {
                Dragons = userListData.dragons;
                Dragons.Sort(new DragonCompare());
            }
            if (userListData.soldierHeals != null)
            {
                SoldierHeals = userListData.soldierHeals;
                SoldierHeals.Sort(new SoldierHealCompare());
            }
            if (userListData.treasureFragments != null)
            {
                TreasureFragments = userListData.treasureFragments;
                TreasureFragments.Sort(new TreasureFragmentCompare());
            }
            if (userListData.treasures != null)
            {
                Treasures = userListData.treasures;
                Treasures.Sort(new TreasureCompare());
            }
            if (userListData.userBuffs != null)
            {
                UserBuffs = userListData.userBuffs;
                UserBuffs.Sort(new UserBuffCompare());
            }
            if (userListData.userBuffTemporarys != null)
            {
                UserBuffTemporarys = userListData.userBuffTemporarys;
                // Sorting here fixes which entry UserBuffTemporaryByBuffId returns when several
                // temporary buffs share a buffId.
                UserBuffTemporarys.Sort(new UserBuffTemporaryCompare());
            }
            if (userListData.userLeaderBuffs != null)
            {
                UserLeaderBuffs = userListData.userLeaderBuffs;
                UserLeaderBuffs.Sort(new UserLeaderBuffCompare());
            }
            if (userListData.markets != null)
            {
                Markets = userListData.markets;
                Markets.Sort(new MarketCompare());
            }
            if (userListData.advanceMarkets != null)
            {
                AdvanceMarkets = userListData.advanceMarkets;
                AdvanceMarkets.Sort(new AdvanceMarketCompare());
            }
            if (userListData.prisoners != null)
            {
                Prisoners = userListData.prisoners;
                Prisoners.Sort(new PrisonerCompare());
            }
            if (userListData.troopss != null)
            {
                Troopss = userListData.troopss;
                Troopss.Sort(new TroopsCompare());
            }
            if (userListData.userTaskStatisticss != null)
            {
                UserTaskStatisticss = userListData.userTaskStatisticss;
                UserTaskStatisticss.Sort(new UserTaskStatisticsCompare());
            }
            if (userListData.talents != null)
            {
                Talents = userListData.talents;
                Talents.Sort(new TalentCompare());
            }
            if (userListData.talentMemorys != null)
            {
                TalentMemorys = userListData.talentMemorys;
                TalentMemorys.Sort(new TalentMemoryCompare());
            }
            if (userListData.timeTasks != null)
            {
                TimeTasks = userListData.timeTasks;
                TimeTasks.Sort(new TimeTaskCompare());
            }
            if (userListData.targetTroopss != null)
            {
                TargetTroopss = userListData.targetTroopss;
                TargetTroopss.Sort(new TargetTroopsCompare());
            }
            if (userListData.tasks != null)
            {
                Tasks = userListData.tasks;
                // Tasks is sorted with TaskCompare, the same way as the other lists.
                Tasks.Sort(new TaskCompare());
            }
            if (userListData.userPointEvents != null)
            {
                UserPointEvents = userListData.userPointEvents;
                UserPointEvents.Sort(new UserPointEventCompare());
            }
            if (userListData.battalionSavers != null)
            {
                BattalionSavers = userListData.battalionSavers;
                BattalionSavers.Sort(new BattalionSaverCompare());
            }
            if (userListData.userVassalTitles != null)
            {
                UserVassalTitles = userListData.userVassalTitles;
                UserVassalTitles.Sort(new UserVassalTitleCompare());
            }
            if (userListData.userUnionGifts != null)
            {
                UserUnionGifts = userListData.userUnionGifts;
                UserUnionGifts.Sort(new UserUnionGiftCompare());
            }
            if (userListData.notificationDisableds != null)
            {
                NotificationDisableds = userListData.notificationDisableds;
                NotificationDisableds.Sort(new NotificationDisabledCompare());
            }
            if (userListData.eventAwardLogs != null)
            {
                EventAwardLogs = userListData.eventAwardLogs;
                EventAwardLogs.Sort(new EventAwardLogCompare());
            }
            if (userListData.guides != null)
            {
                Guides = userListData.guides;
                Guides.Sort(new GuideCompare());
            }
        }
        #endregion
    }
}
