// Stand-in for the game server: the timer rules every timed queue shares (buildings, troops, heal, research,
// forge, timed tasks, marches, digs), by the client's own formulas: the account's buffs on a time
// (CommonBuff.ValueWithBuff on GameUtils.time2Speed), the finish-now price of the time left
// (CommonBuff.TimeDiamondExchange over the "speedup" goods; buildings first drop the VIP level's
// buildingFreeTime, BuildingBuff.BuildingTimeDiamond), a goods speed-up (the Goods row's effectValue
// seconds, for the queue kinds BagCommon.CheckGoodsIndirectUseSpeedUp allows) and the buy-and-use speed-up
// (a quick-show Shop row on sale, its price in diamonds).
using System;
using System.Collections.Generic;
using LitJson;
using nornera.proto;

namespace GameServer
{
    public static class Queues
    {
        static JsonData T { get { return Program.Tables; } }

        /// <summary>
        /// CommonBuff.BuffValue without a marching hero: the account's buffs, its live temporary buffs, its
        /// leader's buffs (leader set and normal) and the kingdom's live decrees; [0] flat, [1] multiplier.
        /// </summary>
        public static float[] BuffValue(Account a, params string[] buffIds)
        {
            float[] value = { 0, 1f };
            int now = Program.Now();
            UserRole role = a.UserData.userRole;
            bool withLeader = role != null && !string.IsNullOrEmpty(role.leader) && role.leaderState == UserRole.LeaderState.LEADER_STATE_NORMAL;
            foreach (string id in buffIds)
            {
                if (string.IsNullOrEmpty(id))
                {
                    continue;
                }
                float d = 0;
                UserBuff b = a.UserListData.userBuffs.Find(x => x.buffId == id);
                if (b != null) d += b.value;
                foreach (UserBuffTemporary t in a.UserListData.userBuffTemporarys)
                {
                    if (t.buffId == id && t.endTime >= now) d += t.value;
                }
                if (withLeader)
                {
                    UserLeaderBuff l = a.UserListData.userLeaderBuffs.Find(x => x.buffId == id);
                    if (l != null) d += l.value;
                }
                foreach (KingdomBuff k in a.CustomListData.kingdomBuffs)
                {
                    JsonData decree = T["TempleDecree"].ContainsKey(k.hashId) ? T["TempleDecree"][k.hashId] : null;
                    if (k.endTime >= now && Things.Str(decree, "buff") == id)
                    {
                        d += (float)Things.Num(decree, "buffValue");
                    }
                }
                Apply(value, id, d);
            }
            return value;
        }

        static void Apply(float[] value, string buffId, float d)
        {
            JsonData row = T["UserBuff"].ContainsKey(buffId) ? T["UserBuff"][buffId] : null;
            switch (Things.Str(row, "type"))
            {
                case "percentBuff": value[1] += d / 100; break;
                case "percentDeBuff": value[1] -= d / 100; break;
                case "valueBuff": value[0] += d; break;
                case "valueDeBuff": value[0] -= d; break;
            }
        }

        /// <summary>CommonBuff.ValueWithBuff: (value + flat) * multiplier.</summary>
        public static float WithBuff(Account a, float value, params string[] buffIds)
        {
            float[] v = BuffValue(a, buffIds);
            return (value + v[0]) * v[1];
        }

        /// <summary>A queue's time with the speed buffs (BuildingBuff.BuildingTime and the like): buffs act on the speed 1/time.</summary>
        public static int BuffedTime(Account a, int time, params string[] speedBuffIds)
        {
            float speed = time > 0 ? 1f / time : 0f;
            speed = WithBuff(a, speed, speedBuffIds);
            if (speed <= 0)
            {
                return 0;
            }
            double t = 1.0 / speed;
            double whole = Math.Round(t);
            return (int)(Math.Abs(t - whole) <= t * 1e-6 ? whole : Math.Ceiling(t));
        }

        /// <summary>The id a BuffIds entry names (e.g. "buildingSpeedRateId").</summary>
        public static string BuffId(string key)
        {
            return T["BuffIds"].ContainsKey(key) ? T["BuffIds"][key].ToString() : "";
        }

        /// <summary>CommonBuff.TimeDiamondExchange: diamonds for seconds left, priced by the generic speed-up goods.</summary>
        public static int FinishPrice(int secondsLeft)
        {
            if (secondsLeft <= 0)
            {
                return 0;
            }
            List<JsonData> speedups = new List<JsonData>();
            foreach (string gid in T["Goods"].Keys)
            {
                if (Things.Str(T["Goods"][gid], "indirectUseType") == "speedup")
                {
                    speedups.Add(T["Goods"][gid]);
                }
            }
            if (speedups.Count == 0)
            {
                return (int)Math.Ceiling(secondsLeft / 12f);
            }
            return Things.GoodsDiamonds(speedups, secondsLeft);
        }

        /// <summary>The free-finish window of building queues: the account's VIP level's buildingFreeTime (UserVipLevel).</summary>
        public static int BuildingFreeTime(Account a)
        {
            JsonData levels = T["UserVipLevel"];
            int vip = a.UserData.user.vipLevel;
            return vip < levels.Count ? (int)Things.Num(levels[vip], "buildingFreeTime") : 0;
        }

        /// <summary>BuildingBuff.BuildingTimeDiamond: the time beyond the free window, priced.</summary>
        public static int BuildingFinishPrice(Account a, int secondsLeft)
        {
            int free = BuildingFreeTime(a);
            return secondsLeft <= free ? 0 : FinishPrice(secondsLeft - free);
        }

        /// <summary>
        /// Seconds one of the goods takes off a queue of the speed-up kind ("buildSpeedup", "trainSpeedup",
        /// "researchSpeedup", "healSpeedup", "speedup" for forge and timed tasks, "troopSpeedup",
        /// "rallyTroopSpeedup", "digTreasureSpeedup"); 0 when the goods may not speed it.
        /// </summary>
        public static int SpeedUpSeconds(string gid, string speedUpType)
        {
            JsonData g = T["Goods"].ContainsKey(gid) ? T["Goods"][gid] : null;
            string use = Things.Str(g, "indirectUseType");
            bool exact = speedUpType == "troopSpeedup" || speedUpType == "rallyTroopSpeedup" || speedUpType == "digTreasureSpeedup";
            bool allowed = use != "" && (use == speedUpType || (!exact && use == "speedup"));
            return allowed ? (int)Things.Num(g, "effectValue") : 0;
        }

        /// <summary>
        /// Uses number of the account's goods entry goodsId on a queue ending at endTime: SUCCESS and the
        /// new end time, else the code (no change): GOODS_SHORTAGE, or FAIL for goods that can't speed it.
        /// </summary>
        public static RetCode UseGoods(Account a, int goodsId, int number, string speedUpType, ref int endTime, Changes c)
        {
            Goods goods = a.UserListData.goodss.Find(x => x.id == goodsId);
            if (number <= 0 || goods == null || goods.number < number)
            {
                return RetCode.GOODS_SHORTAGE;
            }
            int seconds = SpeedUpSeconds(goods.gid, speedUpType);
            if (seconds <= 0)
            {
                return RetCode.FAIL;
            }
            Things.Take(a, goods.gid, number, c);
            endTime -= seconds * number;
            return RetCode.SUCCESS;
        }

        /// <summary>
        /// Buys the Shop row sid's goods and uses them at once on a queue ending at endTime: the row must be
        /// a quick-show offer on sale now of goods that may speed the queue; its price in diamonds.
        /// </summary>
        public static RetCode BuyAndUse(Account a, string sid, string speedUpType, ref int endTime, Changes c)
        {
            JsonData row = T["Shop"].ContainsKey(sid ?? "") ? T["Shop"][sid] : null;
            int now = Program.Now();
            if (row == null || Things.Num(row, "quickShow") != 1 || now < Things.Num(row, "startTime") || now > Things.Num(row, "endTime"))
            {
                return RetCode.FAIL;
            }
            int seconds = SpeedUpSeconds(Things.Str(row, "goodsId"), speedUpType);
            if (seconds <= 0)
            {
                return RetCode.FAIL;
            }
            if (!Things.Take(a, T["ResourceIds"]["diamondId"].ToString(), (long)Things.Num(row, "price"), c))
            {
                return RetCode.DIAMOND_SHORTAGE;
            }
            endTime -= seconds * Math.Max(1, (int)Things.Num(row, "number"));
            return RetCode.SUCCESS;
        }
    }
}
