// Stand-in for the game server: the one battle rule of every battle (monsters, barbarians, cities,
// temples, rallies, challenge stages, the evil dragon). Two sides fight in turns until one has no
// soldiers left or the turn limit is reached; the turns come out as the RoundBattleResultData that
// WarSceneLogic plays and the reports show, and each troop's survivors, wounded and dead are left
// on the sides for the caller to apply to the accounts. Deterministic: no chance is drawn.
using System;
using System.Collections.Generic;
using LitJson;
using nornera.proto;

namespace GameServer
{
    /// <summary>Soldiers of one config id on a side, with their stats; Survive and Wounded are set by Battle.Fight.</summary>
    public class BattleTroop
    {
        /// <summary>The config id the replay and reports look up (a Soldier row; a Monster row for monsters).</summary>
        public string Sid;
        /// <summary>infantry, cavalry, master or siege (the SoldierCounters row and the team).</summary>
        public string Type;
        public float Attack, Defence, Health;
        /// <summary>At the start of the round.</summary>
        public int Count;
        /// <summary>After the round.</summary>
        public int Survive;
        /// <summary>Of the fallen, those wounded (the side's WoundedPercent); the rest are dead.</summary>
        public int Wounded;

        public int Dead { get { return Count - Survive - Wounded; } }
    }

    /// <summary>One side of a battle: the players, hero, dragon, wall and troops.</summary>
    public class BattleSide
    {
        public List<int> Uids = new List<int>();
        public string UserName = "", UnionTag = "";
        /// <summary>Hero config id ("" = none); the hero adds its HeroUpgrade "military" value (percent) to the side's attack.</summary>
        public string Hid = "";
        public int HeroLevel, HeroStar;
        public BattleResultSide.HeroQuality HeroQuality = BattleResultSide.HeroQuality.QUALITY_WHITE;
        /// <summary>Dragon config id ("" = none); it casts its talent every DragonUpgrade talentCastInterval turns.</summary>
        public string Gid = "";
        public int DragonLevel;
        public List<BattleTroop> Troops = new List<BattleTroop>();
        /// <summary>Defender's wall (level 0 = none): WallHealth from WallUpgrade, WallHp what stands (left after Fight).</summary>
        public int WallLevel, BatteryLevel, WallHealth, WallHp;
        /// <summary>Percent of the fallen who are wounded rather than dead (the caller's rule: hospital, challenge, ...).</summary>
        public int WoundedPercent;
        /// <summary>All troops of a type in the first team of that type (a hunted monster); else spread as the replay spreads them.</summary>
        public bool OneTeam;

        /// <summary>The player whose army buffs (armyATKRate, armyDEFRate, armyHPRate) the soldiers added get (the last Of).</summary>
        Account buffed;

        /// <summary>Adds soldiers of a Soldier table row (attack, defence and health with the player's army buffs).</summary>
        public BattleSide Add(string sid, int count)
        {
            JsonData row = Program.Tables["Soldier"][sid];
            Troops.Add(new BattleTroop { Sid = sid, Type = row["type"].ToString(), Attack = Buffed((float)Things.Num(row, "attack"), "armyATKRateId"), Defence = Buffed((float)Things.Num(row, "defence"), "armyDEFRateId"), Health = Buffed((float)Things.Num(row, "health"), "armyHPRateId"), Count = count });
            return this;
        }

        float Buffed(float value, string buffKey)
        {
            return buffed == null ? value : Queues.WithBuff(buffed, value, Queues.BuffId(buffKey));
        }

        /// <summary>Adds units of a Monster table row with the stats of its WorldMonster row of the level (a barbarian's units).</summary>
        public BattleSide AddMonster(string mid, int level, int count)
        {
            JsonData row = Program.Tables["WorldMonster"][mid][level - 1];
            Troops.Add(new BattleTroop { Sid = mid, Type = Program.Tables["Monster"][mid]["type"].ToString(), Attack = (float)Things.Num(row, "attack"), Defence = (float)Things.Num(row, "defence"), Health = (float)Things.Num(row, "health"), Count = count });
            return this;
        }

        /// <summary>The account's player as this side's player: its uid and name (a caller with an alliance sets UnionTag).</summary>
        public BattleSide Of(Account a)
        {
            Uids.Add(a.Uid);
            UserName = a.UserData.user.name;
            buffed = a;
            return this;
        }

        public BattleSide WithHero(Hero hero)
        {
            if (hero != null)
            {
                Hid = hero.hid;
                HeroLevel = hero.level;
                HeroStar = hero.star;
                HeroQuality = (BattleResultSide.HeroQuality)(int)hero.quality;
            }
            return this;
        }

        public BattleSide WithDragon(Dragon dragon)
        {
            if (dragon != null)
            {
                Gid = dragon.gid;
                DragonLevel = dragon.level;
            }
            return this;
        }

        /// <summary>A wall of WallUpgrade's level row at full health, and its battery (BatteryUpgrade).</summary>
        public BattleSide WithWall(int wallLevel, int batteryLevel)
        {
            WallLevel = wallLevel;
            BatteryLevel = batteryLevel;
            WallHealth = WallHp = wallLevel > 0 ? (int)Program.Tables["WallUpgrade"][wallLevel - 1]["wallHealth"] : 0;
            return this;
        }

        public int Soldiers { get { int n = 0; Troops.ForEach(t => n += t.Count); return n; } }
        public int Survivors { get { int n = 0; Troops.ForEach(t => n += t.Survive); return n; } }

        /// <summary>The same side with only its survivors (and what stands of its wall), for the next round.</summary>
        public BattleSide Remaining()
        {
            BattleSide s = (BattleSide)MemberwiseClone();
            s.Troops = new List<BattleTroop>();
            s.Uids = new List<int>(Uids);
            foreach (BattleTroop t in Troops)
            {
                if (t.Survive > 0)
                {
                    s.Troops.Add(new BattleTroop { Sid = t.Sid, Type = t.Type, Attack = t.Attack, Defence = t.Defence, Health = t.Health, Count = t.Survive });
                }
            }
            return s;
        }
    }

    public static class Battle
    {
        /// <summary>A round ends after this many turns at most; then the defender holds (warResult false).</summary>
        public const int TurnLimit = 10;

        static readonly string[] Types = { "infantry", "cavalry", "master", "siege" };

        /// <summary>
        /// One round. Each turn, every living team hits one enemy team (attackers hit the defender's wall
        /// while it stands, and the defender's infantry and cavalry hold back behind it, as the replay has
        /// them): damage = Σ count × attack × SoldierCounters[type][target type] × attack / (attack
        /// + target defence) × (1 + hero military / 100); the target loses damage / its health soldiers
        /// (the rest of the damage carries over). The wall takes Σ count × attack × counter[wall] × (1 -
        /// wallDefence) and its battery hits up to three attacker teams for batteryAttack each; a dragon hits
        /// every enemy team of its talent's effectSoldier type for talentEffectValue × apRate every
        /// talentCastInterval turns. All hits of a turn land together. The attacker wins when the defender
        /// has no soldiers left; at the turn limit the defender holds.
        /// Sets each troop's Survive and Wounded and the sides' WallHp; returns the round as the client plays it
        /// (caughtHero left false: a caller with a capture rule sets it).
        /// </summary>
        public static RoundBattleResultData Fight(BattleSide attack, BattleSide defence, int timestamp)
        {
            RoundBattleResultData data = new RoundBattleResultData { timestamp = timestamp, hasWall = defence.WallLevel > 0 && defence.WallHp > 0 };
            data.attackSide = ResultSide(attack);
            data.defenceSide = ResultSide(defence);
            List<Team> atk = Teams(attack), def = Teams(defence);
            float atkBonus = HeroBonus(attack), defBonus = HeroBonus(defence);
            JsonData wallRow = defence.WallLevel > 0 ? Program.Tables["WallUpgrade"][defence.WallLevel - 1] : null;
            float battery = defence.BatteryLevel > 0 ? Num(Program.Tables["BatteryUpgrade"][defence.BatteryLevel - 1], "batteryAttack") : 0;
            for (int turn = 0; turn < TurnLimit && Alive(atk) > 0 && Alive(def) > 0; turn++)
            {
                BattleTurn bt = new BattleTurn();
                bool wallStands = data.hasWall && defence.WallHp > 0;
                List<Team> atkLiving = atk.FindAll(t => t.Alive > 0), defLiving = def.FindAll(t => t.Alive > 0);
                float wallDamage = 0;
                foreach (Team t in atkLiving)
                {
                    if (wallStands)
                    {
                        t.Target = BattleTeamId.TEAM_WALL;
                        wallDamage += t.Damage(null, atkBonus) * (1 - Num(wallRow, "wallDefence"));
                    }
                    else
                    {
                        t.Hit(Target(t, defLiving), atkBonus);
                    }
                }
                foreach (Team t in defLiving.FindAll(t => !wallStands || t.Type == "master" || t.Type == "siege"))
                {
                    t.Hit(Target(t, atkLiving), defBonus);
                }
                if (wallStands)
                {
                    bt.wallTeam = new WallTurnTeam();
                    for (int i = 0; i < atkLiving.Count && i < 3 && battery > 0; i++)
                    {
                        bt.wallTeam.targetTeamIds.Add(atkLiving[i].Id);
                        atkLiving[i].Hurt += battery;
                        atkLiving[i].TurnHurt += battery;
                    }
                }
                bt.attackDragon = DragonCasts(attack, turn, defLiving);
                bt.defenceDragon = DragonCasts(defence, turn, atkLiving);
                foreach (Team t in atkLiving)
                {
                    bt.attackTurnTeams.Add(t.EndTurn());
                }
                foreach (Team t in defLiving)
                {
                    bt.defenceTurnTeams.Add(t.EndTurn());
                }
                if (wallStands)
                {
                    defence.WallHp = Math.Max(0, defence.WallHp - (int)wallDamage);
                    bt.wallTeam.survive = (int)Math.Ceiling(defence.WallHp * 10000.0 / Math.Max(1, defence.WallHealth));
                }
                bt.attackSurvive = Alive(atk);
                bt.defenceSurvive = Alive(def);
                data.battleTurns.Add(bt);
            }
            data.warResult = Alive(def) == 0;
            Finish(attack, atk, data.attackSide);
            Finish(defence, def, data.defenceSide);
            return data;
        }

        /// <summary>A team of the replay: one slot of a type (infantry 1-3, cavalry 2-3, master 1-3, siege 1-3).</summary>
        class Team
        {
            public BattleTeamId Id;
            public string Type;
            public int Slot;
            public readonly List<BattleTroop> Troops = new List<BattleTroop>();
            public readonly List<int> Counts = new List<int>();
            public float Hurt, TurnHurt, DragonHurt;
            public BattleTeamId Target;

            public int Alive { get { int n = 0; Counts.ForEach(c => n += c); return n; } }

            float Average(Func<BattleTroop, float> stat)
            {
                float sum = 0;
                for (int i = 0; i < Troops.Count; i++)
                {
                    sum += Counts[i] * stat(Troops[i]);
                }
                return Alive > 0 ? sum / Alive : 0;
            }

            /// <summary>Damage on the target (null = the wall).</summary>
            public float Damage(Team target, float bonus)
            {
                float damage = 0;
                float defence = target == null ? 0 : target.Average(t => t.Defence);
                for (int i = 0; i < Troops.Count; i++)
                {
                    BattleTroop t = Troops[i];
                    float counter = Counter(Type, target == null ? "wall" : target.Type);
                    damage += Counts[i] * t.Attack * counter * (target == null ? 1 : t.Attack / (t.Attack + defence));
                }
                return damage * (1 + bonus / 100);
            }

            public void Hit(Team target, float bonus)
            {
                Target = target == null ? BattleTeamId.TEAM_NONE : target.Id;
                if (target != null)
                {
                    float damage = Damage(target, bonus);
                    target.Hurt += damage;
                    target.TurnHurt += damage;
                }
            }

            /// <summary>Takes the turn's losses (spread over the troops by their counts) and gives the turn's entry.</summary>
            public BattleTurnTeam EndTurn()
            {
                int alive = Alive;
                float health = Average(t => t.Health);
                int kills = health > 0 ? Math.Min(alive, (int)(Hurt / health)) : 0;
                Hurt -= kills * health;
                int left = kills;
                for (int i = 0; i < Counts.Count; i++)
                {
                    int k = Math.Min(Counts[i], (int)((long)kills * Counts[i] / alive));
                    Counts[i] -= k;
                    left -= k;
                }
                for (int i = 0; i < Counts.Count && left > 0; i++)
                {
                    int k = Math.Min(Counts[i], left);
                    Counts[i] -= k;
                    left -= k;
                }
                BattleTurnTeam entry = new BattleTurnTeam { teamId = Id, targetTeamId = Target, survive = Alive };
                if (kills > 0 && TurnHurt > 0)
                {
                    entry.dragonDeadPercent = (int)Math.Round(DragonHurt * 100 / TurnHurt);
                }
                Target = BattleTeamId.TEAM_NONE;
                TurnHurt = DragonHurt = 0;
                return entry;
            }
        }

        /// <summary>
        /// The side's teams as WarSceneLogic lays them out: each type's total over slots 1-3 (cavalry 2-3),
        /// the remainder in the first slot; the troops of a type fill the slots in order.
        /// </summary>
        static List<Team> Teams(BattleSide side)
        {
            List<Team> teams = new List<Team>();
            foreach (string type in Types)
            {
                List<BattleTroop> troops = side.Troops.FindAll(t => t.Type == type && t.Count > 0);
                int total = 0;
                troops.ForEach(t => total += t.Count);
                if (total == 0)
                {
                    continue;
                }
                int layers = side.OneTeam ? 1 : type == "cavalry" ? 2 : 3;
                int first = side.OneTeam ? 1 : 4 - layers;
                int troop = 0, used = 0;
                for (int slot = first; slot < first + layers; slot++)
                {
                    Team team = new Team { Type = type, Slot = slot, Id = (BattleTeamId)Enum.Parse(typeof(BattleTeamId), "TEAM_" + type.ToUpper() + "_" + slot) };
                    int size = total / layers + (slot == first ? total % layers : 0);
                    while (size > 0)
                    {
                        int take = Math.Min(size, troops[troop].Count - used);
                        team.Troops.Add(troops[troop]);
                        team.Counts.Add(take);
                        size -= take;
                        used += take;
                        if (used == troops[troop].Count)
                        {
                            troop++;
                            used = 0;
                        }
                    }
                    if (team.Alive > 0)
                    {
                        teams.Add(team);
                    }
                }
            }
            return teams;
        }

        /// <summary>The first living enemy type (infantry, cavalry, master, siege): its team of the same slot, else its first team.</summary>
        static Team Target(Team t, List<Team> enemies)
        {
            foreach (string type in Types)
            {
                List<Team> ofType = enemies.FindAll(e => e.Type == type);
                if (ofType.Count > 0)
                {
                    return ofType.Find(e => e.Slot == t.Slot) ?? ofType[0];
                }
            }
            return null;
        }

        static int Alive(List<Team> teams)
        {
            int n = 0;
            teams.ForEach(t => n += t.Alive);
            return n;
        }

        /// <summary>The hero's HeroUpgrade "military" at its level: percent added to the side's damage.</summary>
        static float HeroBonus(BattleSide side)
        {
            JsonData rows = Program.Tables["HeroUpgrade"];
            if (side.Hid == "" || !rows.ContainsKey(side.Hid) || side.HeroLevel < 1 || side.HeroLevel > rows[side.Hid].Count)
            {
                return 0;
            }
            return Num(rows[side.Hid][side.HeroLevel - 1], "military");
        }

        /// <summary>On every talentCastInterval-th turn the dragon hits each enemy team of its talent's effectSoldier type.</summary>
        static bool DragonCasts(BattleSide side, int turn, List<Team> enemies)
        {
            JsonData tables = Program.Tables;
            if (side.Gid == "" || !tables["DragonUpgrade"].ContainsKey(side.Gid) || side.DragonLevel < 1 || side.DragonLevel > tables["DragonUpgrade"][side.Gid].Count)
            {
                return false;
            }
            JsonData upgrade = tables["DragonUpgrade"][side.Gid][side.DragonLevel - 1];
            int interval = Math.Max(1, (int)upgrade["talentCastInterval"]);
            if ((turn + 1) % interval != 0)
            {
                return false;
            }
            JsonData talent = tables["DragonTalent"][tables["Dragon"][side.Gid]["talent"].ToString()];
            float damage = Num(upgrade, "talentEffectValue") * Num(talent, "apRate");
            foreach (Team t in enemies.FindAll(e => e.Type == talent["effectSoldier"].ToString()))
            {
                t.Hurt += damage;
                t.TurnHurt += damage;
                t.DragonHurt += damage;
            }
            return true;
        }

        /// <summary>SoldierCounters[attacker type][target type]; 1 where the table has no value.</summary>
        static float Counter(string type, string target)
        {
            JsonData rows = Program.Tables["SoldierCounters"];
            return rows.ContainsKey(type) && rows[type].ContainsKey(target) ? Num(rows[type], target) : 1;
        }

        static BattleResultSide ResultSide(BattleSide side)
        {
            BattleResultSide r = new BattleResultSide { userName = side.UserName, unionTag = side.UnionTag, hid = side.Hid, heroLevel = side.HeroLevel, heroStar = side.HeroStar, heroQuality = side.HeroQuality, gid = side.Gid, dragonLevel = side.DragonLevel };
            r.uids.AddRange(side.Uids);
            return r;
        }

        /// <summary>Each troop's survivors from its teams, the fallen split into wounded and dead; the replay's soldier list.</summary>
        static void Finish(BattleSide side, List<Team> teams, BattleResultSide result)
        {
            foreach (BattleTroop t in side.Troops)
            {
                t.Survive = 0;
                foreach (Team team in teams)
                {
                    for (int i = 0; i < team.Troops.Count; i++)
                    {
                        if (team.Troops[i] == t)
                        {
                            t.Survive += team.Counts[i];
                        }
                    }
                }
                t.Wounded = (t.Count - t.Survive) * side.WoundedPercent / 100;
                result.soldiers.Add(new BattleSoldier { configId = t.Sid, original = t.Count, survive = t.Survive });
            }
        }

        static float Num(JsonData row, string key)
        {
            return (float)Things.Num(row, key);
        }
    }
}
