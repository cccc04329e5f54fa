// Stand-in for the game server: the bag and the goods shops. Buying takes Shop.price diamonds (UnionShop.price
// alliance coins) a purchase, within the row's time window and its daily and total limits (GoodsShopLog), and gives
// Shop.number goods a purchase. Using a goods applies its Goods row: directUseType "thing" gives effectValue of the
// thing effectHash (resources, stamina, VIP points, arrows, ...), "chest" draws one thing of each thingGroup of its
// TreasurePack rows by their probability weights; buffs, shields and anti-scout goods are city boosts
// (CityBoosts); speed-ups and teleports are used by the requests of their own jobs (queues, TRANSFER).
using System;
using System.Collections.Generic;
using LitJson;
using nornera.proto;

namespace GameServer
{
    public static class GoodsShop
    {
        public static void Register(Dictionary<MsgId, Action<Session, byte[]>> handlers)
        {
            handlers[MsgId.ID_BUY_GOODS] = Buy;
            handlers[MsgId.ID_DIRECT_USE_GOODS] = DirectUse;
            handlers[MsgId.ID_BUY_AND_DIRECT_USE_GOODS] = BuyAndUse;
            handlers[MsgId.ID_BUY_GOODS_FROM_UNION] = BuyFromUnion;
        }

        static JsonData T { get { return Program.Tables; } }

        /// <summary>The quick-shop row (quickShow, in its time window) with the lowest orderNum selling the goods, or null.</summary>
        public static JsonData QuickShopRow(string gid)
        {
            JsonData best = null;
            int now = Program.Now();
            foreach (string sid in T["Shop"].Keys)
            {
                JsonData row = T["Shop"][sid];
                if (row["goodsId"].ToString() == gid && (int)row["quickShow"] == 1 && (int)row["startTime"] <= now && now <= (int)row["endTime"]
                    && (best == null || (int)row["orderNum"] < (int)best["orderNum"]))
                {
                    best = row;
                }
            }
            return best;
        }

        /// <summary>
        /// Takes the diamonds of number purchases of the Shop row sid and logs them; FAIL outside its time window
        /// or beyond its limits, DIAMOND_SHORTAGE. On success returns SUCCESS and the row.
        /// </summary>
        static RetCode Pay(Account a, string sid, int number, Changes c, out JsonData shop)
        {
            shop = T["Shop"].ContainsKey(sid ?? "") ? T["Shop"][sid] : null;
            int now = Program.Now();
            if (shop == null || number <= 0 || (int)shop["startTime"] > now || now > (int)shop["endTime"])
            {
                return RetCode.FAIL;
            }
            GoodsShopLog log = a.UserListData.goodsShopLogs.Find(l => l.sid == sid);
            string today = Summon.Today();
            int boughtToday = log != null && log.buyDay == today ? log.number : 0;
            int total = log == null ? 0 : log.totalNumber;
            if (((int)shop["dailyLimit"] > 0 && boughtToday + number > (int)shop["dailyLimit"]) || ((int)shop["limit"] > 0 && total + number > (int)shop["limit"]))
            {
                return RetCode.FAIL;
            }
            if (!Things.Take(a, "diamond", (long)(int)shop["price"] * number, c))
            {
                return RetCode.DIAMOND_SHORTAGE;
            }
            if (log == null)
            {
                log = new GoodsShopLog { id = a.NewId(), sid = sid };
                a.UserListData.goodsShopLogs.Add(log);
            }
            log.number = boughtToday + number;
            log.totalNumber = total + number;
            log.buyDay = today;
            c.Lists.goodsShopLogs.Add(log);
            return RetCode.SUCCESS;
        }

        /// <summary>544: number purchases of the Shop row.</summary>
        static void Buy(Session s, byte[] body)
        {
            BuyGoodsReq req = Program.Parse<BuyGoodsReq>(body);
            Changes c = new Changes();
            JsonData shop;
            RetCode code = Pay(s.Account, req.sid, req.number, c, out shop);
            if (code != RetCode.SUCCESS)
            {
                s.Send(MsgId.ID_BUY_GOODS, new CommonResp { code = code });
                return;
            }
            Things.Give(s.Account, shop["goodsId"].ToString(), (int)shop["number"] * req.number, c);
            s.Reply(MsgId.ID_BUY_GOODS, new CommonResp(), c);
        }

        /// <summary>545: number of the owned goods used at once.</summary>
        static void DirectUse(Session s, byte[] body)
        {
            DirectUseGoodsReq req = Program.Parse<DirectUseGoodsReq>(body);
            Account a = s.Account;
            nornera.proto.Goods goods = a.UserListData.goodss.Find(g => g.id == req.goodsId);
            if (goods == null || req.number <= 0 || !Usable(goods.gid))
            {
                s.Send(MsgId.ID_DIRECT_USE_GOODS, new ThingsResp { code = RetCode.FAIL });
                return;
            }
            Changes c = new Changes();
            if (!Things.Take(a, goods.gid, req.number, c))
            {
                s.Send(MsgId.ID_DIRECT_USE_GOODS, new ThingsResp { code = RetCode.GOODS_SHORTAGE });
                return;
            }
            ThingsResp resp = new ThingsResp();
            Use(a, goods.gid, req.number, c, resp);
            ReplyKeepingUsedUp(s, MsgId.ID_DIRECT_USE_GOODS, resp, c, goods);
        }

        /// <summary>
        /// The reply of a use that may have taken the last unit of the goods: the reply's handler reads the entry back
        /// (BagController.DirectUseGoodsFunc, DragonController.DragonPayTributeFunc), so a used-up entry goes at 0
        /// with the changes and its deletion follows the reply.
        /// </summary>
        public static void ReplyKeepingUsedUp<T>(Session s, MsgId id, T reply, Changes c, nornera.proto.Goods goods)
        {
            if (!c.Deletes.goodsIds.Remove(goods.id))
            {
                s.Reply(id, reply, c);
                return;
            }
            c.Lists.goodss.Add(new nornera.proto.Goods { id = goods.id, gid = goods.gid, number = 0 });
            s.Reply(id, reply, c);
            Changes gone = new Changes();
            gone.Deletes.goodsIds.Add(goods.id);
            gone.Send(s, id);
        }

        /// <summary>546: number purchases of the Shop row, their goods used at once.</summary>
        static void BuyAndUse(Session s, byte[] body)
        {
            BuyAndDirectUseGoodsReq req = Program.Parse<BuyAndDirectUseGoodsReq>(body);
            Changes c = new Changes();
            JsonData shop = T["Shop"].ContainsKey(req.sid ?? "") ? T["Shop"][req.sid] : null;
            RetCode code = shop == null || !Usable(shop["goodsId"].ToString()) ? RetCode.FAIL : Pay(s.Account, req.sid, req.number, c, out shop);
            if (code != RetCode.SUCCESS)
            {
                s.Send(MsgId.ID_BUY_AND_DIRECT_USE_GOODS, new ThingsResp { code = code });
                return;
            }
            ThingsResp resp = new ThingsResp();
            Use(s.Account, shop["goodsId"].ToString(), (int)shop["number"] * req.number, c, resp);
            s.Reply(MsgId.ID_BUY_AND_DIRECT_USE_GOODS, resp, c);
        }

        /// <summary>547: number of the UnionShop row's goods for its price in alliance coins.</summary>
        static void BuyFromUnion(Session s, byte[] body)
        {
            BuyGoodsFromUnionReq req = Program.Parse<BuyGoodsFromUnionReq>(body);
            JsonData shop = T["UnionShop"].ContainsKey(req.sid ?? "") ? T["UnionShop"][req.sid] : null;
            int now = Program.Now();
            if (shop == null || req.number <= 0 || (int)shop["startTime"] > now || now > (int)shop["endTime"])
            {
                s.Send(MsgId.ID_BUY_GOODS_FROM_UNION, new CommonResp { code = RetCode.FAIL });
                return;
            }
            Changes c = new Changes();
            if (!Things.Take(s.Account, "unionCoins", (long)(int)shop["price"] * req.number, c))
            {
                s.Send(MsgId.ID_BUY_GOODS_FROM_UNION, new CommonResp { code = RetCode.UNIONCOINS_SHORTAGE });
                return;
            }
            Things.Give(s.Account, shop["goodsId"].ToString(), req.number, c);
            s.Reply(MsgId.ID_BUY_GOODS_FROM_UNION, new CommonResp(), c);
        }

        static string Field(JsonData row, string key)
        {
            return row.ContainsKey(key) && row[key] != null ? row[key].ToString() : "";
        }

        /// <summary>Goods the bag uses by 545/546: a thing, a chest or a city boost (CityBoosts).</summary>
        static bool Usable(string gid)
        {
            if (!T["Goods"].ContainsKey(gid))
            {
                return false;
            }
            string use = Field(T["Goods"][gid], "directUseType");
            return use == "thing" || use == "chest" || CityBoosts.IsBoost(T["Goods"][gid]) || TimeTasks.RefreshedBy(gid) != null;
        }

        /// <summary>The effect of number goods of gid (already paid for or taken), the things given listed in resp.</summary>
        public static void Use(Account a, string gid, int number, Changes c, ThingsResp resp)
        {
            JsonData goods = T["Goods"][gid];
            if (CityBoosts.Apply(a, goods, number, c))
            {
                return;
            }
            if (TimeTasks.RefreshedBy(gid) != null)
            {
                TimeTasks.Roll(a, Program.Now(), c, TimeTasks.RefreshedBy(gid));
                return;
            }
            if (Field(goods, "directUseType") == "thing")
            {
                string tid = Field(goods, "effectHash");
                Give(a, tid, (long)(int)goods["effectValue"] * number, c, resp);
                return;
            }
            JsonData pack = T["TreasurePack"].ContainsKey(gid) ? T["TreasurePack"][gid] : null;
            for (int i = 0; pack != null && i < number; i++)
            {
                foreach (ThingInfo t in OpenPack(pack))
                {
                    Give(a, t.tid, t.number, c, resp);
                }
            }
        }

        /// <summary>One thing of each thingGroup of the TreasurePack rows, drawn over their probability weights.</summary>
        public static List<ThingInfo> OpenPack(JsonData pack)
        {
            SortedDictionary<int, List<JsonData>> groups = new SortedDictionary<int, List<JsonData>>();
            foreach (JsonData row in pack)
            {
                int g = (int)row["thingGroup"];
                if (!groups.ContainsKey(g))
                {
                    groups[g] = new List<JsonData>();
                }
                groups[g].Add(row);
            }
            List<ThingInfo> things = new List<ThingInfo>();
            foreach (List<JsonData> rows in groups.Values)
            {
                JsonData row = Summon.Draw(rows, "probability");
                if (row != null && Field(row, "thingId") != "")
                {
                    things.Add(new ThingInfo { tid = row["thingId"].ToString(), number = (int)row["number"] });
                }
            }
            return things;
        }

        /// <summary>Gives the thing and lists it in the reply; VIP points go through Vip.AddPoints (they raise the VIP level).</summary>
        static void Give(Account a, string tid, long number, Changes c, ThingsResp resp)
        {
            if (tid == T["ResourceIds"]["vipPointId"].ToString())
            {
                Vip.AddPoints(a, (int)number, c);
            }
            else
            {
                Things.Give(a, tid, number, c);
            }
            resp.things.Add(new ThingInfo { tid = tid, number = (int)number });
        }
    }
}
