// Stand-in for the game server: the alliance fortress and vortex on the world map. The fortress (1608)
// needs the createUnionCastle privilege, Constants.createUnionCastleNeedPower and createUnionCastleNeedMember,
// and four free cells (xy, xy-1, xy-1000, xy-1001, as a city stands); its level is 1 plus the fortress
// technologies' levels, its territory the square of the UnionCastleLevel row's radiationRadius around it. The vortex
// (1619) takes Constants.summonVortexPoint of the daily task's energy (summonVortex) and stands on one free cell for
// Constants.vortexLastTime seconds. 1609 takes the fortress down; 1616 makes the asker its commander; 1617 and 4145
// count the members' troops reinforcing it. The map: the world's element feed (4098) adds Elements; CellFree is the
// world's free-cell rule (cities only until the world registry sets it); every online player of the kingdom gets 4099.
using System;
using System.Collections.Generic;
using LitJson;
using nornera.proto;

namespace GameServer
{
    public static class AllianceCastle
    {
        const int Size = 1000;

        static JsonData T { get { return Program.Tables; } }

        static int Const(string key)
        {
            return (int)Things.Num(T["Constants"], key);
        }

        /// <summary>Whether the cell of the kingdom is free on the world map (set by the world's registry; cities only by default).</summary>
        public static Func<string, int, bool> CellFree = (kingdom, xy) =>
            !Program.Accounts.InKingdom(kingdom).Exists(a => Array.IndexOf(Cells(a.UserData.city.xy, true), xy) >= 0);

        public static void Register(Dictionary<MsgId, Action<Session, byte[]>> handlers)
        {
            handlers[MsgId.ID_PUT_UNION_CASTLE_ON_MAP] = Put;
            handlers[MsgId.ID_SUMMON_VORTEX] = SummonVortex;
            handlers[MsgId.ID_DESTROY_UNION_CASTLE] = Destroy;
            handlers[MsgId.ID_REPLACE_UNION_CASTLE_COMMANDER] = ReplaceCommander;
            handlers[MsgId.ID_LOAD_UNION_CASTLE_REINFORCE] = LoadReinforce;
            handlers[MsgId.ID_UNION_CASTLE_INFO] = Info;
            Program.Ticks.Add(Tick);
        }

        static int[] Cells(int xy, bool four)
        {
            return four ? new[] { xy, xy - 1, xy - Size, xy - Size - 1 } : new[] { xy };
        }

        static bool SameKingdom(string a, string b)
        {
            return string.Equals(a ?? "", b ?? "", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>What of an alliance covers the cell: its fortress (four cells) or its vortex; else null.</summary>
        public static Alliance Covering(string kingdom, int xy)
        {
            foreach (Alliance al in Alliances.All())
            {
                UnionCastle c = al.Data.unionCastle;
                if (c.xy != 0 && SameKingdom(c.kingdom, kingdom) && Array.IndexOf(Cells(c.xy, true), xy) >= 0)
                {
                    return al;
                }
                if (al.Lists.vortexs.Exists(v => v.xy == xy) && SameKingdom(al.Union.kingdom, kingdom))
                {
                    return al;
                }
            }
            return null;
        }

        /// <summary>The cells are on the map, free in the world and of every alliance's fortress and vortex (and, for a fortress, of other territory).</summary>
        static bool Free(Alliance al, string kingdom, int xy, bool four)
        {
            foreach (int c in Cells(xy, four))
            {
                if (c < 0 || c >= Size * Size || (four && (xy % Size == 0 || xy < Size)) || !CellFree(kingdom, c) || Covering(kingdom, c) != null)
                {
                    return false;
                }
                foreach (Alliance other in Alliances.All())
                {
                    if (four && other != al && other.Lists.unionTerritorys.Exists(t => t.xy == c && SameKingdom(t.kingdom, kingdom)))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>The fortress's level: 1 and one for each fortress technology researched.</summary>
        static int Level(Alliance al)
        {
            int level = 1;
            foreach (string key in new[] { "unionCastleLevelIId", "unionCastleLevelIIId" })
            {
                UnionTechnology t = al.Lists.unionTechnologys.Find(x => x.tid == T["UnionTechnologyIds"][key].ToString());
                level += t != null && t.level > 0 ? 1 : 0;
            }
            return level;
        }

        static JsonData LevelRow(int level)
        {
            JsonData rows = T["UnionCastleLevel"];
            return rows.Count == 0 ? null : rows[Math.Max(0, Math.Min(level - 1, rows.Count - 1))];
        }

        /// <summary>The fortress as the map shows it.</summary>
        public static WorldUnionCastle Element(Alliance al)
        {
            UnionCastle c = al.Data.unionCastle;
            return new WorldUnionCastle
            {
                unionId = al.Union.unionId, xy = c.xy, level = c.level, unionTag = al.Union.tag, unionCastleState = (WorldUnionCastle.UnionCastleState)(int)c.state,
                stateStartTime = c.stateStartTime, stateEndTime = c.stateEndTime, originHealth = c.originHealth, secondRate = c.secondRate, commanderUid = c.commanderUid
            };
        }

        /// <summary>The fortresses, territory and vortexes on the asked cells of the kingdom (for the world's element feed).</summary>
        public static void Elements(string kingdom, ICollection<int> xys, List<WorldUnionCastle> castles, List<WorldUnionTerritory> territory, List<WorldVortex> vortexes)
        {
            HashSet<int> cells = new HashSet<int>(xys);
            foreach (Alliance al in Alliances.All())
            {
                UnionCastle c = al.Data.unionCastle;
                if (c.xy != 0 && SameKingdom(c.kingdom, kingdom) && cells.Contains(c.xy))
                {
                    castles.Add(Element(al));
                }
                foreach (UnionTerritory t in al.Lists.unionTerritorys)
                {
                    if (SameKingdom(t.kingdom, kingdom) && cells.Contains(t.xy))
                    {
                        territory.Add(new WorldUnionTerritory { xy = t.xy, unionId = al.Union.unionId });
                    }
                }
                foreach (Vortex v in al.Lists.vortexs)
                {
                    if (SameKingdom(al.Union.kingdom, kingdom) && cells.Contains(v.xy))
                    {
                        vortexes.Add(new WorldVortex { xy = v.xy, unionId = al.Union.unionId, unionTag = al.Union.tag });
                    }
                }
            }
        }

        /// <summary>A map change (4099) to every online player whose city is in the kingdom.</summary>
        static void Notify(string kingdom, MapElementNotify n)
        {
            foreach (Account a in Program.Accounts.InKingdom(kingdom))
            {
                Session s = Program.SessionOf(a.Uid);
                if (s != null)
                {
                    s.Send(MsgId.ID_MAP_ELEMENTS_NOTIFY, n);
                }
            }
        }

        static void Fail(Session s, MsgId id, RetCode code)
        {
            s.Send(id, new CommonResp { code = code });
        }

        /// <summary>1608: the fortress placed with its territory; every member gets the blocks, the kingdom's players the map change.</summary>
        static void Put(Session s, byte[] body)
        {
            PutUnionCastleOnMapReq req = Program.Parse<PutUnionCastleOnMapReq>(body);
            Account a = s.Account;
            Alliance al = Alliances.Of(a);
            if (al != null)
            {
                Alliances.Recount(al);
            }
            RetCode code = al == null ? RetCode.USER_HAS_NOT_JOINED_UNION
                : !Alliances.Can(a, T["UnionPrivilegeIds"]["createUnionCastleId"].ToString()) ? RetCode.UNION_INSUFFICIENT_PRIVILEGE
                : al.Union.power < Const("createUnionCastleNeedPower") ? RetCode.UNION_POWER_SHORTAGE
                : al.Union.member < Const("createUnionCastleNeedMember") ? RetCode.UNION_MEMBER_SHORTAGE
                : al.Data.unionCastle.xy != 0 ? RetCode.FAIL
                : !Free(al, req.kingdom, req.xy, true) ? RetCode.XY_UNAVAILABLE_FOR_UNION_CASTLE
                : RetCode.SUCCESS;
            if (code != RetCode.SUCCESS)
            {
                Fail(s, MsgId.ID_PUT_UNION_CASTLE_ON_MAP, code);
                return;
            }
            int now = Program.Now();
            UnionCastle c = al.Data.unionCastle;
            c.level = Level(al);
            c.xy = req.xy;
            c.kingdom = req.kingdom;
            c.state = UnionCastle.UnionCastleState.STATE_NORMAL;
            c.stateStartTime = now;
            c.stateEndTime = 0;
            c.originHealth = Const("unionCastleHeatlh");
            c.commanderUid = al.Union.leader;
            c.finished = true;
            int radius = (int)Things.Num(LevelRow(c.level), "radiationRadius");
            int x = req.xy / Size, y = req.xy % Size;
            for (int i = x - radius; i <= x + radius; i++)
            {
                for (int j = y - radius; j <= y + radius; j++)
                {
                    if (i >= 0 && i < Size && j >= 0 && j < Size)
                    {
                        al.Lists.unionTerritorys.Add(new UnionTerritory { id = al.NewId(), kingdom = req.kingdom, xy = i * Size + j });
                    }
                }
            }
            MapElementNotify n = new MapElementNotify();
            n.worldUnionCastles.Add(Element(al));
            al.Lists.unionTerritorys.ForEach(t => n.worldUnionTerritorys.Add(new WorldUnionTerritory { xy = t.xy, unionId = al.Union.unionId }));
            Alliances.Tell(al, s, MsgId.ID_PUT_UNION_CASTLE_ON_MAP, new CommonResp { code = RetCode.SUCCESS }, null, ch =>
            {
                ch.Union = new UnionData { unionCastle = c };
                ch.UnionLists = new UnionListData();
                ch.UnionLists.unionTerritorys.AddRange(al.Lists.unionTerritorys);
            });
            Notify(req.kingdom, n);
        }

        /// <summary>1619: the vortex on a free cell for summonVortexPoint of the day's energy (summonVortex), one at a time.</summary>
        static void SummonVortex(Session s, byte[] body)
        {
            summonVortexReq req = Program.Parse<summonVortexReq>(body);
            Account a = s.Account;
            Alliance al = Alliances.Of(a);
            int now = Program.Now();
            RetCode code = al == null ? RetCode.USER_HAS_NOT_JOINED_UNION
                : !Alliances.Can(a, T["UnionPrivilegeIds"]["summonVortexId"].ToString()) ? RetCode.UNION_INSUFFICIENT_PRIVILEGE
                : al.Data.unionDaily.summonPoint < Const("summonVortexPoint") || al.Lists.vortexs.Exists(v => v.disappearTime > now) ? RetCode.FAIL
                : !SameKingdom(req.kingdom, al.Union.kingdom) || !Free(al, req.kingdom, req.xy, false) ? RetCode.XY_UNAVAILABLE_FOR_VORTEX
                : RetCode.SUCCESS;
            if (code != RetCode.SUCCESS)
            {
                Fail(s, MsgId.ID_SUMMON_VORTEX, code);
                return;
            }
            al.Data.unionDaily.summonPoint -= Const("summonVortexPoint");
            Vortex v = new Vortex { id = al.NewId(), xy = req.xy, disappearTime = now + Const("vortexLastTime") };
            al.Lists.vortexs.Add(v);
            Alliances.Tell(al, s, MsgId.ID_SUMMON_VORTEX, new CommonResp { code = RetCode.SUCCESS }, null, ch =>
            {
                ch.Union = new UnionData { unionDaily = al.Data.unionDaily };
                ch.UnionLists = new UnionListData { vortexs = { v } };
            });
            MapElementNotify n = new MapElementNotify();
            n.worldVortexs.Add(new WorldVortex { xy = v.xy, unionId = al.Union.unionId, unionTag = al.Union.tag });
            Notify(req.kingdom, n);
        }

        /// <summary>The fortress, its territory and vortexes leave the map; the changes to the members and the kingdom.</summary>
        static void TakeDown(Alliance al, bool vortexes, Action<Changes> more)
        {
            UnionCastle c = al.Data.unionCastle;
            MapElementNotify n = new MapElementNotify();
            string kingdom = c.xy != 0 ? c.kingdom : al.Union.kingdom;
            if (c.xy != 0)
            {
                n.removeXys.Add(c.xy);
            }
            List<UnionTerritory> territory = new List<UnionTerritory>(al.Lists.unionTerritorys);
            territory.ForEach(t => n.removeXys.Add(t.xy));
            List<Vortex> gone = vortexes ? new List<Vortex>(al.Lists.vortexs) : new List<Vortex>();
            gone.ForEach(v => n.removeXys.Add(v.xy));
            al.Data.unionCastle = new UnionCastle();
            al.Lists.unionTerritorys.Clear();
            gone.ForEach(v => al.Lists.vortexs.Remove(v));
            if (more != null)
            {
                more(new Changes());
            }
            if (n.removeXys.Count > 0)
            {
                Notify(kingdom, n);
            }
        }

        /// <summary>An alliance gone: its fortress, territory and vortex leave the map.</summary>
        public static void Removed(Alliance al)
        {
            TakeDown(al, true, null);
        }

        /// <summary>1609: the fortress taken down (createUnionCastle).</summary>
        static void Destroy(Session s, byte[] body)
        {
            Alliance al = Alliances.Of(s.Account);
            RetCode code = al == null ? RetCode.USER_HAS_NOT_JOINED_UNION
                : !Alliances.Can(s.Account, T["UnionPrivilegeIds"]["createUnionCastleId"].ToString()) ? RetCode.UNION_INSUFFICIENT_PRIVILEGE
                : al.Data.unionCastle.xy == 0 ? RetCode.FAIL
                : RetCode.SUCCESS;
            if (code != RetCode.SUCCESS)
            {
                Fail(s, MsgId.ID_DESTROY_UNION_CASTLE, code);
                return;
            }
            List<UnionTerritory> territory = new List<UnionTerritory>(al.Lists.unionTerritorys);
            TakeDown(al, false, null);
            UnionCastle c = al.Data.unionCastle;
            Alliances.Tell(al, s, MsgId.ID_DESTROY_UNION_CASTLE, new CommonResp { code = RetCode.SUCCESS }, null, ch =>
            {
                ch.Union = new UnionData { unionCastle = c };
                ch.UnionDeletes = new UnionDeleteListData();
                territory.ForEach(t => ch.UnionDeletes.unionTerritoryIds.Add(t.id));
            });
        }

        /// <summary>1616: the asking member becomes the fortress's commander.</summary>
        static void ReplaceCommander(Session s, byte[] body)
        {
            Alliance al = Alliances.Get(Program.Parse<ReplaceUnionCastleCommanderReq>(body).unionId);
            if (al == null || al != Alliances.Of(s.Account) || al.Data.unionCastle.xy == 0)
            {
                Fail(s, MsgId.ID_REPLACE_UNION_CASTLE_COMMANDER, al == null ? RetCode.UNION_NOT_EXIST : RetCode.FAIL);
                return;
            }
            al.Data.unionCastle.commanderUid = s.Account.Uid;
            UnionCastle c = al.Data.unionCastle;
            Alliances.Tell(al, s, MsgId.ID_REPLACE_UNION_CASTLE_COMMANDER, new CommonResp { code = RetCode.SUCCESS }, null, ch => ch.Union = new UnionData { unionCastle = c });
        }

        /// <summary>The members' troops staying in the fortress as reinforcements.</summary>
        static List<KeyValuePair<Account, Troops>> Reinforcements(Alliance al)
        {
            List<KeyValuePair<Account, Troops>> list = new List<KeyValuePair<Account, Troops>>();
            int xy = al.Data.unionCastle.xy;
            foreach (Account m in Alliances.MembersOf(al))
            {
                foreach (Troops t in m.UserListData.troopss)
                {
                    if (xy != 0 && t.targetXy == xy && t.task == Troops.TroopTask.TASK_REINFORCE && t.state == Troops.TroopState.STATE_STAY)
                    {
                        list.Add(new KeyValuePair<Account, Troops>(m, t));
                    }
                }
            }
            return list;
        }

        /// <summary>1617: the soldiers and players reinforcing the fortress.</summary>
        static void LoadReinforce(Session s, byte[] body)
        {
            Alliance al = Alliances.Get(Program.Parse<LoadUnionCastleReinforceReq>(body).unionId);
            if (al == null)
            {
                s.Send(MsgId.ID_LOAD_UNION_CASTLE_REINFORCE, new LoadUnionCastleReinforceResp { code = RetCode.UNION_NOT_EXIST });
                return;
            }
            LoadUnionCastleReinforceResp resp = new LoadUnionCastleReinforceResp { code = RetCode.SUCCESS };
            HashSet<int> players = new HashSet<int>();
            foreach (KeyValuePair<Account, Troops> r in Reinforcements(al))
            {
                resp.reinforce += r.Value.soldierNum;
                players.Add(r.Key.Uid);
            }
            resp.reinforcePlayers = players.Count;
            s.Reply(MsgId.ID_LOAD_UNION_CASTLE_REINFORCE, resp);
        }

        /// <summary>4145: the fortress of an alliance with its name, tag and reinforcing troops.</summary>
        static void Info(Session s, byte[] body)
        {
            Alliance al = Alliances.Get(Program.Parse<UnionCastleInfoReq>(body).unionId);
            if (al == null || al.Data.unionCastle.xy == 0)
            {
                s.Send(MsgId.ID_UNION_CASTLE_INFO, new UnionCastleInfoResp { code = al == null ? RetCode.UNION_NOT_EXIST : RetCode.FAIL });
                return;
            }
            UnionCastle c = al.Data.unionCastle;
            UnionCastleInfo info = new UnionCastleInfo
            {
                unionId = al.Union.unionId, level = c.level, kingdom = c.kingdom, xy = c.xy, unionCastleState = (UnionCastleInfo.UnionCastleState)(int)c.state,
                stateStartTime = c.stateStartTime, stateEndTime = c.stateEndTime, originHealth = c.originHealth, secondRate = c.secondRate,
                commanderUid = c.commanderUid, finished = c.finished, unionTag = al.Union.tag, unionName = al.Union.name
            };
            foreach (KeyValuePair<Account, Troops> r in Reinforcements(al))
            {
                info.troopsDatas.Add(new TroopsData { id = r.Value.id, uid = r.Key.Uid, name = r.Key.UserData.user.name, soldiers = r.Value.soldiers, startTime = r.Value.startTime, endTime = r.Value.endTime });
            }
            s.Reply(MsgId.ID_UNION_CASTLE_INFO, new UnionCastleInfoResp { code = RetCode.SUCCESS, unionCastleInfo = info });
        }

        /// <summary>Vortexes whose time is up leave the map and the members' lists.</summary>
        static void Tick(int now)
        {
            foreach (Alliance al in Alliances.All())
            {
                foreach (Vortex v in al.Lists.vortexs.ToArray())
                {
                    if (v.disappearTime <= now)
                    {
                        al.Lists.vortexs.Remove(v);
                        Alliances.PushAll(al, MsgId.ID_SUMMON_VORTEX, ch => ch.UnionDeletes = new UnionDeleteListData { vortexIds = { v.id } });
                        MapElementNotify n = new MapElementNotify();
                        n.removeXys.Add(v.xy);
                        Notify(al.Union.kingdom, n);
                    }
                }
            }
        }
    }
}
