// Stand-in for the game server: the market. Its Constants.marketThingNumber offers are drawn by weight from
// the server's "Market" rows (a thing for a city resource) and the advanced market's from the "AdvanceMarket" rows
// (a thing for a thing), each row at most once. A refresh draws anew every unlocked offer: the market's is free
// once Constants.refreshMarketCoolDown has passed since the last; the advanced market's is free once
// refreshAdvanceMarketCoolDown has passed, else it costs diamonds as MarketView prices it, up to
// advMktRefreshMaxTimes a day. Buying an offer takes its price and gives its thing, once.
using System;
using System.Collections.Generic;
using LitJson;
using nornera.proto;

namespace GameServer
{
    public static class Market
    {
        public static void Register(Dictionary<MsgId, Action<Session, byte[]>> handlers)
        {
            handlers[MsgId.ID_INIT_MARKET] = (s, b) => Init(s, false);
            handlers[MsgId.ID_INIT_ADVANCE_MARKET] = (s, b) => Init(s, true);
            handlers[MsgId.ID_REFRESH_MARKET] = Refresh;
            handlers[MsgId.ID_REFRESH_ADVANCE_MARKET] = RefreshAdvance;
            handlers[MsgId.ID_LOCK_MARKET_THING] = (s, b) => { LockMarketThingReq r = Program.Parse<LockMarketThingReq>(b); Lock(s, MsgId.ID_LOCK_MARKET_THING, false, r.marketId, r.@lock); };
            handlers[MsgId.ID_LOCK_ADVANCE_MARKET_THING] = (s, b) => { LockAdvanceMarketThingReq r = Program.Parse<LockAdvanceMarketThingReq>(b); Lock(s, MsgId.ID_LOCK_ADVANCE_MARKET_THING, true, r.marketId, r.@lock); };
            handlers[MsgId.ID_BUY_MARKET_THING] = (s, b) => Buy(s, MsgId.ID_BUY_MARKET_THING, false, Program.Parse<BuyMarketThingReq>(b).marketId);
            handlers[MsgId.ID_BUY_ADVANCE_MARKET_THING] = (s, b) => Buy(s, MsgId.ID_BUY_ADVANCE_MARKET_THING, true, Program.Parse<BuyAdvanceMarketThingReq>(b).marketId);
            Program.Ticks.Add(Tick);
        }

        static JsonData T { get { return Program.Tables; } }
        static readonly Random random = new Random();
        static string day = Today();

        static string Today()
        {
            return DateTime.UtcNow.ToString("yyyy-MM-dd");
        }

        static int Constant(string key)
        {
            return (int)Things.Num(T["Constants"], key);
        }

        /// <summary>One offer: the market's or the advanced market's entry, seen through the same fields.</summary>
        class Offer
        {
            public int Id, Seq;
            public bool Locked, Sold;
            public string Need, Thing;
            public int NeedNumber, ThingNumber;
        }

        static List<Offer> Offers(Account a, bool advance)
        {
            List<Offer> offers = new List<Offer>();
            if (advance)
            {
                a.UserListData.advanceMarkets.ForEach(m => offers.Add(new Offer { Id = m.id, Seq = m.seq, Locked = m.@lock, Sold = m.sold, Need = m.needThingId, NeedNumber = m.needThingNumber, Thing = m.thingId, ThingNumber = m.thingNumber }));
            }
            else
            {
                a.UserListData.markets.ForEach(m => offers.Add(new Offer { Id = m.id, Seq = m.seq, Locked = m.@lock, Sold = m.sold, Need = m.needResourceId, NeedNumber = m.needResourceNumber, Thing = m.thingId, ThingNumber = m.thingNumber }));
            }
            return offers;
        }

        /// <summary>Writes the offer's lock and sold state back and records the entry.</summary>
        static void Save(Account a, bool advance, Offer o, Changes c)
        {
            if (advance)
            {
                AdvanceMarket m = a.UserListData.advanceMarkets.Find(x => x.id == o.Id);
                m.@lock = o.Locked;
                m.sold = o.Sold;
                c.Lists.advanceMarkets.Add(m);
            }
            else
            {
                nornera.proto.Market m = a.UserListData.markets.Find(x => x.id == o.Id);
                m.@lock = o.Locked;
                m.sold = o.Sold;
                c.Lists.markets.Add(m);
            }
        }

        /// <summary>Draws every unlocked offer anew, keeping the locked ones and their places.</summary>
        static void Draw(Account a, bool advance, Changes c)
        {
            List<Offer> kept = Offers(a, advance).FindAll(o => o.Locked);
            if (advance)
            {
                foreach (AdvanceMarket m in a.UserListData.advanceMarkets.FindAll(m => !m.@lock))
                {
                    a.UserListData.advanceMarkets.Remove(m);
                    c.Deletes.advanceMarketIds.Add(m.id);
                }
            }
            else
            {
                foreach (nornera.proto.Market m in a.UserListData.markets.FindAll(m => !m.@lock))
                {
                    a.UserListData.markets.Remove(m);
                    c.Deletes.marketIds.Add(m.id);
                }
            }
            List<JsonData> rows = new List<JsonData>();
            foreach (JsonData r in T[advance ? "AdvanceMarket" : "Market"])
            {
                rows.Add(r);
            }
            for (int seq = 1; seq <= Constant("marketThingNumber"); seq++)
            {
                if (kept.Exists(o => o.Seq == seq))
                {
                    continue;
                }
                JsonData row = Pick(rows);
                if (row == null)
                {
                    break;
                }
                rows.Remove(row);
                if (advance)
                {
                    AdvanceMarket m = new AdvanceMarket { id = a.NewId(), seq = seq, needThingId = Things.Str(row, "needThingId"), needThingNumber = (int)Things.Num(row, "needThingNumber"), thingId = Things.Str(row, "thingId"), thingNumber = (int)Things.Num(row, "thingNumber") };
                    a.UserListData.advanceMarkets.Add(m);
                    c.Lists.advanceMarkets.Add(m);
                }
                else
                {
                    nornera.proto.Market m = new nornera.proto.Market { id = a.NewId(), seq = seq, needResourceId = Things.Str(row, "needResourceId"), needResourceNumber = (int)Things.Num(row, "needResourceNumber"), thingId = Things.Str(row, "thingId"), thingNumber = (int)Things.Num(row, "thingNumber") };
                    a.UserListData.markets.Add(m);
                    c.Lists.markets.Add(m);
                }
            }
        }

        /// <summary>A row drawn over the rows' weights, or null when none is left.</summary>
        static JsonData Pick(List<JsonData> rows)
        {
            double total = 0;
            rows.ForEach(r => total += Things.Num(r, "weight"));
            double x = random.NextDouble() * total;
            foreach (JsonData r in rows)
            {
                x -= Things.Num(r, "weight");
                if (x < 0)
                {
                    return r;
                }
            }
            return null;
        }

        /// <summary>The castle reaches the CastleUnlock level of the market (or the advanced market).</summary>
        static bool Open(Account a, bool advance)
        {
            string unlock = T["CastleUnlockIds"][advance ? "openAdvanceMarketId" : "openMarketId"].ToString();
            return Castle.MaxLevel(a, T["BuildingIds"]["castleId"].ToString()) >= (int)Things.Num(T["CastleUnlock"][unlock], "unlockLevel");
        }

        /// <summary>902/903: the first offers of a market that has none (else the offers it has); the advanced market's free refresh then counts from now.</summary>
        static void Init(Session s, bool advance)
        {
            Account a = s.Account;
            MsgId id = advance ? MsgId.ID_INIT_ADVANCE_MARKET : MsgId.ID_INIT_MARKET;
            if (advance && !Open(a, true))
            {
                s.Send(id, new CommonResp { code = RetCode.FAIL });
                return;
            }
            Changes c = new Changes();
            if (Offers(a, advance).Count > 0)
            {
                // asked again (the client's lazy list was empty when it looked): the offers it has
                c.Lists.markets.AddRange(advance ? new List<nornera.proto.Market>() : a.UserListData.markets);
                c.Lists.advanceMarkets.AddRange(advance ? a.UserListData.advanceMarkets : new List<AdvanceMarket>());
                s.Reply(id, new CommonResp(), c);
                return;
            }
            Draw(a, advance, c);
            if (advance)
            {
                a.UserData.marketRefreshLog.advanceCoolDownStartTime = Program.Now();
                c.User.marketRefreshLog = a.UserData.marketRefreshLog;
            }
            s.Reply(id, new CommonResp(), c);
        }

        /// <summary>896: a free refresh once the cooldown since the last has passed; the cooldown starts again.</summary>
        static void Refresh(Session s, byte[] body)
        {
            Account a = s.Account;
            MarketRefreshLog log = a.UserData.marketRefreshLog;
            int now = Program.Now();
            if (log.coolDownStartTime + Constant("refreshMarketCoolDown") > now)
            {
                s.Send(MsgId.ID_REFRESH_MARKET, new CommonResp { code = RetCode.FAIL });
                return;
            }
            Changes c = new Changes();
            Draw(a, false, c);
            log.coolDownStartTime = now;
            c.User.marketRefreshLog = log;
            s.Reply(MsgId.ID_REFRESH_MARKET, new CommonResp(), c);
        }

        /// <summary>The diamonds of the next paid advanced refresh (MarketView.SetRefreshNeedDiamond).</summary>
        public static int AdvanceRefreshDiamonds(Account a)
        {
            int times = a.UserData.marketRefreshLog.advanceRefreshTimes + 1;
            return Constant("refreshAdvanceMarketDiamond") + Math.Max(0, times - Constant("advMktRefreshInitialDiamondTimes")) * Constant("advMktRefreshAddDiamond");
        }

        /// <summary>899: free after the cooldown (which then starts again), else for diamonds within the day's times.</summary>
        static void RefreshAdvance(Session s, byte[] body)
        {
            RefreshAdvanceMarketReq req = Program.Parse<RefreshAdvanceMarketReq>(body);
            Account a = s.Account;
            MarketRefreshLog log = a.UserData.marketRefreshLog;
            int now = Program.Now();
            bool free = log.advanceCoolDownStartTime > 0 && log.advanceCoolDownStartTime + Constant("refreshAdvanceMarketCoolDown") <= now;
            Changes c = new Changes();
            RetCode code = RetCode.SUCCESS;
            if (!Open(a, true) || req.useDiamond == free || req.useDiamond && log.advanceRefreshTimes >= Constant("advMktRefreshMaxTimes"))
            {
                code = RetCode.FAIL;
            }
            else if (req.useDiamond && !Things.Take(a, T["ResourceIds"]["diamondId"].ToString(), AdvanceRefreshDiamonds(a), c))
            {
                code = RetCode.DIAMOND_SHORTAGE;
            }
            if (code != RetCode.SUCCESS)
            {
                s.Send(MsgId.ID_REFRESH_ADVANCE_MARKET, new CommonResp { code = code });
                return;
            }
            if (req.useDiamond)
            {
                log.advanceRefreshTimes++;
            }
            else
            {
                log.advanceCoolDownStartTime = now;
            }
            Draw(a, true, c);
            c.User.marketRefreshLog = log;
            s.Reply(MsgId.ID_REFRESH_ADVANCE_MARKET, new CommonResp(), c);
        }

        /// <summary>897/900: locks or unlocks an offer, which a refresh then keeps or draws anew.</summary>
        static void Lock(Session s, MsgId id, bool advance, int marketId, bool locked)
        {
            Offer o = Offers(s.Account, advance).Find(x => x.Id == marketId);
            if (o == null)
            {
                s.Send(id, new CommonResp { code = RetCode.FAIL });
                return;
            }
            Changes c = new Changes();
            o.Locked = locked;
            Save(s.Account, advance, o, c);
            s.Reply(id, new CommonResp(), c);
        }

        /// <summary>898/901: an offer not yet sold, for its price.</summary>
        static void Buy(Session s, MsgId id, bool advance, int marketId)
        {
            Account a = s.Account;
            Offer o = Offers(a, advance).Find(x => x.Id == marketId);
            Changes c = new Changes();
            RetCode code = o == null || o.Sold ? RetCode.FAIL : Things.Short(a, o.Need, o.NeedNumber);
            if (code != RetCode.SUCCESS)
            {
                s.Send(id, new CommonResp { code = code });
                return;
            }
            Things.Take(a, o.Need, o.NeedNumber, c);
            Things.Give(a, o.Thing, o.ThingNumber, c);
            o.Sold = true;
            Save(a, advance, o, c);
            s.Reply(id, new CommonResp(), c);
        }

        /// <summary>At the day's change every account's paid advanced refreshes count from 0 again.</summary>
        static void Tick(int now)
        {
            string today = Today();
            if (today == day)
            {
                return;
            }
            day = today;
            foreach (Account a in Program.Accounts.All())
            {
                if (a.UserData.marketRefreshLog != null && a.UserData.marketRefreshLog.advanceRefreshTimes > 0)
                {
                    a.UserData.marketRefreshLog.advanceRefreshTimes = 0;
                    Changes c = new Changes();
                    c.User.marketRefreshLog = a.UserData.marketRefreshLog;
                    c.Push(a, MsgId.ID_REFRESH_ADVANCE_MARKET);
                }
            }
        }
    }
}
