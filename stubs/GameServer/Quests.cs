// Stand-in for the game server: quests. Task progress: each statistic the Task table names
// (finishHash, or finishHash-finishHashSubField, as the client's UserTaskStatistics sid) counts what the
// other jobs do; a task whose statistic reaches its finishValue becomes a finished Task entry, which
// 566 claims for its TaskAward things and its power. Timed tasks (560-565) are in TimeTasks.
using System;
using System.Collections.Generic;
using LitJson;
using nornera.proto;

namespace GameServer
{
    public static class Quests
    {
        public static void Register(Dictionary<MsgId, Action<Session, byte[]>> handlers)
        {
            handlers[MsgId.ID_GET_TASK_AWARD] = GetTaskAward;
        }

        /// <summary>A new account's first tasks: those its start city already meets, and its first timed missions.</summary>
        public static void Start(Account a, int now)
        {
            Changes c = new Changes();
            Check(a, c);
            TimeTasks.Roll(a, now, c);
        }

        /// <summary>
        /// Adds amount to the account's statistic key (a Task's finishHash, or finishHash-finishHashSubField,
        /// e.g. "huntTimes", "collectResource", a soldier sid) and finishes the tasks it meets; the changed
        /// statistic and new tasks go into c.
        /// </summary>
        public static void Progress(Account a, string key, long amount, Changes c)
        {
            UserTaskStatistics stat = Stat(a, key);
            Set(a, stat, stat.value + amount, c);
        }

        /// <summary>Raises the statistic key to at least value (a level or number reached) and finishes the tasks it meets.</summary>
        public static void Reach(Account a, string key, long value, Changes c)
        {
            UserTaskStatistics stat = Stat(a, key);
            if (value > stat.value)
            {
                Set(a, stat, value, c);
            }
        }

        /// <summary>
        /// Brings the statistics the account's own state shows up to date (each building's highest level,
        /// the number of buildings of a kind, technology levels, user level, heroes, dragons, heroes of at
        /// least a level or star) and finishes the tasks they meet. Call it after any change of these.
        /// </summary>
        public static void Check(Account a, Changes c)
        {
            JsonData ids = Program.Tables["TaskFinishHashIds"];
            foreach (JsonData task in Rows(Program.Tables["Task"]))
            {
                string hash = Str(task, "finishHash");
                string sub = Str(task, "finishHashSubField");
                long value;
                if (hash == Str(ids, "buildingsId"))
                {
                    value = a.UserListData.buildings.FindAll(b => b.bid == sub).Count;
                }
                else if (Program.Tables["Building"].ContainsKey(hash))
                {
                    value = 0;
                    foreach (Building b in a.UserListData.buildings)
                    {
                        if (b.bid == hash && b.level > value)
                        {
                            value = b.level;
                        }
                    }
                }
                else if (Program.Tables["Technology"].ContainsKey(hash))
                {
                    Technology t = a.UserListData.technologys.Find(x => x.tid == hash);
                    value = t == null ? 0 : t.level;
                }
                else if (hash == Str(ids, "userLevelId"))
                {
                    value = a.UserData.user.level;
                }
                else if (hash == Str(ids, "heroNumberId"))
                {
                    value = a.UserListData.heros.Count;
                }
                else if (hash == Str(ids, "dragonNumberId"))
                {
                    value = a.UserListData.dragons.Count;
                }
                else if (hash == Str(ids, "heroLevelId") || hash == Str(ids, "heroStarId"))
                {
                    int least = sub == "" ? 0 : int.Parse(sub);
                    bool level = hash == Str(ids, "heroLevelId");
                    value = a.UserListData.heros.FindAll(h => (level ? h.level : h.star) >= least).Count;
                }
                else
                {
                    continue;
                }
                Reach(a, Key(hash, sub), value, c);
            }
        }

        /// <summary>The statistic sid of a Task row, as the client's QuestCommon.TempTaskDataHashKey builds it.</summary>
        public static string Key(string hash, string sub)
        {
            return string.IsNullOrEmpty(sub) ? hash : hash + "-" + sub;
        }

        static UserTaskStatistics Stat(Account a, string key)
        {
            UserTaskStatistics stat = a.UserListData.userTaskStatisticss.Find(s => s.sid == key);
            if (stat == null)
            {
                stat = new UserTaskStatistics { id = a.NewId(), sid = key };
                a.UserListData.userTaskStatisticss.Add(stat);
            }
            return stat;
        }

        static void Set(Account a, UserTaskStatistics stat, long value, Changes c)
        {
            stat.value = (int)Math.Min(int.MaxValue, value);
            if (!c.Lists.userTaskStatisticss.Contains(stat))
            {
                c.Lists.userTaskStatisticss.Add(stat);
            }
            foreach (JsonData row in Rows(Program.Tables["Task"]))
            {
                string tid = Str(row, "id");
                if (Key(Str(row, "finishHash"), Str(row, "finishHashSubField")) == stat.sid && stat.value >= Int(row, "finishValue")
                    && !a.UserListData.tasks.Exists(t => t.tid == tid))
                {
                    Task done = new Task { id = a.NewId(), tid = tid };
                    a.UserListData.tasks.Add(done);
                    c.Lists.tasks.Add(done);
                }
            }
        }

        /// <summary>566: a finished, unclaimed task gives its TaskAward things and its power; else FAIL and no change.</summary>
        static void GetTaskAward(Session s, byte[] body)
        {
            GetTaskAwardReq req = Program.Parse<GetTaskAwardReq>(body);
            Account a = s.Account;
            Task task = a.UserListData.tasks.Find(t => t.id == req.taskId);
            if (task == null || task.receiveAward || !Program.Tables["Task"].ContainsKey(task.tid))
            {
                s.Reply(MsgId.ID_GET_TASK_AWARD, new CommonResp { code = RetCode.FAIL });
                return;
            }
            Changes c = new Changes();
            task.receiveAward = true;
            c.Lists.tasks.Add(task);
            int power = Int(Program.Tables["Task"][task.tid], "power");
            if (power > 0)
            {
                UserPower p = a.UserData.userPower;
                p.taskPower += power;
                p.power += power;
                c.User.userPower = p;
            }
            if (Program.Tables["TaskAward"].ContainsKey(task.tid))
            {
                foreach (JsonData award in Program.Tables["TaskAward"][task.tid])
                {
                    Things.Give(a, Str(award, "thingId"), Int(award, "number"), c);
                }
            }
            s.Reply(MsgId.ID_GET_TASK_AWARD, new CommonResp { code = RetCode.SUCCESS }, c);
        }

        /// <summary>The rows of a table keyed by id (empty when the table is not an object).</summary>
        internal static IEnumerable<JsonData> Rows(JsonData table)
        {
            if (table != null && table.IsObject)
            {
                foreach (string key in table.Keys)
                {
                    yield return table[key];
                }
            }
        }

        internal static string Str(JsonData row, string key)
        {
            return row != null && row.ContainsKey(key) && row[key] != null ? row[key].ToString() : "";
        }

        internal static int Int(JsonData row, string key)
        {
            if (row == null || !row.ContainsKey(key) || row[key] == null)
            {
                return 0;
            }
            JsonData v = row[key];
            return v.IsInt ? (int)v : v.IsLong ? (int)(long)v : v.IsDouble ? (int)(double)v : int.Parse(v.ToString());
        }

        internal static double Num(JsonData row, string key)
        {
            if (row == null || !row.ContainsKey(key) || row[key] == null)
            {
                return 0;
            }
            JsonData v = row[key];
            return v.IsDouble ? (double)v : v.IsInt ? (int)v : v.IsLong ? (long)v : double.Parse(v.ToString(), System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
