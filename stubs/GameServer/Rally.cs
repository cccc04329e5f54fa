// Stand-in for the game server: rallies and battalion presets (J35). Presets: as many as the battalionSaver
// technology's effectValue at the account's level (kept in step by the tick); 4160 stores a hero, dragon and soldiers
// (owned ones), 4161 a name.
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

        public static bool Launched(Troops t) { return false; }
        public static bool Waiting(Troops t) { return false; }
        public static RetCode CanStart(Account a, object target, string rallyTimeId) { return RetCode.FAIL; }
        public static void Start(Account a, Troops t, object target, string rallyTimeId, Changes c) { }
        public static void Arrive(Account a, Troops t, object target, int now, Changes c) { }

        static void Tick(int now)
        {
            foreach (Account a in Program.Accounts.All())
            {
                Changes c = new Changes();
                if (FillSavers(a, c)) c.Push(a, MsgId.ID_TECHNOLOGY_NOTIFY);
            }
        }
    }
}
