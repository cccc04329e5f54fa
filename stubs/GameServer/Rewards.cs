// Stand-in for the game server: the city's free rewards. The relief supply (ReliefResource, set aside for the
// city when a battle plunders it: what was taken, through MilitaryBuff.ReliefResource, the account's reliefResource
// buff on each amount) is collected into the city's resources and the one-hour heal and train speed-up goods. The
// online pack is drawn by weight from the server's "OnlinePack" rows (a thing (resources, goods, treasure fragments), its number and the seconds until
// it is due); every Constants.onlinePackCritFrequency-th one gives onlinePackCritRate times its number. The daily
// sign-in gives, once a UTC day, the next SignRoundAward row of the round (Constants.signInitialRound at first);
// after a round's last day the next sign-in starts its SignRound.nextRound (or the same round again).
using System;
using System.Collections.Generic;
using LitJson;
using nornera.proto;

namespace GameServer
{
    public static class Rewards
    {
        public static void Register(Dictionary<MsgId, Action<Session, byte[]>> handlers)
        {
            handlers[MsgId.ID_COLLECT_RELIEF_RESOURCE] = CollectRelief;
            handlers[MsgId.ID_RECEIVE_ONLINE_PACK] = ReceiveOnlinePack;
            handlers[MsgId.ID_RECEIVE_SIGN_AWARD] = ReceiveSignAward;
        }

        static JsonData T { get { return Program.Tables; } }
        static readonly Random random = new Random();

        /// <summary>A new account's first online pack, due from its start.</summary>
        public static void Start(Account a, int now)
        {
            NextOnlinePack(a.UserData.userPersonalData, now);
        }

        static void NextOnlinePack(UserPersonalData d, int now)
        {
            JsonData rows = T["OnlinePack"];
            double total = 0;
            foreach (JsonData r in rows)
            {
                total += Things.Num(r, "weight");
            }
            double x = random.NextDouble() * total;
            foreach (JsonData r in rows)
            {
                x -= Things.Num(r, "weight");
                if (x < 0)
                {
                    d.onlineThingId = Things.Str(r, "thingId");
                    d.onlineThingNumber = (int)Things.Num(r, "number");
                    d.onlineReceiveTime = now + (int)Things.Num(r, "time");
                    return;
                }
            }
        }

        /// <summary>The relief supply of a plundered city: each resource taken, with the city's reliefResource buff (MilitaryBuff.ReliefResource).</summary>
        public static void Relief(Account d, ReliefResource taken, Changes dc)
        {
            ReliefResource r = d.UserData.reliefResource ?? new ReliefResource();
            r.food += Amount(d, taken.food);
            r.wood += Amount(d, taken.wood);
            r.rock += Amount(d, taken.rock);
            r.iron += Amount(d, taken.iron);
            r.crystal += Amount(d, taken.crystal);
            d.UserData.reliefResource = r;
            dc.User.reliefResource = r;
        }

        static long Amount(Account d, long taken)
        {
            return taken <= 0 ? 0 : (long)Math.Round(Queues.WithBuff(d, taken, T["BuffIds"]["reliefResourceId"].ToString()));
        }

        /// <summary>4137: the relief supply into the city; none to collect fails.</summary>
        static void CollectRelief(Session s, byte[] body)
        {
            Account a = s.Account;
            ReliefResource r = a.UserData.reliefResource;
            if (r == null || r.food <= 0 && r.wood <= 0 && r.rock <= 0 && r.iron <= 0 && r.crystal <= 0 && r.healSpeedupNumber <= 0 && r.trainSpeedupNumber <= 0)
            {
                s.Send(MsgId.ID_COLLECT_RELIEF_RESOURCE, new GetPrisonerATKRateResp { code = RetCode.FAIL });
                return;
            }
            Changes c = new Changes();
            JsonData ids = T["ResourceIds"];
            Things.Give(a, ids["foodId"].ToString(), r.food, c);
            Things.Give(a, ids["woodId"].ToString(), r.wood, c);
            Things.Give(a, ids["rockId"].ToString(), r.rock, c);
            Things.Give(a, ids["ironId"].ToString(), r.iron, c);
            Things.Give(a, ids["crystalId"].ToString(), r.crystal, c);
            Things.Give(a, T["GoodsIds"]["oneHourHealSpeedUpGoodsId"].ToString(), r.healSpeedupNumber, c);
            Things.Give(a, T["GoodsIds"]["oneHourTrainSpeedUpGoodsId"].ToString(), r.trainSpeedupNumber, c);
            a.UserData.reliefResource = new ReliefResource();
            c.User.reliefResource = a.UserData.reliefResource;
            s.Reply(MsgId.ID_COLLECT_RELIEF_RESOURCE, new GetPrisonerATKRateResp { code = RetCode.SUCCESS }, c);
        }

        /// <summary>567: the online pack once due (critical every onlinePackCritFrequency-th); the next one is drawn.</summary>
        static void ReceiveOnlinePack(Session s, byte[] body)
        {
            Account a = s.Account;
            UserPersonalData d = a.UserData.userPersonalData;
            int now = Program.Now();
            if (string.IsNullOrEmpty(d.onlineThingId) || d.onlineReceiveTime > now)
            {
                s.Send(MsgId.ID_RECEIVE_ONLINE_PACK, new CommonResp { code = RetCode.FAIL });
                return;
            }
            int frequency = (int)Things.Num(T["Constants"], "onlinePackCritFrequency");
            bool crit = frequency > 0 && d.onlineReceiveNumber == frequency - 1;
            Changes c = new Changes();
            Things.Give(a, d.onlineThingId, d.onlineThingNumber * (crit ? (long)Things.Num(T["Constants"], "onlinePackCritRate") : 1), c);
            d.onlineReceiveNumber = frequency > 0 ? (d.onlineReceiveNumber + 1) % frequency : 0;
            NextOnlinePack(d, now);
            c.User.userPersonalData = d;
            s.Reply(MsgId.ID_RECEIVE_ONLINE_PACK, new CommonResp(), c);
        }

        /// <summary>578: today's sign-in award, once a day.</summary>
        static void ReceiveSignAward(Session s, byte[] body)
        {
            Account a = s.Account;
            UserPersonalData d = a.UserData.userPersonalData;
            string today = DateTime.UtcNow.ToString("yyyy-MM-dd");
            string round = !string.IsNullOrEmpty(d.signRound) && T["SignRound"].ContainsKey(d.signRound) ? d.signRound : Things.Str(T["Constants"], "signInitialRound");
            JsonData awards = T["SignRoundAward"].ContainsKey(round) ? T["SignRoundAward"][round] : null;
            if (d.signDay == today || awards == null)
            {
                s.Send(MsgId.ID_RECEIVE_SIGN_AWARD, new CommonResp { code = RetCode.FAIL });
                return;
            }
            int day = d.signDays;
            if (day >= awards.Count)
            {
                string next = T["SignRound"].ContainsKey(round) ? Things.Str(T["SignRound"][round], "nextRound") : "";
                round = next != "" && T["SignRoundAward"].ContainsKey(next) ? next : round;
                awards = T["SignRoundAward"][round];
                day = 0;
            }
            Changes c = new Changes();
            Things.Give(a, Things.Str(awards[day], "thingId"), (long)Things.Num(awards[day], "number"), c);
            d.signDay = today;
            d.signRound = round;
            d.signDays = day + 1;
            c.User.userPersonalData = d;
            s.Reply(MsgId.ID_RECEIVE_SIGN_AWARD, new CommonResp(), c);
        }
    }
}
