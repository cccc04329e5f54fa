// Stand-in for the game server: giving and taking the things the config tables name, the way the client
// tells their kinds apart (UICommonReward.InitWithData / UICommon.CheckThings: Resource, then Hero as hero
// fragments, Goods, Material, Gem, Treasure as treasure fragments). Resources live on City (food, wood,
// rock, iron, crystal), User (diamond) and UserResource (the rest); counted things are list entries
// upserted by id and deleted at 0. Each change is recorded in the Changes sent to the player.
using System;
using System.Collections.Generic;
using LitJson;
using nornera.proto;

namespace GameServer
{
    public static class Things
    {
        /// <summary>The five city resources in the order the cost rows name them.</summary>
        public static readonly string[] CityResources = { "food", "wood", "rock", "iron", "crystal" };

        static JsonData T { get { return Program.Tables; } }

        static string Rid(string name)
        {
            return T["ResourceIds"][name + "Id"].ToString();
        }

        /// <summary>A number field of a table row (0 when absent), whatever JSON number form it has.</summary>
        public static double Num(JsonData row, string field)
        {
            if (row == null || !row.IsObject || !row.ContainsKey(field) || row[field] == null)
            {
                return 0;
            }
            JsonData v = row[field];
            if (v.IsInt) return (int)v;
            if (v.IsLong) return (long)v;
            if (v.IsDouble) return (double)v;
            double d;
            return double.TryParse(v.ToString(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d) ? d : 0;
        }

        static bool In(string table, string tid)
        {
            JsonData t = T[table];
            return t != null && t.IsObject && t.ContainsKey(tid);
        }

        /// <summary>How much of the thing the account holds.</summary>
        public static long Count(Account a, string tid)
        {
            if (In("Resource", tid))
            {
                return Resource(a, tid, 0, null);
            }
            Counter k = CounterOf(a, tid, null);
            return k == null ? 0 : k.Count();
        }

        public static bool Has(Account a, string tid, long number)
        {
            return Count(a, tid) >= number;
        }

        /// <summary>The RetCode the client's CheckThings names when the account holds less than number.</summary>
        public static RetCode Short(Account a, string tid, long number)
        {
            if (Has(a, tid, number))
            {
                return RetCode.SUCCESS;
            }
            if (In("Resource", tid))
            {
                Dictionary<string, RetCode> codes = new Dictionary<string, RetCode>
                {
                    { "diamond", RetCode.DIAMOND_SHORTAGE }, { "food", RetCode.FOOD_SHORTAGE }, { "wood", RetCode.WOOD_SHORTAGE },
                    { "rock", RetCode.ROCK_SHORTAGE }, { "iron", RetCode.IRON_SHORTAGE }, { "crystal", RetCode.CRYSTAL_SHORTAGE },
                    { "heroSoul", RetCode.HERO_SOUL_SHORTAGE }, { "dragonSoul", RetCode.DRAGON_SOUL_SHORTAGE }, { "obsidian", RetCode.OBSIDIAN_SHORTAGE },
                    { "elvenArrow", RetCode.EVILARROW_SHORTAGE }, { "stamina", RetCode.STAMINA_SHORTAGE }, { "unionCoins", RetCode.UNIONCOINS_SHORTAGE }
                };
                foreach (KeyValuePair<string, RetCode> kv in codes)
                {
                    if (Rid(kv.Key) == tid)
                    {
                        return kv.Value;
                    }
                }
                return RetCode.FAIL;
            }
            if (In("Hero", tid)) return RetCode.HERO_FRAGMENT_SHORTAGE;
            if (In("Goods", tid)) return RetCode.GOODS_SHORTAGE;
            if (In("Treasure", tid)) return RetCode.TREASURE_FRAGMENT_SHORTAGE;
            return RetCode.FAIL;
        }

        /// <summary>Adds number of the thing (an id no table names is ignored).</summary>
        public static void Give(Account a, string tid, long number, Changes c)
        {
            if (number <= 0)
            {
                return;
            }
            if (In("Resource", tid))
            {
                Resource(a, tid, number, c);
                return;
            }
            Counter k = CounterOf(a, tid, c);
            if (k != null)
            {
                k.Add(number);
            }
        }

        /// <summary>Takes number of the thing; false and no change when the account holds less.</summary>
        public static bool Take(Account a, string tid, long number, Changes c)
        {
            if (number <= 0)
            {
                return true;
            }
            if (!Has(a, tid, number))
            {
                return false;
            }
            if (In("Resource", tid))
            {
                Resource(a, tid, -number, c);
            }
            else
            {
                CounterOf(a, tid, c).Add(-number);
            }
            return true;
        }

        /// <summary>The first thing of the costs the account holds too little of, else null.</summary>
        public static string Lacking(Account a, IDictionary<string, long> costs)
        {
            foreach (KeyValuePair<string, long> kv in costs)
            {
                if (!Has(a, kv.Key, kv.Value))
                {
                    return kv.Key;
                }
            }
            return null;
        }

        /// <summary>Takes every cost, or none (false) when one is short.</summary>
        public static bool TakeAll(Account a, IDictionary<string, long> costs, Changes c)
        {
            if (Lacking(a, costs) != null)
            {
                return false;
            }
            foreach (KeyValuePair<string, long> kv in costs)
            {
                Take(a, kv.Key, kv.Value, c);
            }
            return true;
        }

        public static void GiveAll(Account a, IDictionary<string, long> things, Changes c)
        {
            foreach (KeyValuePair<string, long> kv in things)
            {
                Give(a, kv.Key, kv.Value, c);
            }
        }

        /// <summary>Gives the tables' reward pair ("a,b" thing ids with "1,2" numbers) and returns what it gave.</summary>
        public static List<ThingInfo> GiveAll(Account a, string thingIds, string numbers, Changes c)
        {
            List<ThingInfo> given = new List<ThingInfo>();
            if (string.IsNullOrEmpty(thingIds))
            {
                return given;
            }
            string[] ids = thingIds.Split(',');
            string[] nums = (numbers ?? "").Split(',');
            for (int i = 0; i < ids.Length; i++)
            {
                int n = i < nums.Length && nums[i].Trim() != "" ? int.Parse(nums[i].Trim()) : 0;
                Give(a, ids[i].Trim(), n, c);
                given.Add(new ThingInfo { tid = ids[i].Trim(), number = n });
            }
            return given;
        }

        /// <summary>
        /// The city resources a cost row names (its food, wood, rock, iron, crystal fields, those above 0),
        /// times rate and truncated as BuildingCommon.ResourceRealNum is.
        /// </summary>
        public static Dictionary<string, long> Resources(JsonData row, double rate = 1)
        {
            Dictionary<string, long> costs = new Dictionary<string, long>();
            foreach (string r in CityResources)
            {
                long n = (long)(float)(rate * Num(row, r));
                if (n > 0)
                {
                    costs[Rid(r)] = n;
                }
            }
            return costs;
        }

        /// <summary>
        /// Diamonds for the city resources the account lacks for the costs: CommonBuff.CheckResourceToDiamond
        /// (each shortfall priced by the resource goods of that resource, else by the Resource table's exchange).
        /// </summary>
        public static int ResourceDiamonds(Account a, IDictionary<string, long> costs)
        {
            int need = 0;
            foreach (KeyValuePair<string, long> kv in costs)
            {
                long lack = kv.Value - Count(a, kv.Key);
                if (lack <= 0 || Array.IndexOf(CityResources, ResourceName(kv.Key)) < 0)
                {
                    continue;
                }
                List<JsonData> goods = new List<JsonData>();
                foreach (string gid in T["Goods"].Keys)
                {
                    JsonData g = T["Goods"][gid];
                    if (Str(g, "directUseType") == "thing" && Str(g, "effectHash") == kv.Key)
                    {
                        goods.Add(g);
                    }
                }
                need += goods.Count == 0 ? (int)Math.Ceiling(lack / Num(T["Resource"][kv.Key], "exchange")) : GoodsDiamonds(goods, lack);
            }
            return need;
        }

        /// <summary>Diamonds for the goods the account lacks: CommonBuff.CheckGoodsToDiamond (worth per missing one).</summary>
        public static int MissingGoodsDiamonds(Account a, string gid, long number)
        {
            long own = Count(a, gid);
            return number > own ? (int)Num(T["Goods"][gid], "worth") * (int)(number - own) : 0;
        }

        /// <summary>
        /// CommonBuff.GoodsDiamondExchange: the price of value (seconds or resources) between the goods' worths,
        /// goods sorted by worth, highest first; below the cheapest one's effect pro rata at its rate.
        /// </summary>
        public static int GoodsDiamonds(List<JsonData> goodsList, long value)
        {
            goodsList.Sort((x, y) => (int)Num(y, "worth") - (int)Num(x, "worth"));
            JsonData min = goodsList[goodsList.Count - 1];
            int minEffect = (int)Num(min, "effectValue");
            if (value < minEffect)
            {
                return (int)Math.Ceiling((int)Num(min, "worth") * 1.0f / minEffect * value);
            }
            int index = 0;
            foreach (JsonData g in goodsList)
            {
                if (value >= (int)Num(g, "effectValue"))
                {
                    break;
                }
                index++;
            }
            JsonData higher = goodsList[index];
            int higherWorth = (int)Num(higher, "worth");
            int higherEffect = (int)Num(higher, "effectValue");
            if (index == 0)
            {
                return (int)Math.Ceiling(higherWorth * 1.0f / higherEffect * value);
            }
            JsonData lower = goodsList[index - 1];
            int lowerWorth = (int)Num(lower, "worth");
            int lowerEffect = (int)Num(lower, "effectValue");
            return (int)Math.Ceiling((lowerWorth - higherWorth) * 1.0f / (lowerEffect - higherEffect) * (value - higherEffect)) + higherWorth;
        }

        public static string Str(JsonData row, string field)
        {
            return row != null && row.IsObject && row.ContainsKey(field) && row[field] != null ? row[field].ToString() : "";
        }

        static string ResourceName(string tid)
        {
            foreach (string key in T["ResourceIds"].Keys)
            {
                if (T["ResourceIds"][key].ToString() == tid)
                {
                    return key.Substring(0, key.Length - 2);
                }
            }
            return tid;
        }

        /// <summary>Adds delta to the resource (0 reads it) and records its block; returns the new amount.</summary>
        static long Resource(Account a, string tid, long delta, Changes c)
        {
            City city = a.UserData.city;
            UserResource r = a.UserData.userResource;
            long now;
            switch (ResourceName(tid))
            {
                case "food": now = city.food += delta; break;
                case "wood": now = city.wood += delta; break;
                case "rock": now = city.rock += delta; break;
                case "iron": now = city.iron += delta; break;
                case "crystal": now = city.crystal += delta; break;
                case "diamond":
                    now = a.UserData.user.diamond += (int)delta;
                    if (c != null && delta != 0) c.User.user = a.UserData.user;
                    return now;
                case "exp":
                    now = r.exp += (int)delta;
                    // the lord rises a level for each UserUpgrade row whose exp it reaches (ChallengeResultView's bar)
                    while (c != null && a.UserData.user.level < T["UserUpgrade"].Count && r.exp >= (int)T["UserUpgrade"][a.UserData.user.level]["exp"])
                    {
                        a.UserData.user.level++;
                        c.User.user = a.UserData.user;
                        Buildings.Power(a, c);
                    }
                    break;
                case "vipPoint": now = r.vipPoint += (int)delta; break;
                case "stamina": now = r.stamina += (int)delta; break;
                case "dragonSoul": now = r.dragonSoul += delta; break;
                case "obsidian": now = r.obsidian += delta; break;
                case "elvenArrow": now = r.elvenArrow += (int)delta; break;
                case "heroSoul": now = r.heroSoul += delta; break;
                case "unionCoins": now = r.unionCoins += (int)delta; break;
                default: return 0;
            }
            if (c != null && delta != 0)
            {
                if (Array.IndexOf(CityResources, ResourceName(tid)) >= 0)
                {
                    c.User.city = city;
                }
                else
                {
                    c.User.userResource = r;
                }
            }
            return now;
        }

        /// <summary>One counted entry kind: its list, the changes' list and delete ids, and the entry's fields.</summary>
        class Counter
        {
            public Func<long> Count;
            public Action<long> Add;
        }

        static Counter CounterOf(Account a, string tid, Changes c)
        {
            UserListData l = a.UserListData;
            UserListData cl = c == null ? null : c.Lists;
            DeleteListData d = c == null ? null : c.Deletes;
            if (In("Hero", tid))
                return Make(l.heroFragments, cl == null ? null : cl.heroFragments, d == null ? null : d.heroFragmentIds, e => e.hid == tid, e => e.id, e => e.number, (e, n) => e.number = n, () => new HeroFragment { id = a.NewId(), hid = tid });
            if (In("Goods", tid))
                return Make(l.goodss, cl == null ? null : cl.goodss, d == null ? null : d.goodsIds, e => e.gid == tid, e => e.id, e => e.number, (e, n) => e.number = n, () => new Goods { id = a.NewId(), gid = tid });
            if (In("Material", tid))
                return Make(l.materials, cl == null ? null : cl.materials, d == null ? null : d.materialIds, e => e.mid == tid, e => e.id, e => e.number, (e, n) => e.number = n, () => new Material { id = a.NewId(), mid = tid });
            if (In("Gem", tid))
                return Make(l.gems, cl == null ? null : cl.gems, d == null ? null : d.gemIds, e => e.gid == tid, e => e.id, e => e.number, (e, n) => e.number = n, () => new Gem { id = a.NewId(), gid = tid });
            if (In("Treasure", tid))
                return Make(l.treasureFragments, cl == null ? null : cl.treasureFragments, d == null ? null : d.treasureFragmentIds, e => e.tid == tid, e => e.id, e => e.number, (e, n) => e.number = n, () => new TreasureFragment { id = a.NewId(), tid = tid });
            return null;
        }

        static Counter Make<E>(List<E> have, List<E> changed, List<int> deleted, Predicate<E> match, Func<E, int> id, Func<E, int> get, Action<E, int> set, Func<E> create) where E : class
        {
            return new Counter
            {
                Count = () =>
                {
                    E e = have.Find(match);
                    return e == null ? 0 : get(e);
                },
                Add = delta =>
                {
                    E e = have.Find(match);
                    if (e == null)
                    {
                        e = create();
                        have.Add(e);
                    }
                    set(e, (int)(get(e) + delta));
                    if (changed != null)
                    {
                        changed.Remove(e);
                    }
                    if (get(e) <= 0)
                    {
                        have.Remove(e);
                        if (deleted != null)
                        {
                            deleted.Add(id(e));
                        }
                    }
                    else if (changed != null)
                    {
                        changed.Add(e);
                    }
                }
            };
        }
    }
}
