// Stand-in for the game server: the academy. Researching a technology's next level costs its
// TechnologyUpgrade row's resources and time (with the research speed buffs TechnologyBuff applies), needs the
// row's buildings and technologies at their levels, and runs in the one research queue, or at once for
// diamonds. A finished level adds its effectValue over the last one to the account's buff of the Technology
// row (the UserBuff the client's buffs read). A cancel gives back stopResearchReturnRatio percent.
using System;
using System.Collections.Generic;
using LitJson;
using nornera.proto;

namespace GameServer
{
    public static class Academy
    {
        static JsonData T { get { return Program.Tables; } }

        public static void Register(Dictionary<MsgId, Action<Session, byte[]>> handlers)
        {
            handlers[MsgId.ID_START_TECHNOLOGY] = Start;
            handlers[MsgId.ID_UPGRADE_TECHNOLOGY] = Upgrade;
            handlers[MsgId.ID_COMPLETE_TECHNOLOGY] = Complete;
            handlers[MsgId.ID_CANCEL_TECHNOLOGY] = Cancel;
            handlers[MsgId.ID_SPEED_UP_TECHNOLOGY] = SpeedUp;
            handlers[MsgId.ID_SPEED_UP_TECHNOLOGY_WITH_BUY] = SpeedUpWithBuy;
            Program.Ticks.Add(Tick);
        }

        static void Reply(Session s, MsgId id, RetCode code, Changes c = null)
        {
            if (code != RetCode.SUCCESS)
            {
                Console.WriteLine("   " + id + " refused: " + code);
            }
            s.Reply(id, new CommonResp { code = code }, code == RetCode.SUCCESS ? c : null);
        }

        /// <summary>The TechnologyUpgrade row of the level after level (null past the last).</summary>
        static JsonData Row(string tid, int level)
        {
            JsonData levels = T["TechnologyUpgrade"].ContainsKey(tid) ? T["TechnologyUpgrade"][tid] : null;
            return levels != null && level < levels.Count ? levels[level] : null;
        }

        static int Level(Account a, string tid)
        {
            Technology t = a.UserListData.technologys.Find(x => x.tid == tid);
            return t == null ? 0 : t.level;
        }

        /// <summary>The row's conditions as the research view lists them: buildings (highest of the bid), then technologies.</summary>
        static RetCode Conditions(Account a, JsonData row)
        {
            string[] bids = Things.Str(row, "buildingConds").Split(',');
            string[] bidLevels = Things.Str(row, "buildingLevelConds").Split(',');
            for (int i = 0; i < bids.Length; i++)
            {
                int highest = 0;
                a.UserListData.buildings.ForEach(b => { if (b.bid == bids[i]) highest = Math.Max(highest, b.level); });
                if (bids[i] != "" && highest < int.Parse(bidLevels[i]))
                {
                    return RetCode.BUILDING_PRE_COND;
                }
            }
            string[] tids = Things.Str(row, "techConds").Split(',');
            string[] tidLevels = Things.Str(row, "techLevelConds").Split(',');
            for (int i = 0; i < tids.Length; i++)
            {
                if (tids[i] != "" && Level(a, tids[i]) < int.Parse(tidLevels[i]))
                {
                    return RetCode.TECHNOLOGY_PRE_COND;
                }
            }
            return RetCode.SUCCESS;
        }

        /// <summary>784: the first level of a technology not yet researched.</summary>
        static void Start(Session s, byte[] body)
        {
            StartTechnologyReq req = Program.Parse<StartTechnologyReq>(body);
            Account a = s.Account;
            if (!T["Technology"].ContainsKey(req.tid ?? "") || a.UserListData.technologys.Exists(t => t.tid == req.tid))
            {
                Reply(s, MsgId.ID_START_TECHNOLOGY, T["Technology"].ContainsKey(req.tid ?? "") ? RetCode.TECHNOLOGY_ALREADY_UPGRADE : RetCode.TECHNOLOGY_NOT_EXIST);
                return;
            }
            Technology tech = new Technology { id = a.NewId(), tid = req.tid };
            Research(s, MsgId.ID_START_TECHNOLOGY, tech, req.immediately, true);
        }

        /// <summary>785: the next level of a researched technology.</summary>
        static void Upgrade(Session s, byte[] body)
        {
            UpgradeTechnologyReq req = Program.Parse<UpgradeTechnologyReq>(body);
            Technology tech = s.Account.UserListData.technologys.Find(t => t.id == req.technologyId);
            if (tech == null)
            {
                Reply(s, MsgId.ID_UPGRADE_TECHNOLOGY, RetCode.TECHNOLOGY_NOT_EXIST);
                return;
            }
            Research(s, MsgId.ID_UPGRADE_TECHNOLOGY, tech, req.immediately, false);
        }

        static void Research(Session s, MsgId id, Technology tech, bool immediately, bool isNew)
        {
            Account a = s.Account;
            JsonData row = Row(tech.tid, tech.level);
            RetCode code = RetCode.SUCCESS;
            Building academy = a.UserListData.buildings.Find(b => b.bid == T["BuildingIds"]["academyId"].ToString());
            if (academy == null)
            {
                code = RetCode.BUILDING_NOT_EXIST;
            }
            else if (row == null || tech.state != Technology.TechnologyState.STATE_NORMAL)
            {
                code = RetCode.TECHNOLOGY_CANNOT_UPGRADING;
            }
            else if (!immediately && academy.state != Building.BuildingState.STATE_NORMAL)
            {
                code = RetCode.FAIL;
            }
            else if (!immediately && a.UserListData.technologys.Exists(t => t.state != Technology.TechnologyState.STATE_NORMAL))
            {
                code = RetCode.TECHNOLOGY_QUEUE_FULL;
            }
            else
            {
                code = Conditions(a, row);
            }
            if (code != RetCode.SUCCESS)
            {
                Reply(s, id, code);
                return;
            }
            Dictionary<string, long> costs = Things.Resources(row);
            int time = Queues.BuffedTime(a, (int)Things.Num(row, "time"), Queues.BuffId("technologySpeedRateId"), Queues.BuffId("technologySpeedReduceRateId"));
            Changes c = new Changes();
            if (immediately)
            {
                code = Barracks.PayNow(a, costs, Queues.FinishPrice(time), c);
            }
            else
            {
                string lacking = Things.Lacking(a, costs);
                code = lacking != null ? Things.Short(a, lacking, costs[lacking]) : RetCode.SUCCESS;
                if (code == RetCode.SUCCESS)
                {
                    Things.TakeAll(a, costs, c);
                }
            }
            if (code == RetCode.SUCCESS)
            {
                if (isNew)
                {
                    a.UserListData.technologys.Add(tech);
                }
                if (immediately)
                {
                    Finish(a, tech, c);
                }
                else
                {
                    int now = Program.Now();
                    tech.state = Technology.TechnologyState.STATE_UPGRADING;
                    tech.stateStartTime = now;
                    tech.stateEndTime = tech.originalEndTime = now + time;
                    c.Lists.technologys.Add(tech);
                }
            }
            Reply(s, id, code, c);
        }

        /// <summary>The next level is reached: the technology is idle again and its buff grows by the level's effectValue over the last.</summary>
        static void Finish(Account a, Technology tech, Changes c)
        {
            double before = tech.level > 0 ? Things.Num(Row(tech.tid, tech.level - 1), "effectValue") : 0;
            double after = Things.Num(Row(tech.tid, tech.level), "effectValue");
            tech.level++;
            Buildings.Power(a, c);
            Quests.Check(a, c);
            tech.state = Technology.TechnologyState.STATE_NORMAL;
            tech.stateStartTime = tech.stateEndTime = tech.originalEndTime = 0;
            c.Lists.technologys.Remove(tech);
            c.Lists.technologys.Add(tech);
            string buffId = Things.Str(T["Technology"][tech.tid], "buff");
            if (buffId != "")
            {
                UserBuff buff = a.UserListData.userBuffs.Find(b => b.buffId == buffId);
                if (buff == null)
                {
                    buff = new UserBuff { id = a.NewId(), buffId = buffId };
                    a.UserListData.userBuffs.Add(buff);
                }
                buff.value += (float)(after - before);
                c.Lists.userBuffs.Remove(buff);
                c.Lists.userBuffs.Add(buff);
            }
        }

        static Technology Running(Account a, int id)
        {
            return a.UserListData.technologys.Find(t => t.id == id && t.state == Technology.TechnologyState.STATE_UPGRADING);
        }

        /// <summary>786: finishes the research now for the diamond price of its time left.</summary>
        static void Complete(Session s, byte[] body)
        {
            CompleteTechnologyReq req = Program.Parse<CompleteTechnologyReq>(body);
            Technology tech = Running(s.Account, req.technologyId);
            Changes c = new Changes();
            RetCode code = tech == null ? RetCode.FAIL : RetCode.SUCCESS;
            if (tech != null && !Things.Take(s.Account, T["ResourceIds"]["diamondId"].ToString(), Queues.FinishPrice(tech.stateEndTime - Program.Now()), c))
            {
                code = RetCode.DIAMOND_SHORTAGE;
            }
            if (code == RetCode.SUCCESS)
            {
                Finish(s.Account, tech, c);
            }
            Reply(s, MsgId.ID_COMPLETE_TECHNOLOGY, code, c);
        }

        /// <summary>787: stops the research; stopResearchReturnRatio percent of its resources back (a first level leaves no entry).</summary>
        static void Cancel(Session s, byte[] body)
        {
            CancelTechnologyReq req = Program.Parse<CancelTechnologyReq>(body);
            Account a = s.Account;
            Technology tech = Running(a, req.technologyId);
            if (tech == null)
            {
                Reply(s, MsgId.ID_CANCEL_TECHNOLOGY, RetCode.FAIL);
                return;
            }
            Changes c = new Changes();
            Things.GiveAll(a, Barracks.Refund(Things.Resources(Row(tech.tid, tech.level)), "stopResearchReturnRatio"), c);
            tech.state = Technology.TechnologyState.STATE_NORMAL;
            tech.stateStartTime = tech.stateEndTime = tech.originalEndTime = 0;
            if (tech.level == 0)
            {
                a.UserListData.technologys.Remove(tech);
                c.Deletes.technologyIds.Add(tech.id);
            }
            else
            {
                c.Lists.technologys.Add(tech);
            }
            Reply(s, MsgId.ID_CANCEL_TECHNOLOGY, RetCode.SUCCESS, c);
        }

        /// <summary>789: speed-up goods on the research; a research they finish ends at once.</summary>
        static void SpeedUp(Session s, byte[] body)
        {
            SpeedUpTechnologyReq req = Program.Parse<SpeedUpTechnologyReq>(body);
            Technology tech = Running(s.Account, req.technologyId);
            Changes c = new Changes();
            RetCode code = RetCode.FAIL;
            if (tech != null)
            {
                int end = tech.stateEndTime;
                code = Queues.UseGoods(s.Account, req.goodsId, req.number, "researchSpeedup", ref end, c);
                SpedUp(s.Account, tech, end, code, c);
            }
            Reply(s, MsgId.ID_SPEED_UP_TECHNOLOGY, code, c);
        }

        /// <summary>790: buys the shop's speed-up goods and uses them on the research.</summary>
        static void SpeedUpWithBuy(Session s, byte[] body)
        {
            SpeedUpTechnologyWithBuyReq req = Program.Parse<SpeedUpTechnologyWithBuyReq>(body);
            Technology tech = Running(s.Account, req.technologyId);
            Changes c = new Changes();
            RetCode code = RetCode.FAIL;
            if (tech != null)
            {
                int end = tech.stateEndTime;
                code = Queues.BuyAndUse(s.Account, req.sid, "researchSpeedup", ref end, c);
                SpedUp(s.Account, tech, end, code, c);
            }
            Reply(s, MsgId.ID_SPEED_UP_TECHNOLOGY_WITH_BUY, code, c);
        }

        static void SpedUp(Account a, Technology tech, int end, RetCode code, Changes c)
        {
            if (code != RetCode.SUCCESS)
            {
                return;
            }
            tech.stateEndTime = end;
            if (end <= Program.Now())
            {
                Finish(a, tech, c);
            }
            else
            {
                c.Lists.technologys.Add(tech);
            }
        }

        /// <summary>Research whose time is up reaches its level; the change is pushed.</summary>
        static void Tick(int now)
        {
            foreach (Account a in Program.Accounts.All())
            {
                foreach (Technology tech in a.UserListData.technologys)
                {
                    if (tech.state == Technology.TechnologyState.STATE_UPGRADING && tech.stateEndTime <= now)
                    {
                        Changes c = new Changes();
                        Finish(a, tech, c);
                        c.Push(a, MsgId.ID_TECHNOLOGY_NOTIFY);
                    }
                }
            }
        }
    }
}
