// Stand-in for the game server: what alliance members do for each other. Help: a member's building
// upgrade or research is posted (1600); each other member's help (1601) takes Constants.unionHelpTime seconds
// off its timer, up to maxHelpNumber helpers (Constants.unionHelpNumber with the unionHelp buff), pays the helper
// Constants.unionHelpUnionCoins alliance coins (up to unionHelpUnionCoinsLimit a day) and pushes 1602 to the asker.
// The daily task (UnionDaily, drawn once a day by 1618) counts donations and helps; done, it adds its vortexPoint
// and bigGiftKeyEnergy; a full key (Constants.unionBigGiftKeyEnergy) gives every member the big gift's UnionGift.
// Gifts open (1574) into their awardPack (TreasurePack rows by weight), adding giftExp (UnionGiftLevel) and key energy.
// Technology: resource or diamond donations (1576; times recovering every donationRecoverTime, diamonds rising by
// donationIncreaseDiamond as UnionCommon.DonateNeedDiamond prices them; a crit drawn from Constants'
// donationCritRatios/Weights) add points; research (1587) runs the level's time; 1589 ranks the donors.
// Diplomacy boards (1570-1572); relic goods (BarbarianGoods: identify, open, speed up, delete).
using System;
using System.Collections.Generic;
using LitJson;
using nornera.proto;

namespace GameServer
{
    public static class AllianceHelp
    {
        static readonly Random random = new Random();

        static JsonData T { get { return Program.Tables; } }

        static int Const(string key)
        {
            return (int)Things.Num(T["Constants"], key);
        }

        public static void Register(Dictionary<MsgId, Action<Session, byte[]>> handlers)
        {
            handlers[MsgId.ID_ASK_UNION_HELP] = Ask;
            handlers[MsgId.ID_DO_UNION_HELP] = Help;
            handlers[MsgId.ID_OPEN_UNION_GIFT] = OpenGift;
            handlers[MsgId.ID_DELETE_UNION_GIFT] = DeleteGift;
            handlers[MsgId.ID_DONATE_UNION_TECHNOLOGY] = Donate;
            handlers[MsgId.ID_RESET_DONATION_TIMES] = ResetDonationTimes;
            handlers[MsgId.ID_RECOMMEND_UNION_TECHNOLOGY] = Recommend;
            handlers[MsgId.ID_CANCEL_RECOMMEND_UNION_TECHNOLOGY] = CancelRecommend;
            handlers[MsgId.ID_RESEARCH_UNION_TECHNOLOGY] = Research;
            handlers[MsgId.ID_LOAD_DONATION_RANK] = DonationRank;
            handlers[MsgId.ID_REFRESH_UNION_DAILY] = RefreshDaily;
            handlers[MsgId.ID_LOAD_UNION_DIPLOMACY] = LoadDiplomacy;
            handlers[MsgId.ID_WRITE_UNION_DIPLOMACY] = WriteDiplomacy;
            handlers[MsgId.ID_DELETE_UNION_DIPLOMACY] = DeleteDiplomacy;
            handlers[MsgId.ID_START_IDENTIFY_BARBARIAN_GOODS] = Identify;
            handlers[MsgId.ID_OPEN_BARBARIAN_GOODS] = OpenRelic;
            handlers[MsgId.ID_SPEED_UP_BARBARIAN_GOODS] = SpeedUpRelic;
            handlers[MsgId.ID_DELETE_BARBARIAN_GOODS] = DeleteRelic;
            Program.Ticks.Add(Tick);
        }

        static void Fail(Session s, MsgId id, RetCode code)
        {
            s.Send(id, new CommonResp { code = code });
        }

        static string Today()
        {
            return DateTime.UtcNow.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
        }

        // ---- help ----

        /// <summary>The queue a help names: the building being upgraded or the research running, with its timer's fields.</summary>
        class Queue
        {
            public Building Building;
            public Technology Technology;

            public bool Running
            {
                get
                {
                    return Building != null ? Building.state == Building.BuildingState.STATE_UPGRADING
                        : Technology != null && Technology.state == Technology.TechnologyState.STATE_UPGRADING;
                }
            }

            public int EndTime
            {
                get { return Building != null ? Building.stateEndTime : Technology.stateEndTime; }
                set { if (Building != null) Building.stateEndTime = value; else Technology.stateEndTime = value; }
            }

            public int HelpId
            {
                get { return Building != null ? Building.helpId : Technology.helpId; }
                set { if (Building != null) Building.helpId = value; else Technology.helpId = value; }
            }

            public void Changed(Changes c)
            {
                if (Building != null) c.Lists.buildings.Add(Building);
                else c.Lists.technologys.Add(Technology);
            }
        }

        static Queue QueueOf(Account a, bool building, int queueId)
        {
            Queue q = new Queue
            {
                Building = building ? a.UserListData.buildings.Find(b => b.id == queueId) : null,
                Technology = building ? null : a.UserListData.technologys.Find(t => t.id == queueId)
            };
            return q.Building == null && q.Technology == null ? null : q;
        }

        static Queue QueueOf(Account a, UnionHelp h)
        {
            return a == null ? null : QueueOf(a, h.queueType == UnionHelp.QueueType.QUEUE_TYPE_BUILDING, h.queueId);
        }

        static int Helpers(UnionHelp h)
        {
            return string.IsNullOrEmpty(h.helpUids) ? 0 : h.helpUids.Split(',').Length;
        }

        /// <summary>The queue of a help leaving the alliance (its asker left) is free to ask again.</summary>
        public static void Unmark(Account a, UnionHelp h, Changes c)
        {
            Queue q = QueueOf(a, h);
            if (q != null && q.HelpId == h.id)
            {
                q.HelpId = 0;
                q.Changed(c);
            }
        }

        /// <summary>1600: a running building upgrade or research posted for help, once per run (UNION_HELP_EXIST).</summary>
        static void Ask(Session s, byte[] body)
        {
            AskUnionHelpReq req = Program.Parse<AskUnionHelpReq>(body);
            Account a = s.Account;
            Alliance al = Alliances.Of(a);
            Queue q = QueueOf(a, req.queueType == AskUnionHelpReq.QueueType.QUEUE_TYPE_BUILDING, req.queueId);
            RetCode code = al == null ? RetCode.USER_HAS_NOT_JOINED_UNION
                : q == null || !q.Running ? RetCode.FAIL
                : q.HelpId != 0 ? RetCode.UNION_HELP_EXIST
                : RetCode.SUCCESS;
            if (code != RetCode.SUCCESS)
            {
                Fail(s, MsgId.ID_ASK_UNION_HELP, code);
                return;
            }
            UnionHelp h = new UnionHelp
            {
                id = al.NewId(), uid = a.Uid, queueType = (UnionHelp.QueueType)(int)req.queueType, queueId = req.queueId,
                hashId = q.Building != null ? q.Building.bid : q.Technology.tid,
                hashDistLevel = (q.Building != null ? q.Building.level : q.Technology.level) + 1, helpUids = "",
                maxHelpNumber = (int)Queues.WithBuff(a, Const("unionHelpNumber"), Queues.BuffId("unionHelpId"))
            };
            al.Lists.unionHelps.Add(h);
            q.HelpId = h.id;
            Changes c = new Changes();
            q.Changed(c);
            Alliances.Tell(al, s, MsgId.ID_ASK_UNION_HELP, new CommonResp { code = RetCode.SUCCESS }, c, x => x.UnionLists = new UnionListData { unionHelps = { h } });
        }

        /// <summary>
        /// 1601: the member helps each listed request of another member it has not helped yet and that has
        /// room: the asker's timer shortens (pushed with 1602), the helper earns coins. A request stays (full
        /// ones no longer listed to helpers) until its queue ends.
        /// </summary>
        static void Help(Session s, byte[] body)
        {
            DoUnionHelpReq req = Program.Parse<DoUnionHelpReq>(body);
            Account a = s.Account;
            Alliance al = Alliances.Of(a);
            if (al == null)
            {
                Fail(s, MsgId.ID_DO_UNION_HELP, RetCode.USER_HAS_NOT_JOINED_UNION);
                return;
            }
            List<UnionHelp> helped = new List<UnionHelp>();
            int now = Program.Now();
            foreach (int id in req.helpIds)
            {
                UnionHelp h = al.Lists.unionHelps.Find(x => x.id == id);
                if (h == null || h.uid == a.Uid || Array.IndexOf(h.helpUids.Split(','), a.Uid.ToString()) >= 0 || Helpers(h) >= h.maxHelpNumber || helped.Contains(h))
                {
                    continue;
                }
                Account asker = Program.Accounts.Get(h.uid);
                Queue q = QueueOf(asker, h);
                if (q == null || !q.Running)
                {
                    continue;
                }
                h.helpUids = h.helpUids == "" ? a.Uid.ToString() : h.helpUids + "," + a.Uid;
                q.EndTime = Math.Max(now, q.EndTime - Const("unionHelpTime"));
                Changes ac = new Changes();
                q.Changed(ac);
                ac.Push(asker, MsgId.ID_DO_UNION_HELP);
                Session asks = Program.SessionOf(asker.Uid);
                if (asks != null)
                {
                    asks.Send(MsgId.ID_UNION_HELP_NOTIFY, new UnionHelpNotify { helperName = a.UserData.user.name });
                }
                helped.Add(h);
            }
            if (helped.Count == 0)
            {
                Fail(s, MsgId.ID_DO_UNION_HELP, RetCode.FAIL);
                return;
            }
            Changes c = new Changes();
            UserHelpLog log = a.UserData.userHelpLog;
            if (log.helpDay != Today())
            {
                log.helpDay = Today();
                log.unionCoins = 0;
            }
            int coins = Math.Max(0, Math.Min(Const("unionHelpUnionCoins") * helped.Count, Const("unionHelpUnionCoinsLimit") - log.unionCoins));
            log.unionCoins += coins;
            c.User.userHelpLog = log;
            Things.Give(a, T["ResourceIds"]["unionCoinsId"].ToString(), coins, c);
            Daily(al, T["UnionDailyIds"]["helpId"].ToString(), helped.Count);
            Alliances.Tell(al, s, MsgId.ID_DO_UNION_HELP, new CommonResp { code = RetCode.SUCCESS }, c, x =>
            {
                x.UnionLists = new UnionListData();
                x.UnionLists.unionHelps.AddRange(helped);
            });
        }

        // ---- daily task and gifts ----

        /// <summary>A new day's task drawn from the UnionDaily rows, its points at 0.</summary>
        public static void NewDay(Alliance al, int now)
        {
            UnionDaily d = al.Data.unionDaily;
            List<string> ids = new List<string>(T["UnionDaily"].Keys);
            d.tid = ids.Count == 0 ? "" : ids[random.Next(ids.Count)];
            d.point = 0;
            d.refreshDay = Today();
        }

        /// <summary>Progress on the alliance's daily task of that id; once it reaches finishPoint, its vortex points and key energy.</summary>
        public static void Daily(Alliance al, string taskId, float amount)
        {
            UnionDaily d = al.Data.unionDaily;
            JsonData row = T["UnionDaily"].ContainsKey(d.tid ?? "") ? T["UnionDaily"][d.tid] : null;
            if (row == null || d.tid != taskId || d.refreshDay != Today() || d.point >= Things.Num(row, "finishPoint"))
            {
                return;
            }
            d.point += amount;
            if (d.point >= Things.Num(row, "finishPoint"))
            {
                d.summonPoint += (int)Things.Num(row, "vortexPoint");
                KeyEnergy(al, (int)Things.Num(row, "bigGiftKeyEnergy"));
            }
            Alliances.PushAll(al, MsgId.ID_REFRESH_UNION_DAILY, x => x.Union = new UnionData { unionDaily = d, unionBigGift = al.Data.unionBigGift });
        }

        /// <summary>Energy for the big gift's key; each full key gives every member the big gift's UnionGift.</summary>
        static void KeyEnergy(Alliance al, int energy)
        {
            UnionBigGift big = al.Data.unionBigGift;
            big.keyEnergy += energy;
            int full = Const("unionBigGiftKeyEnergy");
            JsonData row = T["UnionBigGift"].ContainsKey(big.gid ?? "") ? T["UnionBigGift"][big.gid] : null;
            while (full > 0 && big.keyEnergy >= full && row != null)
            {
                big.keyEnergy -= full;
                GiveGift(al, Things.Str(row, "unionGift"));
            }
        }

        /// <summary>Every member gets one of the UnionGift (up to Constants.maxUnionGiftNumber kept), for unionGiftExpiredTime seconds.</summary>
        public static void GiveGift(Alliance al, string gid)
        {
            int now = Program.Now();
            foreach (Account m in Alliances.MembersOf(al))
            {
                if (m.UserListData.userUnionGifts.Count >= Const("maxUnionGiftNumber"))
                {
                    continue;
                }
                UserUnionGift g = new UserUnionGift { id = m.NewId(), gid = gid, expiredTime = now + Const("unionGiftExpiredTime") };
                m.UserListData.userUnionGifts.Add(g);
                Changes c = new Changes();
                c.Lists.userUnionGifts.Add(g);
                c.Push(m, MsgId.ID_OPEN_UNION_GIFT);
            }
        }

        /// <summary>1618: the day's task when the day changed (no change otherwise).</summary>
        static void RefreshDaily(Session s, byte[] body)
        {
            Alliance al = Alliances.Of(s.Account);
            if (al == null)
            {
                Fail(s, MsgId.ID_REFRESH_UNION_DAILY, RetCode.USER_HAS_NOT_JOINED_UNION);
                return;
            }
            if (al.Data.unionDaily.refreshDay == Today())
            {
                s.Reply(MsgId.ID_REFRESH_UNION_DAILY, new CommonResp { code = RetCode.SUCCESS });
                return;
            }
            NewDay(al, Program.Now());
            Alliances.Tell(al, s, MsgId.ID_REFRESH_UNION_DAILY, new CommonResp { code = RetCode.SUCCESS }, null, x => x.Union = new UnionData { unionDaily = al.Data.unionDaily });
        }

        /// <summary>
        /// 1574: the gift (or every unopened, unexpired one) opened: one thing of each group of its awardPack, the
        /// alliance's gift exp (level by UnionGiftLevel) and the big gift's key energy.
        /// </summary>
        static void OpenGift(Session s, byte[] body)
        {
            OpenUnionGiftReq req = Program.Parse<OpenUnionGiftReq>(body);
            Account a = s.Account;
            Alliance al = Alliances.Of(a);
            int now = Program.Now();
            List<UserUnionGift> gifts = a.UserListData.userUnionGifts.FindAll(g => string.IsNullOrEmpty(g.thingId) && g.expiredTime > now && (req.openAll || g.id == req.giftId));
            if (al == null || gifts.Count == 0)
            {
                s.Send(MsgId.ID_OPEN_UNION_GIFT, new OpenUnionGiftResp { code = al == null ? RetCode.USER_HAS_NOT_JOINED_UNION : RetCode.FAIL });
                return;
            }
            Changes c = new Changes();
            OpenUnionGiftResp resp = new OpenUnionGiftResp { code = RetCode.SUCCESS };
            foreach (UserUnionGift g in gifts)
            {
                JsonData row = T["UnionGift"].ContainsKey(g.gid) ? T["UnionGift"][g.gid] : null;
                string pack = Things.Str(row, "awardPack");
                List<ThingInfo> things = T["TreasurePack"].ContainsKey(pack) ? GoodsShop.OpenPack(T["TreasurePack"][pack]) : new List<ThingInfo>();
                foreach (ThingInfo t in things)
                {
                    Things.Give(a, t.tid, t.number, c);
                    resp.things.Add(t);
                }
                g.thingId = things.Count > 0 ? things[0].tid : pack;
                g.thingNumber = things.Count > 0 ? (int)things[0].number : 0;
                c.Lists.userUnionGifts.Add(g);
                resp.keyEnergy += (int)Things.Num(row, "keyEnergy");
                resp.giftExp += (int)Things.Num(row, "giftExp");
            }
            Union u = al.Union;
            u.giftExp += resp.giftExp;
            JsonData levels = T["UnionGiftLevel"];
            while (u.giftLevel + 1 < levels.Count && u.giftExp >= Things.Num(levels[u.giftLevel], "exp"))
            {
                u.giftLevel++;
            }
            KeyEnergy(al, resp.keyEnergy);
            Alliances.Tell(al, s, MsgId.ID_OPEN_UNION_GIFT, resp, c, x => x.Union = new UnionData { union = u, unionBigGift = al.Data.unionBigGift });
        }

        /// <summary>1575: an opened or expired gift deleted (deleteAll: every one of them).</summary>
        static void DeleteGift(Session s, byte[] body)
        {
            DeleteUnionGiftReq req = Program.Parse<DeleteUnionGiftReq>(body);
            Account a = s.Account;
            int now = Program.Now();
            List<UserUnionGift> gone = a.UserListData.userUnionGifts.FindAll(g => (req.deleteAll || g.id == req.giftId) && (!string.IsNullOrEmpty(g.thingId) || g.expiredTime <= now));
            if (gone.Count == 0)
            {
                Fail(s, MsgId.ID_DELETE_UNION_GIFT, RetCode.FAIL);
                return;
            }
            Changes c = new Changes();
            foreach (UserUnionGift g in gone)
            {
                a.UserListData.userUnionGifts.Remove(g);
                c.Deletes.userUnionGiftIds.Add(g.id);
            }
            s.Reply(MsgId.ID_DELETE_UNION_GIFT, new CommonResp { code = RetCode.SUCCESS }, c);
        }

        // ---- technology and donation ----

        static JsonData Levels(string tid)
        {
            return T["UnionTechnologyUpgrade"].ContainsKey(tid ?? "") ? T["UnionTechnologyUpgrade"][tid] : null;
        }

        /// <summary>The alliance's entry of the technology, made at level 0 when first needed.</summary>
        static UnionTechnology Tech(Alliance al, string tid)
        {
            UnionTechnology t = al.Lists.unionTechnologys.Find(x => x.tid == tid);
            if (t == null)
            {
                t = new UnionTechnology { id = al.NewId(), tid = tid, recommend = Things.Num(T["UnionTechnology"][tid], "defaultRecommend") > 0 };
                al.Lists.unionTechnologys.Add(t);
            }
            return t;
        }

        /// <summary>Resource donations left as UnionCommon.DonateLeftResourceTimes counts them.</summary>
        static int TimesLeft(UserDonationLog log, int now, out int periods)
        {
            periods = (now - log.donationStartTime) / Math.Max(1, Const("donationRecoverTime"));
            return Math.Min(log.donationTimes + periods, Const("donationResourceTimes"));
        }

        /// <summary>UnionCommon.DonateNeedDiamond: the day's diamond donations priced up to maxDonationDiamond.</summary>
        static int DiamondPrice(UserDonationLog log)
        {
            int times = log.diamondDonationDay == Today() ? log.diamondDonationTimes : 0;
            return Math.Min(Const("donationInitialDiamond") + times * Const("donationIncreaseDiamond"), Const("maxDonationDiamond"));
        }

        /// <summary>A crit ratio drawn over Constants.donationCritWeights (1 when none).</summary>
        static int Crit()
        {
            string[] ratios = Things.Str(T["Constants"], "donationCritRatios").Split(',');
            string[] weights = Things.Str(T["Constants"], "donationCritWeights").Split(',');
            int total = 0;
            foreach (string w in weights) total += w.Trim() == "" ? 0 : int.Parse(w);
            int roll = total > 0 ? random.Next(total) : 0;
            for (int i = 0; i < ratios.Length && i < weights.Length && total > 0; i++)
            {
                roll -= int.Parse(weights[i]);
                if (roll < 0) return int.Parse(ratios[i]);
            }
            return 1;
        }

        /// <summary>
        /// 1576: a donation to the technology's next level: its resourceNumber of resourceId (one of the
        /// recovering times) or the day's diamond price; donationPoint times the crit to the technology (up to
        /// the next level's upgradeNeedPoint), to the donor's ranks, and donationUnionCoins times the crit in coins.
        /// </summary>
        static void Donate(Session s, byte[] body)
        {
            DonateUnionTechnologyReq req = Program.Parse<DonateUnionTechnologyReq>(body);
            Account a = s.Account;
            Alliance al = Alliances.Of(a);
            JsonData levels = Levels(req.tid);
            UnionTechnology t = al == null || levels == null ? null : al.Lists.unionTechnologys.Find(x => x.tid == req.tid);
            int level = t == null ? 0 : t.level;
            JsonData next = levels != null && level < levels.Count ? levels[level] : null;
            UserDonationLog log = a.UserData.userDonationLog;
            int now = Program.Now(), periods;
            int left = TimesLeft(log, now, out periods);
            string diamond = T["ResourceIds"]["diamondId"].ToString();
            RetCode code = al == null ? RetCode.USER_HAS_NOT_JOINED_UNION
                : next == null ? RetCode.UNION_TECHNOLOGY_POINT_FULL
                : t != null && (t.state == UnionTechnology.StateType.STATE_UPGRADING || t.point >= Things.Num(next, "upgradeNeedPoint")) ? RetCode.UNION_TECHNOLOGY_POINT_FULL
                : req.useDiamond ? Things.Short(a, diamond, DiamondPrice(log))
                : left <= 0 ? RetCode.FAIL
                : Things.Short(a, Things.Str(next, "resourceId"), (long)Things.Num(next, "resourceNumber"));
            if (code != RetCode.SUCCESS)
            {
                s.Send(MsgId.ID_DONATE_UNION_TECHNOLOGY, new DonateUnionTechnologyResp { code = code });
                return;
            }
            Changes c = new Changes();
            if (req.useDiamond)
            {
                Things.Take(a, diamond, DiamondPrice(log), c);
                log.diamondDonationTimes = log.diamondDonationDay == Today() ? log.diamondDonationTimes + 1 : 1;
                log.diamondDonationDay = Today();
            }
            else
            {
                Things.Take(a, Things.Str(next, "resourceId"), (long)Things.Num(next, "resourceNumber"), c);
                log.donationStartTime = left >= Const("donationResourceTimes") ? now : log.donationStartTime + periods * Const("donationRecoverTime");
                log.donationTimes = left - 1;
            }
            c.User.userDonationLog = log;
            int crit = Crit();
            int points = (int)Things.Num(next, "donationPoint") * crit;
            t = Tech(al, req.tid);
            t.point = (int)Math.Min(t.point + points, Things.Num(next, "upgradeNeedPoint"));
            Things.Give(a, T["ResourceIds"]["unionCoinsId"].ToString(), Const("donationUnionCoins") * crit, c);
            AddDonation(al, a.Uid, points);
            Daily(al, T["UnionDailyIds"]["donateId"].ToString(), 1);
            UnionTechnology done = t;
            Alliances.Tell(al, s, MsgId.ID_DONATE_UNION_TECHNOLOGY, new DonateUnionTechnologyResp { code = RetCode.SUCCESS, critRatio = crit }, c, x => x.UnionLists = new UnionListData { unionTechnologys = { done } });
        }

        static void AddDonation(Alliance al, int uid, long points)
        {
            long[] p;
            if (!al.Donations.TryGetValue(uid, out p))
            {
                p = new long[5];
                al.Donations[uid] = p;
            }
            long day = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalDays;
            if (p[3] != day) { p[3] = day; p[0] = 0; }
            if (p[4] != day / 7) { p[4] = day / 7; p[1] = 0; }
            p[0] += points;
            p[1] += points;
            p[2] += points;
        }

        /// <summary>1584: the resource donations full again for Constants.donationResetDiamond.</summary>
        static void ResetDonationTimes(Session s, byte[] body)
        {
            Account a = s.Account;
            Changes c = new Changes();
            if (Alliances.Of(a) == null || !Things.Take(a, T["ResourceIds"]["diamondId"].ToString(), Const("donationResetDiamond"), c))
            {
                Fail(s, MsgId.ID_RESET_DONATION_TIMES, Alliances.Of(a) == null ? RetCode.USER_HAS_NOT_JOINED_UNION : RetCode.DIAMOND_SHORTAGE);
                return;
            }
            UserDonationLog log = a.UserData.userDonationLog;
            log.donationTimes = Const("donationResourceTimes");
            log.donationStartTime = Program.Now();
            c.User.userDonationLog = log;
            s.Reply(MsgId.ID_RESET_DONATION_TIMES, new CommonResp { code = RetCode.SUCCESS }, c);
        }

        /// <summary>1585/1586: a technology marked recommended or not (researchUnionTechnology).</summary>
        static void Recommend(Session s, byte[] body)
        {
            string tid = Program.Parse<RecommendUnionTechnologyReq>(body).tid;
            Alliance al = Alliances.Of(s.Account);
            SetRecommend(s, MsgId.ID_RECOMMEND_UNION_TECHNOLOGY, al, al != null && Levels(tid) != null && T["UnionTechnology"].ContainsKey(tid) ? Tech(al, tid) : null, true);
        }

        static void CancelRecommend(Session s, byte[] body)
        {
            int id = Program.Parse<CancelRecommendUnionTechnologyReq>(body).technologyId;
            Alliance al = Alliances.Of(s.Account);
            SetRecommend(s, MsgId.ID_CANCEL_RECOMMEND_UNION_TECHNOLOGY, al, al == null ? null : al.Lists.unionTechnologys.Find(x => x.id == id), false);
        }

        static void SetRecommend(Session s, MsgId id, Alliance al, UnionTechnology t, bool recommend)
        {
            RetCode code = al == null ? RetCode.USER_HAS_NOT_JOINED_UNION
                : !Alliances.Can(s.Account, T["UnionPrivilegeIds"]["researchUnionTechnologyId"].ToString()) ? RetCode.UNION_INSUFFICIENT_PRIVILEGE
                : t == null ? RetCode.TECHNOLOGY_NOT_EXIST
                : RetCode.SUCCESS;
            if (code != RetCode.SUCCESS)
            {
                Fail(s, id, code);
                return;
            }
            t.recommend = recommend;
            Alliances.Tell(al, s, id, new CommonResp { code = RetCode.SUCCESS }, null, x => x.UnionLists = new UnionListData { unionTechnologys = { t } });
        }

        /// <summary>
        /// 1587: research of the next level once its upgradeNeedPoint is donated, one at a time in the alliance
        /// (researchUnionTechnology); it runs the level's time and the tick raises the level.
        /// </summary>
        static void Research(Session s, byte[] body)
        {
            int id = Program.Parse<ResearchUnionTechnologyReq>(body).technologyId;
            Alliance al = Alliances.Of(s.Account);
            UnionTechnology t = al == null ? null : al.Lists.unionTechnologys.Find(x => x.id == id);
            JsonData levels = t == null ? null : Levels(t.tid);
            JsonData next = levels != null && t.level < levels.Count ? levels[t.level] : null;
            RetCode code = al == null ? RetCode.USER_HAS_NOT_JOINED_UNION
                : !Alliances.Can(s.Account, T["UnionPrivilegeIds"]["researchUnionTechnologyId"].ToString()) ? RetCode.UNION_INSUFFICIENT_PRIVILEGE
                : t == null ? RetCode.TECHNOLOGY_NOT_EXIST
                : next == null ? RetCode.UNION_TECHNOLOGY_CANNOT_UPGRADING
                : al.Lists.unionTechnologys.Exists(x => x.state == UnionTechnology.StateType.STATE_UPGRADING) || t.point < Things.Num(next, "upgradeNeedPoint") ? RetCode.UNION_TECHNOLOGY_CANNOT_UPGRADING
                : RetCode.SUCCESS;
            if (code != RetCode.SUCCESS)
            {
                Fail(s, MsgId.ID_RESEARCH_UNION_TECHNOLOGY, code);
                return;
            }
            t.state = UnionTechnology.StateType.STATE_UPGRADING;
            t.stateStartTime = Program.Now();
            t.stateEndTime = t.stateStartTime + (int)Things.Num(next, "time");
            Alliances.Tell(al, s, MsgId.ID_RESEARCH_UNION_TECHNOLOGY, new CommonResp { code = RetCode.SUCCESS }, null, x => x.UnionLists = new UnionListData { unionTechnologys = { t } });
        }

        /// <summary>1589: the members by their donation points of the day, week or all time.</summary>
        static void DonationRank(Session s, byte[] body)
        {
            LoadDonationRankReq.RankType type = Program.Parse<LoadDonationRankReq>(body).rankType;
            Alliance al = Alliances.Of(s.Account);
            LoadDonationRankResp resp = new LoadDonationRankResp { code = al == null ? RetCode.USER_HAS_NOT_JOINED_UNION : RetCode.SUCCESS };
            if (al != null)
            {
                AddDonation(al, s.Account.Uid, 0);
                foreach (Account m in Alliances.MembersOf(al))
                {
                    long[] p;
                    al.Donations.TryGetValue(m.Uid, out p);
                    p = p ?? new long[5];
                    User u = m.UserData.user;
                    long today = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalDays;
                    resp.donationRankUserInfos.Add(new DonationRankUserInfo
                    {
                        leader = m.UserData.userRole.leader, lockedFigure = m.UserData.userRole.lockedFigure, userName = u.name,
                        unionPos = (DonationRankUserInfo.UnionPos)(int)u.unionPos, unionOfficer = (DonationRankUserInfo.UnionOfficer)(int)u.unionOfficer,
                        dayPoint = p[3] == today ? (int)p[0] : 0, weekPoint = p[4] == today / 7 ? (int)p[1] : 0, totalPoint = (int)p[2]
                    });
                }
                Comparison<DonationRankUserInfo> by = type == LoadDonationRankReq.RankType.RANK_TYPE_DAY ? (x, y) => y.dayPoint.CompareTo(x.dayPoint)
                    : type == LoadDonationRankReq.RankType.RANK_TYPE_WEEK ? (Comparison<DonationRankUserInfo>)((x, y) => y.weekPoint.CompareTo(x.weekPoint))
                    : (x, y) => y.totalPoint.CompareTo(x.totalPoint);
                resp.donationRankUserInfos.Sort(by);
            }
            s.Reply(MsgId.ID_LOAD_DONATION_RANK, resp);
        }

        // ---- diplomacy ----

        /// <summary>1570: the messages on an alliance's board (its own when 0).</summary>
        static void LoadDiplomacy(Session s, byte[] body)
        {
            int id = Program.Parse<LoadUnionDiplomacyReq>(body).unionId;
            Alliance al = id != 0 ? Alliances.Get(id) : Alliances.Of(s.Account);
            LoadUnionDiplomacyResp resp = new LoadUnionDiplomacyResp { code = al == null ? RetCode.UNION_NOT_EXIST : RetCode.SUCCESS };
            if (al != null)
            {
                resp.unionDiplomacys.AddRange(al.Diplomacy);
            }
            s.Reply(MsgId.ID_LOAD_UNION_DIPLOMACY, resp);
        }

        /// <summary>1571: a message left on an alliance's board (up to Constants.maxUnionDiplomacyLength).</summary>
        static void WriteDiplomacy(Session s, byte[] body)
        {
            WriteUnionDiplomacyReq req = Program.Parse<WriteUnionDiplomacyReq>(body);
            Account a = s.Account;
            Alliance board = req.unionId != 0 ? Alliances.Get(req.unionId) : Alliances.Of(a);
            Alliance mine = Alliances.Of(a);
            RetCode code = board == null ? RetCode.UNION_NOT_EXIST
                : string.IsNullOrWhiteSpace(req.message) || req.message.Length > Const("maxUnionDiplomacyLength") ? RetCode.NAME_INVALID
                : RetCode.SUCCESS;
            if (code != RetCode.SUCCESS)
            {
                s.Send(MsgId.ID_WRITE_UNION_DIPLOMACY, new WriteUnionDiplomacyResp { code = code });
                return;
            }
            UnionDiplomacy d = new UnionDiplomacy
            {
                id = board.NewId(), unionId = mine == null ? 0 : mine.Union.unionId, uid = a.Uid, userName = a.UserData.user.name,
                leader = a.UserData.userRole.leader, lockedFigure = a.UserData.userRole.lockedFigure, unionTag = mine == null ? "" : mine.Union.tag,
                unionFlag = mine == null ? "" : mine.Union.flag, message = req.message, time = Program.Now()
            };
            board.Diplomacy.Add(d);
            s.Reply(MsgId.ID_WRITE_UNION_DIPLOMACY, new WriteUnionDiplomacyResp { code = RetCode.SUCCESS, unionDiplomacy = d });
        }

        /// <summary>1572: the writer's own message, or any on the own board (deleteDiplomacyMessages).</summary>
        static void DeleteDiplomacy(Session s, byte[] body)
        {
            int id = Program.Parse<DeleteUnionDiplomacyReq>(body).diplomacyId;
            Account a = s.Account;
            Alliance mine = Alliances.Of(a);
            foreach (Alliance al in Alliances.All())
            {
                UnionDiplomacy d = al.Diplomacy.Find(x => x.id == id && (x.uid == a.Uid || (al == mine && Alliances.Can(a, T["UnionPrivilegeIds"]["deleteDiplomacyMessagesId"].ToString()))));
                if (d != null)
                {
                    al.Diplomacy.Remove(d);
                    s.Reply(MsgId.ID_DELETE_UNION_DIPLOMACY, new DeleteUnionDiplomacyResp { code = RetCode.SUCCESS, diplomacyId = id });
                    return;
                }
            }
            s.Send(MsgId.ID_DELETE_UNION_DIPLOMACY, new DeleteUnionDiplomacyResp { code = RetCode.UNION_INSUFFICIENT_PRIVILEGE });
        }

        // ---- relic goods ----

        static BarbarianGoods Relic(Account a, int id)
        {
            return a.UserListData.barbarianGoodss.Find(x => x.id == id);
        }

        /// <summary>1590: a closed relic in an unlocked field starts opening for its BarbarianGoods openTime.</summary>
        static void Identify(Session s, byte[] body)
        {
            Account a = s.Account;
            BarbarianGoods g = Relic(a, Program.Parse<StartIdentifyBarbarianGoodsReq>(body).goodsId);
            int fields = Const("barbarianGoodsInitialField");
            Alliance al = Alliances.Of(a);
            if (al != null)
            {
                fields += (int)Alliances.TechEffect(al, T["UnionTechnologyIds"]["barbarianGoodsFieldId"].ToString());
            }
            if (g == null || g.state != BarbarianGoods.StateType.STATE_CLOSED || a.UserListData.barbarianGoodss.IndexOf(g) >= fields || !T["BarbarianGoods"].ContainsKey(g.gid))
            {
                Fail(s, MsgId.ID_START_IDENTIFY_BARBARIAN_GOODS, RetCode.FAIL);
                return;
            }
            g.state = BarbarianGoods.StateType.STATE_OPENING;
            g.stateEndTime = Program.Now() + (int)Things.Num(T["BarbarianGoods"][g.gid], "openTime");
            Changes c = new Changes();
            c.Lists.barbarianGoodss.Add(g);
            s.Reply(MsgId.ID_START_IDENTIFY_BARBARIAN_GOODS, new CommonResp { code = RetCode.SUCCESS }, c);
        }

        /// <summary>The opened relic's awardPack given and the relic gone.</summary>
        static List<ThingInfo> Open(Account a, BarbarianGoods g, Changes c)
        {
            string pack = Things.Str(T["BarbarianGoods"][g.gid], "awardPack");
            List<ThingInfo> things = T["TreasurePack"].ContainsKey(pack) ? GoodsShop.OpenPack(T["TreasurePack"][pack]) : new List<ThingInfo>();
            things.ForEach(t => Things.Give(a, t.tid, t.number, c));
            a.UserListData.barbarianGoodss.Remove(g);
            c.Deletes.barbarianGoodsIds.Add(g.id);
            return things;
        }

        /// <summary>1591: a relic whose opening time is up opened.</summary>
        static void OpenRelic(Session s, byte[] body)
        {
            Account a = s.Account;
            BarbarianGoods g = Relic(a, Program.Parse<OpenBarbarianGoodsReq>(body).goodsId);
            if (g == null || g.state != BarbarianGoods.StateType.STATE_OPENING || g.stateEndTime > Program.Now())
            {
                s.Send(MsgId.ID_OPEN_BARBARIAN_GOODS, new ThingsResp { code = RetCode.FAIL });
                return;
            }
            Changes c = new Changes();
            ThingsResp resp = new ThingsResp { code = RetCode.SUCCESS };
            resp.things.AddRange(Open(a, g, c));
            s.Reply(MsgId.ID_OPEN_BARBARIAN_GOODS, resp, c);
        }

        /// <summary>
        /// 1592: acceleratedNumber accelerator goods (GoodsIds.acceleratedGoodsId, effectValue seconds each) on an
        /// opening relic, bought at the Shop row's price first for buyAndUse; a relic then due opens at once.
        /// </summary>
        static void SpeedUpRelic(Session s, byte[] body)
        {
            SpeedUpBarbarianGoodsReq req = Program.Parse<SpeedUpBarbarianGoodsReq>(body);
            Account a = s.Account;
            BarbarianGoods g = Relic(a, req.goodsId);
            string gid = T["GoodsIds"]["acceleratedGoodsId"].ToString();
            int n = req.acceleratedNumber;
            JsonData shop = null;
            foreach (string sid in T["Shop"].Keys)
            {
                if (shop == null && Things.Str(T["Shop"][sid], "goodsId") == gid)
                {
                    shop = T["Shop"][sid];
                }
            }
            string diamond = T["ResourceIds"]["diamondId"].ToString();
            RetCode code = g == null || g.state != BarbarianGoods.StateType.STATE_OPENING || n <= 0 || !T["Goods"].ContainsKey(gid) ? RetCode.FAIL
                : req.buyAndUse ? (shop == null ? RetCode.FAIL : Things.Short(a, diamond, (long)Things.Num(shop, "price") * n))
                : Things.Short(a, gid, n);
            if (code != RetCode.SUCCESS)
            {
                s.Send(MsgId.ID_SPEED_UP_BARBARIAN_GOODS, new ThingsResp { code = code });
                return;
            }
            Changes c = new Changes();
            Things.Take(a, req.buyAndUse ? diamond : gid, req.buyAndUse ? (long)Things.Num(shop, "price") * n : n, c);
            g.stateEndTime -= (int)Things.Num(T["Goods"][gid], "effectValue") * n;
            ThingsResp resp = new ThingsResp { code = RetCode.SUCCESS };
            if (g.stateEndTime <= Program.Now())
            {
                resp.things.AddRange(Open(a, g, c));
            }
            else
            {
                c.Lists.barbarianGoodss.Add(g);
            }
            s.Reply(MsgId.ID_SPEED_UP_BARBARIAN_GOODS, resp, c);
        }

        /// <summary>1593: a relic thrown away.</summary>
        static void DeleteRelic(Session s, byte[] body)
        {
            Account a = s.Account;
            BarbarianGoods g = Relic(a, Program.Parse<DeleteBarbarianGoodsReq>(body).goodsId);
            if (g == null)
            {
                Fail(s, MsgId.ID_DELETE_BARBARIAN_GOODS, RetCode.FAIL);
                return;
            }
            Changes c = new Changes();
            a.UserListData.barbarianGoodss.Remove(g);
            c.Deletes.barbarianGoodsIds.Add(g.id);
            s.Reply(MsgId.ID_DELETE_BARBARIAN_GOODS, new CommonResp { code = RetCode.SUCCESS }, c);
        }

        // ---- the tick ----

        /// <summary>
        /// Research due reaches its level (pushed to the members, member cap recounted); help requests whose
        /// queue ended go, their queue free to ask again.
        /// </summary>
        static void Tick(int now)
        {
            foreach (Alliance al in Alliances.All())
            {
                foreach (UnionTechnology t in al.Lists.unionTechnologys)
                {
                    if (t.state == UnionTechnology.StateType.STATE_UPGRADING && t.stateEndTime <= now)
                    {
                        t.state = UnionTechnology.StateType.STATE_NORMAL;
                        t.stateStartTime = t.stateEndTime = 0;
                        t.level++;
                        Alliances.Recount(al);
                        Alliances.PushAll(al, MsgId.ID_UNION_TECHNOLOGY_NOTIFY, x =>
                        {
                            x.UnionLists = new UnionListData { unionTechnologys = { t } };
                            x.Union = new UnionData { union = al.Union };
                        });
                    }
                }
                foreach (UnionHelp h in al.Lists.unionHelps.ToArray())
                {
                    Account asker = Program.Accounts.Get(h.uid);
                    Queue q = QueueOf(asker, h);
                    if (q == null || !q.Running || q.HelpId != h.id)
                    {
                        al.Lists.unionHelps.Remove(h);
                        Changes c = new Changes();
                        if (q != null && q.HelpId == h.id)
                        {
                            q.HelpId = 0;
                            q.Changed(c);
                            c.Push(asker, MsgId.ID_DO_UNION_HELP);
                        }
                        Alliances.PushAll(al, MsgId.ID_DO_UNION_HELP, x => x.UnionDeletes = new UnionDeleteListData { unionHelpIds = { h.id } });
                    }
                }
            }
        }
    }
}
