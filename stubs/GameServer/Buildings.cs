// Stand-in for the game server: the building requests (512 start on an empty plot, 513 upgrade, 514 finish now,
// 515 cancel, 518 speed up with goods, 519 buy and use a speed-up, 520 extra build queue) and the tick that ends
// due upgrades (level + 1, STATE_NORMAL, push 517). Costs and times are the BuildingUpgrade row of the building's
// current level with the account's building speed buffs (BuildingBuff.BuildingTime); the queues are
// Constants.buildingQueueNum plus one extra while the VIP level unlocks it or extraBuildQueueEndTime is ahead, as
// BuildingBuff.MaxBuildingQueueValid counts them; power (Power) sums each building's per-building upgrade table row with
// the soldiers', research's, heroes', dragons' and lord's rows and the tasks' power.
using System;
using System.Collections.Generic;
using LitJson;
using nornera.proto;
using BState = nornera.proto.Building.BuildingState;
using BQueue = nornera.proto.Building.BuildingQueue;

namespace GameServer
{
    public static class Buildings
    {
        static JsonData T { get { return Program.Tables; } }

        public static void Register(Dictionary<MsgId, Action<Session, byte[]>> handlers)
        {
            handlers[MsgId.ID_START_BUILDING] = Start;
            handlers[MsgId.ID_UPGRADE_BUILDING] = Upgrade;
            handlers[MsgId.ID_COMPLETE_BUILDING] = Complete;
            handlers[MsgId.ID_CANCEL_BUILDING] = Cancel;
            handlers[MsgId.ID_SPEED_UP_BUILDING] = SpeedUp;
            handlers[MsgId.ID_SPEED_UP_BUILDING_WITH_BUY] = SpeedUpWithBuy;
            handlers[MsgId.ID_ACTIVE_EXTRA_BUILDING_QUEUE] = ActiveExtraQueue;
            Program.Ticks.Add(Tick);
        }

        static string Id(string key)
        {
            return T["BuildingIds"][key].ToString();
        }

        /// <summary>The BuildingUpgrade row for the next level of a building of bid now at level, else null.</summary>
        static JsonData Row(string bid, int level)
        {
            JsonData rows = T["BuildingUpgrade"].ContainsKey(bid) ? T["BuildingUpgrade"][bid] : null;
            return rows != null && level >= 0 && level < rows.Count ? rows[level] : null;
        }

        static int Time(Account a, JsonData row)
        {
            return Queues.BuffedTime(a, (int)Things.Num(row, "time"), Queues.BuffId("buildingSpeedRateId"), Queues.BuffId("buildingSpeedReduceRateId"));
        }

        static int MaxLevel(Account a, string bid)
        {
            int max = 0;
            foreach (Building b in a.UserListData.buildings)
            {
                if (b.bid == bid) max = Math.Max(max, b.level);
            }
            return max;
        }

        static bool VipQueue(Account a)
        {
            string vipId = T["VIPUnlockIds"]["extraBuildQueueId"].ToString();
            return a.UserData.user.vipLevel >= (int)Things.Num(T["VIPUnlock"][vipId], "unlockLevel");
        }

        /// <summary>The queue a new job of time seconds takes, or null when every queue is busy (BUILDING_QUEUE_FULL).</summary>
        static BQueue? FreeQueue(Account a, int time)
        {
            List<Building> busy = a.UserListData.buildings.FindAll(b => b.state != BState.STATE_NORMAL);
            int now = Program.Now();
            bool extra = VipQueue(a) || a.UserData.city.extraBuildQueueEndTime > now;
            int max = (int)Things.Num(T["Constants"], "buildingQueueNum") + (extra ? 1 : 0);
            if (busy.Count >= max)
            {
                return null;
            }
            if (!busy.Exists(b => b.queue == BQueue.QUEUE_DEFAULT))
            {
                return BQueue.QUEUE_DEFAULT;
            }
            // the bought extra queue takes only a job that ends before it does (BuildingCommon.GetBuildingUpgradeList)
            return VipQueue(a) || time <= a.UserData.city.extraBuildQueueEndTime - now ? BQueue.QUEUE_EXTRA : (BQueue?)null;
        }

        /// <summary>The prerequisites of the row (buildingConds at buildingLevelConds) met?</summary>
        static bool PreBuildings(Account a, JsonData row)
        {
            string conds = Things.Str(row, "buildingConds");
            if (conds == "")
            {
                return true;
            }
            string[] bids = conds.Split(',');
            string[] levels = Things.Str(row, "buildingLevelConds").Split(',');
            for (int i = 0; i < bids.Length; i++)
            {
                if (MaxLevel(a, bids[i]) < int.Parse(levels[i]))
                {
                    return false;
                }
            }
            return true;
        }

        static Dictionary<string, long> Goods(JsonData row)
        {
            Dictionary<string, long> goods = new Dictionary<string, long>();
            string conds = Things.Str(row, "goodsConds");
            if (conds != "")
            {
                string[] nums = Things.Str(row, "goodsNumConds").Split(',');
                string[] gids = conds.Split(',');
                for (int i = 0; i < gids.Length; i++)
                {
                    goods[gids[i]] = long.Parse(nums[i]);
                }
            }
            return goods;
        }

        /// <summary>How many of bid the castle's level allows (BuildingCommon.AllowBuildMaxNumber).</summary>
        static int AllowedNumber(Account a, string bid)
        {
            int max = (int)Things.Num(T["Building"][bid], "maxNumber");
            JsonData castle = T["CastleUpgrade"][Math.Max(1, MaxLevel(a, Id("castleId"))) - 1];
            if (bid == Id("resourceFoodId") || bid == Id("resourceWoodId") || bid == Id("resourceRockId") || bid == Id("resourceIronId") || bid == Id("resourceCrystalId"))
                return Math.Min(max, (int)Things.Num(castle, "resourceLimit"));
            if (bid == Id("barracksId"))
                return Math.Min(max, (int)Things.Num(castle, "barrackLimit"));
            if (bid == Id("hospitalId"))
                return Math.Min(max, (int)Things.Num(castle, "hospitalLimit"));
            return max;
        }

        /// <summary>
        /// Pays for the building's next level and starts it: queued (resources and goods, a free queue) or
        /// immediately (the owned resources and goods, and diamonds for the time and what is lacking, as
        /// BuildingCommon.BuildNeedDiamond prices them). SUCCESS or the code, with no change.
        /// </summary>
        static RetCode Begin(Account a, Building b, bool immediately, Changes c)
        {
            JsonData row = Row(b.bid, b.level);
            if (row == null)
            {
                return RetCode.FAIL;
            }
            if (!PreBuildings(a, row))
            {
                return RetCode.BUILDING_PRE_COND;
            }
            Dictionary<string, long> resources = Things.Resources(row);
            Dictionary<string, long> goods = Goods(row);
            int time = Time(a, row);
            int now = Program.Now();
            if (immediately)
            {
                int diamonds = Queues.BuildingFinishPrice(a, time) + Things.ResourceDiamonds(a, resources);
                foreach (KeyValuePair<string, long> g in goods)
                {
                    diamonds += Things.MissingGoodsDiamonds(a, g.Key, g.Value);
                }
                string diamond = T["ResourceIds"]["diamondId"].ToString();
                if (!Things.Take(a, diamond, diamonds, c))
                {
                    return RetCode.DIAMOND_SHORTAGE;
                }
                foreach (KeyValuePair<string, long> kv in resources)
                {
                    Things.Take(a, kv.Key, Math.Min(kv.Value, Things.Count(a, kv.Key)), c);
                }
                foreach (KeyValuePair<string, long> kv in goods)
                {
                    Things.Take(a, kv.Key, Math.Min(kv.Value, Things.Count(a, kv.Key)), c);
                }
                b.level++;
                b.state = BState.STATE_NORMAL;
                b.stateStartTime = b.stateEndTime = b.originalEndTime = 0;
                Quests.Check(a, c);
                Events.Add(a, T["EventPointRuleIds"]["buildingPowerId"].ToString(), (long)(Things.Num(LevelRow(b.bid, b.level), "power") - Things.Num(LevelRow(b.bid, b.level - 1), "power")), c);
                return RetCode.SUCCESS;
            }
            BQueue? queue = FreeQueue(a, time);
            if (queue == null)
            {
                return RetCode.BUILDING_QUEUE_FULL;
            }
            string lacking = Things.Lacking(a, goods);
            if (lacking != null)
            {
                return RetCode.GOODS_PRE_COND;
            }
            lacking = Things.Lacking(a, resources);
            if (lacking != null)
            {
                return Things.Short(a, lacking, resources[lacking]);
            }
            Things.TakeAll(a, resources, c);
            Things.TakeAll(a, goods, c);
            b.state = BState.STATE_UPGRADING;
            b.queue = queue.Value;
            b.stateStartTime = now;
            b.stateEndTime = b.originalEndTime = now + time;
            return RetCode.SUCCESS;
        }

        /// <summary>512: a new building of bid (level 0) on an empty plot that allows it, then as an upgrade to level 1.</summary>
        static void Start(Session s, byte[] body)
        {
            StartBuildingReq req = Program.Parse<StartBuildingReq>(body);
            Account a = s.Account;
            RetCode code = RetCode.SUCCESS;
            JsonData land = T["Land"].ContainsKey(req.land ?? "") ? T["Land"][req.land] : null;
            if (land == null || !T["Building"].ContainsKey(req.bid ?? "") || Things.Num(land, "opening") != 1
                || Array.IndexOf(Things.Str(land, "allowBuildings").Split(','), req.bid) < 0
                || a.UserListData.buildings.Exists(x => x.land == req.land))
            {
                code = RetCode.FAIL;
            }
            else if (a.UserListData.buildings.FindAll(x => x.bid == req.bid).Count >= AllowedNumber(a, req.bid))
            {
                code = RetCode.BUILDING_PRE_COND;
            }
            Changes c = new Changes();
            Building b = new Building { bid = req.bid, land = req.land };
            if (code == RetCode.SUCCESS)
            {
                code = Begin(a, b, req.immediately, c);
            }
            if (code != RetCode.SUCCESS)
            {
                s.Send(MsgId.ID_START_BUILDING, new StartBuildingResp { code = code });
                return;
            }
            b.id = a.NewId();
            a.UserListData.buildings.Add(b);
            Changed(a, b, c);
            s.Reply(MsgId.ID_START_BUILDING, new StartBuildingResp { code = RetCode.SUCCESS, buildingId = b.id }, c);
        }

        /// <summary>513: the building's next level, queued or immediately.</summary>
        static void Upgrade(Session s, byte[] body)
        {
            UpgradeBuildingReq req = Program.Parse<UpgradeBuildingReq>(body);
            Account a = s.Account;
            Building b = a.UserListData.buildings.Find(x => x.id == req.buildingId);
            Changes c = new Changes();
            RetCode code = b == null ? RetCode.BUILDING_NOT_EXIST : b.state != BState.STATE_NORMAL ? RetCode.FAIL : Begin(a, b, req.immediately, c);
            if (code != RetCode.SUCCESS)
            {
                s.Send(MsgId.ID_UPGRADE_BUILDING, new CommonResp { code = code });
                return;
            }
            Changed(a, b, c);
            s.Reply(MsgId.ID_UPGRADE_BUILDING, new CommonResp { code = RetCode.SUCCESS }, c);
        }

        /// <summary>514: finishes an upgrade now: free inside the VIP level's free window, else diamonds for the time beyond it.</summary>
        static void Complete(Session s, byte[] body)
        {
            CompleteBuildingReq req = Program.Parse<CompleteBuildingReq>(body);
            Account a = s.Account;
            Building b = a.UserListData.buildings.Find(x => x.id == req.buildingId);
            if (b == null || b.state != BState.STATE_UPGRADING)
            {
                s.Send(MsgId.ID_COMPLETE_BUILDING, new CommonResp { code = b == null ? RetCode.BUILDING_NOT_EXIST : RetCode.FAIL });
                return;
            }
            Changes c = new Changes();
            int price = Queues.BuildingFinishPrice(a, Math.Max(0, b.stateEndTime - Program.Now()));
            if (!Things.Take(a, T["ResourceIds"]["diamondId"].ToString(), price, c))
            {
                s.Send(MsgId.ID_COMPLETE_BUILDING, new CommonResp { code = RetCode.DIAMOND_SHORTAGE });
                return;
            }
            Finish(a, b, c);
            s.Reply(MsgId.ID_COMPLETE_BUILDING, new CommonResp { code = RetCode.SUCCESS }, c);
        }

        /// <summary>
        /// 515: stops an upgrade and returns Constants.stopBuildReturnRatio percent of its resources and goods;
        /// a building that was being built stays on its plot at level 0 (the client reads it after the reply,
        /// and its detail view shows level 0 buildings).
        /// </summary>
        static void Cancel(Session s, byte[] body)
        {
            CancelBuildingReq req = Program.Parse<CancelBuildingReq>(body);
            Account a = s.Account;
            Building b = a.UserListData.buildings.Find(x => x.id == req.buildingId);
            if (b == null || b.state != BState.STATE_UPGRADING)
            {
                s.Send(MsgId.ID_CANCEL_BUILDING, new CommonResp { code = b == null ? RetCode.BUILDING_NOT_EXIST : RetCode.FAIL });
                return;
            }
            Changes c = new Changes();
            JsonData row = Row(b.bid, b.level);
            double ratio = Things.Num(T["Constants"], "stopBuildReturnRatio") / 100;
            Things.GiveAll(a, Things.Resources(row, ratio), c);
            foreach (KeyValuePair<string, long> g in Goods(row))
            {
                Things.Give(a, g.Key, (long)(g.Value * ratio), c);
            }
            b.state = BState.STATE_NORMAL;
            b.queue = BQueue.QUEUE_DEFAULT;
            b.stateStartTime = b.stateEndTime = b.originalEndTime = 0;
            c.Lists.buildings.Add(b);
            s.Reply(MsgId.ID_CANCEL_BUILDING, new CommonResp { code = RetCode.SUCCESS }, c);
        }

        /// <summary>518: the account's goods used on the building's upgrade ("buildSpeedup" goods or generic speed-ups).</summary>
        static void SpeedUp(Session s, byte[] body)
        {
            SpeedUpBuildingReq req = Program.Parse<SpeedUpBuildingReq>(body);
            Account a = s.Account;
            Building b = a.UserListData.buildings.Find(x => x.id == req.buildingId);
            Changes c = new Changes();
            int end = b == null ? 0 : b.stateEndTime;
            RetCode code = b == null ? RetCode.BUILDING_NOT_EXIST : b.state != BState.STATE_UPGRADING ? RetCode.FAIL
                : Queues.UseGoods(a, req.goodsId, req.number, "buildSpeedup", ref end, c);
            Sped(s, MsgId.ID_SPEED_UP_BUILDING, a, b, end, code, c);
        }

        /// <summary>519: a shop offer bought with diamonds and used at once on the building's upgrade.</summary>
        static void SpeedUpWithBuy(Session s, byte[] body)
        {
            SpeedUpBuildingWithBuyReq req = Program.Parse<SpeedUpBuildingWithBuyReq>(body);
            Account a = s.Account;
            Building b = a.UserListData.buildings.Find(x => x.id == req.buildingId);
            Changes c = new Changes();
            int end = b == null ? 0 : b.stateEndTime;
            RetCode code = b == null ? RetCode.BUILDING_NOT_EXIST : b.state != BState.STATE_UPGRADING ? RetCode.FAIL
                : Queues.BuyAndUse(a, req.sid, "buildSpeedup", ref end, c);
            Sped(s, MsgId.ID_SPEED_UP_BUILDING_WITH_BUY, a, b, end, code, c);
        }

        /// <summary>The upgrade ends at its new end time (finished now when that has passed).</summary>
        static void Sped(Session s, MsgId id, Account a, Building b, int end, RetCode code, Changes c)
        {
            if (code != RetCode.SUCCESS)
            {
                s.Send(id, new CommonResp { code = code });
                return;
            }
            b.stateEndTime = end;
            if (end <= Program.Now())
            {
                Finish(a, b, c);
            }
            else
            {
                c.Lists.buildings.Add(b);
            }
            s.Reply(id, new CommonResp { code = RetCode.SUCCESS }, c);
        }

        /// <summary>520: number times Constants.buyExtraBuildingQueueTime more of the extra queue, for buyExtraBuildingQueueDiamond each.</summary>
        static void ActiveExtraQueue(Session s, byte[] body)
        {
            ActiveExtraBuildingQueueReq req = Program.Parse<ActiveExtraBuildingQueueReq>(body);
            Account a = s.Account;
            Changes c = new Changes();
            long price = (long)Things.Num(T["Constants"], "buyExtraBuildingQueueDiamond") * req.number;
            if (req.number <= 0 || !Things.Take(a, T["ResourceIds"]["diamondId"].ToString(), price, c))
            {
                s.Send(MsgId.ID_ACTIVE_EXTRA_BUILDING_QUEUE, new CommonResp { code = req.number <= 0 ? RetCode.FAIL : RetCode.DIAMOND_SHORTAGE });
                return;
            }
            City city = a.UserData.city;
            city.extraBuildQueueEndTime = Math.Max(city.extraBuildQueueEndTime, Program.Now()) + req.number * (int)Things.Num(T["Constants"], "buyExtraBuildingQueueTime");
            c.User.city = city;
            s.Reply(MsgId.ID_ACTIVE_EXTRA_BUILDING_QUEUE, new CommonResp { code = RetCode.SUCCESS }, c);
        }

        /// <summary>The upgrade done: level + 1, STATE_NORMAL; a resource building starts producing when first built.</summary>
        static void Finish(Account a, Building b, Changes c)
        {
            b.level++;
            b.state = BState.STATE_NORMAL;
            b.queue = BQueue.QUEUE_DEFAULT;
            b.stateStartTime = b.stateEndTime = b.originalEndTime = 0;
            Changed(a, b, c);
            Quests.Check(a, c);
            Events.Add(a, T["EventPointRuleIds"]["buildingPowerId"].ToString(), (long)(Things.Num(LevelRow(b.bid, b.level), "power") - Things.Num(LevelRow(b.bid, b.level - 1), "power")), c);
        }

        /// <summary>Records the building, its produce when it is a resource building without one, and the power; a castle's level goes to the map's viewers.</summary>
        static void Changed(Account a, Building b, Changes c)
        {
            c.Lists.buildings.Add(b);
            if (b.bid == Id("castleId") && b.state == BState.STATE_NORMAL) World.NotifyCastle(a);
            if (b.level > 0 && Resources.ResourceOf(b.bid) != "" && !a.UserListData.resourceProduces.Exists(p => p.buildingId == b.id))
            {
                ResourceProduce p = new ResourceProduce { id = a.NewId(), buildingId = b.id, startTime = Program.Now() };
                a.UserListData.resourceProduces.Add(p);
                c.Lists.resourceProduces.Add(p);
            }
            Power(a, c);
        }

        /// <summary>Each bid's own upgrade table, as BuildingCommon.GetBuildingUpgradeDict names them.</summary>
        static readonly string[,] UpgradeTables =
        {
            { "castleId", "CastleUpgrade" }, { "academyId", "AcademyUpgrade" }, { "barracksId", "BarrackUpgrade" }, { "batteryId", "BatteryUpgrade" },
            { "resourceFoodId", "ResourceFoodUpgrade" }, { "resourceWoodId", "ResourceWoodUpgrade" }, { "resourceRockId", "ResourceRockUpgrade" },
            { "resourceIronId", "ResourceIronUpgrade" }, { "resourceCrystalId", "ResourceCrystalUpgrade" }, { "hospitalId", "HospitalUpgrade" },
            { "blacksmithId", "BlacksmithUpgrade" }, { "wallId", "WallUpgrade" }, { "watchTowerId", "WatchTowerUpgrade" }, { "warehouseId", "WarehouseUpgrade" },
            { "massId", "MassUpgrade" }, { "embassyId", "EmbassyUpgrade" }, { "prisonId", "PrisonUpgrade" }, { "altarId", "AltarUpgrade" }, { "dragonCaveId", "DragonCaveUpgrade" }
        };

        /// <summary>The level's row of the building's own upgrade table (null when it has none).</summary>
        public static JsonData LevelRow(string bid, int level)
        {
            for (int i = 0; i < UpgradeTables.GetLength(0); i++)
            {
                if (Id(UpgradeTables[i, 0]) == bid)
                {
                    JsonData table = T.ContainsKey(UpgradeTables[i, 1]) ? T[UpgradeTables[i, 1]] : null;
                    return table != null && table.IsArray && level >= 1 && level <= table.Count ? table[level - 1] : null;
                }
            }
            return null;
        }

        /// <summary>The level's row of the table's list under key, or of the table itself without a key (null when there is none).</summary>
        static JsonData Row(string table, string key, int level)
        {
            JsonData rows = key == null ? T[table] : T[table].ContainsKey(key) ? T[table][key] : null;
            return rows != null && level >= 1 && level <= rows.Count ? rows[level - 1] : null;
        }

        /// <summary>
        /// USER_POWER, each part from the rows the client shows it by: the buildings' upgrade rows at their levels; the
        /// soldiers in the city, their Soldier power each (SoldierDetailView's dismiss); the technologies' TechnologyUpgrade
        /// rows (TechnologyResearchView); the heroes by HeroCommon.GetHeroPower; the dragons by DragonCommon.GetDragonPower
        /// (the level's DragonUpgrade and its auras' DragonAuraUpgrade rows); the lord's UserUpgrade row. taskPower stays as
        /// the claimed tasks gave it; power is the sum of the parts.
        /// </summary>
        public static void Power(Account a, Changes c)
        {
            UserPower p = a.UserData.userPower;
            UserListData l = a.UserListData;
            int sum = 0;
            foreach (Building b in l.buildings)
            {
                sum += (int)Things.Num(LevelRow(b.bid, b.level), "power");
            }
            p.buildingPower = sum;
            sum = 0;
            foreach (Soldier s in l.soldiers)
            {
                sum += s.count * (int)Things.Num(T["Soldier"].ContainsKey(s.sid) ? T["Soldier"][s.sid] : null, "power");
            }
            p.soldierPower = sum;
            sum = 0;
            foreach (Technology t in l.technologys)
            {
                sum += (int)Things.Num(Row("TechnologyUpgrade", t.tid, t.level), "power");
            }
            p.technicPower = sum;
            sum = 0;
            foreach (Hero h in l.heros)
            {
                sum += (int)((int)Things.Num(Row("HeroUpgrade", h.hid, h.level), "power") * Castle.QualityRate(h) + (int)Things.Num(Row("HeroUpStar", h.hid, h.star), "power"));
            }
            p.heroPower = sum;
            sum = 0;
            foreach (Dragon d in l.dragons)
            {
                sum += (int)Things.Num(Row("DragonUpgrade", d.gid, d.level), "power");
                foreach (string id in (d.auraIds ?? "").Split(','))
                {
                    DragonSkill skill = l.dragonSkills.Find(k => id != "0" && k.id.ToString() == id);
                    sum += skill == null ? 0 : (int)Things.Num(Row("DragonAuraUpgrade", skill.sid, skill.level), "power");
                }
            }
            p.dragonPower = sum;
            p.rolePower = (int)Things.Num(Row("UserUpgrade", null, a.UserData.user.level), "power");
            p.power = (long)(p.buildingPower + p.technicPower + p.taskPower + p.heroPower + p.soldierPower + p.dragonPower + p.rolePower);
            c.User.userPower = p;
        }

        /// <summary>Ends every upgrade that is due and pushes 517 with the data change to its player.</summary>
        static void Tick(int now)
        {
            foreach (Account a in Program.Accounts.All())
            {
                foreach (Building b in a.UserListData.buildings.ToArray())
                {
                    if (b.state == BState.STATE_UPGRADING && b.stateEndTime <= now)
                    {
                        Changes c = new Changes();
                        Finish(a, b, c);
                        c.Push(a, MsgId.ID_BUILDING_NOTIFY);
                        Session s = Program.SessionOf(a.Uid);
                        if (s != null)
                        {
                            s.Send(MsgId.ID_BUILDING_NOTIFY, new BuildingNotify { buildingId = b.id });
                        }
                    }
                }
            }
        }
    }
}
