// Stand-in for the game server: challenge mode. The stage to fight is the one after the account's
// cleared stage (UserChallengeLog.stage; the initial stage when none); its ChallengeStageTroops rows are its
// rounds, fought in turn by the battle rule (Battle.cs) with the player's chosen hero, dragon and soldiers.
// A won stage becomes the cleared one and gives its complete things; the fallen soldiers are lost either way.
// The idle reward accrues from afkStartTime at the cleared stage's hourly afk rates (with the afk and lord exp
// buffs), up to the Constants' afkAwardFullTime (hours); what accrued at a stage's rate is banked in the log
// when the stage changes.
using System;
using System.Collections.Generic;
using LitJson;
using nornera.proto;

namespace GameServer
{
    public static class Challenge
    {
        static readonly Random random = new Random();

        public static void Register(Dictionary<MsgId, Action<Session, byte[]>> handlers)
        {
            handlers[MsgId.ID_START_CHALLENGE] = Start;
            handlers[MsgId.ID_COLLECT_AFK_AWARD] = CollectAfkAward;
        }

        /// <summary>The stage after the cleared one (the initial stage when none is cleared); "" when all are cleared.</summary>
        public static string NextStage(Account a)
        {
            string stage = a.UserData.userChallengeLog.stage;
            if (string.IsNullOrEmpty(stage))
            {
                return Program.Tables["Constants"]["challengeInitialStageId"].ToString();
            }
            return Program.Tables["ChallengeStage"][stage]["nextStage"].ToString();
        }

        /// <summary>4135: the battle against the next stage's troops; its rounds go to the WarScene.</summary>
        static void Start(Session s, byte[] body)
        {
            StartChallengeReq req = Program.Parse<StartChallengeReq>(body);
            StartChallengeResp resp = new StartChallengeResp();
            Changes c = new Changes();
            resp.code = Fight(s.Account, req, Program.Now(), c, resp.roundBattleResultDatas);
            s.Reply(MsgId.ID_START_CHALLENGE, resp, resp.code == RetCode.SUCCESS ? c : null);
        }

        /// <summary>The challenge of the request: SUCCESS with the rounds (won or lost) and the changes, or the failing rule's code.</summary>
        public static RetCode Fight(Account a, StartChallengeReq req, int now, Changes c, List<RoundBattleResultData> rounds)
        {
            string stage = NextStage(a);
            if (stage == "")
            {
                return RetCode.FAIL;
            }
            Hero hero = req.heroId > 0 ? a.UserListData.heros.Find(h => h.id == req.heroId) : null;
            Dragon dragon = req.dragonId > 0 ? a.UserListData.dragons.Find(d => d.id == req.dragonId) : null;
            if (req.heroId > 0 && hero == null)
            {
                return RetCode.HERO_NOT_EXIST;
            }
            if (req.dragonId > 0 && dragon == null)
            {
                return RetCode.FAIL;
            }
            BattleSide attack = new BattleSide().Of(a).WithHero(hero).WithDragon(dragon);
            foreach (SoldierData sd in req.soldiers)
            {
                Soldier owned = a.UserListData.soldiers.Find(x => x.sid == sd.sid);
                int asked = sd.number;
                attack.Troops.FindAll(t => t.Sid == sd.sid).ForEach(t => asked += t.Count);
                if (sd.number <= 0 || owned == null || owned.count < asked)
                {
                    return RetCode.SOLDIER_SHORTAGE;
                }
                attack.Add(sd.sid, sd.number);
            }
            if (attack.Soldiers == 0)
            {
                return RetCode.SOLDIER_SHORTAGE;
            }

            // the stage's rounds, one ChallengeStageTroops row each, until one is lost
            bool won = true;
            BattleSide side = attack;
            foreach (JsonData row in Program.Tables["ChallengeStageTroops"][stage])
            {
                RoundBattleResultData round = Battle.Fight(side, Defence(row), now);
                rounds.Add(round);
                Lose(a, side, c);
                if (!round.warResult)
                {
                    won = false;
                    break;
                }
                side = side.Remaining();
            }
            if (won)
            {
                UserChallengeLog log = a.UserData.userChallengeLog;
                Bank(a, now);
                log.stage = stage;
                JsonData row = Program.Tables["ChallengeStage"][stage];
                // exp at the lord exp buff, as ChallengeResultView shows it
                string[] ids = Things.Str(row, "completeThingIds").Split(','), numbers = Things.Str(row, "completeNumbers").Split(',');
                for (int i = 0; i < ids.Length && ids[0] != ""; i++)
                {
                    long number = long.Parse(numbers[i]);
                    if (ids[i] == Program.Tables["ResourceIds"]["expId"].ToString())
                    {
                        number = (int)Queues.WithBuff(a, number, Program.Tables["BuffIds"]["lordExpRateId"].ToString());
                    }
                    Things.Give(a, ids[i], number, c);
                }
                c.User.userChallengeLog = log;
            }
            return RetCode.SUCCESS;
        }

        /// <summary>A stage round's side: its soldiers (a "100~300" number is drawn in that range), the hero's troops, hero, dragon and wall.</summary>
        static BattleSide Defence(JsonData row)
        {
            BattleSide side = new BattleSide { UserName = "" };
            AddTroops(side, Things.Str(row, "soldierIds"), Things.Str(row, "soldierNumbers"));
            AddTroops(side, Things.Str(row, "attackSoldierIds"), Things.Str(row, "attackSoldierNumbers"));
            side.WithWall((int)Things.Num(row, "wallLevel"), (int)Things.Num(row, "batteryLevel"));
            if (Things.Str(row, "hero") != "")
            {
                side.Hid = Things.Str(row, "hero");
                side.HeroLevel = Math.Max(1, (int)Things.Num(row, "heroLevel"));
                side.HeroStar = Math.Max(1, (int)Things.Num(row, "heroStar"));
                int quality = Array.IndexOf(new[] { "white", "green", "blue", "purple", "gold" }, Things.Str(row, "heroQuality"));
                side.HeroQuality = (BattleResultSide.HeroQuality)(Math.Max(0, quality) + 1);
            }
            if (Things.Str(row, "dragonId") != "")
            {
                side.Gid = Things.Str(row, "dragonId");
                side.DragonLevel = Math.Max(1, (int)Things.Num(row, "dragonLevel"));
            }
            return side;
        }

        static void AddTroops(BattleSide side, string ids, string numbers)
        {
            if (ids == "")
            {
                return;
            }
            string[] sids = ids.Split(','), counts = numbers.Split(',');
            for (int i = 0; i < sids.Length; i++)
            {
                string[] range = counts[i].Split('~');
                int low = int.Parse(range[0]), high = int.Parse(range[range.Length - 1]);
                side.Add(sids[i], low == high ? low : random.Next(low, high + 1));
            }
        }

        /// <summary>The fallen of a round leave the account's soldiers.</summary>
        static void Lose(Account a, BattleSide side, Changes c)
        {
            foreach (BattleTroop t in side.Troops)
            {
                Soldier owned = a.UserListData.soldiers.Find(x => x.sid == t.Sid);
                if (owned == null || t.Count == t.Survive)
                {
                    continue;
                }
                owned.count -= t.Count - t.Survive;
                c.Lists.soldiers.RemoveAll(x => x.id == owned.id);
                if (owned.count > 0)
                {
                    c.Lists.soldiers.Add(owned);
                }
                else
                {
                    a.UserListData.soldiers.Remove(owned);
                    c.Deletes.soldierIds.Add(owned.id);
                }
            }
            Buildings.Power(a, c);
        }

        /// <summary>The idle reward accrued since afkStartTime (exp, hero soul, crystal), up to afkAwardFullTime hours with what is banked.</summary>
        public static long[] Accrued(Account a, int now)
        {
            UserChallengeLog log = a.UserData.userChallengeLog;
            long[] banked = { log.afkExp, log.afkHeroSoul, log.afkCrystal };
            if (string.IsNullOrEmpty(log.stage) || log.afkStartTime <= 0 || now <= log.afkStartTime)
            {
                return banked;
            }
            JsonData stage = Program.Tables["ChallengeStage"][log.stage];
            float[] rates = { (float)Things.Num(stage, "afkExp"), (float)Things.Num(stage, "afkHeroSoul"), (float)Things.Num(stage, "afkCrystal") };
            // what is banked counts as the whole hours it took at this rate (as the client's red dot reckons it)
            float bankedSeconds = rates[0] > 0 ? log.afkExp / (int)rates[0] * 3600 : 0;
            float seconds = Math.Min(now - log.afkStartTime, Math.Max(0, (float)Things.Num(Program.Tables["Constants"], "afkAwardFullTime") * 3600 - bankedSeconds));
            // each at its buff as ChallengeMainView shows it (OtherBuff.LordExp, AfkHeroSoul, AfkCrystal)
            JsonData buffs = Program.Tables["BuffIds"];
            string[] buffIds = { buffs["lordExpRateId"].ToString(), buffs["afkHeroSoulId"].ToString(), buffs["afkCrystalId"].ToString() };
            long[] total = new long[3];
            for (int i = 0; i < 3; i++)
            {
                float buffed = Queues.WithBuff(a, (float)Math.Round(rates[i] / 3600 * seconds), buffIds[i]);
                total[i] = banked[i] + (i == 0 ? (int)buffed : (int)Math.Round(buffed));
            }
            return total;
        }

        /// <summary>Banks what accrued at the cleared stage's rate and starts accruing anew from now.</summary>
        static void Bank(Account a, int now)
        {
            UserChallengeLog log = a.UserData.userChallengeLog;
            long[] total = Accrued(a, now);
            log.afkExp = (int)total[0];
            log.afkHeroSoul = (int)total[1];
            log.afkCrystal = total[2];
            log.afkStartTime = now;
        }

        /// <summary>4136: gives the accrued idle reward; the log starts from nothing at now.</summary>
        static void CollectAfkAward(Session s, byte[] body)
        {
            Account a = s.Account;
            Changes c = new Changes();
            int now = Program.Now();
            long[] total = Accrued(a, now);
            JsonData ids = Program.Tables["ResourceIds"];
            Things.Give(a, ids["expId"].ToString(), total[0], c);
            Things.Give(a, ids["heroSoulId"].ToString(), total[1], c);
            Things.Give(a, ids["crystalId"].ToString(), total[2], c);
            UserChallengeLog log = a.UserData.userChallengeLog;
            log.afkExp = log.afkHeroSoul = 0;
            log.afkCrystal = 0;
            log.afkStartTime = now;
            c.User.userChallengeLog = log;
            s.Reply(MsgId.ID_COLLECT_AFK_AWARD, new CommonResp { code = RetCode.SUCCESS }, c);
        }
    }
}
