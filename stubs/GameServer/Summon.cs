// Stand-in for the game server: the summon statue. Each call draws things with System.Random over the
// probability weights of NormalHeroProbability (normal calls) or AdvanceHeroProbability (advanced calls) and gives
// them. A normal call is free Constants.normalCallTimes a day once Constants.normalCallCoolDown has passed since the
// last free one (HeroCallLog), else it takes a GoodsIds.normalCallGoodsId goods; an advanced call takes an
// advanceCallGoodsId goods. With buyAndUse the missing goods are bought for the diamonds of their Shop row (the
// quick-shop row the client prices them with). Every draw adds one luck; at Constants.callHeroMaxLuck and
// Constants.luckCallHeroVip the luck hero gives summonNeedFragmentNum fragments of a hero drawn from the advanced weights.
using System;
using System.Collections.Generic;
using System.Globalization;
using LitJson;
using nornera.proto;

namespace GameServer
{
    public static class Summon
    {
        public static void Register(Dictionary<MsgId, Action<Session, byte[]>> handlers)
        {
            handlers[MsgId.ID_NORMAL_CALL_HERO] = (s, body) =>
            {
                NormalCallHeroReq req = Program.Parse<NormalCallHeroReq>(body);
                Call(s, MsgId.ID_NORMAL_CALL_HERO, false, 1, req.useGoods ? (req.buyAndUse ? 1 : 0) : -1);
            };
            handlers[MsgId.ID_TEN_NORMAL_CALL_HERO] = (s, body) =>
            {
                TenNormalCallHeroReq req = Program.Parse<TenNormalCallHeroReq>(body);
                Call(s, MsgId.ID_TEN_NORMAL_CALL_HERO, false, 10, req.buyAndUse ? req.buyAndUseNumber : 0);
            };
            handlers[MsgId.ID_ADVANCE_CALL_HERO] = (s, body) =>
            {
                Call(s, MsgId.ID_ADVANCE_CALL_HERO, true, 1, Program.Parse<AdvanceCallHeroReq>(body).buyAndUse ? 1 : 0);
            };
            handlers[MsgId.ID_TEN_ADVANCE_CALL_HERO] = (s, body) =>
            {
                TenAdvanceCallHeroReq req = Program.Parse<TenAdvanceCallHeroReq>(body);
                Call(s, MsgId.ID_TEN_ADVANCE_CALL_HERO, true, 10, req.buyAndUse ? req.buyAndUseNumber : 0);
            };
            handlers[MsgId.ID_GET_LUCK_HERO] = LuckHero;
        }

        static JsonData T { get { return Program.Tables; } }
        static readonly Random random = new Random();

        public static string Today()
        {
            return DateTimeOffset.FromUnixTimeSeconds(Program.Now()).UtcDateTime.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        /// <summary>One row drawn with System.Random over the rows' weights (null when no row weighs anything).</summary>
        public static JsonData Draw(IList<JsonData> rows, string weightKey)
        {
            double total = 0;
            foreach (JsonData r in rows)
            {
                total += double.Parse(r[weightKey].ToString(), CultureInfo.InvariantCulture);
            }
            double x = random.NextDouble() * total;
            foreach (JsonData r in rows)
            {
                x -= double.Parse(r[weightKey].ToString(), CultureInfo.InvariantCulture);
                if (x < 0)
                {
                    return r;
                }
            }
            return null;
        }

        static List<JsonData> Rows(JsonData table)
        {
            List<JsonData> rows = new List<JsonData>();
            foreach (JsonData r in table)
            {
                rows.Add(r);
            }
            return rows;
        }

        /// <summary>
        /// A call of count draws. buy: -1 = the free call, else how many of the count goods are bought with diamonds
        /// (the rest are taken from the bag).
        /// </summary>
        static void Call(Session s, MsgId id, bool advance, int count, int buy)
        {
            Account a = s.Account;
            HeroCallLog log = a.UserData.heroCallLog;
            JsonData constants = T["Constants"];
            Changes c = new Changes();
            if (buy < 0)
            {
                int now = Program.Now();
                if (log.normalCallDay != Today())
                {
                    log.normalCallDay = Today();
                    log.normalCallTimes = 0;
                }
                else if (log.normalCallTimes >= (int)constants["normalCallTimes"])
                {
                    s.Send(id, new ThingsResp { code = RetCode.HERO_FREE_CALL_EXCEED });
                    return;
                }
                else if (log.coolDownStartTime + (int)constants["normalCallCoolDown"] > now)
                {
                    s.Send(id, new ThingsResp { code = RetCode.HERO_CALL_NOT_TIME });
                    return;
                }
                log.normalCallTimes++;
                log.coolDownStartTime = now;
            }
            else
            {
                string gid = T["GoodsIds"][advance ? "advanceCallGoodsId" : "normalCallGoodsId"].ToString();
                JsonData shop = GoodsShop.QuickShopRow(gid);
                int price = buy == 0 ? 0 : (shop == null ? -1 : (int)shop["price"] * buy);
                if (price < 0 || Things.Count(a, gid) < count - buy)
                {
                    s.Send(id, new ThingsResp { code = RetCode.GOODS_SHORTAGE });
                    return;
                }
                if (Things.Count(a, "diamond") < price)
                {
                    s.Send(id, new ThingsResp { code = RetCode.DIAMOND_SHORTAGE });
                    return;
                }
                Things.Take(a, "diamond", price, c);
                Things.Take(a, gid, count - buy, c);
            }
            ThingsResp resp = new ThingsResp();
            List<JsonData> rows = Rows(T[advance ? "AdvanceHeroProbability" : "NormalHeroProbability"]);
            for (int i = 0; i < count; i++)
            {
                JsonData row = Draw(rows, "probability");
                ThingInfo thing = new ThingInfo { tid = row[advance ? "advanceId" : "normalId"].ToString(), number = (int)row["number"] };
                Things.Give(a, thing.tid, thing.number, c);
                resp.things.Add(thing);
            }
            log.luck += count;
            c.User.heroCallLog = log;
            Quests.Progress(a, T["TaskFinishHashIds"]["callHeroId"].ToString(), count, c);
            s.Reply(id, resp, c);
        }

        /// <summary>883: at full luck and the VIP level, once: a hero's fragments enough to summon it.</summary>
        static void LuckHero(Session s, byte[] body)
        {
            Account a = s.Account;
            HeroCallLog log = a.UserData.heroCallLog;
            JsonData constants = T["Constants"];
            if (log.getLuckHeroTime > 0 || log.luck < (int)constants["callHeroMaxLuck"])
            {
                s.Send(MsgId.ID_GET_LUCK_HERO, new ThingsResp { code = RetCode.HERO_LUCK_SHORTAGE });
                return;
            }
            if (a.UserData.user.vipLevel < (int)constants["luckCallHeroVip"])
            {
                s.Send(MsgId.ID_GET_LUCK_HERO, new ThingsResp { code = RetCode.VIP_LEVEL_SHORTAGE });
                return;
            }
            List<JsonData> heroes = Rows(T["AdvanceHeroProbability"]).FindAll(r => T["Hero"].ContainsKey(r["advanceId"].ToString()));
            ThingInfo thing = new ThingInfo { tid = Draw(heroes, "probability")["advanceId"].ToString(), number = (int)constants["summonNeedFragmentNum"] };
            Changes c = new Changes();
            Things.Give(a, thing.tid, thing.number, c);
            log.getLuckHeroTime = Program.Now();
            log.luck = 0;
            c.User.heroCallLog = log;
            ThingsResp resp = new ThingsResp();
            resp.things.Add(thing);
            s.Reply(MsgId.ID_GET_LUCK_HERO, resp, c);
        }
    }
}
