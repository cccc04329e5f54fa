// Stand-in for the game server: what a march does at another player's city. A city battle is the battle rule
// between the troop (hero, dragon) and the city's soldiers with its wall; the fallen of both sides are wounded into
// their hospitals as far as these hold them (the rest die); the wall loses what the battle took. The alliance
// members' reinforcements stationed in the city defend it with its soldiers: their wounded go to their owners'
// hospitals, the survivors stay (none left, the troop goes home) and each owner gets the defence report. A won battle
// loots each city resource beyond the warehouse's protectionStorage, the survivors' carry shared evenly over the
// five, and takes the lord of a castle at Constants.captureMinCastleLevel or above to the attacker's prison when the attacker has one. Both players get a battle
// report with the replay. A scout writes the city's soldiers, reinforcements (players and soldiers), wall and resources into the scouter's report
// and a be-scouted report to the city; a shield or an anti-scout on the city fails it, both reports giving the reason. An attack
// or scout ends the actor's protection, a running one with fury for its castle level's FuryLastTime. A barbarian fights with its Barbarian row's units (Monster rows with their
// WorldMonster row of the barbarian's level: the report's monsters and the replay's configIds); beaten, it leaves the map
// and the attacker gets a relic (BarbarianGoods) drawn from the row's relicPack, unless the relic fields
// (barbarianGoodsInitialField and the alliance's technology) are full; the battle report with the replay.
using System;
using System.Collections.Generic;
using LitJson;
using nornera.proto;

namespace GameServer
{
    public static class Fights
    {
        static JsonData T { get { return Program.Tables; } }

        /// <summary>The troop as a battle side: its soldiers, hero and dragon; all its fallen wounded (the hospital decides).</summary>
        public static BattleSide Side(Account a, Troops t)
        {
            BattleSide side = new BattleSide { WoundedPercent = 100 }.Of(a);
            side.UnionTag = a.UnionData.union == null ? "" : a.UnionData.union.tag;
            foreach (SoldierData d in Marches.Parse(t.soldiers))
            {
                side.Add(d.sid, d.number);
            }
            side.WithHero(a.UserListData.heros.Find(h => h.id == t.heroId));
            side.WithDragon(a.UserListData.dragons.Find(d => d.id == t.dragonId));
            return side;
        }

        public static BHero Hero(Account a, int heroId)
        {
            Hero h = a.UserListData.heros.Find(x => x.id == heroId);
            return h == null ? null : new BHero { hid = h.hid, level = h.level, star = h.star, quality = (int)h.quality };
        }

        /// <summary>The troop keeps its survivors; its wounded go to the hospital (Wounded becomes what it took). Returns the report's soldier lines.</summary>
        public static List<BPlayerSoldier> Losses(Account a, Troops t, BattleSide side, Changes c)
        {
            List<BPlayerSoldier> lines = new List<BPlayerSoldier>();
            List<SoldierData> left = new List<SoldierData>();
            foreach (BattleTroop bt in side.Troops)
            {
                int wounded = bt.Wounded = Hospital.AddWounded(a, bt.Sid, bt.Wounded, c);
                lines.Add(new BPlayerSoldier { sid = bt.Sid, original = bt.Count, wounded = wounded, survive = bt.Survive, battleSurvive = bt.Survive });
                left.Add(new SoldierData { sid = bt.Sid, number = bt.Survive });
            }
            t.soldiers = Marches.Format(left);
            int n = 0;
            left.ForEach(d => n += d.number);
            t.soldierNum = n;
            return lines;
        }

        static BUser User(Account a)
        {
            return new BUser { uid = a.Uid, name = a.UserData.user.name, unionTag = a.UnionData.union == null ? "" : a.UnionData.union.tag, kingdom = a.UserData.city.kingdom, xy = a.UserData.city.xy, vipLevel = a.UserData.user.vipLevel, leader = a.UserData.userRole.leader };
        }

        /// <summary>The fight shown to the map's viewers where it happens.</summary>
        public static void ShowBattle(Account a, Troops t, string kingdom)
        {
            MapElementNotify n = new MapElementNotify();
            n.worldBattles.Add(new WorldBattle { id = t.id, uid = a.Uid, xy = a.UserData.city.xy, targetXy = t.targetXy, soldiers = t.soldiers, source4Grid = true, target4Grid = true, battleStartTime = t.battleStartTime });
            World.Notify(kingdom, n, t.targetXy);
        }

        /// <summary>The city's defenders: its soldiers in the city, its wall and battery, its hero.</summary>
        public static BattleSide Defence(Account d, int now)
        {
            BattleSide side = new BattleSide { WoundedPercent = 100 }.Of(d);
            side.UnionTag = d.UnionData.union == null ? "" : d.UnionData.union.tag;
            foreach (Soldier s in d.UserListData.soldiers)
            {
                if (s.count > 0) side.Add(s.sid, s.count);
            }
            int wall = Castle.MaxLevel(d, T["BuildingIds"]["wallId"].ToString());
            side.WithWall(Math.Min(wall, T["WallUpgrade"].Count), 0);
            side.WallHp = Math.Max(0, side.WallHealth - Wall.Lost(d, now));
            return side;
        }

        /// <summary>The reinforcements stationed in the city defend it beside its soldiers: each one's soldiers on the side (and its owner among the side's players).</summary>
        static Dictionary<Embassy.Guest, BattleSide> Stationed(Account d, BattleSide def)
        {
            Dictionary<Embassy.Guest, BattleSide> guests = new Dictionary<Embassy.Guest, BattleSide>();
            foreach (Embassy.Guest g in Embassy.At(d))
            {
                BattleSide part = new BattleSide();
                foreach (SoldierData s in Marches.Parse(g.Troop.soldiers))
                {
                    part.Add(s.sid, s.number);
                }
                def.Troops.AddRange(part.Troops);
                if (!def.Uids.Contains(g.Owner.Uid)) def.Uids.Add(g.Owner.Uid);
                guests[g] = part;
            }
            return guests;
        }

        /// <summary>A reinforcement after the battle: its wounded to its owner's hospital; it stays with its survivors (the host's entry too) or, none left, goes home. Returns its report line.</summary>
        static BPlayer Guard(Embassy.Guest g, BattleSide part, int now, Changes hostChanges)
        {
            Changes c = new Changes();
            BPlayer p = new BPlayer { uid = g.Owner.Uid, name = g.Owner.UserData.user.name, leader = g.Owner.UserData.userRole.leader, troopId = g.Troop.id };
            p.playerSoldiers.AddRange(Losses(g.Owner, g.Troop, part, c));
            if (g.Troop.soldierNum > 0)
            {
                g.Entry.soldiers = g.Troop.soldiers;
                hostChanges.Lists.targetTroopss.Add(g.Entry);
                c.Lists.troopss.Add(g.Troop);
                c.Push(g.Owner, MsgId.ID_TROOPS_NOTIFY);
            }
            else
            {
                Embassy.Remove(g, hostChanges);
                Marches.Return(g.Owner, g.Troop, now, c);
            }
            return p;
        }

        /// <summary>The troop attacks the city: the battle, losses, wall, loot, capture and both reports.</summary>
        public static void City(Account a, Troops t, Account d, int now, Changes c)
        {
            BattleSide atk = Side(a, t);
            BattleSide def = Defence(d, now);
            List<BattleTroop> own = new List<BattleTroop>(def.Troops);
            Dictionary<Embassy.Guest, BattleSide> guests = Stationed(d, def);
            int wallBefore = def.WallHp;
            RoundBattleResultData round = Battle.Fight(atk, def, now);
            t.battleStartTime = now;
            Changes dc = new Changes();
            BattleReport report = new BattleReport { win = round.warResult, mapType = BattleReport.MapType.MAP_TYPE_CASTLE, happenKingdom = d.UserData.city.kingdom, happenXy = d.UserData.city.xy, resource = new ReliefResource() };
            report.attack = new BSide { user = User(a), hero = Hero(a, t.heroId) };
            report.attack.players.Add(new BPlayer { uid = a.Uid, name = a.UserData.user.name, troopId = t.id });
            report.attack.players[0].playerSoldiers.AddRange(Losses(a, t, atk, c));
            report.defence = new BSide { user = User(d), wall = new BWall { originalHp = wallBefore, loseHp = wallBefore - def.WallHp, level = def.WallLevel } };
            BPlayer defender = new BPlayer { uid = d.Uid, name = d.UserData.user.name };
            foreach (BattleTroop bt in own)
            {
                Barracks.AddSoldiers(d, bt.Sid, -(bt.Count - bt.Survive), 0, dc);
                int wounded = bt.Wounded = Hospital.AddWounded(d, bt.Sid, bt.Wounded, dc);
                defender.playerSoldiers.Add(new BPlayerSoldier { sid = bt.Sid, original = bt.Count, wounded = wounded, survive = bt.Survive, battleSurvive = bt.Survive });
            }
            report.defence.players.Add(defender);
            foreach (KeyValuePair<Embassy.Guest, BattleSide> g in guests)
            {
                report.defence.players.Add(Guard(g.Key, g.Value, now, dc));
            }
            Users.CountBattle(atk, def, round.warResult);
            if (wallBefore > def.WallHp || round.warResult)
            {
                // a lost defence sets the wall on fire: the Constants' wallFireTime seconds at wallFireHourRate an hour
                Wall.Damage(d, wallBefore - def.WallHp, round.warResult ? (int)Things.Num(T["Constants"], "wallFireTime") : 0, round.warResult ? (int)Things.Num(T["Constants"], "wallFireHourRate") : 0, dc);
            }
            if (round.warResult)
            {
                Loot(a, t, d, report.resource, dc);
                Users.CountLoot(a, report.resource, c);
                Rewards.Relief(d, report.resource, dc);
                int prison = Castle.MaxLevel(a, T["BuildingIds"]["prisonId"].ToString());
                int castle = Castle.MaxLevel(d, T["BuildingIds"]["castleId"].ToString());
                if (prison > 0 && castle >= (int)Things.Num(T["Constants"], "captureMinCastleLevel") && d.UserData.userRole.leaderState == UserRole.LeaderState.LEADER_STATE_NORMAL && d.UserListData.troopss.Count == 0)
                {
                    Prison.Capture(a, d, c);
                    // the captive's lord, caught: the defence's hero in the reports, and in the replay under the cage
                    Hero lord = d.UserListData.heros.Find(h => h.hid == d.UserData.userRole.leader);
                    report.defence.hero = Hero(d, lord.id);
                    report.defence.hero.isLeader = report.defence.hero.beCaught = round.caughtHero = true;
                    round.defenceSide.hid = lord.hid;
                    round.defenceSide.heroLevel = lord.level;
                    round.defenceSide.heroStar = lord.star;
                    round.defenceSide.heroQuality = (BattleResultSide.HeroQuality)(int)lord.quality;
                }
            }
            BreakProtect(a, now, c);
            Mails.Report(a, T["ReportIds"]["battleAttackerReportId"].ToString(), d.UserData.user.name, d.UserData.user.name, report, round);
            Mails.Report(d, T["ReportIds"]["battleDefenderReportId"].ToString(), a.UserData.user.name, a.UserData.user.name, report, round);
            foreach (Embassy.Guest g in guests.Keys)
            {
                Mails.Report(g.Owner, T["ReportIds"]["battleDefenderReportId"].ToString(), a.UserData.user.name, a.UserData.user.name, report, round);
            }
            dc.Push(d, MsgId.ID_MARCH_TROOPS);
            ShowBattle(a, t, d.UserData.city.kingdom);
            World.NotifyCastle(d);
        }

        /// <summary>
        /// An attack or scout of a city ends the actor's protection; a running one gives fury for the FuryLastTime seconds of
        /// its castle's level, as FuryBuffView reads it: the army's attack at furyInitialATKRate plus the furyATKRate buff,
        /// defence and health at the furyDEFRate and furyHPRate buffs (those above 0).
        /// </summary>
        public static void BreakProtect(Account a, int now, Changes c)
        {
            int level = Castle.MaxLevel(a, T["BuildingIds"]["castleId"].ToString());
            foreach (JsonData row in T["FuryLastTime"])
            {
                if (a.UserData.city.protectEndTime <= now || level < Things.Num(row, "minCastleLevel") || level > Things.Num(row, "maxCastleLevel")) continue;
                string[] army = { "armyATKRateId", "armyDEFRateId", "armyHPRateId" };
                string[] fury = { "furyATKRateId", "furyDEFRateId", "furyHPRateId" };
                for (int i = 0; i < army.Length; i++)
                {
                    UserBuff own = a.UserListData.userBuffs.Find(x => x.buffId == Queues.BuffId(fury[i]));
                    float value = (i == 0 ? (float)Things.Num(T["Constants"], "furyInitialATKRate") : 0) + (own == null ? 0 : own.value);
                    if (value <= 0) continue;
                    string buffId = Queues.BuffId(army[i]);
                    UserBuffTemporary b = a.UserListData.userBuffTemporarys.Find(x => x.buffType == UserBuffTemporary.BuffType.BUFF_TYPE_FURY && x.buffId == buffId);
                    if (b == null)
                    {
                        b = new UserBuffTemporary { id = a.NewId(), buffType = UserBuffTemporary.BuffType.BUFF_TYPE_FURY, buffId = buffId };
                        a.UserListData.userBuffTemporarys.Add(b);
                    }
                    b.value = value;
                    b.startTime = now;
                    b.endTime = now + (int)Things.Num(row, "lastTime");
                    c.Lists.userBuffTemporarys.Add(b);
                }
                break;
            }
            a.UserData.city.protectEndTime = 0;
            c.User.city = a.UserData.city;
        }

        /// <summary>The troop attacks the barbarian: the battle, losses, a relic for a win, the report.</summary>
        public static void Barbarian(Account a, Troops t, WorldBarbarian b, string kingdom, int now, Changes c)
        {
            BattleSide atk = Side(a, t);
            BattleSide def = new BattleSide { UserName = "barbarian" };
            foreach (SoldierData d in World.BarbarianSoldiers(b.level)) def.AddMonster(d.sid, b.level, d.number);
            RoundBattleResultData round = Battle.Fight(atk, def, now);
            t.battleStartTime = now;
            BattleReport report = new BattleReport { win = round.warResult, mapType = BattleReport.MapType.MAP_TYPE_BARBARIAN, happenKingdom = kingdom, happenXy = b.xy, resource = new ReliefResource() };
            report.attack = new BSide { user = User(a), hero = Hero(a, t.heroId) };
            report.attack.players.Add(new BPlayer { uid = a.Uid, name = a.UserData.user.name, troopId = t.id });
            report.attack.players[0].playerSoldiers.AddRange(Losses(a, t, atk, c));
            report.defence = new BSide { barbarianLevel = b.level };
            foreach (BattleTroop bt in def.Troops)
            {
                report.defence.monsters.Add(new BMonster { mid = bt.Sid, level = b.level, number = bt.Count, survive = bt.Survive });
            }
            if (round.warResult)
            {
                int fields = (int)Things.Num(T["Constants"], "barbarianGoodsInitialField");
                Alliance al = Alliances.Of(a);
                if (al != null) fields += (int)Alliances.TechEffect(al, T["UnionTechnologyIds"]["barbarianGoodsFieldId"].ToString());
                if (a.UserListData.barbarianGoodss.Count >= fields)
                {
                    report.barbarianGoodsFullUids.Add(a.Uid);
                }
                else
                {
                    foreach (ThingInfo th in GoodsShop.OpenPack(T["TreasurePack"][T["Barbarian"][b.level - 1]["relicPack"].ToString()]))
                    {
                        BarbarianGoods g = new BarbarianGoods { id = a.NewId(), gid = th.tid, state = BarbarianGoods.StateType.STATE_CLOSED };
                        a.UserListData.barbarianGoodss.Add(g);
                        c.Lists.barbarianGoodss.Add(g);
                        report.things.Add(th);
                    }
                }
                World.Replace(kingdom, b);
            }
            Mails.Report(a, T["ReportIds"]["battleAttackerReportId"].ToString(), "", "", report, round);
            ShowBattle(a, t, kingdom);
        }

        /// <summary>Each city resource above the warehouse's protection, up to an even share of the survivors' carry.</summary>
        static void Loot(Account a, Troops t, Account d, ReliefResource got, Changes dc)
        {
            int carry = Marches.Carry(Marches.Parse(t.soldiers));
            int level = Castle.MaxLevel(d, T["BuildingIds"]["warehouseId"].ToString());
            long protect = level > 0 && level <= T["WarehouseUpgrade"].Count ? (long)Things.Num(T["WarehouseUpgrade"][level - 1], "protectionStorage") : 0;
            foreach (string r in Things.CityResources)
            {
                string rid = T["ResourceIds"][r + "Id"].ToString();
                long take = Math.Max(0, Math.Min(carry / Things.CityResources.Length, Things.Count(d, rid) - protect));
                if (take <= 0) continue;
                Things.Take(d, rid, take, dc);
                Marches.TripOf(t).Load[rid] = take;
                switch (r)
                {
                    case "food": got.food = take; break;
                    case "wood": got.wood = take; break;
                    case "rock": got.rock = take; break;
                    case "iron": got.iron = take; break;
                    case "crystal": got.crystal = take; break;
                }
            }
        }

        /// <summary>The scouter's report of the city (soldiers, wounded, wall, resources) and the city's be-scouted report.</summary>
        public static void Scout(Account a, Troops t, Account d, int now)
        {
            ScoutReport report = new ScoutReport { success = true, mapType = ScoutReport.MapType.MAP_TYPE_CASTLE, user = User(d), soldiersAccurate = true, kingdom = d.UserData.city.kingdom, xy = d.UserData.city.xy };
            City city = d.UserData.city;
            BeScoutReport be = new BeScoutReport { mapType = BeScoutReport.MapType.MAP_TYPE_CASTLE, kingdom = a.UserData.city.kingdom, xy = city.xy, uid = a.Uid, name = a.UserData.user.name, unionTag = a.UnionData.union == null ? "" : a.UnionData.union.tag, leader = a.UserData.userRole.leader };
            if (city.protectEndTime > now || city.antiScoutEndTime > now)
            {
                // a shield or an anti-scout keeps the scout out: the failed report with its reason, the city's with its own
                report.success = false;
                report.reason = city.protectEndTime > now ? Reason.TARGET_UNDER_PROTECT : Reason.TARGET_UNDER_ANTI_SCOUT;
                be.reason = city.protectEndTime > now ? Reason.TARGET_UNDER_PROTECT : Reason.UNDER_ANTI_SCOUT;
                Mails.Report(a, T["ReportIds"]["scoutUserReportId"].ToString(), d.UserData.user.name, d.UserData.user.name, report);
                Mails.Report(d, T["ReportIds"]["beScoutReportId"].ToString(), a.UserData.user.name, a.UserData.user.name, be);
                return;
            }
            foreach (Soldier s in d.UserListData.soldiers)
            {
                if (s.count > 0) report.soldiers.Add(new BPlayerSoldier { sid = s.sid, original = s.count, survive = s.count });
                if (s.woundedCount > 0) report.woundedSoldiers.Add(new BPlayerSoldier { sid = s.sid, wounded = s.woundedCount });
            }
            foreach (Embassy.Guest g in Embassy.At(d))
            {
                report.reinforcePlayers.Add(new BPlayer { uid = g.Owner.Uid, name = g.Owner.UserData.user.name, leader = g.Owner.UserData.userRole.leader });
                foreach (SoldierData s in Marches.Parse(g.Troop.soldiers))
                {
                    BPlayerSoldier r = report.reinforceSoldiers.Find(x => x.sid == s.sid);
                    if (r == null) report.reinforceSoldiers.Add(r = new BPlayerSoldier { sid = s.sid });
                    r.original += s.number;
                }
            }
            report.reinforcePlayersAccurate = true;
            BattleSide def = Defence(d, now);
            report.wall = new BWall { originalHp = def.WallHealth, loseHp = def.WallHealth - def.WallHp, level = def.WallLevel };
            report.resource = new ReliefResource { food = city.food, wood = city.wood, rock = city.rock, iron = city.iron, crystal = city.crystal };
            Mails.Report(a, T["ReportIds"]["scoutUserReportId"].ToString(), d.UserData.user.name, d.UserData.user.name, report);
            Mails.Report(d, T["ReportIds"]["beScoutReportId"].ToString(), a.UserData.user.name, a.UserData.user.name, be);
        }
    }
}
