// Stand-in for the game server: timed tasks. The domestic ("interior") and alliance ("union")
// missions are rolled by the TimeTask weights up to the number the Constants and the VIP level allow, each
// with a resource row (TimeTaskResourceAward of its quality) and a thing (TimeTaskThingAward); one of a
// kind runs at a time for its TimeTask time; the claim pays the row times the castle level's
// TimeTaskCastleLevelRate (exp through the lord exp buff) and the thing. A refresh goods used (545) rolls its kind anew.
using System;
using System.Collections.Generic;
using LitJson;
using nornera.proto;

namespace GameServer
{
    public static class TimeTasks
    {
        static readonly Random random = new Random();

        public static void Register(Dictionary<MsgId, Action<Session, byte[]>> handlers)
        {
            handlers[MsgId.ID_REFRESH_TIME_TASK] = Refresh;
            handlers[MsgId.ID_START_TIME_TASK] = Start;
            handlers[MsgId.ID_GET_TIME_TASK_REWARD] = Claim;
            handlers[MsgId.ID_COMPLETE_TIME_TASK] = Complete;
            handlers[MsgId.ID_SPEED_UP_TIME_TASK] = SpeedUp;
            handlers[MsgId.ID_SPEED_UP_TIME_TASK_WITH_BUY] = SpeedUpWithBuy;
        }

        /// <summary>
        /// A new account's first missions: rolled as a refresh is (union ones only for an alliance member).
        /// Given types (a refresh goods' kind), only those are rolled and the refresh time stays.
        /// </summary>
        public static void Roll(Account a, int now, Changes c, params string[] types)
        {
            foreach (string type in types.Length > 0 ? types : new[] { "interior", "union" })
            {
                List<TimeTask> tasks = a.UserListData.timeTasks;
                if (type == "union" && a.UserData.user.unionId == 0)
                {
                    continue;
                }
                foreach (TimeTask idle in tasks.FindAll(t => t.type == type && t.startTime == 0))
                {
                    tasks.Remove(idle);
                    c.Deletes.timeTaskIds.Add(idle.id);
                }
                int room = MaxTasks(a, type) - tasks.FindAll(t => t.type == type).Count;
                for (int i = 0; i < room; i++)
                {
                    TimeTask task = NewTask(a, type);
                    if (task == null)
                    {
                        break;
                    }
                    tasks.Add(task);
                    c.Lists.timeTasks.Add(task);
                }
            }
            if (types.Length > 0)
            {
                return;
            }
            a.UserData.taskRefreshLog.refreshTime = now;
            c.User.taskRefreshLog = a.UserData.taskRefreshLog;
        }

        /// <summary>The kind of missions a refresh goods (GoodsIds refreshInteriorTaskGoodsId, refreshUnionTaskGoodsId) rolls anew, or null.</summary>
        public static string RefreshedBy(string gid)
        {
            JsonData ids = Program.Tables["GoodsIds"];
            return gid == ids["refreshInteriorTaskGoodsId"].ToString() ? "interior" : gid == ids["refreshUnionTaskGoodsId"].ToString() ? "union" : null;
        }

        /// <summary>560: once the cool-down (Constants.timeTaskCoolDown) since the last refresh has passed, the idle missions are rolled anew.</summary>
        static void Refresh(Session s, byte[] body)
        {
            Account a = s.Account;
            int now = Program.Now();
            if (now < a.UserData.taskRefreshLog.refreshTime + Quests.Int(Program.Tables["Constants"], "timeTaskCoolDown"))
            {
                s.Reply(MsgId.ID_REFRESH_TIME_TASK, new CommonResp { code = RetCode.FAIL });
                return;
            }
            Changes c = new Changes();
            Roll(a, now, c);
            s.Reply(MsgId.ID_REFRESH_TIME_TASK, new CommonResp { code = RetCode.SUCCESS }, c);
        }

        /// <summary>561: an idle mission starts when none of its kind runs; it ends after its TimeTask time.</summary>
        static void Start(Session s, byte[] body)
        {
            Account a = s.Account;
            TimeTask task = a.UserListData.timeTasks.Find(t => t.id == Program.Parse<StartTimeTaskReq>(body).taskId);
            if (task == null || task.startTime != 0 || a.UserListData.timeTasks.Exists(t => t.type == task.type && t.startTime != 0))
            {
                s.Reply(MsgId.ID_START_TIME_TASK, new CommonResp { code = RetCode.FAIL });
                return;
            }
            task.startTime = Program.Now();
            task.endTime = task.originalEndTime = task.startTime + Quests.Int(Program.Tables["TimeTask"][task.tid], "time");
            Changes c = new Changes();
            c.Lists.timeTasks.Add(task);
            s.Reply(MsgId.ID_START_TIME_TASK, new CommonResp { code = RetCode.SUCCESS }, c);
        }

        /// <summary>562: a mission whose time is over (or any, at the VIP level that finishes its kind at once) pays its award and leaves the list.</summary>
        static void Claim(Session s, byte[] body)
        {
            Account a = s.Account;
            TimeTask task = a.UserListData.timeTasks.Find(t => t.id == Program.Parse<GetTimeTaskRewardReq>(body).taskId);
            if (task == null || !(task.startTime != 0 && task.endTime <= Program.Now() || AutoFinish(a, task.type)))
            {
                s.Reply(MsgId.ID_GET_TIME_TASK_REWARD, new CommonResp { code = RetCode.FAIL });
                return;
            }
            Changes c = new Changes();
            Finish(a, task, c);
            s.Reply(MsgId.ID_GET_TIME_TASK_REWARD, new CommonResp { code = RetCode.SUCCESS }, c);
        }

        /// <summary>565: a running mission finishes now for the diamonds of its time left (the client's TimeTaskTimeDiamond) and pays its award.</summary>
        static void Complete(Session s, byte[] body)
        {
            Account a = s.Account;
            TimeTask task = a.UserListData.timeTasks.Find(t => t.id == Program.Parse<CompleteTimeTaskReq>(body).taskId);
            if (task == null || task.startTime == 0)
            {
                s.Reply(MsgId.ID_COMPLETE_TIME_TASK, new CommonResp { code = RetCode.FAIL });
                return;
            }
            Changes c = new Changes();
            if (!Things.Take(a, "diamond", Queues.FinishPrice(Math.Max(0, task.endTime - Program.Now())), c))
            {
                s.Reply(MsgId.ID_COMPLETE_TIME_TASK, new CommonResp { code = RetCode.DIAMOND_SHORTAGE });
                return;
            }
            Finish(a, task, c);
            s.Reply(MsgId.ID_COMPLETE_TIME_TASK, new CommonResp { code = RetCode.SUCCESS }, c);
        }

        /// <summary>563: speed-up goods take their time off a running mission; one they finish pays its award at once.</summary>
        static void SpeedUp(Session s, byte[] body)
        {
            SpeedUpTimeTaskReq req = Program.Parse<SpeedUpTimeTaskReq>(body);
            Account a = s.Account;
            TimeTask task = a.UserListData.timeTasks.Find(t => t.id == req.taskId);
            if (task == null || task.startTime == 0)
            {
                s.Reply(MsgId.ID_SPEED_UP_TIME_TASK, new CommonResp { code = RetCode.FAIL });
                return;
            }
            Changes c = new Changes();
            int end = task.endTime;
            RetCode code = Queues.UseGoods(a, req.goodsId, req.number, "speedup", ref end, c);
            Sped(s, MsgId.ID_SPEED_UP_TIME_TASK, a, task, code, end, c);
        }

        /// <summary>564: buys the Shop row's speed-up goods for diamonds and uses them on the mission.</summary>
        static void SpeedUpWithBuy(Session s, byte[] body)
        {
            SpeedUpTimeTaskWithBuyReq req = Program.Parse<SpeedUpTimeTaskWithBuyReq>(body);
            Account a = s.Account;
            TimeTask task = a.UserListData.timeTasks.Find(t => t.id == req.taskId);
            if (task == null || task.startTime == 0)
            {
                s.Reply(MsgId.ID_SPEED_UP_TIME_TASK_WITH_BUY, new CommonResp { code = RetCode.FAIL });
                return;
            }
            Changes c = new Changes();
            int end = task.endTime;
            RetCode code = Queues.BuyAndUse(a, req.sid, "speedup", ref end, c);
            Sped(s, MsgId.ID_SPEED_UP_TIME_TASK_WITH_BUY, a, task, code, end, c);
        }

        static void Sped(Session s, MsgId id, Account a, TimeTask task, RetCode code, int end, Changes c)
        {
            if (code != RetCode.SUCCESS)
            {
                s.Reply(id, new CommonResp { code = code });
                return;
            }
            task.endTime = end;
            if (end <= Program.Now())
            {
                Finish(a, task, c);
            }
            else
            {
                c.Lists.timeTasks.Add(task);
            }
            s.Reply(id, new CommonResp { code = RetCode.SUCCESS }, c);
        }

        /// <summary>Pays the mission's award (QuestCommon.GetReWardListById's amounts, and its thing) and removes it; counts it for the tasks.</summary>
        static void Finish(Account a, TimeTask task, Changes c)
        {
            JsonData tables = Program.Tables;
            JsonData row = tables["TimeTask"][task.tid];
            JsonData awards = tables["TimeTaskResourceAward"][Quests.Str(row, "quality")];
            Building castle = a.UserListData.buildings.Find(b => b.bid == Quests.Str(tables["BuildingIds"], "castleId"));
            JsonData rates = tables["TimeTaskCastleLevelRate"];
            if (task.resourceIndex < awards.Count && castle != null && castle.level <= rates.Count)
            {
                JsonData award = awards[task.resourceIndex];
                JsonData rate = rates[castle.level - 1];
                double resourceRate = Quests.Num(rate, "resourceRate");
                Things.Give(a, "exp", (long)Queues.WithBuff(a, (int)(Quests.Int(award, "exp") * Quests.Num(rate, "expRate")), Queues.BuffId("lordExpRateId")), c);
                foreach (string res in new[] { "food", "wood", "rock", "iron", "crystal" })
                {
                    Things.Give(a, res, (int)(Quests.Int(award, res) * resourceRate), c);
                }
                if (task.type != "interior")
                {
                    Things.Give(a, "unionCoins", Quests.Int(award, "unionCoins"), c);
                }
            }
            if (!string.IsNullOrEmpty(task.thingId))
            {
                Things.Give(a, task.thingId, 1, c);
            }
            a.UserListData.timeTasks.Remove(task);
            c.Deletes.timeTaskIds.Add(task.id);
            c.Lists.timeTasks.Remove(task);
            Quests.Progress(a, Quests.Str(tables["TaskFinishHashIds"], task.type == "interior" ? "interiorTimeTaskId" : "unionTimeTaskId"), 1, c);
        }

        /// <summary>MainQuestView._maxCdTask: the Constants' origin number plus the VIP level's buff of that kind.</summary>
        static int MaxTasks(Account a, string type)
        {
            JsonData constants = Program.Tables["Constants"];
            string buffId = Queues.BuffId(type == "interior" ? "interiorTaskNumberId" : "unionTaskNumberId");
            int max = Quests.Int(constants, type == "interior" ? "interiorTaskOriginNumber" : "unionTaskOriginNumber");
            JsonData levels = Program.Tables["UserVipLevel"];
            int vip = a.UserData.user.vipLevel;
            if (vip > 0 && vip < levels.Count)
            {
                string[] buffs = Quests.Str(levels[vip], "buffs").Split(',');
                string[] values = Quests.Str(levels[vip], "buffValues").Split(',');
                int i = Array.IndexOf(buffs, buffId);
                if (buffs.Length == values.Length && i >= 0)
                {
                    max += int.Parse(values[i]);
                }
            }
            return max;
        }

        /// <summary>QuestCommon.IsAutoFinish: the VIP level that finishes missions of the kind at once.</summary>
        static bool AutoFinish(Account a, string type)
        {
            string unlock = Quests.Str(Program.Tables["VIPUnlockIds"], type == "interior" ? "interiorTaskAutoFinishId" : "unionTaskAutoFinishId");
            return a.UserData.user.vipLevel >= Quests.Int(Program.Tables["VIPUnlock"][unlock], "unlockLevel");
        }

        /// <summary>A mission of the kind by the TimeTask weights, its resource row and thing by their weights among those the castle level allows.</summary>
        static TimeTask NewTask(Account a, string type)
        {
            JsonData tables = Program.Tables;
            JsonData row = Pick(new List<JsonData>(Quests.Rows(tables["TimeTask"])).FindAll(r => Quests.Str(r, "type") == type));
            if (row == null)
            {
                return null;
            }
            Building castle = a.UserListData.buildings.Find(b => b.bid == Quests.Str(tables["BuildingIds"], "castleId"));
            int level = castle == null ? 1 : castle.level;
            string quality = Quests.Str(row, "quality");
            List<JsonData> resources = List(tables["TimeTaskResourceAward"], quality);
            List<JsonData> allowed = new List<JsonData>();
            foreach (JsonData r in resources)
            {
                allowed.Add(Quests.Int(r, "needCastleLevel") <= level ? r : null);
            }
            JsonData thing = Pick(List(tables["TimeTaskThingAward"], quality).FindAll(r => Quests.Str(r, "type") == type && Quests.Int(r, "needCastleLevel") <= level));
            return new TimeTask
            {
                id = a.NewId(),
                tid = Quests.Str(row, "id"),
                type = type,
                resourceIndex = Math.Max(0, PickIndex(allowed)),
                thingId = thing == null ? "" : Quests.Str(thing, "thingId")
            };
        }

        static List<JsonData> List(JsonData table, string key)
        {
            List<JsonData> rows = new List<JsonData>();
            if (table.IsObject && table.ContainsKey(key))
            {
                foreach (JsonData r in table[key])
                {
                    rows.Add(r);
                }
            }
            return rows;
        }

        /// <summary>One row drawn by its "probability" weight; null when none has weight.</summary>
        internal static JsonData Pick(List<JsonData> rows)
        {
            int i = PickIndex(rows);
            return i < 0 ? null : rows[i];
        }

        /// <summary>The index of one row drawn by its "probability" weight; -1 when none has weight.</summary>
        internal static int PickIndex(List<JsonData> rows)
        {
            double total = 0;
            foreach (JsonData r in rows)
            {
                total += r == null ? 0 : Quests.Num(r, "probability");
            }
            double x = random.NextDouble() * total;
            for (int i = 0; i < rows.Count; i++)
            {
                double p = rows[i] == null ? 0 : Quests.Num(rows[i], "probability");
                if (p > 0 && x < p)
                {
                    return i;
                }
                x -= p;
            }
            return -1;
        }
    }
}
