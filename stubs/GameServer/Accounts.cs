// Stand-in for the game server: the accounts, kept in memory while the server runs. A new account's
// city, buildings, soldiers (and wounded), materials, gems, resources, dragons and running events come from the "StartCity" section of data/config.json,
// its nobility and hero from the Constants (initNobility, initHero), no challenge stage cleared yet;
// its city stands on the first free cell of the start kingdom from the start xy; the offers on sale to it
// come from the Purchase and PurchaseGroup tables; its first tasks from Quests.Start.
using System;
using System.Collections.Generic;
using LitJson;
using nornera.proto;

namespace GameServer
{
    public class Account
    {
        public string Passport;
        public UserData UserData = new UserData();
        public UserListData UserListData = new UserListData();
        public UnionData UnionData = new UnionData();
        public UnionListData UnionListData = new UnionListData();
        public CustomData CustomData = new CustomData();
        public CustomListData CustomListData = new CustomListData();

        /// <summary>The next free id for a new entry of any of the account's lists.</summary>
        public int NextId;

        public int Uid { get { return UserData.user.uid; } }

        public int NewId()
        {
            return NextId++;
        }
    }

    public class Accounts
    {
        /// <summary>Run on each new account after its start data (a test sets up the account it needs here).</summary>
        public static Action<Account> Created;

        private readonly Dictionary<int, Account> byUid = new Dictionary<int, Account>();
        private readonly Dictionary<string, Account> byPassport = new Dictionary<string, Account>();
        private readonly JsonData config;
        private readonly JsonData start;
        private int nextUid = 100001;

        public Accounts(JsonData config)
        {
            this.config = config;
            start = config["StartCity"];
        }

        /// <summary>The account of the uid, else of the passport; null if neither is known.</summary>
        public Account Find(int uid, string passport, out LoginResp.LoginType loginType)
        {
            lock (this)
            {
                Account account;
                loginType = LoginResp.LoginType.UID;
                if (uid > 0 && byUid.TryGetValue(uid, out account))
                {
                    return account;
                }
                loginType = LoginResp.LoginType.PASSPORT;
                if (!string.IsNullOrEmpty(passport) && byPassport.TryGetValue(passport, out account))
                {
                    return account;
                }
                loginType = LoginResp.LoginType.NEW_USER;
                return null;
            }
        }

        public Account Create(string passport, string locale, int now)
        {
            lock (this)
            {
                Account a = new Account { Passport = string.IsNullOrEmpty(passport) ? Guid.NewGuid().ToString() : passport };
                int uid = nextUid++;
                JsonData res = start["resources"];
                string kingdom = start["kingdom"].ToString();
                JsonData constants = config["Constants"];
                UserData d = a.UserData;
                d.user = new User { uid = uid, name = "Lord" + uid, level = 1, locale = locale, kingdom = kingdom, regTime = now, diamond = Int(res, "diamond"), nobility = constants["initNobility"].ToString(), currentTalentGroup = 1 };
                d.userResource = new UserResource { stamina = Int(res, "stamina"), staminaRecoverTime = now, heroSoul = Int(res, "heroSoul"), dragonSoul = Int(res, "dragonSoul"), obsidian = Int(res, "obsidian"), elvenArrow = Int(res, "elvenArrow") };
                d.userRole = new UserRole();
                d.city = new City { cid = uid, kingdom = kingdom, xy = FreeXy(kingdom), wood = Int(res, "wood"), rock = Int(res, "rock"), iron = Int(res, "iron"), food = Int(res, "food"), crystal = Int(res, "crystal") };
                d.userPower = new UserPower();
                d.heroCallLog = new HeroCallLog();
                d.evilDragonLog = new EvilDragonLog { percent = 100 };
                d.marketRefreshLog = new MarketRefreshLog();
                d.wallState = new WallState();
                d.alertFilter = new AlertFilter();
                d.userDonationLog = new UserDonationLog();
                d.taskRefreshLog = new TaskRefreshLog();
                d.userHelpLog = new UserHelpLog();
                d.userChallengeLog = new UserChallengeLog();
                d.userDataStatistics = new UserDataStatistics();
                d.reliefResource = new ReliefResource();
                d.userPersonalData = new UserPersonalData();
                d.dailyLog = new DailyLog();
                d.userFirstLog = new UserFirstLog();
                int id = 1;
                foreach (JsonData b in start["buildings"])
                {
                    a.UserListData.buildings.Add(new Building { id = id++, bid = b["bid"].ToString(), land = b["land"].ToString(), level = (int)b["level"] });
                }
                foreach (Building b in a.UserListData.buildings.ToArray())
                {
                    // the resource buildings produce from the account's start (Resources.cs collects)
                    if (Resources.ResourceOf(b.bid) != "")
                    {
                        a.UserListData.resourceProduces.Add(new ResourceProduce { id = id++, buildingId = b.id, startTime = now });
                    }
                }
                foreach (JsonData s in start["soldiers"])
                {
                    a.UserListData.soldiers.Add(new Soldier { id = id++, sid = s["sid"].ToString(), count = (int)s["count"], woundedCount = Int(s, "wounded") });
                }
                foreach (JsonData m in start["materials"])
                {
                    a.UserListData.materials.Add(new Material { id = id++, mid = m["mid"].ToString(), number = (int)m["number"] });
                }
                foreach (JsonData g in start["gems"])
                {
                    a.UserListData.gems.Add(new Gem { id = id++, gid = g["gid"].ToString(), number = (int)g["number"] });
                }
                string hid = constants["initHero"].ToString();
                if (hid != "")
                {
                    Hero.HeroQuality quality = (Hero.HeroQuality)(Array.IndexOf(Qualities, config["Hero"][hid]["quality"].ToString()) + 1);
                    a.UserListData.heros.Add(new Hero { id = id++, hid = hid, level = 1, star = 1, quality = quality });
                    d.userRole.leader = hid;
                }
                foreach (JsonData g in start["dragons"])
                {
                    // the dragon's auras that its level unlocks (DragonAuraUnlock by aura position), each a skill at level 1
                    Dragon dragon = new Dragon { id = id++, gid = g["gid"].ToString(), level = (int)g["level"] };
                    string[] auras = config["Dragon"][dragon.gid]["auras"].ToString().Split(',');
                    string[] skillIds = new string[auras.Length];
                    for (int i = 0; i < auras.Length; i++)
                    {
                        skillIds[i] = "0";
                        if (i < config["DragonAuraUnlock"].Count && (int)config["DragonAuraUnlock"][i]["unlockLevel"] <= dragon.level)
                        {
                            a.UserListData.dragonSkills.Add(new DragonSkill { id = id, sid = auras[i], level = 1 });
                            skillIds[i] = (id++).ToString();
                        }
                    }
                    dragon.auraIds = string.Join(",", skillIds);
                    a.UserListData.dragons.Add(dragon);
                }
                Buildings.Power(a, new Changes());
                // the goods, hero fragments, armours and armour presets a first run of the bag, heroes and lord uses
                foreach (JsonData g in start["goods"])
                {
                    a.UserListData.goodss.Add(new Goods { id = id++, gid = g["gid"].ToString(), number = (int)g["number"] });
                }
                foreach (JsonData f in start["heroFragments"])
                {
                    a.UserListData.heroFragments.Add(new HeroFragment { id = id++, hid = f["hid"].ToString(), number = (int)f["number"] });
                }
                foreach (JsonData aid in start["armors"])
                {
                    a.UserListData.armors.Add(new Armor { id = id++, aid = aid.ToString(), gems = Blacksmith.EmptySlots() });
                }
                for (int i = 0; i < (int)start["armorMemorys"]; i++)
                {
                    a.UserListData.armorMemorys.Add(new ArmorMemory { id = id++ });
                }
                foreach (JsonData e in start["events"])
                {
                    a.CustomListData.commonEvents.Add(new CommonEvent { id = id++, eid = e["eid"].ToString(), state = CommonEvent.EventState.STATE_START, startTime = now, endTime = now + (int)e["lastTime"], ruleCategories = e["ruleCategories"].ToString(), pointAward = e["pointAward"].ToString(), rankAward = e["rankAward"].ToString() });
                }
                a.CustomData.commonSwitch = new CommonSwitch { openScore = true };
                a.NextId = id;
                Mails.Welcome(a);
                Rewards.Start(a, now);
                Quests.Start(a, now);
                if (Created != null)
                {
                    Created(a);
                }
                byUid[uid] = a;
                byPassport[a.Passport] = a;
                return a;
            }
        }

        /// <summary>Places the account's city on a free cell of its kingdom (the start kingdom if it has none).</summary>
        public void Position(Account account)
        {
            lock (this)
            {
                City city = account.UserData.city;
                if (string.IsNullOrEmpty(city.kingdom))
                {
                    city.kingdom = start["kingdom"].ToString();
                }
                city.xy = FreeXy(city.kingdom);
            }
        }

        /// <summary>
        /// The offers on sale to the account: each purchase of every PurchaseGroup (by orderNum) whose
        /// requireCastleLevel its castle meets. None ends (endTime 0), and as billing never completes a
        /// purchase, each still gives its extra diamonds.
        /// </summary>
        public List<Store> Stores(Account account)
        {
            string castleId = config["BuildingIds"]["castleId"].ToString();
            Building castle = account.UserListData.buildings.Find(b => b.bid == castleId);
            List<JsonData> groups = new List<JsonData>();
            foreach (string gid in config["PurchaseGroup"].Keys)
            {
                groups.Add(config["PurchaseGroup"][gid]);
            }
            groups.Sort((x, y) => ((int)x["orderNum"]).CompareTo((int)y["orderNum"]));
            List<Store> stores = new List<Store>();
            foreach (JsonData g in groups)
            {
                string gid = g["id"].ToString();
                if (castle != null && castle.level >= (int)g["requireCastleLevel"] && config["Purchase"].ContainsKey(gid))
                {
                    foreach (JsonData p in config["Purchase"][gid])
                    {
                        stores.Add(new Store { purchaseKey = p["purchaseKey"].ToString(), purchaseGroupId = gid });
                    }
                }
            }
            return stores;
        }

        /// <summary>The account of the uid, or null.</summary>
        public Account Get(int uid)
        {
            lock (this)
            {
                Account a;
                return byUid.TryGetValue(uid, out a) ? a : null;
            }
        }

        /// <summary>Every account.</summary>
        public List<Account> All()
        {
            lock (this)
            {
                return new List<Account>(byUid.Values);
            }
        }

        /// <summary>The accounts whose city stands in the kingdom.</summary>
        public List<Account> InKingdom(string kingdom)
        {
            lock (this)
            {
                return new List<Account>(byUid.Values).FindAll(a => a.UserData.city.kingdom == kingdom);
            }
        }

        /// <summary>The first cell from the start city's xy, two at a time, where no city of the kingdom stands on its four cells (xy = (x-1)*1000 + (y-1)).</summary>
        int FreeXy(string kingdom)
        {
            int xy = (int)start["xy"];
            while (InKingdom(kingdom).Exists(a => Math.Abs(a.UserData.city.xy - xy) < 2))
            {
                xy += 2;
            }
            return xy;
        }

        static readonly string[] Qualities = { "white", "green", "blue", "purple", "gold" };

        static int Int(JsonData data, string key)
        {
            return data.ContainsKey(key) ? (int)data[key] : 0;
        }
    }
}
