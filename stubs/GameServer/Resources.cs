// Stand-in for the game server: 768 collect. Every building of the requested bid gives its production since its
// produce's startTime, at the rate of its level's row of its resource table (ResourceFoodUpgrade.foodProduceRate
// ...) with the produce buffs (BuildingBuff.ProduceRate), the time capped at Constants.resourceFullTime hours, as
// BuildingCommon.TotalResourceProduction counts it; each produce restarts now.
using System;
using System.Collections.Generic;
using nornera.proto;

namespace GameServer
{
    public static class Resources
    {
        static readonly string[] Kinds = { "Food", "Wood", "Rock", "Iron", "Crystal" };

        public static void Register(Dictionary<MsgId, Action<Session, byte[]>> handlers)
        {
            handlers[MsgId.ID_GET_RESOURCE_PRODUCE] = Collect;
        }

        /// <summary>The resource kind ("Food" ...) a resource building of bid produces, else "".</summary>
        public static string ResourceOf(string bid)
        {
            foreach (string k in Kinds)
            {
                if (Program.Tables["BuildingIds"]["resource" + k + "Id"].ToString() == bid)
                {
                    return k;
                }
            }
            return "";
        }

        /// <summary>What the building has produced by now (0 for none).</summary>
        public static int Produced(Account a, Building b, ResourceProduce p, int now)
        {
            string kind = ResourceOf(b.bid);
            if (kind == "" || p.startTime <= 0)
            {
                return 0;
            }
            string low = kind.ToLower();
            float rate = (float)Things.Num(Buildings.LevelRow(b.bid, b.level), low + "ProduceRate");
            rate = (float)Math.Round(Queues.WithBuff(a, rate, Queues.BuffId(low + "ProduceRateId"), Queues.BuffId(low + "ProduceReduceRateId")), MidpointRounding.ToEven);
            if (rate <= 0)
            {
                return 0;
            }
            int spent = Math.Min(now - p.startTime, (int)Things.Num(Program.Tables["Constants"], "resourceFullTime") * 3600);
            return (int)(spent * rate / 3600.0f);
        }

        static void Collect(Session s, byte[] body)
        {
            GetResourceProduceReq req = Program.Parse<GetResourceProduceReq>(body);
            Account a = s.Account;
            string kind = ResourceOf(req.bid ?? "");
            if (kind == "")
            {
                s.Send(MsgId.ID_GET_RESOURCE_PRODUCE, new CommonResp { code = RetCode.FAIL });
                return;
            }
            Changes c = new Changes();
            int now = Program.Now();
            long total = 0;
            foreach (Building b in a.UserListData.buildings)
            {
                ResourceProduce p = b.bid == req.bid ? a.UserListData.resourceProduces.Find(x => x.buildingId == b.id) : null;
                if (p != null)
                {
                    total += Produced(a, b, p, now);
                    p.startTime = now;
                    c.Lists.resourceProduces.Add(p);
                }
            }
            Things.Give(a, Program.Tables["ResourceIds"][kind.ToLower() + "Id"].ToString(), total, c);
            Quests.Progress(a, Program.Tables["TaskFinishHashIds"]["collectResourceId"].ToString(), total, c);
            Events.Add(a, "collect" + kind, total, c);
            Console.WriteLine("   collect " + req.bid + ": +" + total + " " + kind.ToLower());
            s.Reply(MsgId.ID_GET_RESOURCE_PRODUCE, new CommonResp { code = RetCode.SUCCESS }, c);
        }
    }
}
