// Stand-in for the game server: marches on the world map. A march leaves the city with the chosen soldiers
// (taken from the city), takes ceil(distance / speed) seconds as TroopsCommon.CalcTroopsMarchTime counts it (the
// slowest soldier's Soldier.speed / Constants.marchTimeRate with the march speed buffs; a scout takes
// distance x scoutTimeRate), and arrives on the server's clock: a monster is fought (the battle rule; it fights as
// 100 parts of its WorldMonster health, each part with the row's attack and defence; huntDmgBoost stamina-paid
// attacks and the hunt combo raise the troop's attack); a mine is gathered at its WorldResource collectSpeed until
// the troop's load (Soldier.carry) or the mine is full; a treasure is dug for its Treasure.digTime; a city is fought
// (soldiers, wall, loot within the warehouse protection, the lord taken to the captor's prison, the wall's damage),
// a barbarian by its Barbarian row's soldiers (a relic for a win);
// a scout writes its reports. The fallen are wounded into the hospital as far as it holds them, the rest die; the
// troop then goes home at the same pace with its load. Reports go by mail; the map's viewers see the marches
// (4099) and the target's player the march at them (1136). Recall (a recall goods on the way), end of gathering and
// digging, speed-ups, teleport (4117) and removing a mine (4166).
using System;
using System.Collections.Generic;
using LitJson;
using nornera.proto;

namespace GameServer
{
    public static class Marches
    {
        static JsonData T { get { return Program.Tables; } }

        /// <summary>What a troop carries beyond its proto entry: its kingdom, hunt boost and load.</summary>
        public class Trip
        {
            public string Kingdom;
            public int HuntBoost = 1;
            public readonly Dictionary<string, long> Load = new Dictionary<string, long>();
        }

        static readonly Dictionary<Troops, Trip> trips = new Dictionary<Troops, Trip>();
        static readonly Dictionary<string, int[]> combos = new Dictionary<string, int[]>();
        static Accounts owner;

        public static void Register(Dictionary<MsgId, Action<Session, byte[]>> handlers)
        {
            handlers[MsgId.ID_MARCH_TROOPS] = March;
            handlers[MsgId.ID_SEND_BACK_MY_TROOPS] = Recall;
            handlers[MsgId.ID_SCOUT] = Scout;
            handlers[MsgId.ID_SCOUT_NEED_CRYSTAL] = ScoutPrice;
            handlers[MsgId.ID_END_COLLECT] = EndCollect;
            handlers[MsgId.ID_END_DIGG] = EndDigg;
            handlers[MsgId.ID_SPEED_UP_TROOPS] = SpeedUp;
            handlers[MsgId.ID_SPEED_UP_TROOPS_WITH_BUY] = SpeedUpWithBuy;
            handlers[MsgId.ID_TRANSFER] = Transfer;
            handlers[MsgId.ID_REMOVE_MINE] = RemoveMine;
            Program.Ticks.Add(Tick);
        }

        public static Trip TripOf(Troops t)
        {
            if (owner != Program.Accounts)
            {
                owner = Program.Accounts;
                trips.Clear();
                combos.Clear();
            }
            Trip trip;
            if (!trips.TryGetValue(t, out trip))
            {
                trip = new Trip();
                trips[t] = trip;
            }
            return trip;
        }

        /// <summary>The account's hunt combo on the monster: {hunts, time of the last}, while within huntBatterLastTime.</summary>
        public static int[] Combo(Account a, int monsterId)
        {
            TripOf(new Troops());
            int[] c;
            return combos.TryGetValue(a.Uid + ":" + monsterId, out c) && c[1] + (int)Things.Num(T["Constants"], "huntBatterLastTime") > Program.Now() ? c : new[] { 0, 0 };
        }

        // ---- rules: distance, speed, time, load ----

        /// <summary>TroopsCommon.CalcMarchingDistance from the city (a four-cell castle) to the target.</summary>
        public static float Distance(int from, int to, bool targetFour)
        {
            float x1 = World.X(from) - 0.5f, y1 = World.Y(from) - 0.5f;
            float x2 = World.X(to) - (targetFour ? 0.5f : 0), y2 = World.Y(to) - (targetFour ? 0.5f : 0);
            return (float)Math.Sqrt((x1 - x2) * (x1 - x2) + (y1 - y2) * (y1 - y2));
        }

        public static List<SoldierData> Parse(string soldiers)
        {
            List<SoldierData> list = new List<SoldierData>();
            string[] p = (soldiers ?? "").Split(',');
            for (int i = 0; i + 1 < p.Length; i += 2)
            {
                if (p[i] != "") list.Add(new SoldierData { sid = p[i], number = int.Parse(p[i + 1]) });
            }
            return list;
        }

        public static string Format(IEnumerable<SoldierData> soldiers)
        {
            List<string> p = new List<string>();
            foreach (SoldierData d in soldiers)
            {
                if (d.number > 0) { p.Add(d.sid); p.Add(d.number.ToString()); }
            }
            return string.Join(",", p);
        }

        static string[] SpeedBuffs(Troops.TroopTask task)
        {
            string extra = task == Troops.TroopTask.TASK_COLLECT ? "gatherMarchSpeedRateId" : task == Troops.TroopTask.TASK_DIGG ? "treasureMarchSpeedRateId"
                : task == Troops.TroopTask.TASK_ATTACK_MONSTER ? "huntMarchSpeedRateId" : task == Troops.TroopTask.TASK_REINFORCE ? "reinforceMarchSpeedRateId"
                : task == Troops.TroopTask.TASK_RALLY ? "rallyMarchSpeedRateId" : "";
            return new[] { Queues.BuffId("marchSpeedRateId"), Queues.BuffId("marchSpeedReduceRateId"), extra == "" ? "" : Queues.BuffId(extra) };
        }

        /// <summary>TroopsCommon.CalcTroopsMarchTime: seconds for the distance with these soldiers.</summary>
        public static int MarchTime(Account a, Troops.TroopTask task, float distance, List<SoldierData> soldiers)
        {
            JsonData k = T["Constants"];
            if (task == Troops.TroopTask.TASK_SCOUT)
            {
                return (int)Math.Ceiling(distance * Things.Num(k, "scoutTimeRate"));
            }
            if (task == Troops.TroopTask.TASK_TRANSPORT)
            {
                int time = (int)Math.Ceiling(distance * Things.Num(k, "transportTimeRate"));
                float speed = Queues.WithBuff(a, distance / Math.Max(1, time), Queues.BuffId("marchSpeedRateId"), Queues.BuffId("marchSpeedReduceRateId"), Queues.BuffId("transportSpeedRateId"));
                return (int)Math.Ceiling(distance / speed);
            }
            float origin = float.MaxValue;
            foreach (SoldierData d in soldiers)
            {
                if (d.number > 0) origin = Math.Min(origin, (float)Things.Num(T["Soldier"][d.sid], "speed"));
            }
            origin = origin / (float)Things.Num(k, "marchTimeRate");
            float v = Queues.WithBuff(a, origin, SpeedBuffs(task));
            return (int)Math.Ceiling(distance / v);
        }

        /// <summary>Σ ceil(count × Soldier.carry), as TroopsCommon.CalcGatherSpeed loads a troop.</summary>
        public static int Carry(List<SoldierData> soldiers)
        {
            int carry = 0;
            foreach (SoldierData d in soldiers)
            {
                carry += (int)Math.Ceiling(d.number * Things.Num(T["Soldier"][d.sid], "carry"));
            }
            return carry;
        }

        /// <summary>The current stamina as WorldCommon.CurrentStamina counts it (recovered hourly up to the limit).</summary>
        public static int Stamina(Account a, int now)
        {
            UserResource r = a.UserData.userResource;
            int limit = (int)Math.Round(Queues.WithBuff(a, (float)Things.Num(T["Constants"], "huntOriginalStamina"), Queues.BuffId("staminaLimitId")));
            int recover = (int)Math.Round(Queues.WithBuff(a, (float)Things.Num(T["Constants"], "originalStaminaRecover"), Queues.BuffId("staminaRecoverRateId")));
            int passed = now - r.staminaRecoverTime;
            return Math.Min(limit, r.stamina + (passed > 0 ? (int)Math.Floor(recover * (passed / 3600f)) : 0));
        }

        // ---- what the map and the alerts show ----

        public static MarchingTroops Marching(Account a, Troops t)
        {
            Trip trip = TripOf(t);
            bool back = t.state == Troops.TroopState.STATE_RETURN;
            object target = World.At(trip.Kingdom ?? a.UserData.city.kingdom, t.targetXy);
            bool targetFour = World.FourGrid(target) && !(target is Account && ((Account)target).UserData.city.xy != t.targetXy);
            MarchingTroops.TroopTask task = t.task == Troops.TroopTask.TASK_SCOUT ? MarchingTroops.TroopTask.TASK_SCOUT : t.task == Troops.TroopTask.TASK_TRANSPORT ? MarchingTroops.TroopTask.TASK_TRANSPORT
                : t.task == Troops.TroopTask.TASK_REINFORCE ? MarchingTroops.TroopTask.TASK_REINFORCE : t.task == Troops.TroopTask.TASK_RALLY ? (t.rallyTaskId > 0 && Rally.Launched(t) ? MarchingTroops.TroopTask.TASK_RALLY_MARCH : MarchingTroops.TroopTask.TASK_RALLY) : MarchingTroops.TroopTask.TASK_OTHER;
            Hero hero = a.UserListData.heros.Find(h => h.id == t.heroId);
            Dragon dragon = a.UserListData.dragons.Find(d => d.id == t.dragonId);
            MarchingTroops m = new MarchingTroops
            {
                id = t.id, uid = a.Uid, xy = back ? t.targetXy : t.xy, targetXy = back ? t.xy : t.targetXy, soldiers = t.soldiers, hid = hero == null ? "" : hero.hid, gid = dragon == null ? "" : dragon.gid,
                endTime = t.endTime, speed = t.speed, task = task, state = (MarchingTroops.TroopState)(int)t.state, unionId = a.UserData.user.unionId, soldierNumber = t.soldierNum,
                source4Grid = back ? targetFour : true, target4Grid = back ? true : targetFour, name = a.UserData.user.name, unionTag = a.UnionData.union == null ? "" : a.UnionData.union.tag,
                battleStartTime = t.battleStartTime, resource = Loaded(trip)
            };
            return m;
        }

        static string Loaded(Trip trip)
        {
            List<string> p = new List<string>();
            foreach (KeyValuePair<string, long> kv in trip.Load) { p.Add(kv.Key); p.Add(kv.Value.ToString()); }
            return string.Join(",", p);
        }

        /// <summary>The marches under way in the kingdom (to or from its cells).</summary>
        public static List<MarchingTroops> Marching(string kingdom)
        {
            List<MarchingTroops> list = new List<MarchingTroops>();
            foreach (Account a in World.Cities(kingdom))
            {
                foreach (Troops t in a.UserListData.troopss)
                {
                    if (t.state != Troops.TroopState.STATE_STAY && !Rally.Waiting(t)) list.Add(Marching(a, t));
                }
            }
            return list;
        }

        /// <summary>The city's player the troop marches at (its own city excluded).</summary>
        public static Account TargetOf(Account a, Troops t)
        {
            object e = World.At(TripOf(t).Kingdom ?? a.UserData.city.kingdom, t.targetXy);
            Account target = e as Account;
            return target != null && target != a ? target : null;
        }

        /// <summary>The march (or its end) to the map's viewers, the owner's and the target's alert list (1136).</summary>
        public static void Show(Account a, Troops t, bool gone)
        {
            string kingdom = TripOf(t).Kingdom ?? a.UserData.city.kingdom;
            MapElementNotify n = new MapElementNotify();
            MarchingTroops m = Marching(a, t);
            if (gone || t.state == Troops.TroopState.STATE_STAY)
            {
                n.removeTroopsIds.Add(t.id);
            }
            else
            {
                n.marchingTroopss.Add(m);
            }
            World.Notify(kingdom, n, -1);
            Account target = TargetOf(a, t);
            if (target != null && !gone && t.state == Troops.TroopState.STATE_MARCH)
            {
                m.isEnemy = t.task != Troops.TroopTask.TASK_REINFORCE && t.task != Troops.TroopTask.TASK_TRANSPORT;
                Session s = Program.SessionOf(target.Uid);
                if (s != null)
                {
                    RelatedTroopsNotify r = new RelatedTroopsNotify();
                    r.marchingTroopss.Add(m);
                    s.Send(MsgId.ID_RELATED_TROOPS_NOTIFY, r);
                }
            }
        }

        /// <summary>The marches at the account's city (257 and the watchtower's alert list).</summary>
        public static List<MarchingTroops> At(Account target)
        {
            List<MarchingTroops> list = new List<MarchingTroops>();
            foreach (Account a in World.Cities(target.UserData.city.kingdom))
            {
                foreach (Troops t in a.UserListData.troopss)
                {
                    if (a != target && t.state == Troops.TroopState.STATE_MARCH && t.targetXy == target.UserData.city.xy)
                    {
                        MarchingTroops m = Marching(a, t);
                        m.isEnemy = t.task != Troops.TroopTask.TASK_REINFORCE && t.task != Troops.TroopTask.TASK_TRANSPORT;
                        list.Add(m);
                    }
                }
            }
            return list;
        }

        // ---- requests ----

        static RetCode Refuse(Session s, MsgId id, RetCode code)
        {
            Console.WriteLine("   " + id + " refused: " + code);
            s.Send(id, new CommonResp { code = code });
            return code;
        }

        /// <summary>The troops counted against Nobility.marchNumber (TroopsCommon.CheckTroopsQueue).</summary>
        public static bool QueueFull(Account a)
        {
            int n = a.UserListData.troopss.FindAll(t => t.rallyTaskId == 0 || t.task == Troops.TroopTask.TASK_RALLY).Count;
            return n >= (int)Things.Num(T["Nobility"][a.UserData.user.nobility], "marchNumber");
        }

        /// <summary>The checks every march passes: kingdom, distance, queue, soldiers owned.</summary>
        public static RetCode Check(Account a, string kingdom, int targetXy, List<SoldierData> soldiers, bool needSoldiers)
        {
            if (World.Key(kingdom) != World.Key(a.UserData.city.kingdom)) return RetCode.TROOPS_TARGET_KINGDOM_DIFF;
            if (Distance(a.UserData.city.xy, targetXy, false) > Things.Num(T["Constants"], "maxMarchDistance") + 1) return RetCode.TROOPS_TARGET_FARAWAY;
            if (QueueFull(a)) return RetCode.TROOPS_QUEUE_FULL;
            int total = 0;
            foreach (SoldierData d in soldiers)
            {
                Soldier own = a.UserListData.soldiers.Find(x => x.sid == d.sid);
                if (d.number < 0 || own == null || own.count < d.number) return RetCode.SOLDIER_SHORTAGE;
                total += d.number;
            }
            return needSoldiers && total == 0 ? RetCode.SOLDIER_SHORTAGE : RetCode.SUCCESS;
        }

        /// <summary>A new troop leaving the city now (its soldiers taken); the data change in c.</summary>
        public static Troops Leave(Account a, string kingdom, int targetXy, List<SoldierData> soldiers, int heroId, int dragonId, Troops.TroopTask task, int time, Changes c)
        {
            int now = Program.Now();
            foreach (SoldierData d in soldiers)
            {
                if (d.number > 0) Barracks.AddSoldiers(a, d.sid, -d.number, 0, c);
            }
            int total = 0;
            soldiers.ForEach(d => total += d.number);
            object target = World.At(kingdom, targetXy);
            float distance = Distance(a.UserData.city.xy, targetXy, World.FourGrid(target));
            Troops t = new Troops { id = a.NewId(), xy = a.UserData.city.xy, targetXy = targetXy, soldiers = Format(soldiers), soldierNum = total, heroId = heroId, dragonId = dragonId, task = task, state = Troops.TroopState.STATE_MARCH, startTime = now, endTime = now + time, originalEndTime = now + time, speed = distance / Math.Max(1, time) };
            TripOf(t).Kingdom = kingdom;
            a.UserListData.troopss.Add(t);
            c.Lists.troopss.Add(t);
            return t;
        }

        /// <summary>4112: a march with the chosen task.</summary>
        static void March(Session s, byte[] body)
        {
            MarchTroopReq req = Program.Parse<MarchTroopReq>(body);
            Account a = s.Account;
            Troops.TroopTask task = (Troops.TroopTask)(int)req.troopTask;
            RetCode code = Check(a, req.kingdom, req.targetXy, req.soldiers, true);
            if (code != RetCode.SUCCESS)
            {
                Refuse(s, MsgId.ID_MARCH_TROOPS, code);
                return;
            }
            object target = World.At(req.kingdom, req.targetXy);
            Changes c = new Changes();
            int now = Program.Now();
            int boost = Math.Max(1, req.huntDmgBoost);
            switch (task)
            {
                case Troops.TroopTask.TASK_ATTACK_MONSTER:
                    WorldMonster m = target as WorldMonster;
                    if (m == null)
                    {
                        code = RetCode.TROOPS_TARGET_CHANGE;
                        break;
                    }
                    int need = (int)Math.Round(Queues.WithBuff(a, (float)Things.Num(T["WorldMonster"][m.mid][m.level - 1], "needStamina"), Queues.BuffId("staminaNeedReduceId"))) * boost;
                    int stamina = Stamina(a, now);
                    if (stamina < need)
                    {
                        code = RetCode.STAMINA_SHORTAGE;
                        break;
                    }
                    a.UserData.userResource.stamina = stamina - need;
                    a.UserData.userResource.staminaRecoverTime = now;
                    c.User.userResource = a.UserData.userResource;
                    break;
                case Troops.TroopTask.TASK_COLLECT:
                    WorldMine mine = target as WorldMine;
                    if (mine == null || mine.collectingUid != 0) code = RetCode.TROOPS_TARGET_CHANGE;
                    break;
                case Troops.TroopTask.TASK_DIGG:
                    if (!(target is Treasure)) code = RetCode.TROOPS_TARGET_CHANGE;
                    break;
                case Troops.TroopTask.TASK_ATTACK_BARBARIAN:
                    if (!(target is WorldBarbarian)) code = RetCode.TROOPS_TARGET_CHANGE;
                    break;
                case Troops.TroopTask.TASK_ATTACK_CITY:
                    Account city = target as Account;
                    if (city == a) code = RetCode.TROOPS_TARGET_IS_MYSELF;
                    else if (city == null) code = RetCode.TROOPS_TARGET_CHANGE;
                    else if (city.UserData.city.protectEndTime > now) code = RetCode.TARGET_CITY_PROTECT;
                    break;
                case Troops.TroopTask.TASK_OCCUPY_BLANK:
                    if (target != null || World.Forbidden(req.targetXy)) code = RetCode.XY_UNAVAILABLE;
                    break;
                case Troops.TroopTask.TASK_REINFORCE:
                    code = target is WorldTemple ? Temples.CanReinforce(a, (WorldTemple)target) : Embassy.CanReinforce(a, target as Account, req.soldiers);
                    break;
                case Troops.TroopTask.TASK_OCCUPY_TEMPLE:
                    if (!(target is WorldTemple)) code = RetCode.TROOPS_TARGET_CHANGE;
                    break;
                case Troops.TroopTask.TASK_RALLY:
                    code = Rally.CanStart(a, target, req.rallyTimeId);
                    break;
                default:
                    code = RetCode.FAIL;
                    break;
            }
            if (code != RetCode.SUCCESS)
            {
                Refuse(s, MsgId.ID_MARCH_TROOPS, code);
                return;
            }
            float distance = Distance(a.UserData.city.xy, req.targetXy, World.FourGrid(target));
            Troops t = Leave(a, req.kingdom, req.targetXy, req.soldiers, req.heroId, req.dragonId, task, MarchTime(a, task, distance, req.soldiers), c);
            TripOf(t).HuntBoost = boost;
            if (task == Troops.TroopTask.TASK_RALLY)
            {
                Rally.Start(a, t, target, req.rallyTimeId, c);
            }
            s.Reply(MsgId.ID_MARCH_TROOPS, new CommonResp(), c);
            Show(a, t, false);
        }

        /// <summary>4130: the crystal a scout of the cell costs: one a cell of the distance, at least one.</summary>
        public static int ScoutCrystal(Account a, int targetXy)
        {
            return Math.Max(1, (int)Math.Ceiling(Distance(a.UserData.city.xy, targetXy, true)));
        }

        static void ScoutPrice(Session s, byte[] body)
        {
            ScoutNeedCrystalReq req = Program.Parse<ScoutNeedCrystalReq>(body);
            s.Send(MsgId.ID_SCOUT_NEED_CRYSTAL, new ScoutNeedCrystalResp { code = RetCode.SUCCESS, crystal = ScoutCrystal(s.Account, req.targetXy) });
        }

        /// <summary>4114: a scout of a city for its crystal; no soldiers go; a running protection ends, with fury, as after an attack.</summary>
        static void Scout(Session s, byte[] body)
        {
            ScoutReq req = Program.Parse<ScoutReq>(body);
            Account a = s.Account;
            object target = World.At(req.kingdom, req.targetXy);
            RetCode code = Check(a, req.kingdom, req.targetXy, new List<SoldierData>(), false);
            if (code == RetCode.SUCCESS && target == a) code = RetCode.TROOPS_TARGET_IS_MYSELF;
            else if (code == RetCode.SUCCESS && target == null) code = RetCode.TROOPS_TARGET_CHANGE;
            Changes c = new Changes();
            if (code == RetCode.SUCCESS && !Things.Take(a, T["ResourceIds"]["crystalId"].ToString(), ScoutCrystal(a, req.targetXy), c)) code = RetCode.CRYSTAL_SHORTAGE;
            if (code != RetCode.SUCCESS)
            {
                Refuse(s, MsgId.ID_SCOUT, code);
                return;
            }
            if (target is Account) Fights.BreakProtect(a, Program.Now(), c); // the scout of a city ends the scouter's protection
            float distance = Distance(a.UserData.city.xy, req.targetXy, World.FourGrid(target));
            Troops t = Leave(a, req.kingdom, req.targetXy, new List<SoldierData>(), 0, 0, Troops.TroopTask.TASK_SCOUT, MarchTime(a, Troops.TroopTask.TASK_SCOUT, distance, null), c);
            s.Reply(MsgId.ID_SCOUT, new CommonResp(), c);
            Show(a, t, false);
        }

        /// <summary>4113: a staying troop comes home; one on the way turns back for a recall goods (or its price).</summary>
        static void Recall(Session s, byte[] body)
        {
            SendBackMyTroopsReq req = Program.Parse<SendBackMyTroopsReq>(body);
            Account a = s.Account;
            Troops t = a.UserListData.troopss.Find(x => x.id == req.troopsId);
            Changes c = new Changes();
            int now = Program.Now();
            if (t == null || t.state == Troops.TroopState.STATE_RETURN || Rally.Waiting(t))
            {
                Refuse(s, MsgId.ID_SEND_BACK_MY_TROOPS, t == null ? RetCode.TROOPS_NOT_EXIST : RetCode.TROOPS_HAS_ARRIVED);
                return;
            }
            if (t.state == Troops.TroopState.STATE_MARCH)
            {
                string gid = T["GoodsIds"]["armyRecallGoodsId"].ToString();
                JsonData shop = GoodsShop.QuickShopRow(gid);
                bool paid = req.buyAndUse ? shop != null && Things.Take(a, T["ResourceIds"]["diamondId"].ToString(), (long)Things.Num(shop, "price"), c) : Things.Take(a, gid, 1, c);
                if (!paid)
                {
                    Refuse(s, MsgId.ID_SEND_BACK_MY_TROOPS, req.buyAndUse ? RetCode.DIAMOND_SHORTAGE : RetCode.GOODS_SHORTAGE);
                    return;
                }
                t.state = Troops.TroopState.STATE_RETURN;
                int passed = now - t.startTime;
                t.startTime = now;
                t.endTime = t.originalEndTime = now + Math.Max(1, passed);
                c.Lists.troopss.Add(t);
                s.Reply(MsgId.ID_SEND_BACK_MY_TROOPS, new CommonResp(), c);
                Show(a, t, false);
                return;
            }
            s.Reply(MsgId.ID_SEND_BACK_MY_TROOPS, new CommonResp(), null);
            EndStay(a, t, now);
        }

        /// <summary>4115: the troop gathering the mine comes home with what it has gathered.</summary>
        static void EndCollect(Session s, byte[] body)
        {
            EndCollectReq req = Program.Parse<EndCollectReq>(body);
            string kingdom;
            WorldMine m = World.Find<WorldMine>(req.mineId, out kingdom);
            Troops t = m == null ? null : s.Account.UserListData.troopss.Find(x => x.targetXy == m.xy && x.task == Troops.TroopTask.TASK_COLLECT && x.state == Troops.TroopState.STATE_STAY);
            if (t == null)
            {
                Refuse(s, MsgId.ID_END_COLLECT, RetCode.TROOPS_NOT_EXIST);
                return;
            }
            s.Reply(MsgId.ID_END_COLLECT, new CommonResp(), null);
            EndStay(s.Account, t, Program.Now());
        }

        /// <summary>4116: the troop digging the treasure comes home without it.</summary>
        static void EndDigg(Session s, byte[] body)
        {
            EndDiggReq req = Program.Parse<EndDiggReq>(body);
            Troops t = null;
            foreach (Account o in Program.Accounts.All())
            {
                Treasure tr = o.UserListData.treasures.Find(x => x.id == req.treasureId);
                if (tr != null) t = s.Account.UserListData.troopss.Find(x => x.targetXy == tr.xy && x.task == Troops.TroopTask.TASK_DIGG && x.state == Troops.TroopState.STATE_STAY);
            }
            if (t == null)
            {
                Refuse(s, MsgId.ID_END_DIGG, RetCode.TROOPS_NOT_EXIST);
                return;
            }
            s.Reply(MsgId.ID_END_DIGG, new CommonResp(), null);
            EndStay(s.Account, t, Program.Now());
        }

        /// <summary>4128: speed-up goods ("troopSpeedup") off a marching troop's time left.</summary>
        static void SpeedUp(Session s, byte[] body)
        {
            SpeedUpTroopsReq req = Program.Parse<SpeedUpTroopsReq>(body);
            Troops t = s.Account.UserListData.troopss.Find(x => x.id == req.troopId);
            Changes c = new Changes();
            int end = t == null ? 0 : t.endTime;
            RetCode code = t == null || t.state == Troops.TroopState.STATE_STAY ? RetCode.TROOPS_NOT_EXIST : Queues.UseGoods(s.Account, req.goodsId, req.number, t.rallyTaskId > 0 ? "rallyTroopSpeedup" : "troopSpeedup", ref end, c);
            Sped(s, MsgId.ID_SPEED_UP_TROOPS, t, end, code, c);
        }

        /// <summary>4129: a shop purchase used at once on a marching troop.</summary>
        static void SpeedUpWithBuy(Session s, byte[] body)
        {
            SpeedUpTroopsWithBuyReq req = Program.Parse<SpeedUpTroopsWithBuyReq>(body);
            Troops t = s.Account.UserListData.troopss.Find(x => x.id == req.troopId);
            Changes c = new Changes();
            int end = t == null ? 0 : t.endTime;
            RetCode code = t == null || t.state == Troops.TroopState.STATE_STAY ? RetCode.TROOPS_NOT_EXIST : Queues.BuyAndUse(s.Account, req.sid, t.rallyTaskId > 0 ? "rallyTroopSpeedup" : "troopSpeedup", ref end, c);
            Sped(s, MsgId.ID_SPEED_UP_TROOPS_WITH_BUY, t, end, code, c);
        }

        static void Sped(Session s, MsgId id, Troops t, int end, RetCode code, Changes c)
        {
            if (code != RetCode.SUCCESS)
            {
                Refuse(s, id, code);
                return;
            }
            int now = Program.Now();
            float left = t.speed * Math.Max(0, t.endTime - now);
            t.endTime = Math.Max(now, end);
            t.speed = left / Math.Max(1, t.endTime - now);
            c.Lists.troopss.Add(t);
            s.Reply(id, new CommonResp(), c);
            Show(s.Account, t, false);
        }

        /// <summary>4117: the city moves to the cell (a random free cell for the random teleport) for one teleport goods or its price; every troop must be home.</summary>
        static void Transfer(Session s, byte[] body)
        {
            TransferReq req = Program.Parse<TransferReq>(body);
            Account a = s.Account;
            bool random = req.gid == T["GoodsIds"]["randomTeleportId"].ToString();
            string kingdom = random || string.IsNullOrEmpty(req.kingdom) ? a.UserData.city.kingdom : req.kingdom;
            JsonData goods = T["Goods"].ContainsKey(req.gid ?? "") ? T["Goods"][req.gid] : null;
            RetCode code = RetCode.SUCCESS;
            if (goods == null || !random && req.gid != T["GoodsIds"]["advanceTeleportId"].ToString() && req.gid != T["GoodsIds"]["kingdomTeleportId"].ToString() && req.gid != T["GoodsIds"]["noviceTeleportId"].ToString()) code = RetCode.FAIL;
            else if (a.UserListData.troopss.Count > 0) code = RetCode.TRANSFER_TROOPS_NOT;
            else if (!random && !World.Free(kingdom, req.targetXy, true, a)) code = RetCode.XY_UNAVAILABLE;
            Changes c = new Changes();
            if (code == RetCode.SUCCESS)
            {
                JsonData shop = GoodsShop.QuickShopRow(req.gid);
                bool paid = req.buyAndUse ? shop != null && Things.Take(a, T["ResourceIds"]["diamondId"].ToString(), (long)Things.Num(shop, "price"), c) : Things.Take(a, req.gid, 1, c);
                if (!paid) code = req.buyAndUse ? RetCode.DIAMOND_SHORTAGE : RetCode.GOODS_SHORTAGE;
            }
            if (code != RetCode.SUCCESS)
            {
                Refuse(s, MsgId.ID_TRANSFER, code);
                return;
            }
            int old = a.UserData.city.xy;
            string oldKingdom = a.UserData.city.kingdom;
            a.UserData.city.kingdom = kingdom;
            a.UserData.city.xy = random ? World.FreeAnywhere(kingdom, a) : req.targetXy;
            c.User.city = a.UserData.city;
            s.Reply(MsgId.ID_TRANSFER, new CommonResp(), c);
            MapElementNotify gone = new MapElementNotify();
            gone.removeXys.Add(old);
            World.Notify(oldKingdom, gone, old);
            World.NotifyCastle(a);
        }

        /// <summary>4166: a mine taken off the map (it grows again elsewhere in its block) for one alliance shovel or its price.</summary>
        static void RemoveMine(Session s, byte[] body)
        {
            RemoveMineReq req = Program.Parse<RemoveMineReq>(body);
            Account a = s.Account;
            string kingdom;
            WorldMine m = World.Find<WorldMine>(req.mineId, out kingdom);
            Changes c = new Changes();
            if (m == null || m.collectingUid != 0)
            {
                Refuse(s, MsgId.ID_REMOVE_MINE, RetCode.TROOPS_TARGET_CHANGE);
                return;
            }
            string gid = T["GoodsIds"]["unionShovelId"].ToString();
            JsonData shop = GoodsShop.QuickShopRow(gid);
            bool paid = req.buyAndUse ? shop != null && Things.Take(a, T["ResourceIds"]["diamondId"].ToString(), (long)Things.Num(shop, "price"), c) : Things.Take(a, gid, 1, c);
            if (!paid)
            {
                Refuse(s, MsgId.ID_REMOVE_MINE, req.buyAndUse ? RetCode.DIAMOND_SHORTAGE : RetCode.GOODS_SHORTAGE);
                return;
            }
            s.Reply(MsgId.ID_REMOVE_MINE, new CommonResp(), c);
            World.Replace(kingdom, m);
        }

        // ---- the clock ----

        static void Tick(int now)
        {
            foreach (Account a in Program.Accounts.All())
            {
                foreach (Troops t in a.UserListData.troopss.ToArray())
                {
                    if (t.endTime > now || Rally.Waiting(t)) continue;
                    if (t.state == Troops.TroopState.STATE_MARCH) Arrive(a, t, now);
                    else if (t.state == Troops.TroopState.STATE_RETURN) Home(a, t);
                    else if (t.task == Troops.TroopTask.TASK_COLLECT || t.task == Troops.TroopTask.TASK_DIGG) EndStay(a, t, now);
                }
            }
        }

        /// <summary>The troop turns home from where it is, at its pace (at once home when none is left).</summary>
        public static void Return(Account a, Troops t, int now, Changes c)
        {
            List<SoldierData> soldiers = Parse(t.soldiers);
            if (soldiers.Count == 0 && t.task != Troops.TroopTask.TASK_SCOUT && t.task != Troops.TroopTask.TASK_TRANSPORT)
            {
                Home(a, t, c);
                return;
            }
            object target = World.At(TripOf(t).Kingdom ?? a.UserData.city.kingdom, t.targetXy);
            float distance = Distance(a.UserData.city.xy, t.targetXy, World.FourGrid(target));
            int time = Math.Max(1, MarchTime(a, t.task, distance, soldiers));
            t.state = Troops.TroopState.STATE_RETURN;
            t.startTime = now;
            t.endTime = t.originalEndTime = now + time;
            t.speed = distance / time;
            c.Lists.troopss.Add(t);
            c.Push(a, MsgId.ID_TROOPS_NOTIFY);
            Show(a, t, false);
        }

        static void Home(Account a, Troops t)
        {
            Home(a, t, new Changes());
        }

        /// <summary>The troop is home: its soldiers back in the city, its load in the stores, the entry gone.</summary>
        public static void Home(Account a, Troops t, Changes c)
        {
            foreach (SoldierData d in Parse(t.soldiers))
            {
                Barracks.AddSoldiers(a, d.sid, d.number, 0, c);
            }
            foreach (KeyValuePair<string, long> kv in TripOf(t).Load)
            {
                Things.Give(a, kv.Key, kv.Value, c);
            }
            a.UserListData.troopss.Remove(t);
            c.Lists.troopss.Remove(t);
            c.Deletes.troopsIds.Add(t.id);
            c.Push(a, MsgId.ID_TROOPS_NOTIFY);
            Show(a, t, true);
            trips.Remove(t);
        }

        static void Arrive(Account a, Troops t, int now)
        {
            Changes c = new Changes();
            object target = World.At(TripOf(t).Kingdom, t.targetXy);
            switch (t.task)
            {
                case Troops.TroopTask.TASK_ATTACK_MONSTER:
                    Hunt(a, t, target as WorldMonster, now, c);
                    break;
                case Troops.TroopTask.TASK_ATTACK_CITY:
                    Account d = target as Account;
                    if (d != null && d != a) Fights.City(a, t, d, now, c);
                    break;
                case Troops.TroopTask.TASK_ATTACK_BARBARIAN:
                    WorldBarbarian b = target as WorldBarbarian;
                    if (b != null) Fights.Barbarian(a, t, b, TripOf(t).Kingdom, now, c);
                    break;
                case Troops.TroopTask.TASK_SCOUT:
                    Account e = target as Account;
                    if (e != null && e != a) Fights.Scout(a, t, e, now);
                    break;
                case Troops.TroopTask.TASK_COLLECT:
                    if (Gather(a, t, target as WorldMine, now, c)) return;
                    break;
                case Troops.TroopTask.TASK_DIGG:
                    Treasure tr = target as Treasure;
                    Account by;
                    if (tr != null && World.StayingOn(TripOf(t).Kingdom, t.targetXy, Troops.TroopTask.TASK_DIGG, out by) == null)
                    {
                        tr.troopsId = t.id;
                        if (a.UserListData.treasures.Contains(tr)) c.Lists.treasures.Add(tr);
                        Stay(a, t, now, now + (int)Things.Num(T["Treasure"][tr.tid], "digTime"), c);
                        return;
                    }
                    break;
                case Troops.TroopTask.TASK_OCCUPY_BLANK:
                    if (target == null)
                    {
                        Stay(a, t, now, now, c);
                        WorldOccupyTroop o = new WorldOccupyTroop { id = t.id, xy = t.targetXy, uid = a.Uid, unionId = a.UserData.user.unionId, name = a.UserData.user.name, tag = a.UnionData.union == null ? "" : a.UnionData.union.tag, level = a.UserData.user.level };
                        World.Of(TripOf(t).Kingdom).Elements[t.targetXy] = o;
                        MapElementNotify n = new MapElementNotify();
                        n.worldOccupyTroops.Add(o);
                        World.Notify(TripOf(t).Kingdom, n, t.targetXy);
                        return;
                    }
                    break;
                case Troops.TroopTask.TASK_REINFORCE:
                    if (target is WorldTemple ? Temples.Reinforce(a, t, (WorldTemple)target, now, c) : Embassy.Arrive(a, t, target as Account, now, c)) return;
                    break;
                case Troops.TroopTask.TASK_OCCUPY_TEMPLE:
                    if (Temples.Arrive(a, t, target as WorldTemple, now, c)) return;
                    break;
                case Troops.TroopTask.TASK_TRANSPORT:
                    Embassy.Deliver(a, t, target as Account, now);
                    break;
                case Troops.TroopTask.TASK_RALLY:
                    Rally.Arrive(a, t, target, now, c);
                    break;
            }
            Return(a, t, now, c);
        }

        static void Stay(Account a, Troops t, int now, int end, Changes c)
        {
            t.state = Troops.TroopState.STATE_STAY;
            t.startTime = now;
            t.endTime = t.originalEndTime = end;
            c.Lists.troopss.Add(t);
            c.Push(a, MsgId.ID_TROOPS_NOTIFY);
            Show(a, t, false);
        }

        /// <summary>A free mine is gathered: speed its collectSpeed, load min(the troop's carry, what is left).</summary>
        static bool Gather(Account a, Troops t, WorldMine m, int now, Changes c)
        {
            if (m == null || m.collectingUid != 0)
            {
                return false;
            }
            JsonData row = T["WorldResource"][m.resourceId][m.level - 1];
            int speed = Math.Max(1, (int)Things.Num(row, "collectSpeed"));
            int load = Math.Min(Carry(Parse(t.soldiers)), (int)Things.Num(row, "number") - m.collectedNumber);
            m.collectingUid = a.Uid;
            m.unionId = a.UserData.user.unionId;
            m.startTime = now;
            m.collectSpeed = speed;
            m.carry = load;
            Stay(a, t, now, now + (int)Math.Ceiling(load / (double)speed), c);
            MapElementNotify n = new MapElementNotify();
            n.worldMines.Add(m);
            World.Notify(TripOf(t).Kingdom, n, m.xy);
            return true;
        }

        /// <summary>A staying troop leaves: a gatherer with what it gathered (all when its time is up), a digger with the treasure's pack when done.</summary>
        public static void EndStay(Account a, Troops t, int now)
        {
            Changes c = new Changes();
            string kingdom = TripOf(t).Kingdom;
            object target = World.At(kingdom, t.targetXy);
            WorldMine m = target as WorldMine;
            if (t.task == Troops.TroopTask.TASK_COLLECT && m != null && m.collectingUid == a.Uid)
            {
                int gathered = (int)Math.Min(m.carry, (long)(now - m.startTime) * m.collectSpeed);
                m.collectedNumber += gathered;
                m.collectingUid = m.unionId = m.startTime = m.carry = 0;
                m.collectSpeed = 0;
                TripOf(t).Load[m.resourceId] = gathered;
                CollectReport report = new CollectReport { resourceId = m.resourceId, resourceLevel = m.level, kingdom = kingdom, xy = m.xy, time = now };
                report.things.Add(new ThingInfo { tid = m.resourceId, number = gathered });
                Mails.Report(a, T["ReportIds"]["collectReportId"].ToString(), "", GameUtils.xy2StringKingdom(kingdom, m.xy), report);
                if (m.collectedNumber >= (int)Things.Num(T["WorldResource"][m.resourceId][m.level - 1], "number"))
                {
                    World.Replace(kingdom, m);
                }
                else
                {
                    MapElementNotify n = new MapElementNotify();
                    n.worldMines.Add(m);
                    World.Notify(kingdom, n, m.xy);
                }
            }
            Treasure tr = target as Treasure;
            if (t.task == Troops.TroopTask.TASK_DIGG && tr != null && t.endTime <= now)
            {
                foreach (Account o in Program.Accounts.All())
                {
                    if (!o.UserListData.treasures.Remove(tr)) continue;
                    Changes oc = o == a ? c : new Changes();
                    oc.Deletes.treasureIds.Add(tr.id);
                    TreasureLog log = new TreasureLog { id = o.NewId(), tid = tr.tid, type = o == a ? TreasureLog.LogType.TYPE_DUG : TreasureLog.LogType.TYPE_DUG_BY_OTHER, xy = tr.xy, time = now, userName = a.UserData.user.name };
                    o.UserListData.treasureLogs.Add(log);
                    oc.Lists.treasureLogs.Add(log);
                    if (oc != c) oc.Push(o, MsgId.ID_END_DIGG);
                }
                string pack = Things.Str(T["Treasure"][tr.tid], "awardPack");
                if (pack != "" && T["TreasurePack"].ContainsKey(pack))
                {
                    foreach (ThingInfo th in GoodsShop.OpenPack(T["TreasurePack"][pack])) Things.Give(a, th.tid, th.number, c);
                }
                MapElementNotify n = new MapElementNotify();
                n.removeXys.Add(tr.xy);
                World.Notify(kingdom, n, tr.xy);
            }
            else if (tr != null && tr.troopsId == t.id)
            {
                tr.troopsId = 0;
                if (a.UserListData.treasures.Contains(tr)) c.Lists.treasures.Add(tr);
            }
            WorldOccupyTroop occupy = target as WorldOccupyTroop;
            if (occupy != null && occupy.uid == a.Uid)
            {
                World.Of(kingdom).Elements.Remove(t.targetXy);
                MapElementNotify n = new MapElementNotify();
                n.removeXys.Add(t.targetXy);
                World.Notify(kingdom, n, t.targetXy);
            }
            Embassy.Leave(a, t);
            Temples.Leave(a, t);
            Return(a, t, now, c);
        }

        /// <summary>The troop fights the monster; the survivors go on, a killed monster gives its pack, exp and hero soul; a hunt report.</summary>
        static void Hunt(Account a, Troops t, WorldMonster m, int now, Changes c)
        {
            string kingdom = TripOf(t).Kingdom;
            HuntReport report = new HuntReport { kingdom = kingdom, xy = t.targetXy, reason = m == null ? Reason.MONSTER_DISAPPEAR : Reason.NO_REASON };
            if (m == null)
            {
                Mails.Report(a, T["ReportIds"]["huntReportId"].ToString(), "", GameUtils.xy2StringKingdom(kingdom, t.targetXy), report);
                return;
            }
            JsonData row = T["WorldMonster"][m.mid][m.level - 1];
            int[] combo = Combo(a, m.id);
            JsonData k = T["Constants"];
            int n = Math.Min(combo[0], (int)Things.Num(k, "huntBatterTimes"));
            float bonus = n > 0 ? (float)(Things.Num(k, "huntBatterInitialDamageBonus") + (n - 1) * Things.Num(k, "huntBatterDamageBonus") + n * (n - 1) / 2 * Things.Num(k, "huntBatterIncreaseDamageBonus")) : 0;
            BattleSide atk = Fights.Side(a, t);
            foreach (BattleTroop bt in atk.Troops) bt.Attack *= TripOf(t).HuntBoost * (1 + bonus / 100);
            float part = (float)Things.Num(row, "health") / 100;
            int alive = (int)Math.Ceiling((Things.Num(row, "health") - m.loseHealth) / part - 1e-4);
            BattleSide def = new BattleSide { UserName = m.mid, OneTeam = true };
            def.Troops.Add(new BattleTroop { Sid = m.mid, Type = T["Monster"][m.mid]["type"].ToString(), Attack = (float)Things.Num(row, "attack"), Defence = (float)Things.Num(row, "defence"), Health = part, Count = alive });
            RoundBattleResultData round = Battle.Fight(atk, def, now);
            t.battleStartTime = now;
            report.playerSoldiers.AddRange(Fights.Losses(a, t, atk, c));
            report.hero = Fights.Hero(a, t.heroId);
            int lost = alive - def.Troops[0].Survive;
            m.loseHealth = Math.Min((float)Things.Num(row, "health"), m.loseHealth + lost * part);
            report.success = round.warResult;
            report.batterDamageBoost = (int)bonus;
            report.damageBonus = TripOf(t).HuntBoost;
            report.monster = new BMonster { mid = m.mid, level = m.level, number = alive, survive = def.Troops[0].Survive, damagePercent = lost, leftPercent = def.Troops[0].Survive };
            combos[a.Uid + ":" + m.id] = new[] { combo[0] + 1, now };
            if (round.warResult)
            {
                string pack = Things.Str(row, "awardPack");
                if (pack != "" && T["TreasurePack"].ContainsKey(pack))
                {
                    foreach (ThingInfo th in GoodsShop.OpenPack(T["TreasurePack"][pack])) report.things.Add(th);
                }
                report.things.Add(new ThingInfo { tid = T["ResourceIds"]["expId"].ToString(), number = (int)Things.Num(row, "exp") });
                report.things.Add(new ThingInfo { tid = T["ResourceIds"]["heroSoulId"].ToString(), number = (int)Things.Num(row, "heroSoul") });
                foreach (ThingInfo th in report.things) Things.Give(a, th.tid, th.number, c);
                World.Replace(kingdom, m);
            }
            else
            {
                MapElementNotify note = new MapElementNotify();
                note.worldMonsters.Add(m);
                World.Notify(kingdom, note, m.xy);
            }
            Fights.ShowBattle(a, t, kingdom);
            Mails.Report(a, T["ReportIds"]["huntReportId"].ToString(), "Mid_" + m.mid, GameUtils.xy2StringKingdom(kingdom, t.targetXy), report, round);
        }
    }
}
