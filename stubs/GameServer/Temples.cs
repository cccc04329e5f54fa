// Stand-in for the game server: kingdom temples and the king's powers. A temple of the Temple table is taken
// by a march (TASK_OCCUPY_TEMPLE; a new map's temples are in contest, STATE_FIGHT, as the client offers the attack
// only then): the troop fights the troops stationed there by the battle rule; the winner
// stays, and once its side has held the temple for the OccupationTime of the TempleOccupationTime stage reached
// (by the hours the fight has lasted) the temple is its own, protected; the capital temple makes its commander the
// king (the king's VassalTitle). The king (and the queen) give titles (VassalTitle, one holder each, one title a
// player), the king gives the LargessGoods (number each), decrees (TempleDecree: diamonds, a kingdom buff for
// lastTime hours, coolDown hours; the amnesty frees the kingdom's prisoners) and the kingdom announcement (posted
// to the kingdom's chat); the players worship king and queen once a day.
// A member's reinforcement (TASK_REINFORCE) of a temple its alliance holds joins its garrison.
using System;
using System.Collections.Generic;
using LitJson;
using nornera.proto;

namespace GameServer
{
    public static class Temples
    {
        static JsonData T { get { return Program.Tables; } }

        /// <summary>What the server keeps of a temple besides its map element.</summary>
        public class Hold
        {
            public string Kingdom;
            public int Xy, OccupierUid, FightStart, StateEndTime, Amnesties;
            public readonly Dictionary<int, int> Worship = new Dictionary<int, int>();
            public readonly Dictionary<string, List<int>> Largess = new Dictionary<string, List<int>>();
        }

        static readonly Dictionary<WorldTemple, Hold> holds = new Dictionary<WorldTemple, Hold>();
        static readonly Dictionary<string, string> announcements = new Dictionary<string, string>();
        static Accounts owner;

        public static void Register(Dictionary<MsgId, Action<Session, byte[]>> handlers)
        {
            handlers[MsgId.ID_TEMPLE_INFO] = Info;
            handlers[MsgId.ID_TEMPLE_TROOPS] = TempleTroops;
            handlers[MsgId.ID_GET_KINGDOM_TITLES] = Titles;
            handlers[MsgId.ID_AWARD_TITLE] = Award;
            handlers[MsgId.ID_CANCEL_AWARD_TITLE] = CancelAward;
            handlers[MsgId.ID_LOAD_LARGESS_INFO] = LargessInfos;
            handlers[MsgId.ID_GIVE_LARGESS] = GiveLargess;
            handlers[MsgId.ID_DECREE] = Decree;
            handlers[MsgId.ID_KINGDOM_ANNOUNCE] = Announce;
            handlers[MsgId.ID_GET_KINGDOM_ANNOUNCE] = GetAnnounce;
            handlers[MsgId.ID_WORSHIP] = Worship;
            Program.Ticks.Add(Tick);
        }

        static void Fresh()
        {
            if (owner != Program.Accounts)
            {
                owner = Program.Accounts;
                holds.Clear();
                announcements.Clear();
            }
        }

        /// <summary>The temple's record (its kingdom and cell found on the map).</summary>
        public static Hold Of(WorldTemple t)
        {
            Fresh();
            Hold h;
            if (!holds.TryGetValue(t, out h))
            {
                h = new Hold();
                string kingdom;
                World.Find<WorldTemple>(t.id, out kingdom);
                h.Kingdom = kingdom;
                foreach (KeyValuePair<int, object> e in World.Of(kingdom).Elements)
                {
                    if (e.Value == t) h.Xy = e.Key;
                }
                holds[t] = h;
            }
            return h;
        }

        /// <summary>The kingdom's temple of the tid.</summary>
        public static WorldTemple Temple(string kingdom, string tid)
        {
            foreach (object e in World.Of(kingdom).Elements.Values)
            {
                WorldTemple t = e as WorldTemple;
                if (t != null && t.tid == tid) return t;
            }
            return null;
        }

        static string Id(string table, string key) { return T[table][key].ToString(); }

        static UserVassalTitle TitleOf(Account a, string tid)
        {
            return a.UserListData.userVassalTitles.Find(x => tid == null || x.tid == tid);
        }

        static Account Holder(string kingdom, string tid)
        {
            return World.Cities(kingdom).Find(a => TitleOf(a, tid) != null);
        }

        static void SetTitle(Account a, string tid, MsgId id)
        {
            Changes c = new Changes();
            foreach (UserVassalTitle old in a.UserListData.userVassalTitles) c.Deletes.userVassalTitleIds.Add(old.id);
            a.UserListData.userVassalTitles.Clear();
            if (tid != null)
            {
                UserVassalTitle title = new UserVassalTitle { id = a.NewId(), tid = tid };
                a.UserListData.userVassalTitles.Add(title);
                c.Lists.userVassalTitles.Add(title);
            }
            c.Push(a, id);
        }

        /// <summary>The temple becomes the account's (and its alliance's), protected; the capital's holder is king, the old king's court dissolved.</summary>
        public static void Take(Account a, WorldTemple t, int now)
        {
            Hold h = Of(t);
            t.templeState = WorldTemple.TempleState.STATE_PROTECTED;
            t.commanderUid = a.Uid;
            t.unionId = a.UserData.user.unionId;
            t.unionTag = a.UnionData.union == null ? "" : a.UnionData.union.tag;
            h.OccupierUid = a.Uid;
            h.StateEndTime = 0;
            h.Worship.Clear();
            h.Largess.Clear();
            h.Amnesties = 0;
            if (t.tid == Id("TempleIds", "capitalTempleId"))
            {
                foreach (Account o in World.Cities(h.Kingdom))
                {
                    if (o != a && o.UserListData.userVassalTitles.Count > 0) SetTitle(o, null, MsgId.ID_TEMPLE_INFO);
                }
                SetTitle(a, Id("VassalTitleIds", "kingId"), MsgId.ID_TEMPLE_INFO);
            }
            MapElementNotify n = new MapElementNotify();
            n.worldTemples.Add(t);
            World.Notify(h.Kingdom, n, h.Xy);
        }

        // ---- what the temple screens show ----

        static TempleInfo InfoOf(WorldTemple t)
        {
            Hold h = Of(t);
            JsonData row = T["Temple"][t.tid];
            TempleInfo info = new TempleInfo
            {
                tid = t.tid, kingdom = h.Kingdom, xy = h.Xy, stateEndTime = h.StateEndTime, unionId = t.unionId,
                templeState = t.templeState == WorldTemple.TempleState.STATE_PROTECTED ? TempleInfo.TempleState.STATE_PROTECTED : t.templeState == WorldTemple.TempleState.STATE_NOT_OPEN ? TempleInfo.TempleState.STATE_NOT_OPEN : TempleInfo.TempleState.STATE_FIGHT
            };
            Alliance al = t.unionId == 0 ? null : Alliances.Get(t.unionId);
            if (al != null)
            {
                info.unionTag = al.Union.tag;
                info.unionName = al.Union.name;
                info.unionFlag = al.Union.flag;
                info.unionKingdom = al.Union.kingdom;
            }
            Account king = Program.Accounts.Get(h.OccupierUid);
            if (king != null)
            {
                info.occupierUid = king.Uid;
                info.occupierName = king.UserData.user.name;
                info.occupierLeader = king.UserData.userRole.leader;
                info.occupierUserKingdom = king.UserData.user.kingdom;
                info.occupierKingdom = king.UserData.city.kingdom;
                info.occupierXy = king.UserData.city.xy;
                info.occupierWorship = Count(h, king.Uid);
            }
            Account queen = t.tid == Id("TempleIds", "capitalTempleId") ? Holder(h.Kingdom, Id("VassalTitleIds", "queenId")) : null;
            if (queen != null)
            {
                info.queenUid = queen.Uid;
                info.queenName = queen.UserData.user.name;
                info.queenLeader = queen.UserData.userRole.leader;
                info.queenUserKingdom = queen.UserData.user.kingdom;
                info.queenKingdom = queen.UserData.city.kingdom;
                info.queenXy = queen.UserData.city.xy;
                info.queenWorship = Count(h, queen.Uid);
            }
            return info;
        }

        static int Count(Hold h, int uid)
        {
            int n;
            return h.Worship.TryGetValue(uid, out n) ? n : 0;
        }

        static void Info(Session s, byte[] body)
        {
            TempleInfoReq req = Program.Parse<TempleInfoReq>(body);
            string kingdom;
            WorldTemple t = World.Find<WorldTemple>(req.tempId, out kingdom);
            s.Send(MsgId.ID_TEMPLE_INFO, t == null ? new TempleInfoResp { code = RetCode.FAIL } : new TempleInfoResp { code = RetCode.SUCCESS, templeInfo = InfoOf(t) });
        }

        /// <summary>The troops stationed in the temple (the first one's player commands).</summary>
        public static List<Troops> Garrison(WorldTemple t, out List<Account> owners)
        {
            Hold h = Of(t);
            List<Troops> list = new List<Troops>();
            owners = new List<Account>();
            foreach (Account a in World.Cities(h.Kingdom))
            {
                foreach (Troops r in a.UserListData.troopss)
                {
                    if (r.targetXy == h.Xy && (r.task == Troops.TroopTask.TASK_OCCUPY_TEMPLE || r.task == Troops.TroopTask.TASK_REINFORCE) && r.state == Troops.TroopState.STATE_STAY) { list.Add(r); owners.Add(a); }
                }
            }
            return list;
        }

        static void TempleTroops(Session s, byte[] body)
        {
            TempleTroopsReq req = Program.Parse<TempleTroopsReq>(body);
            string kingdom;
            WorldTemple t = World.Find<WorldTemple>(req.tempId, out kingdom);
            if (t == null)
            {
                s.Send(MsgId.ID_TEMPLE_TROOPS, new TempleTroopsResp { code = RetCode.FAIL });
                return;
            }
            Hold h = Of(t);
            TempleTroopsResp resp = new TempleTroopsResp { code = RetCode.SUCCESS, tid = t.tid, kingdom = h.Kingdom, xy = h.Xy, maxPlayerNum = (int)Things.Num(T["Constants"], "rallyPlayerNum") };
            Account commander = Program.Accounts.Get(t.commanderUid);
            if (commander != null)
            {
                resp.commanderUid = commander.Uid;
                resp.commanderName = commander.UserData.user.name;
                resp.commanderLeader = commander.UserData.userRole.leader;
                resp.commanderLockedFigure = commander.UserData.userRole.lockedFigure;
                resp.maxTroopsNum = Rally.Capacity(commander);
            }
            List<Account> owners;
            List<Troops> garrison = Garrison(t, out owners);
            for (int i = 0; i < garrison.Count; i++)
            {
                resp.troopsDatas.Add(Rally.Data(owners[i], garrison[i]));
            }
            s.Send(MsgId.ID_TEMPLE_TROOPS, resp);
        }

        // ---- titles ----

        static void Titles(Session s, byte[] body)
        {
            GetKingdomTitlesReq req = Program.Parse<GetKingdomTitlesReq>(body);
            GetKingdomTitlesResp resp = new GetKingdomTitlesResp { code = RetCode.SUCCESS };
            foreach (Account a in World.Cities(string.IsNullOrEmpty(req.kingdom) ? s.Account.UserData.city.kingdom : req.kingdom))
            {
                foreach (UserVassalTitle v in a.UserListData.userVassalTitles)
                {
                    resp.kingdomTitlesDatas.Add(new KingdomTitlesData { tid = v.tid, uid = a.Uid, userName = a.UserData.user.name, unionTag = a.UnionData.union == null ? "" : a.UnionData.union.tag, leader = a.UserData.userRole.leader, lockedFigure = a.UserData.userRole.lockedFigure });
                }
            }
            s.Send(MsgId.ID_GET_KINGDOM_TITLES, resp);
        }

        static bool Royal(Account a)
        {
            return TitleOf(a, Id("VassalTitleIds", "kingId")) != null || TitleOf(a, Id("VassalTitleIds", "queenId")) != null;
        }

        static void Refuse(Session s, MsgId id, RetCode code)
        {
            Console.WriteLine("   " + id + " refused: " + code);
            s.Send(id, new CommonResp { code = code });
        }

        /// <summary>4352: the king or queen gives a free title of the VassalTitle table (not the king's) to a player of the kingdom without one.</summary>
        static void Award(Session s, byte[] body)
        {
            AwardTitleReq req = Program.Parse<AwardTitleReq>(body);
            Account a = s.Account, target = Program.Accounts.Get(req.targetUid);
            string kingdom = a.UserData.city.kingdom;
            RetCode code = RetCode.SUCCESS;
            if (!Royal(a)) code = RetCode.AWARD_INSUFFICIENT_PRIVILEGE;
            else if (!T["VassalTitle"].ContainsKey(req.tid ?? "") || req.tid == Id("VassalTitleIds", "kingId")) code = RetCode.FAIL;
            else if (target == null || World.Key(target.UserData.city.kingdom) != World.Key(kingdom)) code = RetCode.USER_NOT_EXIST;
            else if (Holder(kingdom, req.tid) != null) code = req.tid == Id("VassalTitleIds", "queenId") ? RetCode.QUEEN_AWARDED : RetCode.FAIL;
            else if (TitleOf(target, null) != null) code = RetCode.TARGET_ALREADY_AWARDED;
            if (code != RetCode.SUCCESS)
            {
                Refuse(s, MsgId.ID_AWARD_TITLE, code);
                return;
            }
            SetTitle(target, req.tid, MsgId.ID_AWARD_TITLE);
            s.Send(MsgId.ID_AWARD_TITLE, new CommonResp { code = RetCode.SUCCESS });
        }

        /// <summary>4353: the king or queen takes a player's title back (never the king's).</summary>
        static void CancelAward(Session s, byte[] body)
        {
            CancelAwardTitleReq req = Program.Parse<CancelAwardTitleReq>(body);
            Account a = s.Account, target = Program.Accounts.Get(req.targetUid);
            UserVassalTitle title = target == null ? null : TitleOf(target, null);
            RetCode code = !Royal(a) ? RetCode.AWARD_INSUFFICIENT_PRIVILEGE : title == null || title.tid == Id("VassalTitleIds", "kingId") || World.Key(target.UserData.city.kingdom) != World.Key(a.UserData.city.kingdom) ? RetCode.FAIL : RetCode.SUCCESS;
            if (code != RetCode.SUCCESS)
            {
                Refuse(s, MsgId.ID_CANCEL_AWARD_TITLE, code);
                return;
            }
            SetTitle(target, null, MsgId.ID_CANCEL_AWARD_TITLE);
            s.Send(MsgId.ID_CANCEL_AWARD_TITLE, new CommonResp { code = RetCode.SUCCESS });
        }

        // ---- the king's powers (while the capital temple is protected) ----

        /// <summary>The capital temple of the king's kingdom when the account is its king and it is protected.</summary>
        static RetCode King(Account a, out Hold h)
        {
            WorldTemple t = Temple(a.UserData.city.kingdom, Id("TempleIds", "capitalTempleId"));
            h = t == null ? null : Of(t);
            if (TitleOf(a, Id("VassalTitleIds", "kingId")) == null) return RetCode.AWARD_INSUFFICIENT_PRIVILEGE;
            if (t == null || t.templeState != WorldTemple.TempleState.STATE_PROTECTED || h.OccupierUid != a.Uid) return RetCode.TEMPLE_IS_NOT_OCCUPIED;
            return RetCode.SUCCESS;
        }

        static void LargessInfos(Session s, byte[] body)
        {
            LoadLargessInfoReq req = Program.Parse<LoadLargessInfoReq>(body);
            WorldTemple t = Temple(string.IsNullOrEmpty(req.kingdom) ? s.Account.UserData.city.kingdom : req.kingdom, Id("TempleIds", "capitalTempleId"));
            LoadLargessInfoResp resp = new LoadLargessInfoResp { code = RetCode.SUCCESS };
            if (t != null)
            {
                foreach (KeyValuePair<string, List<int>> kv in Of(t).Largess)
                {
                    LargessInfo info = new LargessInfo { gid = kv.Key };
                    foreach (int uid in kv.Value)
                    {
                        Account o = Program.Accounts.Get(uid);
                        if (o != null) info.simpleUserInfos.Add(Users.Info(o));
                    }
                    resp.largessInfos.Add(info);
                }
            }
            s.Send(MsgId.ID_LOAD_LARGESS_INFO, resp);
        }

        /// <summary>4357: the king gives one of the LargessGoods (up to its number in his reign, once a player) to a player of the kingdom.</summary>
        static void GiveLargess(Session s, byte[] body)
        {
            GiveLargessReq req = Program.Parse<GiveLargessReq>(body);
            Account a = s.Account, target = Program.Accounts.Get(req.targetUid);
            Hold h;
            RetCode code = King(a, out h);
            List<int> given = null;
            if (code == RetCode.SUCCESS)
            {
                if (!h.Largess.TryGetValue(req.gid ?? "", out given)) given = new List<int>();
                if (!T["LargessGoods"].ContainsKey(req.gid ?? "") || given.Count >= (int)Things.Num(T["LargessGoods"][req.gid], "number")) code = RetCode.FAIL;
                else if (target == null || World.Key(target.UserData.city.kingdom) != World.Key(h.Kingdom)) code = RetCode.USER_NOT_EXIST;
                else if (given.Contains(target.Uid)) code = RetCode.GIVEN_LARGESS;
            }
            if (code != RetCode.SUCCESS)
            {
                Refuse(s, MsgId.ID_GIVE_LARGESS, code);
                return;
            }
            given.Add(target.Uid);
            h.Largess[req.gid] = given;
            Changes c = new Changes();
            Things.Give(target, req.gid, 1, c);
            if (target == a) s.Reply(MsgId.ID_GIVE_LARGESS, new CommonResp(), c);
            else
            {
                c.Push(target, MsgId.ID_GIVE_LARGESS);
                s.Send(MsgId.ID_GIVE_LARGESS, new CommonResp { code = RetCode.SUCCESS });
            }
        }

        /// <summary>4356: a decree for its diamonds: a kingdom buff for lastTime hours to every city of the kingdom (again after coolDown hours), or the amnesty.</summary>
        static void Decree(Session s, byte[] body)
        {
            DecreeReq req = Program.Parse<DecreeReq>(body);
            Account a = s.Account;
            Hold h;
            RetCode code = King(a, out h);
            int now = Program.Now();
            JsonData row = code == RetCode.SUCCESS && T["TempleDecree"].ContainsKey(req.did ?? "") ? T["TempleDecree"][req.did] : null;
            bool amnesty = req.did == Id("TempleDecreeIds", "amnestyId");
            KingdomBuff last = a.CustomListData.kingdomBuffs.Find(b => b.hashId == req.did);
            if (code == RetCode.SUCCESS && row == null) code = RetCode.FAIL;
            else if (code == RetCode.SUCCESS && amnesty && h.Amnesties > 0) code = RetCode.HAS_AMNESTIED;
            else if (code == RetCode.SUCCESS && last != null && last.startTime + (int)(Things.Num(row, "coolDown") * 3600) > now) code = RetCode.DEGREE_COOLING_DOWN;
            Changes c = new Changes();
            if (code == RetCode.SUCCESS && !Things.Take(a, Id("ResourceIds", "diamondId"), (long)Things.Num(row, "needDiamond"), c)) code = RetCode.DIAMOND_SHORTAGE;
            if (code != RetCode.SUCCESS)
            {
                Refuse(s, MsgId.ID_DECREE, code);
                return;
            }
            if (amnesty)
            {
                h.Amnesties++;
                foreach (Account captor in World.Cities(h.Kingdom))
                {
                    Changes cc = captor == a ? c : new Changes();
                    foreach (Prisoner p in captor.UserListData.prisoners.ToArray()) Prison.Free(captor, p, UserRole.LeaderState.LEADER_STATE_NORMAL, cc, MsgId.ID_DECREE);
                    if (cc != c) cc.Push(captor, MsgId.ID_DECREE);
                }
            }
            else
            {
                foreach (Account o in World.Cities(h.Kingdom))
                {
                    KingdomBuff b = o.CustomListData.kingdomBuffs.Find(x => x.hashId == req.did);
                    if (b == null)
                    {
                        b = new KingdomBuff { id = o.NewId(), kingdom = h.Kingdom, hashId = req.did };
                        o.CustomListData.kingdomBuffs.Add(b);
                    }
                    b.startTime = now;
                    b.endTime = now + (int)(Things.Num(row, "lastTime") * 3600);
                    Changes oc = o == a ? c : new Changes();
                    oc.CustomLists = new CustomListData();
                    oc.CustomLists.kingdomBuffs.Add(b);
                    if (oc != c) oc.Push(o, MsgId.ID_DECREE);
                }
            }
            s.Reply(MsgId.ID_DECREE, new CommonResp(), c);
        }

        /// <summary>4355: the king's announcement to the kingdom (at most maxKingdomAnnouncementLength), posted to its chat.</summary>
        static void Announce(Session s, byte[] body)
        {
            KingdomAnnounceReq req = Program.Parse<KingdomAnnounceReq>(body);
            Account a = s.Account;
            Hold h;
            RetCode code = King(a, out h);
            string text = (req.announcement ?? "").Trim();
            if (code == RetCode.SUCCESS && (text == "" || text.Length > (int)Things.Num(T["Constants"], "maxKingdomAnnouncementLength"))) code = RetCode.FAIL;
            if (code != RetCode.SUCCESS)
            {
                Refuse(s, MsgId.ID_KINGDOM_ANNOUNCE, code);
                return;
            }
            announcements[World.Key(h.Kingdom)] = text;
            s.Send(MsgId.ID_KINGDOM_ANNOUNCE, new CommonResp { code = RetCode.SUCCESS });
            Chat.Post(a, ChatChannel.WORLD, new ChatMessage { chatType = ChatType.KINGDOM_ANNOUNCE, msg = text });
        }

        static void GetAnnounce(Session s, byte[] body)
        {
            GetKingdomAnnounceReq req = Program.Parse<GetKingdomAnnounceReq>(body);
            Fresh();
            string text;
            announcements.TryGetValue(World.Key(string.IsNullOrEmpty(req.kingdom) ? s.Account.UserData.city.kingdom : req.kingdom), out text);
            s.Send(MsgId.ID_GET_KINGDOM_ANNOUNCE, new GetKingdomAnnounceResp { code = RetCode.SUCCESS, announcement = text ?? "" });
        }

        /// <summary>4359: once a day (castle level worshipCastleLimit) a player worships the kingdom's king or queen.</summary>
        static void Worship(Session s, byte[] body)
        {
            WorshipReq req = Program.Parse<WorshipReq>(body);
            Account a = s.Account, target = Program.Accounts.Get(req.targetUid);
            WorldTemple t = Temple(a.UserData.city.kingdom, Id("TempleIds", "capitalTempleId"));
            string today = DateTimeOffset.FromUnixTimeSeconds(Program.Now()).UtcDateTime.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
            DailyLog log = a.UserData.dailyLog;
            int castle = 0;
            foreach (Building b in a.UserListData.buildings) if (b.bid == Id("BuildingIds", "castleId")) castle = Math.Max(castle, b.level);
            RetCode code = RetCode.SUCCESS;
            if (t == null || t.templeState != WorldTemple.TempleState.STATE_PROTECTED) code = RetCode.TEMPLE_IS_NOT_OCCUPIED;
            else if (target == null || !Royal(target) || World.Key(target.UserData.city.kingdom) != World.Key(a.UserData.city.kingdom)) code = RetCode.USER_NOT_EXIST;
            else if (castle < (int)Things.Num(T["Constants"], "worshipCastleLimit") || log.recordDay == today && log.worship) code = RetCode.FAIL;
            if (code != RetCode.SUCCESS)
            {
                Refuse(s, MsgId.ID_WORSHIP, code);
                return;
            }
            if (log.recordDay != today) log.nobilityReward = false;
            log.recordDay = today;
            log.worship = true;
            Hold h = Of(t);
            h.Worship[target.Uid] = Count(h, target.Uid) + 1;
            Changes c = new Changes();
            c.User.dailyLog = log;
            s.Reply(MsgId.ID_WORSHIP, new CommonResp(), c);
        }

        // ---- occupation by march ----

        static bool Ours(Account a, Account b)
        {
            return a == b || a.UserData.user.unionId != 0 && a.UserData.user.unionId == b.UserData.user.unionId;
        }

        /// <summary>The troop reaches the temple: beside its own side's troops it stays; else it fights the stationed troops
        /// one by one (battle reports to both); when none is left it stays, its side holding the temple from now.</summary>
        public static bool Arrive(Account a, Troops t, WorldTemple temple, int now, Changes c)
        {
            if (temple == null || temple.templeState == WorldTemple.TempleState.STATE_NOT_OPEN) return false;
            Hold h = Of(temple);
            List<Account> owners;
            List<Troops> garrison = Garrison(temple, out owners);
            if (garrison.Count > 0 && Ours(a, owners[0]))
            {
                Stay(a, t, now, c);
                return true;
            }
            for (int i = 0; i < garrison.Count; i++)
            {
                if (!Fight(a, t, owners[i], garrison[i], h, now, c)) return false;
            }
            Stay(a, t, now, c);
            if (temple.templeState != WorldTemple.TempleState.STATE_FIGHT || h.FightStart == 0) h.FightStart = now;
            temple.templeState = WorldTemple.TempleState.STATE_FIGHT;
            temple.commanderUid = a.Uid;
            temple.unionId = a.UserData.user.unionId;
            temple.unionTag = a.UnionData.union == null ? "" : a.UnionData.union.tag;
            JsonData stage = null;
            foreach (JsonData row in T["TempleOccupationTime"][temple.tid])
            {
                if (Things.Num(row, "battleDuration") * 3600 <= now - h.FightStart) stage = row;
            }
            h.StateEndTime = now + (int)(stage == null ? 0 : Things.Num(stage, "occupationTime") * 60);
            MapElementNotify n = new MapElementNotify();
            n.worldTemples.Add(temple);
            World.Notify(h.Kingdom, n, h.Xy);
            return true;
        }

        /// <summary>A reinforcement goes to a temple that the sender's alliance holds.</summary>
        public static RetCode CanReinforce(Account a, WorldTemple temple)
        {
            return a.UserData.user.unionId != 0 && temple.unionId == a.UserData.user.unionId ? RetCode.SUCCESS : RetCode.TROOPS_TARGET_CHANGE;
        }

        /// <summary>The reinforcement reaches the temple: while its alliance holds it, the troop joins the garrison (else it goes home).</summary>
        public static bool Reinforce(Account a, Troops t, WorldTemple temple, int now, Changes c)
        {
            if (CanReinforce(a, temple) != RetCode.SUCCESS) return false;
            Stay(a, t, now, c);
            return true;
        }

        static void Stay(Account a, Troops t, int now, Changes c)
        {
            t.state = Troops.TroopState.STATE_STAY;
            t.startTime = now;
            t.endTime = t.originalEndTime = now;
            c.Lists.troopss.Add(t);
            c.Push(a, MsgId.ID_TROOPS_NOTIFY);
            Marches.Show(a, t, false);
        }

        /// <summary>The troop against one stationed troop: both keep their survivors (the beaten one goes home); true when the attacker won.</summary>
        static bool Fight(Account a, Troops t, Account d, Troops g, Hold h, int now, Changes c)
        {
            BattleSide atk = Fights.Side(a, t), def = Fights.Side(d, g);
            RoundBattleResultData round = Battle.Fight(atk, def, now);
            t.battleStartTime = now;
            Changes dc = new Changes();
            BattleReport report = new BattleReport { win = round.warResult, happenKingdom = h.Kingdom, happenXy = h.Xy, resource = new ReliefResource() };
            report.attack = new BSide { hero = Fights.Hero(a, t.heroId) };
            report.attack.players.Add(new BPlayer { uid = a.Uid, name = a.UserData.user.name, troopId = t.id });
            report.attack.players[0].playerSoldiers.AddRange(Fights.Losses(a, t, atk, c));
            report.defence = new BSide { hero = Fights.Hero(d, g.heroId) };
            report.defence.players.Add(new BPlayer { uid = d.Uid, name = d.UserData.user.name, troopId = g.id });
            report.defence.players[0].playerSoldiers.AddRange(Fights.Losses(d, g, def, dc));
            Users.CountBattle(atk, def, round.warResult);
            dc.Lists.troopss.Add(g);
            if (round.warResult) Marches.Return(d, g, now, dc);
            else dc.Push(d, MsgId.ID_TROOPS_NOTIFY);
            Mails.Report(a, Id("ReportIds", "battleAttackerReportId"), d.UserData.user.name, d.UserData.user.name, report, round);
            Mails.Report(d, Id("ReportIds", "battleDefenderReportId"), a.UserData.user.name, a.UserData.user.name, report, round);
            Fights.ShowBattle(a, t, h.Kingdom);
            return round.warResult;
        }

        /// <summary>A stationed troop is recalled: with its side's last troop gone the fight's count stops.</summary>
        public static void Leave(Account a, Troops t)
        {
            if (t.task != Troops.TroopTask.TASK_OCCUPY_TEMPLE && t.task != Troops.TroopTask.TASK_REINFORCE) return;
            WorldTemple temple = World.At(Marches.TripOf(t).Kingdom, t.targetXy) as WorldTemple;
            if (temple == null || temple.templeState != WorldTemple.TempleState.STATE_FIGHT) return;
            List<Account> owners;
            if (Garrison(temple, out owners).Exists(g => g != t)) return;
            Hold h = Of(temple);
            h.StateEndTime = 0;
            temple.commanderUid = h.OccupierUid;
            MapElementNotify n = new MapElementNotify();
            n.worldTemples.Add(temple);
            World.Notify(h.Kingdom, n, h.Xy);
        }

        /// <summary>A side that has held a temple for its stage's occupation time takes it (its commander, else its first stationed troop's player).</summary>
        static void Tick(int now)
        {
            Fresh();
            foreach (KeyValuePair<WorldTemple, Hold> e in new List<KeyValuePair<WorldTemple, Hold>>(holds))
            {
                if (e.Key.templeState != WorldTemple.TempleState.STATE_FIGHT || e.Value.StateEndTime == 0 || e.Value.StateEndTime > now) continue;
                List<Account> owners;
                if (Garrison(e.Key, out owners).Count > 0) Take(owners.Find(o => o.Uid == e.Key.commanderUid) ?? owners[0], e.Key, now);
            }
        }
    }
}
