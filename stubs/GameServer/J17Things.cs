// Stand-in for the game server: TEMPORARY counting, giving and taking of thing ids for the J15–J21 handlers
// until the shared Things helper lands in main; then this file goes and the calls use Things.
using System.Collections.Generic;
using LitJson;
using nornera.proto;

namespace GameServer
{
    static class J17Things
    {
        static JsonData T { get { return Program.Tables; } }

        public static long Count(Account a, string tid)
        {
            UserData d = a.UserData;
            switch (tid)
            {
                case "wood": return d.city.wood;
                case "rock": return d.city.rock;
                case "iron": return d.city.iron;
                case "food": return d.city.food;
                case "crystal": return d.city.crystal;
                case "diamond": return d.user.diamond;
                case "heroSoul": return d.userResource.heroSoul;
                case "dragonSoul": return d.userResource.dragonSoul;
                case "obsidian": return d.userResource.obsidian;
                case "elvenArrow": return d.userResource.elvenArrow;
                case "exp": return d.userResource.exp;
                case "vipPoint": return d.userResource.vipPoint;
                case "unionCoins": return d.userResource.unionCoins;
                case "stamina": return d.userResource.stamina;
            }
            if (T["Hero"].ContainsKey(tid))
            {
                HeroFragment f = a.UserListData.heroFragments.Find(x => x.hid == tid);
                return f == null ? 0 : f.number;
            }
            long n = 0;
            foreach (Goods g in a.UserListData.goodss.FindAll(x => x.gid == tid))
            {
                n += g.number;
            }
            return n;
        }

        public static bool Take(Account a, string tid, long n, Changes c)
        {
            if (Count(a, tid) < n)
            {
                return false;
            }
            Add(a, tid, -n, c);
            return true;
        }

        public static void Give(Account a, string tid, long n, Changes c)
        {
            Add(a, tid, n, c);
        }

        static void Add(Account a, string tid, long n, Changes c)
        {
            UserData d = a.UserData;
            switch (tid)
            {
                case "wood": d.city.wood += n; c.User.city = d.city; return;
                case "rock": d.city.rock += n; c.User.city = d.city; return;
                case "iron": d.city.iron += n; c.User.city = d.city; return;
                case "food": d.city.food += n; c.User.city = d.city; return;
                case "crystal": d.city.crystal += n; c.User.city = d.city; return;
                case "diamond": d.user.diamond += (int)n; c.User.user = d.user; return;
                case "heroSoul": d.userResource.heroSoul += n; c.User.userResource = d.userResource; return;
                case "dragonSoul": d.userResource.dragonSoul += n; c.User.userResource = d.userResource; return;
                case "obsidian": d.userResource.obsidian += n; c.User.userResource = d.userResource; return;
                case "elvenArrow": d.userResource.elvenArrow += (int)n; c.User.userResource = d.userResource; return;
                case "exp": d.userResource.exp += (int)n; c.User.userResource = d.userResource; return;
                case "vipPoint": d.userResource.vipPoint += (int)n; c.User.userResource = d.userResource; return;
                case "unionCoins": d.userResource.unionCoins += (int)n; c.User.userResource = d.userResource; return;
                case "stamina": d.userResource.stamina += (int)n; c.User.userResource = d.userResource; return;
            }
            if (T["Hero"].ContainsKey(tid))
            {
                HeroFragment f = a.UserListData.heroFragments.Find(x => x.hid == tid);
                if (f == null)
                {
                    f = new HeroFragment { id = a.NewId(), hid = tid };
                    a.UserListData.heroFragments.Add(f);
                }
                f.number += (int)n;
                if (!c.Lists.heroFragments.Contains(f))
                {
                    c.Lists.heroFragments.Add(f);
                }
                return;
            }
            List<Goods> own = a.UserListData.goodss.FindAll(x => x.gid == tid);
            if (own.Count == 0)
            {
                Goods g = new Goods { id = a.NewId(), gid = tid };
                a.UserListData.goodss.Add(g);
                own.Add(g);
            }
            foreach (Goods g in own)
            {
                long step = n > 0 ? n : System.Math.Max(n, -g.number);
                g.number += (int)step;
                n -= step;
                if (!c.Lists.goodss.Contains(g))
                {
                    c.Lists.goodss.Add(g);
                }
            }
        }
    }
}
