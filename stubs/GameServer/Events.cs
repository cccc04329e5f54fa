// Stand-in for the game server: activities. Event points: what the other jobs do counts, by the
// EventPointRule (unitPoint per unitValue) of the rules in the running events' EventPointCategory list, into
// the account's UserPointEvent; each EventPointAward step of the event's list for the castle level (key 0 for
// every level, as the client reads it) pays its things once reached. 579 claims a special event's award
// (the nobility event by nobility rank, the castle fund by castle level once the fund was bought).
using System;
using System.Collections.Generic;
using LitJson;
using nornera.proto;

namespace GameServer
{
    public static class Events
    {
        public static void Register(Dictionary<MsgId, Action<Session, byte[]>> handlers)
        {
            handlers[MsgId.ID_GET_EVENT_AWARD] = GetEventAward;
        }

        /// <summary>
        /// Counts value of the rule (an EventPointRule id, e.g. "buildingPower" with the power gained,
        /// "collectFood" with the food collected) for every running event of the account that scores it.
        /// </summary>
        public static void Add(Account a, string ruleId, long value, Changes c)
        {
            JsonData tables = Program.Tables;
            if (value <= 0 || !tables["EventPointRule"].ContainsKey(ruleId))
            {
                return;
            }
            JsonData rule = tables["EventPointRule"][ruleId];
            long points = value / Math.Max(1, Quests.Int(rule, "unitValue")) * Quests.Int(rule, "unitPoint");
            int now = Program.Now();
            foreach (CommonEvent e in a.CustomListData.commonEvents)
            {
                if (points <= 0 || e.state != CommonEvent.EventState.STATE_START || now < e.startTime || now >= e.endTime || !Scores(e, ruleId))
                {
                    continue;
                }
                UserPointEvent mine = a.UserListData.userPointEvents.Find(p => p.eventId == e.id);
                if (mine == null)
                {
                    Building castle = a.UserListData.buildings.Find(b => b.bid == Quests.Str(tables["BuildingIds"], "castleId"));
                    mine = new UserPointEvent { id = a.NewId(), eventId = e.id, awards = "", castleLevel = castle == null ? 1 : castle.level };
                    a.UserListData.userPointEvents.Add(mine);
                }
                mine.point = (int)Math.Min(int.MaxValue, mine.point + points);
                List<string> paid = new List<string>(mine.awards.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
                foreach (JsonData step in Steps(e.pointAward, mine.castleLevel))
                {
                    string point = Quests.Str(step, "point");
                    if (mine.point >= Quests.Int(step, "point") && !paid.Contains(point))
                    {
                        Things.GiveAll(a, Quests.Str(step, "thingIds"), Quests.Str(step, "numbers"), c);
                        paid.Add(point);
                    }
                }
                mine.awards = string.Join(",", paid);
                c.Lists.userPointEvents.Add(mine);
            }
        }

        /// <summary>Whether one of the event's rule categories lists the rule.</summary>
        static bool Scores(CommonEvent e, string ruleId)
        {
            JsonData categories = Program.Tables["EventPointCategory"];
            foreach (string cid in (e.ruleCategories ?? "").Split(','))
            {
                if (categories.ContainsKey(cid) && Array.IndexOf(Quests.Str(categories[cid], "rules").Split(','), ruleId) >= 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>The point award steps of the group for the castle level, else those of key 0 (PointAwardView's rule).</summary>
        static List<JsonData> Steps(string group, int castleLevel)
        {
            List<JsonData> steps = new List<JsonData>();
            JsonData table = Program.Tables["EventPointAward"];
            if (string.IsNullOrEmpty(group) || !table.ContainsKey(group))
            {
                return steps;
            }
            foreach (int level in new[] { castleLevel, 0 })
            {
                foreach (JsonData step in table[group])
                {
                    if (Quests.Int(step, "castleLevel") == level)
                    {
                        steps.Add(step);
                    }
                }
                if (steps.Count > 0)
                {
                    break;
                }
            }
            return steps;
        }

        /// <summary>
        /// 579: an unclaimed award of the nobility event whose rank the account has reached, or of the castle fund
        /// whose castle level it has reached after buying the fund: its things and an EventAwardLog; else FAIL.
        /// </summary>
        static void GetEventAward(Session s, byte[] body)
        {
            GetEventAwardReq req = Program.Parse<GetEventAwardReq>(body);
            Account a = s.Account;
            JsonData tables = Program.Tables;
            JsonData ids = tables["EventIds"];
            string table = req.eid == Quests.Str(ids, "nobilityEventId") ? "NobilityEventAward" : req.eid == Quests.Str(ids, "castleFundEventId") ? "CastleFundEventAward" : null;
            int need;
            bool ok = table != null && tables[table].ContainsKey(req.awardId ?? "") && int.TryParse(req.awardId, out need)
                && !a.UserListData.eventAwardLogs.Exists(l => l.eid == req.eid && l.awardId == req.awardId);
            if (ok && table == "NobilityEventAward")
            {
                int rank;
                ok = int.TryParse(a.UserData.user.nobility, out rank) && rank >= int.Parse(req.awardId);
            }
            else if (ok)
            {
                Building castle = a.UserListData.buildings.Find(b => b.bid == Quests.Str(tables["BuildingIds"], "castleId"));
                ok = a.UserData.userFirstLog.purchaseCastleFund && castle != null && castle.level >= int.Parse(req.awardId);
            }
            if (!ok)
            {
                s.Reply(MsgId.ID_GET_EVENT_AWARD, new CommonResp { code = RetCode.FAIL });
                return;
            }
            Changes c = new Changes();
            foreach (JsonData award in tables[table][req.awardId])
            {
                Things.Give(a, Quests.Str(award, "thingId"), Quests.Int(award, "number"), c);
            }
            EventAwardLog log = new EventAwardLog { id = a.NewId(), eid = req.eid, awardId = req.awardId };
            a.UserListData.eventAwardLogs.Add(log);
            c.Lists.eventAwardLogs.Add(log);
            s.Reply(MsgId.ID_GET_EVENT_AWARD, new CommonResp { code = RetCode.SUCCESS }, c);
        }
    }
}
