// Stand-in for the game server: the world map of each kingdom. Besides the accounts' cities and treasures it
// holds resource mines, monsters, barbarians and the temples of the Temple table, each on its cells (a city, monster and temple
// cover four: xy, xy-1, xy-1000, xy-1001, with xy = (x-1)*1000 + (y-1)). The map is laid out in blocks of 20x20
// cells when a player first looks at one: in each block every MonsterRefresh row puts its number of monsters of
// its level (each staying lastTime seconds), every Barbarian row (the server's own: the client reads none; the
// level's units Monster rows fighting with their WorldMonster row of the level, its power theirs) its number of barbarians likewise, every WorldResource row a mine of the level of the ResourceDistribution square (around the map's
// centre) the cell lies in, on free cells drawn with System.Random; the temples' forbidArea squares stay empty (Resources/Datas/map.bytes
// has only open land). What is used up is placed again on a free cell of its block. The players looking at the
// map (4098) get the changes near their window as 4099; 4096 ends it. Tile info 4118-4121 (4120 a barbarian's power), 4131; 532 search;
// 4249 kingdoms; bookmarks 4132-4134.
using System;
using System.Collections.Generic;
using LitJson;
using nornera.proto;

namespace GameServer
{
    public static class World
    {
        public const int Size = 1000, BlockSize = 20, Range = 10;
        static JsonData T { get { return Program.Tables; } }
        public static readonly Random Random = new Random();

        /// <summary>One kingdom's elements by their anchor cell, and the blocks laid out so far.</summary>
        public class Kingdom
        {
            public string Id;
            public readonly Dictionary<int, object> Elements = new Dictionary<int, object>();
            public readonly HashSet<int> Blocks = new HashSet<int>();
        }

        class Viewer
        {
            public string Kingdom;
            public int Center;
        }

        static readonly Dictionary<string, Kingdom> kingdoms = new Dictionary<string, Kingdom>();
        static readonly Dictionary<int, Viewer> viewers = new Dictionary<int, Viewer>();
        static Accounts owner;
        static int nextId = 1;

        public static void Register(Dictionary<MsgId, Action<Session, byte[]>> handlers)
        {
            handlers[MsgId.ID_POSITION_USER] = PositionUser;
            handlers[MsgId.ID_GET_MAP_ELEMENTS] = GetMapElements;
            handlers[MsgId.ID_GET_PURE_MAP_ELEMENTS] = GetPureMapElements;
            handlers[MsgId.ID_LEAVE_MAP] = LeaveMap;
            handlers[MsgId.ID_MINE_INFO] = MineInfo;
            handlers[MsgId.ID_MONSTER_INFO] = MonsterInfo;
            handlers[MsgId.ID_TREASURE_INFO] = TreasureInfo;
            handlers[MsgId.ID_BARBARIAN_INFO] = BarbarianInfo;
            handlers[MsgId.ID_GET_IMPRISONED_LORD] = ImprisonedLord;
            handlers[MsgId.ID_CHECK_EXIST] = CheckExist;
            handlers[MsgId.ID_GET_ALL_KINGDOMS] = AllKingdoms;
            handlers[MsgId.ID_CREATE_BOOKMARK] = CreateBookmark;
            handlers[MsgId.ID_EDIT_BOOKMARK] = EditBookmark;
            handlers[MsgId.ID_DELETE_BOOKMARK] = DeleteBookmark;
            Program.Ticks.Add(Tick);
        }

        /// <summary>A monster (barbarian) past its MonsterRefresh (Barbarian) lastTime leaves the map and a new one takes its block.</summary>
        static void Tick(int now)
        {
            Of("");
            foreach (Kingdom k in new List<Kingdom>(kingdoms.Values))
            {
                foreach (object e in new List<object>(k.Elements.Values))
                {
                    WorldMonster m = e as WorldMonster;
                    WorldBarbarian b = e as WorldBarbarian;
                    if (m != null && m.endTime > 0 && m.endTime < now || b != null && b.endTime > 0 && b.endTime < now)
                    {
                        Replace(k.Id, e);
                    }
                }
            }
        }

        public static int NewId()
        {
            return nextId++;
        }

        /// <summary>"001" and "1" name one kingdom, written as the client's search writes it ("001").</summary>
        public static string Key(string kingdom)
        {
            string k = (kingdom ?? "").TrimStart('0');
            return k.PadLeft(3, '0');
        }

        /// <summary>The kingdom's map (a new server run starts with new maps).</summary>
        public static Kingdom Of(string kingdom)
        {
            if (owner != Program.Accounts)
            {
                owner = Program.Accounts;
                kingdoms.Clear();
                viewers.Clear();
            }
            Kingdom k;
            if (!kingdoms.TryGetValue(Key(kingdom), out k))
            {
                k = new Kingdom { Id = Key(kingdom) };
                kingdoms[k.Id] = k;
                foreach (string tid in T["Temple"].Keys)
                {
                    JsonData t = T["Temple"][tid];
                    int xy = Xy((int)t["x"], (int)t["y"]);
                    k.Elements[xy] = new WorldTemple { id = NewId(), tid = tid, templeState = WorldTemple.TempleState.STATE_FIGHT };
                }
            }
            return k;
        }

        public static int Xy(int x, int y)
        {
            return (x - 1) * Size + (y - 1);
        }

        public static int X(int xy) { return xy / Size + 1; }
        public static int Y(int xy) { return xy % Size + 1; }

        /// <summary>The accounts whose city stands in the kingdom.</summary>
        public static List<Account> Cities(string kingdom)
        {
            return Program.Accounts.All().FindAll(a => Key(a.UserData.city.kingdom) == Key(kingdom));
        }

        public static bool FourGrid(object e)
        {
            return e is WorldMonster || e is WorldTemple || e is Account;
        }

        static int[] Cells(int xy, bool four)
        {
            return four ? new[] { xy, xy - 1, xy - Size, xy - Size - 1 } : new[] { xy };
        }

        /// <summary>In a temple's forbidArea square (as WorldSceneLogic._isTempleForbid counts it).</summary>
        public static bool Forbidden(int xy)
        {
            foreach (string tid in T["Temple"].Keys)
            {
                JsonData t = T["Temple"][tid];
                int half = (int)Math.Ceiling(Things.Num(t, "forbidArea") / 2);
                if (Math.Abs(X(xy) - (int)t["x"]) <= half && Math.Abs(Y(xy) - (int)t["y"]) <= half)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>What covers the cell: an element, a city's account, a treasure; else null.</summary>
        public static object At(string kingdom, int xy)
        {
            Kingdom k = Of(kingdom);
            foreach (int anchor in new[] { xy, xy + 1, xy + Size, xy + Size + 1 })
            {
                object e;
                if (k.Elements.TryGetValue(anchor, out e) && (anchor == xy || FourGrid(e)))
                {
                    return e;
                }
                foreach (Account a in Cities(kingdom))
                {
                    if (a.UserData.city.xy == anchor)
                    {
                        return a;
                    }
                }
            }
            foreach (Account a in Program.Accounts.All())
            {
                Treasure t = a.UserListData.treasures.Find(x => x.xy == xy && Key(x.kingdom) == Key(kingdom));
                if (t != null)
                {
                    return t;
                }
            }
            return null;
        }

        /// <summary>The cells are on the map, not forbidden and free (a city moving may ignore its own cells).</summary>
        public static bool Free(string kingdom, int xy, bool four, Account ignore = null)
        {
            foreach (int c in Cells(xy, four))
            {
                if (c < 0 || X(c) > Size || Y(c) < 1 || (four && (X(xy) < 2 || Y(xy) < 2)) || Forbidden(c))
                {
                    return false;
                }
                object e = At(kingdom, c);
                if (e != null && e != ignore)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>A free cell drawn in the block (null after 100 draws).</summary>
        static int? FreeIn(Kingdom k, int block, bool four)
        {
            int bx = block / 100 * BlockSize, by = block % 100 * BlockSize;
            for (int i = 0; i < 100; i++)
            {
                int xy = Xy(bx + 1 + Random.Next(BlockSize), by + 1 + Random.Next(BlockSize));
                if (Free(k.Id, xy, four))
                {
                    return xy;
                }
            }
            return null;
        }

        /// <summary>A free cell of the kingdom drawn anywhere (a random teleport).</summary>
        public static int FreeAnywhere(string kingdom, Account ignore)
        {
            for (int i = 0; ; i++)
            {
                int xy = Xy(2 + Random.Next(Size - 1), 2 + Random.Next(Size - 1));
                if (Free(kingdom, xy, true, ignore) || i > 10000)
                {
                    return xy;
                }
            }
        }

        static int BlockOf(int xy)
        {
            return (X(xy) - 1) / BlockSize * 100 + (Y(xy) - 1) / BlockSize;
        }

        /// <summary>The mine level of the cell: the last ResourceDistribution square around the centre holding it.</summary>
        public static int MineLevel(int xy)
        {
            JsonData rows = T["ResourceDistribution"];
            int level = 1;
            for (int i = 0; i < rows.Count; i++)
            {
                int half = (int)Math.Ceiling(Things.Num(rows[i], "outerBorderLength") / 2);
                if (half > 0 && Math.Abs(X(xy) - Size / 2) <= half && Math.Abs(Y(xy) - Size / 2) <= half)
                {
                    level = i + 1;
                }
            }
            return Math.Min(level, 1000);
        }

        /// <summary>Lays the block out once: the MonsterRefresh monsters and a mine of each WorldResource.</summary>
        static void LayOut(Kingdom k, int block)
        {
            if (!k.Blocks.Add(block))
            {
                return;
            }
            foreach (JsonData row in T["MonsterRefresh"])
            {
                for (int i = 0; i < (int)Things.Num(row, "number"); i++)
                {
                    PlaceMonster(k, block, row["monsterId"].ToString(), (int)Things.Num(row, "level"), (int)Things.Num(row, "lastTime"));
                }
            }
            foreach (JsonData row in T["Barbarian"])
            {
                for (int i = 0; i < (int)Things.Num(row, "number"); i++)
                {
                    PlaceBarbarian(k, block, (int)Things.Num(row, "level"));
                }
            }
            foreach (string rid in T["WorldResource"].Keys)
            {
                PlaceMine(k, block, rid);
            }
        }

        public static WorldBarbarian PlaceBarbarian(Kingdom k, int block, int level)
        {
            int? xy = FreeIn(k, block, false);
            if (xy == null)
            {
                return null;
            }
            WorldBarbarian b = new WorldBarbarian { id = NewId(), xy = xy.Value, level = level, endTime = Program.Now() + (int)Things.Num(T["Barbarian"][level - 1], "lastTime") };
            k.Elements[b.xy] = b;
            return b;
        }

        /// <summary>The barbarians' units of the level (Barbarian.soldiers: "mid,count,...", Monster rows fighting with their WorldMonster row of the level).</summary>
        public static List<SoldierData> BarbarianSoldiers(int level)
        {
            return Marches.Parse(T["Barbarian"][level - 1]["soldiers"].ToString());
        }

        /// <summary>Their power: each unit's WorldMonster power of the level.</summary>
        public static int BarbarianPower(int level)
        {
            double power = 0;
            foreach (SoldierData d in BarbarianSoldiers(level)) power += d.number * Things.Num(T["WorldMonster"][d.sid][level - 1], "power");
            return (int)power;
        }

        public static WorldMonster PlaceMonster(Kingdom k, int block, string mid, int level, int lastTime)
        {
            int? xy = FreeIn(k, block, true);
            if (xy == null)
            {
                return null;
            }
            WorldMonster m = new WorldMonster { id = NewId(), xy = xy.Value, mid = mid, level = level, endTime = Program.Now() + lastTime };
            k.Elements[m.xy] = m;
            return m;
        }

        public static WorldMine PlaceMine(Kingdom k, int block, string rid)
        {
            int? xy = FreeIn(k, block, false);
            if (xy == null)
            {
                return null;
            }
            int level = Math.Min(MineLevel(xy.Value), T["WorldResource"][rid].Count);
            WorldMine m = new WorldMine { id = NewId(), xy = xy.Value, resourceId = rid, level = level };
            k.Elements[m.xy] = m;
            return m;
        }

        /// <summary>An element used up leaves the map and one of its kind takes a free cell of the same block (pushed).</summary>
        public static void Replace(string kingdom, object used)
        {
            Kingdom k = Of(kingdom);
            WorldMonster monster = used as WorldMonster;
            WorldMine mine = used as WorldMine;
            WorldBarbarian barbarian = used as WorldBarbarian;
            int xy = monster != null ? monster.xy : barbarian != null ? barbarian.xy : mine.xy;
            k.Elements.Remove(xy);
            MapElementNotify n = new MapElementNotify();
            n.removeXys.Add(xy);
            if (monster != null)
            {
                JsonData row = null;
                foreach (JsonData r in T["MonsterRefresh"])
                {
                    if (r["monsterId"].ToString() == monster.mid && (int)Things.Num(r, "level") == monster.level) row = r;
                }
                WorldMonster m = PlaceMonster(k, BlockOf(xy), monster.mid, monster.level, (int)Things.Num(row, "lastTime"));
                if (m != null) n.worldMonsters.Add(m);
            }
            else if (barbarian != null)
            {
                WorldBarbarian b = PlaceBarbarian(k, BlockOf(xy), barbarian.level);
                if (b != null) n.worldBarbarians.Add(b);
            }
            else
            {
                WorldMine m = PlaceMine(k, BlockOf(xy), mine.resourceId);
                if (m != null) n.worldMines.Add(m);
            }
            Notify(kingdom, n, xy);
        }

        public static T Find<T>(int id, out string kingdom) where T : class
        {
            foreach (Kingdom k in kingdoms.Values)
            {
                foreach (object e in k.Elements.Values)
                {
                    T t = e as T;
                    if (t != null && (int)t.GetType().GetProperty("id").GetValue(t) == id)
                    {
                        kingdom = k.Id;
                        return t;
                    }
                }
            }
            kingdom = null;
            return null;
        }

        public static WorldCastle Castle(Account a)
        {
            string castleId = T["BuildingIds"]["castleId"].ToString();
            Building castle = a.UserListData.buildings.Find(b => b.bid == castleId);
            WorldCastle c = new WorldCastle { uid = a.Uid, xy = a.UserData.city.xy, name = a.UserData.user.name, level = castle == null ? 1 : castle.level, unionId = a.UserData.user.unionId, leader = a.UserData.userRole.leader, lockedFigure = a.UserData.userRole.lockedFigure, protectEndTime = a.UserData.city.protectEndTime, hasPrisoner = a.UserListData.prisoners.Count > 0 };
            c.tag = a.UnionData.union == null ? "" : a.UnionData.union.tag;
            c.fireEndTime = a.UserData.wallState.state == WallState.StateType.STATE_FIRE ? a.UserData.wallState.fireEndTime : 0;
            return c;
        }

        public static WorldTreasure Treasure(Account a, Treasure t)
        {
            Troops digger = null;
            Account by = null;
            foreach (Account x in Program.Accounts.All())
            {
                digger = x.UserListData.troopss.Find(r => r.task == Troops.TroopTask.TASK_DIGG && r.targetXy == t.xy && r.state == Troops.TroopState.STATE_STAY);
                if (digger != null) { by = x; break; }
            }
            return new WorldTreasure { id = t.id, xy = t.xy, tid = t.tid, uid = a.Uid, unionId = a.UserData.user.unionId, diggingUid = by == null ? 0 : by.Uid, endTime = digger == null ? t.disappearTime : digger.endTime };
        }

        /// <summary>Sends the change to the players looking at the kingdom near the cell (any cell: -1).</summary>
        public static void Notify(string kingdom, MapElementNotify n, int xy)
        {
            Of(kingdom);
            foreach (KeyValuePair<int, Viewer> v in new Dictionary<int, Viewer>(viewers))
            {
                if (Key(v.Value.Kingdom) != Key(kingdom) || xy >= 0 && (Math.Abs(X(xy) - X(v.Value.Center)) > Range + 2 || Math.Abs(Y(xy) - Y(v.Value.Center)) > Range + 2))
                {
                    continue;
                }
                Session s = Program.SessionOf(v.Key);
                if (s != null)
                {
                    s.Send(MsgId.ID_MAP_ELEMENTS_NOTIFY, n);
                }
            }
        }

        /// <summary>The city's castle at its cell to the players near it (a new city, a teleport, a battle's fire).</summary>
        public static void NotifyCastle(Account a, int oldXy = -1)
        {
            MapElementNotify n = new MapElementNotify();
            if (oldXy >= 0)
            {
                n.removeXys.Add(oldXy);
                Notify(a.UserData.city.kingdom, n, oldXy);
                n = new MapElementNotify();
            }
            n.worldCastles.Add(Castle(a));
            Notify(a.UserData.city.kingdom, n, a.UserData.city.xy);
        }

        /// <summary>4097: a new free cell for the city (no kingdom or xy, or the wall destroyed), sent as a data change before the reply.</summary>
        static void PositionUser(Session s, byte[] body)
        {
            Account a = s.Account;
            int old = a.UserData.city.xy;
            Program.Accounts.Position(a);
            if (!Free(a.UserData.city.kingdom, a.UserData.city.xy, true, a))
            {
                a.UserData.city.xy = FreeAnywhere(a.UserData.city.kingdom, a);
            }
            if (a.UserData.wallState.state == WallState.StateType.STATE_DESTROYED)
            {
                a.UserData.wallState.state = WallState.StateType.STATE_NORMAL;
            }
            Changes c = new Changes();
            c.User.city = a.UserData.city;
            c.User.wallState = a.UserData.wallState;
            NotifyCastle(a, old);
            s.Reply(MsgId.ID_POSITION_USER, new CommonResp { code = RetCode.SUCCESS }, c);
        }

        /// <summary>The elements anchored on the cells (laid out first), as 4098 and 4100 send them.</summary>
        static void Collect(string kingdom, IList<int> xys, List<WorldCastle> castles, List<WorldMine> mines, List<WorldMonster> monsters, List<WorldTreasure> treasures, List<WorldOccupyTroop> occupy, List<WorldTemple> temples, List<WorldBarbarian> barbarians)
        {
            Kingdom k = Of(kingdom);
            HashSet<int> cells = new HashSet<int>(xys);
            foreach (int xy in cells)
            {
                if (xy >= 0 && xy < Size * Size)
                {
                    LayOut(k, BlockOf(xy));
                }
            }
            foreach (KeyValuePair<int, object> e in k.Elements)
            {
                if (!cells.Contains(e.Key)) continue;
                if (e.Value is WorldMine) mines.Add((WorldMine)e.Value);
                if (e.Value is WorldMonster) monsters.Add((WorldMonster)e.Value);
                if (e.Value is WorldOccupyTroop) occupy.Add((WorldOccupyTroop)e.Value);
                if (e.Value is WorldTemple) temples.Add((WorldTemple)e.Value);
                if (e.Value is WorldBarbarian) barbarians.Add((WorldBarbarian)e.Value);
            }
            foreach (Account a in Cities(kingdom))
            {
                if (cells.Contains(a.UserData.city.xy)) castles.Add(Castle(a));
            }
            foreach (Account a in Program.Accounts.All())
            {
                foreach (Treasure t in a.UserListData.treasures)
                {
                    if (Key(t.kingdom) == Key(kingdom) && cells.Contains(t.xy)) treasures.Add(Treasure(a, t));
                }
            }
        }

        /// <summary>4098: the elements, forbidden cells and marches on the asked cells; the player now looks at the window around centerXy.</summary>
        static void GetMapElements(Session s, byte[] body)
        {
            GetMapElementsReq req = Program.Parse<GetMapElementsReq>(body);
            GetMapElementsResp resp = new GetMapElementsResp { centerXy = req.centerXy };
            Collect(req.kingdom, req.xys, resp.worldCastles, resp.worldMines, resp.worldMonsters, resp.worldTreasures, resp.worldOccupyTroops, resp.worldTemples, resp.worldBarbarians);
            foreach (int xy in req.xys)
            {
                if (Forbidden(xy)) resp.forbidXys.Add(xy);
            }
            resp.marchingTroopss.AddRange(Marches.Marching(req.kingdom));
            AllianceCastle.Elements(req.kingdom, req.xys, resp.worldUnionCastles, resp.worldUnionTerritorys, resp.worldVortexs);
            if (s.Account != null)
            {
                viewers[s.Account.Uid] = new Viewer { Kingdom = req.kingdom, Center = req.centerXy };
            }
            s.Send(MsgId.ID_GET_MAP_ELEMENTS, resp);
        }

        /// <summary>4100: the elements on the asked cells (fortresses and vortexes too), without marches and territory.</summary>
        static void GetPureMapElements(Session s, byte[] body)
        {
            GetPureMapElementsReq req = Program.Parse<GetPureMapElementsReq>(body);
            GetPureMapElementsResp resp = new GetPureMapElementsResp { code = RetCode.SUCCESS };
            Collect(req.kingdom, req.xys, resp.worldCastles, resp.worldMines, resp.worldMonsters, resp.worldTreasures, resp.worldOccupyTroops, resp.worldTemples, resp.worldBarbarians);
            AllianceCastle.Elements(req.kingdom, req.xys, resp.worldUnionCastles, new List<WorldUnionTerritory>(), resp.worldVortexs);
            s.Send(MsgId.ID_GET_PURE_MAP_ELEMENTS, resp);
        }

        /// <summary>4096: the player no longer looks at the map.</summary>
        static void LeaveMap(Session s, byte[] body)
        {
            Of("");
            viewers.Remove(s.Account.Uid);
            s.Send(MsgId.ID_LEAVE_MAP, new CommonResp { code = RetCode.SUCCESS });
        }

        /// <summary>The account's troop staying on the cell, with its owner.</summary>
        public static Troops StayingOn(string kingdom, int xy, Troops.TroopTask task, out Account owner)
        {
            foreach (Account a in Cities(kingdom))
            {
                Troops t = a.UserListData.troopss.Find(r => r.targetXy == xy && r.task == task && r.state == Troops.TroopState.STATE_STAY);
                if (t != null)
                {
                    owner = a;
                    return t;
                }
            }
            owner = null;
            return null;
        }

        /// <summary>4118: a mine and who gathers it.</summary>
        static void MineInfo(Session s, byte[] body)
        {
            MineInfoReq req = Program.Parse<MineInfoReq>(body);
            string kingdom;
            WorldMine m = Find<WorldMine>(req.mineId, out kingdom);
            if (m == null)
            {
                s.Send(MsgId.ID_MINE_INFO, new MineInfoResp { code = RetCode.FAIL });
                return;
            }
            MineInfo info = new MineInfo { id = m.id, resourceId = m.resourceId, level = m.level, kingdom = kingdom, xy = m.xy, collectedNumber = m.collectedNumber, collectSpeed = (int)m.collectSpeed, carry = m.carry };
            Account by;
            Troops t = StayingOn(kingdom, m.xy, Troops.TroopTask.TASK_COLLECT, out by);
            if (t != null)
            {
                info.collecting = true;
                info.name = by.UserData.user.name;
                info.unionTag = by.UnionData.union == null ? "" : by.UnionData.union.tag;
                info.troopsStartTime = t.startTime;
                info.troopsId = t.id;
                Hero h = by.UserListData.heros.Find(x => x.id == t.heroId);
                info.troopsHid = h == null ? "" : h.hid;
            }
            s.Send(MsgId.ID_MINE_INFO, new MineInfoResp { code = RetCode.SUCCESS, mineInfo = info });
        }

        /// <summary>4119: a monster's health and the asker's hunt combo on it.</summary>
        static void MonsterInfo(Session s, byte[] body)
        {
            MonsterInfoReq req = Program.Parse<MonsterInfoReq>(body);
            string kingdom;
            WorldMonster m = Find<WorldMonster>(req.monsterId, out kingdom);
            if (m == null)
            {
                s.Send(MsgId.ID_MONSTER_INFO, new MonsterInfoResp { code = RetCode.TROOPS_TARGET_CHANGE });
                return;
            }
            int[] combo = Marches.Combo(s.Account, m.id);
            s.Send(MsgId.ID_MONSTER_INFO, new MonsterInfoResp { code = RetCode.SUCCESS, monsterInfo = new MonsterInfo { id = m.id, xy = m.xy, kingdom = kingdom, mid = m.mid, level = m.level, loseHealth = m.loseHealth, huntTimes = combo[0], time = combo[1] } });
        }

        /// <summary>4120: a barbarian's place and power.</summary>
        static void BarbarianInfo(Session s, byte[] body)
        {
            string kingdom;
            WorldBarbarian b = Find<WorldBarbarian>(Program.Parse<BarbarianInfoReq>(body).barbarianId, out kingdom);
            if (b == null)
            {
                s.Send(MsgId.ID_BARBARIAN_INFO, new BarbarianInfoResp { code = RetCode.TROOPS_TARGET_CHANGE });
                return;
            }
            s.Send(MsgId.ID_BARBARIAN_INFO, new BarbarianInfoResp { code = RetCode.SUCCESS, barbarianInfo = new BarbarianInfo { id = b.id, level = b.level, kingdom = kingdom, xy = b.xy, power = BarbarianPower(b.level) } });
        }

        /// <summary>4121: a treasure on the map and who digs it.</summary>
        static void TreasureInfo(Session s, byte[] body)
        {
            TreasureInfoReq req = Program.Parse<TreasureInfoReq>(body);
            foreach (Account a in Program.Accounts.All())
            {
                Treasure t = a.UserListData.treasures.Find(x => x.id == req.treasureId);
                if (t == null)
                {
                    continue;
                }
                TreasureInfo info = new TreasureInfo { id = t.id, tid = t.tid, kingdom = t.kingdom, xy = t.xy };
                Account by;
                Troops d = StayingOn(t.kingdom, t.xy, Troops.TroopTask.TASK_DIGG, out by);
                if (d != null)
                {
                    info.digging = true;
                    info.troopsName = by.UserData.user.name;
                    info.troopsTag = by.UnionData.union == null ? "" : by.UnionData.union.tag;
                    info.startTime = d.startTime;
                    info.endTime = d.endTime;
                    info.originalEndTime = d.originalEndTime;
                    info.troopsId = d.id;
                }
                s.Send(MsgId.ID_TREASURE_INFO, new TreasureInfoResp { code = RetCode.SUCCESS, treasureInfo = info });
                return;
            }
            s.Send(MsgId.ID_TREASURE_INFO, new TreasureInfoResp { code = RetCode.FAIL });
        }

        /// <summary>4131: the lords the city's prison holds, with their ransom.</summary>
        static void ImprisonedLord(Session s, byte[] body)
        {
            GetImprisonedLordReq req = Program.Parse<GetImprisonedLordReq>(body);
            Account a = Program.Accounts.Get(req.targetUid);
            GetImprisonedLordResp resp = new GetImprisonedLordResp { code = a == null ? RetCode.USER_NOT_EXIST : RetCode.SUCCESS };
            if (a != null)
            {
                foreach (Prisoner p in a.UserListData.prisoners)
                {
                    Account lord = Program.Accounts.Get(p.prisonerUid);
                    if (lord != null)
                    {
                        resp.lords.Add(new ImprisonedLordInfo { name = lord.UserData.user.name, unionTag = lord.UnionData.union == null ? "" : lord.UnionData.union.tag, reward = p.ransom });
                    }
                }
            }
            s.Send(MsgId.ID_GET_IMPRISONED_LORD, resp);
        }

        /// <summary>The kingdoms: the start kingdom and every kingdom a city stands in.</summary>
        static SortedSet<string> KingdomIds()
        {
            SortedSet<string> ids = new SortedSet<string> { Key(T["StartCity"]["kingdom"].ToString()) };
            foreach (Account a in Program.Accounts.All())
            {
                ids.Add(Key(a.UserData.city.kingdom));
            }
            return ids;
        }

        /// <summary>532: whether the kingdom, player name, alliance name or tag asked for exists.</summary>
        static void CheckExist(Session s, byte[] body)
        {
            CheckExistReq req = Program.Parse<CheckExistReq>(body);
            bool exist = false;
            if (!string.IsNullOrEmpty(req.kingdom))
            {
                exist = KingdomIds().Contains(Key(req.kingdom));
            }
            foreach (Account a in Program.Accounts.All())
            {
                Union u = a.UnionData.union;
                exist |= !string.IsNullOrEmpty(req.userName) && a.UserData.user.name == req.userName
                    || u != null && (!string.IsNullOrEmpty(req.unionName) && u.name == req.unionName || !string.IsNullOrEmpty(req.unionTag) && u.tag == req.unionTag);
            }
            s.Send(MsgId.ID_CHECK_EXIST, new CheckExistResp { code = RetCode.SUCCESS, exist = exist });
        }

        /// <summary>4249: the kingdoms, each named by its number.</summary>
        static void AllKingdoms(Session s, byte[] body)
        {
            AllKingdomsResp resp = new AllKingdomsResp { code = RetCode.SUCCESS };
            foreach (string k in KingdomIds())
            {
                resp.kingdoms.Add(new nornera.proto.Kingdom { kingdom = k, name = "#" + k });
            }
            s.Send(MsgId.ID_GET_ALL_KINGDOMS, resp);
        }

        /// <summary>4132: a bookmark of the cell; the title within maxBookmarkTitleLength.</summary>
        static void CreateBookmark(Session s, byte[] body)
        {
            CreateBookmarkReq req = Program.Parse<CreateBookmarkReq>(body);
            if (string.IsNullOrEmpty(req.title) || req.title.Length > (int)Things.Num(T["Constants"], "maxBookmarkTitleLength"))
            {
                s.Send(MsgId.ID_CREATE_BOOKMARK, new CommonResp { code = RetCode.FAIL });
                return;
            }
            Bookmark b = new Bookmark { id = s.Account.NewId(), kingdom = req.kingdom, xy = req.xy, title = req.title, type = req.type };
            s.Account.UserListData.bookmarks.Add(b);
            Changes c = new Changes();
            c.Lists.bookmarks.Add(b);
            s.Reply(MsgId.ID_CREATE_BOOKMARK, new CommonResp(), c);
        }

        /// <summary>4133: a new title and type.</summary>
        static void EditBookmark(Session s, byte[] body)
        {
            EditBookmarkReq req = Program.Parse<EditBookmarkReq>(body);
            Bookmark b = s.Account.UserListData.bookmarks.Find(x => x.id == req.bookmarkId);
            if (b == null || string.IsNullOrEmpty(req.title) || req.title.Length > (int)Things.Num(T["Constants"], "maxBookmarkTitleLength"))
            {
                s.Send(MsgId.ID_EDIT_BOOKMARK, new CommonResp { code = RetCode.FAIL });
                return;
            }
            b.title = req.title;
            b.type = req.type;
            Changes c = new Changes();
            c.Lists.bookmarks.Add(b);
            s.Reply(MsgId.ID_EDIT_BOOKMARK, new CommonResp(), c);
        }

        /// <summary>4134: the bookmark goes.</summary>
        static void DeleteBookmark(Session s, byte[] body)
        {
            DeleteBookmarkReq req = Program.Parse<DeleteBookmarkReq>(body);
            Bookmark b = s.Account.UserListData.bookmarks.Find(x => x.id == req.bookmarkId);
            if (b == null)
            {
                s.Send(MsgId.ID_DELETE_BOOKMARK, new CommonResp { code = RetCode.FAIL });
                return;
            }
            s.Account.UserListData.bookmarks.Remove(b);
            Changes c = new Changes();
            c.Deletes.bookmarkIds.Add(b.id);
            s.Reply(MsgId.ID_DELETE_BOOKMARK, new CommonResp(), c);
        }
    }
}
