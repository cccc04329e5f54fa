// Stand-in for the game server: rallies and battalion presets. Presets: as many as the battalionSaver
// technology's effectValue at the account's level (kept in step by the tick); 4160 stores a hero, dragon and soldiers
// (owned ones), 4161 a name. A rally on a city of another alliance shows that alliance a reinforce task (its
// assist tab): 1175 the attacked member's embassy room and the rally's leader, 1176 the troops stationed there.
using System;
using System.Collections.Generic;
using LitJson;
using nornera.proto;

namespace GameServer
{
    public static class Rally
    {
        static JsonData T { get { return Program.Tables; } }

        public static void Register(Dictionary<MsgId, Action<Session, byte[]>> handlers)
        {
            handlers[MsgId.ID_SET_BATTALION_SAVER] = SetSaver;
            handlers[MsgId.ID_SET_BATTALION_SAVER_NAME] = SetSaverName;
            handlers[MsgId.ID_JOIN_RALLY] = Join;
            handlers[MsgId.ID_CANCEL_RALLY] = Cancel;
            handlers[MsgId.ID_GET_RALLY_TROOPS] = Troopss;
            handlers[MsgId.ID_GET_REINFORCE_TASK] = ReinforceTasks;
            handlers[MsgId.ID_GET_REINFORCE_TROOPS] = ReinforceTroops;
            Program.Ticks.Add(Tick);
        }

        static void Refuse(Session s, MsgId id, RetCode code)
        {
            Console.WriteLine("   " + id + " refused: " + code);
            s.Send(id, new CommonResp { code = code });
        }

        // ---- battalion presets ----

        /// <summary>The presets the battalionSaver technology allows at the account's level.</summary>
        public static int Savers(Account a)
        {
            string tid = T["TechnologyIds"]["battalionSaverId"].ToString();
            Technology tech = a.UserListData.technologys.Find(x => x.tid == tid);
            if (tech == null || tech.level < 1 || !T["TechnologyUpgrade"].ContainsKey(tid)) return 0;
            return (int)Things.Num(T["TechnologyUpgrade"][tid][tech.level - 1], "effectValue");
        }

        /// <summary>Adds the preset entries the technology allows beyond those the account has; true when any was added.</summary>
        public static bool FillSavers(Account a, Changes c)
        {
            bool added = false;
            for (int n = a.UserListData.battalionSavers.Count; n < Savers(a); n++)
            {
                BattalionSaver b = new BattalionSaver { id = a.NewId(), name = "", soldiers = "" };
                a.UserListData.battalionSavers.Add(b);
                c.Lists.battalionSavers.Add(b);
                added = true;
            }
            return added;
        }

        /// <summary>4160: the preset keeps the hero, dragon and soldiers the player owns.</summary>
        static void SetSaver(Session s, byte[] body)
        {
            SetBattalionSaverReq req = Program.Parse<SetBattalionSaverReq>(body);
            Account a = s.Account;
            BattalionSaver b = a.UserListData.battalionSavers.Find(x => x.id == req.battalionSaverId);
            RetCode code = b == null ? RetCode.FAIL : RetCode.SUCCESS;
            if (req.heroId != 0 && !a.UserListData.heros.Exists(h => h.id == req.heroId)) code = RetCode.FAIL;
            if (req.dragonId != 0 && !a.UserListData.dragons.Exists(d => d.id == req.dragonId)) code = RetCode.FAIL;
            foreach (SoldierData d in req.soldiers)
            {
                if (d.number < 0 || d.number > 0 && !a.UserListData.soldiers.Exists(x => x.sid == d.sid)) code = RetCode.FAIL;
            }
            if (code != RetCode.SUCCESS)
            {
                Refuse(s, MsgId.ID_SET_BATTALION_SAVER, code);
                return;
            }
            b.heroId = req.heroId;
            b.dragonId = req.dragonId;
            b.soldiers = Marches.Format(req.soldiers);
            Changes c = new Changes();
            c.Lists.battalionSavers.Add(b);
            s.Reply(MsgId.ID_SET_BATTALION_SAVER, new CommonResp(), c);
        }

        /// <summary>4161: the preset's name (a valid name of 1 to 5 letters, as the name box allows).</summary>
        static void SetSaverName(Session s, byte[] body)
        {
            SetBattalionSaverNameReq req = Program.Parse<SetBattalionSaverNameReq>(body);
            BattalionSaver b = s.Account.UserListData.battalionSavers.Find(x => x.id == req.battalionSaverId);
            string name = (req.name ?? "").Trim();
            if (b == null || name.Length < 1 || name.Length > 5)
            {
                Refuse(s, MsgId.ID_SET_BATTALION_SAVER_NAME, b == null ? RetCode.FAIL : RetCode.NAME_INVALID);
                return;
            }
            b.name = name;
            Changes c = new Changes();
            c.Lists.battalionSavers.Add(b);
            s.Reply(MsgId.ID_SET_BATTALION_SAVER_NAME, new CommonResp(), c);
        }

        // ---- rallies ----

        /// <summary>The rally capacity: MassUpgrade.rallyCapacity of the rally point's level with the rally capacity buffs.</summary>
        public static int Capacity(Account a)
        {
            string bid = T["BuildingIds"]["massId"].ToString();
            int level = 0;
            foreach (Building b in a.UserListData.buildings) if (b.bid == bid) level = Math.Max(level, b.level);
            if (level < 1) return 0;
            float v = (float)Things.Num(T["MassUpgrade"][level - 1], "rallyCapacity");
            return (int)Math.Round(Queues.WithBuff(a, v, Queues.BuffId("rallyCapacityId"), Queues.BuffId("rallyCapacityRateId")));
        }

        /// <summary>A troop as the rally and temple lists show it.</summary>
        public static TroopsData Data(Account a, Troops t)
        {
            Dragon dragon = a.UserListData.dragons.Find(d => d.id == t.dragonId);
            return new TroopsData
            {
                id = t.id, uid = a.Uid, name = a.UserData.user.name, soldiers = t.soldiers, hero = Fights.Hero(a, t.heroId), dragon = dragon == null ? null : new BDragon { gid = dragon.gid, level = dragon.level },
                state = t.state == Troops.TroopState.STATE_STAY ? TroopsData.TroopsState.TROOPS_STATE_STAY : t.state == Troops.TroopState.STATE_RETURN ? TroopsData.TroopsState.TROOPS_STATE_RETURN : TroopsData.TroopsState.TROOPS_STATE_MARCH,
                startTime = t.startTime, endTime = t.endTime, originalEndTime = t.originalEndTime
            };
        }

        /// <summary>A rally: the leader's troop and the members' troops waiting at its city, then marching as one.</summary>
        class Mass
        {
            public RallyTask Task;
            public Account Leader;
            public Account Target;
            public ReinforceTask Defend;
            public Troops Troop;
            public int MarchTime;
            public readonly List<Account> Owners = new List<Account>();
            public readonly List<Troops> Troops = new List<Troops>();
        }

        static readonly Dictionary<int, Mass> masses = new Dictionary<int, Mass>();
        static Accounts owner;

        static Mass Of(int id)
        {
            if (owner != Program.Accounts)
            {
                owner = Program.Accounts;
                masses.Clear();
            }
            Mass m;
            return masses.TryGetValue(id, out m) ? m : null;
        }

        static Mass Of(Troops t) { return t.rallyTaskId == 0 ? null : Of(t.rallyTaskId); }

        public static bool Launched(Troops t) { Mass m = Of(t); return m != null && m.Task.state == RallyTask.RallyState.STATE_MARCH; }

        /// <summary>Waiting at the leader's city, or (a member's troop) marching with the leader's, which settles it.</summary>
        public static bool Waiting(Troops t) { Mass m = Of(t); return m != null && (m.Task.state != RallyTask.RallyState.STATE_MARCH || t != m.Troop); }

        /// <summary>A rally needs an alliance, the rally point, a RallyTime row, no other rally of the leader and an enemy city or a barbarian.</summary>
        public static RetCode CanStart(Account a, object target, string rallyTimeId)
        {
            Account d = target as Account;
            if (a.UserData.user.unionId == 0) return RetCode.TROOPS_RALLY_JOIN_UNION;
            if (Capacity(a) < 1) return RetCode.TROOPS_RALLY_MASS;
            if (!T["RallyTime"].ContainsKey(rallyTimeId ?? "")) return RetCode.FAIL;
            Of(0);
            foreach (Mass m in masses.Values) if (m.Leader == a) return RetCode.TROOPS_RALLY_UNIQUE;
            if (target is WorldBarbarian) return RetCode.SUCCESS;
            if (d == null || d == a) return RetCode.TROOPS_TARGET_CHANGE;
            return d.UserData.user.unionId == a.UserData.user.unionId ? RetCode.FAIL : RetCode.SUCCESS;
        }

        static List<Account> Members(Account a)
        {
            List<Account> list = new List<Account>();
            Alliance al = Alliances.Get(a.UserData.user.unionId);
            if (al != null) foreach (int uid in al.Members) { Account m = Program.Accounts.Get(uid); if (m != null) list.Add(m); }
            if (!list.Contains(a)) list.Add(a);
            return list;
        }

        /// <summary>The rally's entry pushed to every member (or deleted).</summary>
        static void Publish(Mass m, bool gone, MsgId id, Changes own)
        {
            foreach (Account o in Members(m.Leader))
            {
                Changes c = o == m.Leader && own != null ? own : new Changes();
                o.UnionListData.rallyTasks.RemoveAll(x => x.id == m.Task.id);
                if (c.UnionLists == null) c.UnionLists = new UnionListData();
                if (gone)
                {
                    if (c.UnionDeletes == null) c.UnionDeletes = new UnionDeleteListData();
                    c.UnionDeletes.rallyTaskIds.Add(m.Task.id);
                }
                else
                {
                    o.UnionListData.rallyTasks.Add(m.Task);
                    c.UnionLists.rallyTasks.Add(m.Task);
                }
                if (c != own) c.Push(o, id);
            }
        }

        /// <summary>The leader's troop waits the RallyTime's minutes at its city; the alliance sees the rally.</summary>
        public static void Start(Account a, Troops t, object target, string rallyTimeId, Changes c)
        {
            int now = Program.Now();
            Mass m = new Mass { Leader = a, Troop = t, Target = target as Account, MarchTime = t.endTime - t.startTime };
            int end = now + (int)Things.Num(T["RallyTime"][rallyTimeId], "minute") * 60;
            m.Task = new RallyTask { id = a.NewId(), initiateUid = a.Uid, respondNumber = 1, maxPlayerNum = (int)Things.Num(T["Constants"], "rallyPlayerNum"), maxTroopsNum = Capacity(a), usedTroopsNum = t.soldierNum, stateStartTime = now, stateEndTime = end, originalEndTime = end, targetXy = t.targetXy, kingdom = Marches.TripOf(t).Kingdom, state = RallyTask.RallyState.STATE_RALLY, troopsId = t.id };
            Of(0);
            masses[m.Task.id] = m;
            m.Owners.Add(a);
            m.Troops.Add(t);
            t.rallyTaskId = m.Task.id;
            t.state = Troops.TroopState.STATE_STAY;
            t.startTime = now;
            t.endTime = t.originalEndTime = end;
            Publish(m, false, MsgId.ID_MARCH_TROOPS, c);
            Alliance al = Alliances.Of(m.Target);
            if (al != null)
            {
                m.Defend = new ReinforceTask { id = al.NewId(), initiateUid = a.Uid, targetXy = t.targetXy, kingdom = m.Task.kingdom };
                Defend(m, false, MsgId.ID_MARCH_TROOPS);
            }
        }

        /// <summary>The reinforce task (in the rally's state) to the attacked city's alliance, or its end.</summary>
        static void Defend(Mass m, bool gone, MsgId id)
        {
            Alliance al = m.Defend == null ? null : Alliances.Of(m.Target);
            if (al == null) return;
            ReinforceTask d = m.Defend;
            d.state = (ReinforceTask.RallyState)(int)m.Task.state;
            d.stateStartTime = m.Task.stateStartTime;
            d.stateEndTime = m.Task.stateEndTime;
            d.originalEndTime = m.Task.originalEndTime;
            al.Lists.reinforceTasks.RemoveAll(x => x.id == d.id);
            if (!gone) al.Lists.reinforceTasks.Add(d);
            Alliances.PushAll(al, id, c =>
            {
                if (gone) c.UnionDeletes = new UnionDeleteListData { reinforceTaskIds = { d.id } };
                else c.UnionLists = new UnionListData { reinforceTasks = { d } };
            });
        }

        /// <summary>A reinforcement came to or left the host's city: the alliance's views of a rally on it refresh (1177).</summary>
        public static void Reinforced(Account host)
        {
            foreach (Mass m in masses.Values)
            {
                Alliance al = m.Target == host && m.Defend != null ? Alliances.Of(host) : null;
                if (al == null) continue;
                foreach (Account o in Alliances.MembersOf(al))
                {
                    Session os = Program.SessionOf(o.Uid);
                    if (os != null) os.Send(MsgId.ID_RALLY_REINFORCE_TROOPS_NOTIFY, new RallyReinforceTroopsNotify { reinforceId = m.Defend.id });
                }
            }
        }

        static Mass Defended(Account a, int reinforceId)
        {
            Of(0);
            foreach (Mass m in masses.Values)
            {
                if (m.Defend != null && m.Defend.id == reinforceId && Alliances.Of(m.Target) == Alliances.Of(a) && Alliances.Of(a) != null) return m;
            }
            return null;
        }

        /// <summary>1175: the alliance's reinforce tasks: the attacked member, its embassy room, the rally's leader.</summary>
        static void ReinforceTasks(Session s, byte[] body)
        {
            GetReinforceTaskResp resp = new GetReinforceTaskResp { code = RetCode.SUCCESS };
            Alliance al = Alliances.Of(s.Account);
            if (al != null) foreach (ReinforceTask d in al.Lists.reinforceTasks)
            {
                Mass m = Defended(s.Account, d.id);
                if (m == null) continue;
                Account t = m.Target, l = m.Leader;
                resp.reinforceTaskDatas.Add(new ReinforceTaskData
                {
                    reinforceId = d.id, uid = t.Uid, userName = t.UserData.user.name, leader = t.UserData.userRole.leader, lockedFigure = t.UserData.userRole.lockedFigure, reinforce = Embassy.Reinforce(t), maxReinforce = Embassy.MaxReinforce(t),
                    initiateName = l.UserData.user.name, initiateTag = l.UnionData.union == null ? "" : l.UnionData.union.tag, initiateLeader = l.UserData.userRole.leader, initiateLockedFigure = l.UserData.userRole.lockedFigure, initiateXy = l.UserData.city.xy
                });
            }
            s.Send(MsgId.ID_GET_REINFORCE_TASK, resp);
        }

        /// <summary>1176: the troops stationed in the attacked member's city (their ids the host's entries).</summary>
        static void ReinforceTroops(Session s, byte[] body)
        {
            Mass m = Defended(s.Account, Program.Parse<GetReinforceTroopsReq>(body).reinforceId);
            GetReinforceTroopsResp resp = new GetReinforceTroopsResp { code = m == null ? RetCode.FAIL : RetCode.SUCCESS };
            if (m != null) foreach (Embassy.Guest g in Embassy.At(m.Target))
            {
                TroopsData d = Data(g.Owner, g.Troop);
                d.id = g.Entry.id;
                resp.troopsDatas.Add(d);
            }
            s.Send(MsgId.ID_GET_REINFORCE_TROOPS, resp);
        }

        /// <summary>1169: an alliance member's soldiers join the waiting rally, within its players and capacity.</summary>
        static void Join(Session s, byte[] body)
        {
            JoinRallyReq req = Program.Parse<JoinRallyReq>(body);
            Account a = s.Account;
            Mass m = Of(req.rallyId);
            int n = 0;
            req.soldiers.ForEach(d => n += d.number);
            RetCode code = m == null || m.Task.state == RallyTask.RallyState.STATE_MARCH || m.Owners.Contains(a) || a.UserData.user.unionId != m.Leader.UserData.user.unionId ? RetCode.FAIL : Marches.Check(a, m.Task.kingdom, m.Leader.UserData.city.xy, req.soldiers, true);
            if (code == RetCode.SUCCESS && m.Owners.Count >= m.Task.maxPlayerNum) code = RetCode.RALLY_USERS_FULL;
            if (code == RetCode.SUCCESS && m.Task.usedTroopsNum + n > m.Task.maxTroopsNum) code = RetCode.RALLY_SOLDIERS_FULL;
            if (code != RetCode.SUCCESS)
            {
                Refuse(s, MsgId.ID_JOIN_RALLY, code);
                return;
            }
            Changes c = new Changes();
            Troops t = Marches.Leave(a, m.Task.kingdom, m.Task.targetXy, req.soldiers, 0, 0, Troops.TroopTask.TASK_RALLY, m.MarchTime, c);
            t.rallyTaskId = m.Task.id;
            t.state = Troops.TroopState.STATE_STAY;
            t.endTime = t.originalEndTime = m.Task.stateEndTime;
            m.Owners.Add(a);
            m.Troops.Add(t);
            m.Task.respondNumber = m.Owners.Count;
            m.Task.usedTroopsNum += n;
            Publish(m, false, MsgId.ID_JOIN_RALLY, c);
            s.Reply(MsgId.ID_JOIN_RALLY, new CommonResp(), c);
            foreach (Account o in Members(m.Leader))
            {
                Session os = Program.SessionOf(o.Uid);
                if (os != null) os.Send(MsgId.ID_RALLY_REINFORCE_TROOPS_NOTIFY, new RallyReinforceTroopsNotify { rallyId = m.Task.id });
            }
        }

        /// <summary>1170: the leader cancels the waiting rally; every troop is home again.</summary>
        static void Cancel(Session s, byte[] body)
        {
            CancelRallyReq req = Program.Parse<CancelRallyReq>(body);
            Mass m = Of(req.rallyId);
            if (m == null || m.Leader != s.Account || m.Task.state == RallyTask.RallyState.STATE_MARCH)
            {
                Refuse(s, MsgId.ID_CANCEL_RALLY, RetCode.FAIL);
                return;
            }
            Changes c = new Changes();
            End(m, c);
            for (int i = 0; i < m.Troops.Count; i++)
            {
                if (m.Owners[i] != s.Account) Marches.Home(m.Owners[i], m.Troops[i], new Changes());
                Session os = Program.SessionOf(m.Owners[i].Uid);
                if (os != null && m.Owners[i] != s.Account) os.Send(MsgId.ID_CANCEL_RALLY_NOTIFY, new CommonResp());
            }
            Marches.Home(s.Account, m.Troop, new Changes());
            s.Reply(MsgId.ID_CANCEL_RALLY, new CommonResp(), c);
        }

        static void End(Mass m, Changes own)
        {
            masses.Remove(m.Task.id);
            Publish(m, true, MsgId.ID_CANCEL_RALLY, own);
            Defend(m, true, MsgId.ID_CANCEL_RALLY);
            foreach (Troops t in m.Troops) t.rallyTaskId = 0;
        }

        /// <summary>1171: the rally's troops.</summary>
        static void Troopss(Session s, byte[] body)
        {
            Mass m = Of(Program.Parse<GetRallyTroopsReq>(body).rallyId);
            GetRallyTroopsResp resp = new GetRallyTroopsResp { code = m == null ? RetCode.FAIL : RetCode.SUCCESS };
            if (m != null) for (int i = 0; i < m.Troops.Count; i++) resp.troopsDatas.Add(Data(m.Owners[i], m.Troops[i]));
            s.Send(MsgId.ID_GET_RALLY_TROOPS, resp);
        }

        /// <summary>The waiting time is over: all the troops march from now as the leader's march (1174 to them).</summary>
        static void Launch(Mass m, int now)
        {
            m.Task.state = RallyTask.RallyState.STATE_MARCH;
            m.Task.stateStartTime = now;
            m.Task.stateEndTime = m.Task.originalEndTime = now + m.MarchTime;
            Publish(m, false, MsgId.ID_RALLY_MARCHING_NOTIFY, null);
            Defend(m, false, MsgId.ID_RALLY_MARCHING_NOTIFY);
            for (int i = 0; i < m.Troops.Count; i++)
            {
                Troops t = m.Troops[i];
                t.state = Troops.TroopState.STATE_MARCH;
                t.xy = m.Leader.UserData.city.xy;
                t.startTime = now;
                t.endTime = t.originalEndTime = m.Task.stateEndTime;
                Changes c = new Changes();
                c.Lists.troopss.Add(t);
                c.Push(m.Owners[i], MsgId.ID_TROOPS_NOTIFY);
                Session os = Program.SessionOf(m.Owners[i].Uid);
                if (os != null) os.Send(MsgId.ID_RALLY_MARCHING_NOTIFY, new CommonResp());
            }
            Marches.Show(m.Leader, m.Troop, false);
        }

        /// <summary>The rally reaches the city or barbarian: one battle with all its soldiers; the survivors shared back by each troop's part; all turn home.</summary>
        public static void Arrive(Account a, Troops t, object target, int now, Changes c)
        {
            Mass m = Of(t);
            if (m == null) return;
            Dictionary<string, int> before = new Dictionary<string, int>();
            foreach (Troops r in m.Troops) foreach (SoldierData d in Marches.Parse(r.soldiers)) { int v; before.TryGetValue(d.sid, out v); before[d.sid] = v + d.number; }
            List<SoldierData> all = new List<SoldierData>();
            foreach (KeyValuePair<string, int> kv in before) all.Add(new SoldierData { sid = kv.Key, number = kv.Value });
            string own = t.soldiers;
            t.soldiers = Marches.Format(all);
            Account d0 = target as Account;
            if (d0 != null && d0 != a) Fights.City(a, t, d0, now, c);
            if (target is WorldBarbarian) Fights.Barbarian(a, t, (WorldBarbarian)target, m.Task.kingdom, now, c);
            Dictionary<string, int> left = new Dictionary<string, int>();
            foreach (SoldierData d in Marches.Parse(t.soldiers)) left[d.sid] = d.number;
            t.soldiers = own;
            End(m, c);
            for (int i = m.Troops.Count - 1; i >= 0; i--)
            {
                List<SoldierData> mine = new List<SoldierData>();
                foreach (SoldierData d in Marches.Parse(m.Troops[i].soldiers))
                {
                    int l;
                    left.TryGetValue(d.sid, out l);
                    int keep = i == 0 ? l : (int)((long)l * d.number / before[d.sid]);
                    left[d.sid] = l - keep;
                    mine.Add(new SoldierData { sid = d.sid, number = keep });
                }
                m.Troops[i].soldiers = Marches.Format(mine);
                if (i > 0) Marches.Return(m.Owners[i], m.Troops[i], now, new Changes());
            }
        }

        static void Tick(int now)
        {
            foreach (Mass m in new List<Mass>(masses.Values))
            {
                if (owner == Program.Accounts && m.Task.state != RallyTask.RallyState.STATE_MARCH && m.Task.stateEndTime <= now) Launch(m, now);
            }
            foreach (Account a in Program.Accounts.All())
            {
                Changes c = new Changes();
                if (FillSavers(a, c)) c.Push(a, MsgId.ID_TECHNOLOGY_NOTIFY);
            }
        }
    }
}
