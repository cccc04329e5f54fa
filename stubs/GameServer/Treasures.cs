// Stand-in for the game server: the warehouse's treasures. Treasure.fragmentNumber fragments fuse into a
// treasure, one a dig queue (WarehouseUpgrade.treasureQueueNum of the warehouse level), hidden on a free cell near
// the city until Treasure.disappearTime seconds have passed (a treasure that no troop digs then disappears, logged).
// The detail of a treasure tells the dig of its troop (Treasure.troopsId, set while it digs), naming another player
// who digs it; speeding the dig takes goods or a shop purchase (Queues' speed-ups) off the digging troop's end time.
// Fragments and the dig itself come from the world map.
using System;
using System.Collections.Generic;
using LitJson;
using nornera.proto;

namespace GameServer
{
    public static class Treasures
    {
        public static void Register(Dictionary<MsgId, Action<Session, byte[]>> handlers)
        {
            handlers[MsgId.ID_FUSE_TREASURE] = Fuse;
            handlers[MsgId.ID_GET_TREASURE_DETAIL] = Detail;
            handlers[MsgId.ID_SPEED_UP_DIG_TREASURE] = SpeedUp;
            handlers[MsgId.ID_SPEED_UP_DIG_TREASURE_WITH_BUY] = SpeedUpWithBuy;
            Program.Ticks.Add(Tick);
        }

        static JsonData T { get { return Program.Tables; } }
        static readonly Random random = new Random();

        /// <summary>WarehouseCommon.TotalTreasureQueues.</summary>
        static int QueueCount(Account a)
        {
            int level = Castle.MaxLevel(a, T["BuildingIds"]["warehouseId"].ToString());
            return level > 0 && level <= T["WarehouseUpgrade"].Count ? (int)Things.Num(T["WarehouseUpgrade"][level - 1], "treasureQueueNum") : 0;
        }

        /// <summary>A cell within 10 of the city (xy = x*1000 + y) that is free on the map (World.Free: no element, city or treasure).</summary>
        static int FreeXy(Account a)
        {
            City city = a.UserData.city;
            for (int i = 0; ; i++)
            {
                int x = city.xy / 1000 + random.Next(-10, 11), y = city.xy % 1000 + random.Next(-10, 11);
                int xy = Math.Max(0, x) * 1000 + Math.Max(0, Math.Min(999, y));
                if (World.Free(city.kingdom, xy, false) || i > 1000)
                {
                    return xy;
                }
            }
        }

        /// <summary>912: the fragments become a treasure on the map, within the dig queues.</summary>
        static void Fuse(Session s, byte[] body)
        {
            FuseTreasureReq req = Program.Parse<FuseTreasureReq>(body);
            Account a = s.Account;
            TreasureFragment fragment = a.UserListData.treasureFragments.Find(f => f.id == req.fragmentId);
            JsonData row = fragment != null && T["Treasure"].ContainsKey(fragment.tid) ? T["Treasure"][fragment.tid] : null;
            RetCode code = RetCode.SUCCESS;
            if (a.UserListData.treasures.Count >= QueueCount(a))
            {
                code = RetCode.TREASURE_QUEUE_FULL;
            }
            else if (row == null || fragment.number < (int)Things.Num(row, "fragmentNumber"))
            {
                code = RetCode.TREASURE_FRAGMENT_SHORTAGE;
            }
            if (code != RetCode.SUCCESS)
            {
                s.Send(MsgId.ID_FUSE_TREASURE, new FuseTreasureResp { code = code });
                return;
            }
            Changes c = new Changes();
            Things.Take(a, fragment.tid, (int)Things.Num(row, "fragmentNumber"), c);
            Treasure treasure = new Treasure { id = a.NewId(), tid = fragment.tid, kingdom = a.UserData.city.kingdom, xy = FreeXy(a), disappearTime = Program.Now() + (int)Things.Num(row, "disappearTime") };
            a.UserListData.treasures.Add(treasure);
            c.Lists.treasures.Add(treasure);
            s.Reply(MsgId.ID_FUSE_TREASURE, new FuseTreasureResp { treasure = treasure }, c);
        }

        /// <summary>The troop (of any account) digging the treasure, with its account, or null.</summary>
        static Troops Digger(Treasure t, out Account owner)
        {
            owner = null;
            if (t.troopsId <= 0)
            {
                return null;
            }
            foreach (Account a in Program.Accounts.All())
            {
                Troops troops = a.UserListData.troopss.Find(x => x.id == t.troopsId && x.targetXy == t.xy);
                if (troops != null)
                {
                    owner = a;
                    return troops;
                }
            }
            return null;
        }

        /// <summary>913: for each of the account's treasures asked for, whether and by whom it is being dug.</summary>
        static void Detail(Session s, byte[] body)
        {
            GetTreasureDetailReq req = Program.Parse<GetTreasureDetailReq>(body);
            GetTreasureDetailResp resp = new GetTreasureDetailResp();
            foreach (int id in req.treasureId)
            {
                Treasure t = s.Account.UserListData.treasures.Find(x => x.id == id);
                if (t == null)
                {
                    continue;
                }
                Account owner;
                Troops troops = Digger(t, out owner);
                TreasureDetail d = new TreasureDetail { treasureId = id, digging = troops != null };
                if (troops != null)
                {
                    d.troopsName = owner == s.Account ? "" : owner.UserData.user.name;
                    d.troopsTag = owner == s.Account || owner.UnionData.union == null ? "" : owner.UnionData.union.tag;
                    d.startTime = troops.startTime;
                    d.endTime = troops.endTime;
                    d.originalEndTime = troops.originalEndTime;
                }
                resp.treasureDetails.Add(d);
            }
            s.Send(MsgId.ID_GET_TREASURE_DETAIL, resp);
        }

        /// <summary>914: speed-up goods off the account's digging troop.</summary>
        static void SpeedUp(Session s, byte[] body)
        {
            SpeedUpDigTreasureReq req = Program.Parse<SpeedUpDigTreasureReq>(body);
            Account a = s.Account;
            Troops troops = a.UserListData.troopss.Find(x => x.id == req.troopsId);
            Changes c = new Changes();
            int end = troops == null ? 0 : troops.endTime;
            RetCode code = troops == null ? RetCode.TROOPS_NOT_EXIST : Queues.UseGoods(a, req.goodsId, req.number, "digTreasureSpeedup", ref end, c);
            Finish(s, MsgId.ID_SPEED_UP_DIG_TREASURE, troops, end, code, c);
        }

        /// <summary>915: a shop purchase used at once on the account's digging troop.</summary>
        static void SpeedUpWithBuy(Session s, byte[] body)
        {
            SpeedUpDigTreasureWithBuyReq req = Program.Parse<SpeedUpDigTreasureWithBuyReq>(body);
            Account a = s.Account;
            Troops troops = a.UserListData.troopss.Find(x => x.id == req.troopsId);
            Changes c = new Changes();
            int end = troops == null ? 0 : troops.endTime;
            RetCode code = troops == null ? RetCode.TROOPS_NOT_EXIST : Queues.BuyAndUse(a, req.sid, "digTreasureSpeedup", ref end, c);
            Finish(s, MsgId.ID_SPEED_UP_DIG_TREASURE_WITH_BUY, troops, end, code, c);
        }

        static void Finish(Session s, MsgId id, Troops troops, int end, RetCode code, Changes c)
        {
            if (code != RetCode.SUCCESS)
            {
                s.Send(id, new CommonResp { code = code });
                return;
            }
            troops.endTime = Math.Max(Program.Now(), end);
            c.Lists.troopss.Add(troops);
            s.Reply(id, new CommonResp(), c);
        }

        /// <summary>A treasure nobody digs disappears at its time, leaving a log.</summary>
        static void Tick(int now)
        {
            foreach (Account a in Program.Accounts.All())
            {
                Changes c = null;
                foreach (Treasure t in a.UserListData.treasures.FindAll(x => x.disappearTime <= now))
                {
                    Account owner;
                    if (Digger(t, out owner) != null)
                    {
                        continue;
                    }
                    c = c ?? new Changes();
                    a.UserListData.treasures.Remove(t);
                    c.Deletes.treasureIds.Add(t.id);
                    TreasureLog log = new TreasureLog { id = a.NewId(), tid = t.tid, type = TreasureLog.LogType.TYPE_DISAPPEAR, xy = t.xy, time = now };
                    a.UserListData.treasureLogs.Add(log);
                    c.Lists.treasureLogs.Add(log);
                }
                if (c != null)
                {
                    c.Push(a, MsgId.ID_FUSE_TREASURE);
                }
            }
        }
    }
}
