// Stand-in for the game server: the barracks. A recruit costs the Soldier row's resources and time for
// each soldier (with the buffs BarracksCommon applies), holds at most the barracks level's trainingLimit
// (BarrackUpgrade, trainingLimit buff), one queue a barracks; its soldiers are collected once its time is up,
// or at once for diamonds (the finish-now price of the time and of the resources lacking). A cancel gives back
// the Constants' stopRecruitReturnRatio percent of the resources.
using System;
using System.Collections.Generic;
using LitJson;
using nornera.proto;

namespace GameServer
{
    public static class Barracks
    {
        static JsonData T { get { return Program.Tables; } }

        public static void Register(Dictionary<MsgId, Action<Session, byte[]>> handlers)
        {
            handlers[MsgId.ID_RECRUIT_SOLDIER] = Recruit;
            handlers[MsgId.ID_GET_SOLDIER] = Collect;
            handlers[MsgId.ID_COMPLETE_RECRUIT] = Complete;
            handlers[MsgId.ID_CANCEL_RECRUIT] = Cancel;
            handlers[MsgId.ID_DISMISS_SOLDIER] = Dismiss;
            handlers[MsgId.ID_SPEED_UP_RECRUIT] = SpeedUp;
            handlers[MsgId.ID_SPEED_UP_RECRUIT_WITH_BUY] = SpeedUpWithBuy;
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

        /// <summary>Adds to the account's soldiers of sid (count and wounded), making or dropping the entry.</summary>
        public static void AddSoldiers(Account a, string sid, int count, int wounded, Changes c)
        {
            List<Soldier> soldiers = a.UserListData.soldiers;
            Soldier s = soldiers.Find(x => x.sid == sid);
            if (s == null)
            {
                s = new Soldier { id = a.NewId(), sid = sid };
                soldiers.Add(s);
            }
            s.count += count;
            s.woundedCount += wounded;
            c.Lists.soldiers.Remove(s);
            if (s.count <= 0 && s.woundedCount <= 0)
            {
                soldiers.Remove(s);
                c.Deletes.soldierIds.Add(s.id);
            }
            else
            {
                c.Lists.soldiers.Add(s);
            }
            Buildings.Power(a, c);
        }

        /// <summary>BarracksCommon.ResourceRealNum for count soldiers: each cost truncated, buffed by the row's costBuff and flameRefining, rounded.</summary>
        public static Dictionary<string, long> Costs(Account a, JsonData soldier, int count)
        {
            Dictionary<string, long> costs = Things.Resources(soldier);
            foreach (string r in new List<string>(costs.Keys))
            {
                costs[r] = (long)Math.Round(Queues.WithBuff(a, costs[r], Things.Str(soldier, "costBuff"), Queues.BuffId("flameRefiningId"))) * count;
            }
            return costs;
        }

        /// <summary>BarracksCommon.RecruitRealTime: count times the row's time, with the recruit speed buffs and the type's SoldierBuff.</summary>
        static int Time(Account a, JsonData soldier, int count)
        {
            string type = Things.Str(soldier, "type");
            JsonData typeBuff = T["SoldierBuff"].ContainsKey(type) ? T["SoldierBuff"][type] : null;
            return Queues.BuffedTime(a, (int)Things.Num(soldier, "time") * count, Queues.BuffId("recruitSpeedRateId"), Queues.BuffId("recruitSpeedReduceRateId"), Things.Str(typeBuff, "recruitSpeedRate"));
        }

        /// <summary>BarracksCommon.BarracksTrainingLimit: the level's trainingLimit with the trainingLimit buff.</summary>
        public static int TrainingLimit(Account a, Building barracks)
        {
            JsonData levels = T["BarrackUpgrade"];
            int limit = barracks.level > 0 && barracks.level <= levels.Count ? (int)Things.Num(levels[barracks.level - 1], "trainingLimit") : 0;
            return (int)Math.Round(Queues.WithBuff(a, limit, Queues.BuffId("trainingLimitId")));
        }

        /// <summary>Whether the account has researched the technology (level 1 or more).</summary>
        public static bool Researched(Account a, string tid)
        {
            return a.UserListData.technologys.Exists(t => t.tid == tid && t.level > 0);
        }

        /// <summary>800: a timed recruit into the barracks' queue, or (immediately) the soldiers at once for diamonds.</summary>
        static void Recruit(Session s, byte[] body)
        {
            RecruitSoldierReq req = Program.Parse<RecruitSoldierReq>(body);
            Account a = s.Account;
            Building b = a.UserListData.buildings.Find(x => x.id == req.buildingId && x.bid == T["BuildingIds"]["barracksId"].ToString());
            JsonData soldier = T["Soldier"].ContainsKey(req.sid ?? "") ? T["Soldier"][req.sid] : null;
            RetCode code = RetCode.SUCCESS;
            if (b == null || b.level <= 0)
            {
                code = RetCode.BUILDING_NOT_EXIST;
            }
            else if (soldier == null)
            {
                code = RetCode.FAIL;
            }
            else if (req.number <= 0)
            {
                code = RetCode.NUMBER_NOT_SELECT;
            }
            else if (a.UserListData.soldierRecruits.Exists(r => r.buildingId == b.id))
            {
                code = RetCode.SOLDIER_QUEUE_FULL;
            }
            else if (req.number > TrainingLimit(a, b))
            {
                code = RetCode.SOLDIER_EXCEED_TRAINING_CAPACITY;
            }
            else if (Things.Str(soldier, "unlockTech") != "" && !Researched(a, Things.Str(soldier, "unlockTech")))
            {
                code = RetCode.TECHNOLOGY_PRE_COND;
            }
            if (code != RetCode.SUCCESS)
            {
                Reply(s, MsgId.ID_RECRUIT_SOLDIER, code);
                return;
            }
            Dictionary<string, long> costs = Costs(a, soldier, req.number);
            int time = Time(a, soldier, req.number);
            Changes c = new Changes();
            if (req.immediately)
            {
                code = PayNow(a, costs, Queues.FinishPrice(time), c);
                if (code == RetCode.SUCCESS)
                {
                    AddSoldiers(a, req.sid, req.number, 0, c);
                }
            }
            else
            {
                string lacking = Things.Lacking(a, costs);
                if (lacking != null)
                {
                    code = Things.Short(a, lacking, costs[lacking]);
                }
                else
                {
                    Things.TakeAll(a, costs, c);
                    int now = Program.Now();
                    SoldierRecruit r = new SoldierRecruit { id = a.NewId(), buildingId = b.id, sid = req.sid, count = req.number, stateStartTime = now, stateEndTime = now + time, originalEndTime = now + time };
                    a.UserListData.soldierRecruits.Add(r);
                    c.Lists.soldierRecruits.Add(r);
                }
            }
            Reply(s, MsgId.ID_RECRUIT_SOLDIER, code, c);
        }

        /// <summary>
        /// An instant action's payment: the diamonds of its time and of the resources the city lacks
        /// (CommonBuff.CheckResourceToDiamond), and the resources it holds. DIAMOND_SHORTAGE and nothing taken when short.
        /// </summary>
        public static RetCode PayNow(Account a, Dictionary<string, long> costs, int timeDiamonds, Changes c)
        {
            int diamonds = timeDiamonds + Things.ResourceDiamonds(a, costs);
            string diamond = T["ResourceIds"]["diamondId"].ToString();
            if (!Things.Take(a, diamond, diamonds, c))
            {
                return RetCode.DIAMOND_SHORTAGE;
            }
            foreach (KeyValuePair<string, long> kv in costs)
            {
                Things.Take(a, kv.Key, Math.Min(kv.Value, Things.Count(a, kv.Key)), c);
            }
            return RetCode.SUCCESS;
        }

        static SoldierRecruit Find(Account a, int id)
        {
            return a.UserListData.soldierRecruits.Find(r => r.id == id);
        }

        /// <summary>The queue's soldiers join the account's soldiers and the queue ends.</summary>
        static void Finish(Account a, SoldierRecruit r, Changes c)
        {
            AddSoldiers(a, r.sid, r.count, 0, c);
            Quests.Progress(a, r.sid, r.count, c);
            Events.Add(a, "soldierStar" + Things.Num(T["Soldier"][r.sid], "star"), r.count, c);
            a.UserListData.soldierRecruits.Remove(r);
            c.Lists.soldierRecruits.Remove(r);
            c.Deletes.soldierRecruitIds.Add(r.id);
            notified.Remove(r);
        }

        /// <summary>801: collects a queue whose time is up (the tap on the barracks plate).</summary>
        static void Collect(Session s, byte[] body)
        {
            GetSoldierReq req = Program.Parse<GetSoldierReq>(body);
            SoldierRecruit r = Find(s.Account, req.recruitId);
            if (r == null || r.stateEndTime > Program.Now())
            {
                Reply(s, MsgId.ID_GET_SOLDIER, RetCode.FAIL);
                return;
            }
            Changes c = new Changes();
            Finish(s.Account, r, c);
            Reply(s, MsgId.ID_GET_SOLDIER, RetCode.SUCCESS, c);
        }

        /// <summary>802: finishes a queue now for the diamond price of its time left.</summary>
        static void Complete(Session s, byte[] body)
        {
            CompleteRecruitReq req = Program.Parse<CompleteRecruitReq>(body);
            SoldierRecruit r = Find(s.Account, req.recruitId);
            if (r == null)
            {
                Reply(s, MsgId.ID_COMPLETE_RECRUIT, RetCode.FAIL);
                return;
            }
            Changes c = new Changes();
            if (!Things.Take(s.Account, T["ResourceIds"]["diamondId"].ToString(), Queues.FinishPrice(r.stateEndTime - Program.Now()), c))
            {
                Reply(s, MsgId.ID_COMPLETE_RECRUIT, RetCode.DIAMOND_SHORTAGE);
                return;
            }
            Finish(s.Account, r, c);
            Reply(s, MsgId.ID_COMPLETE_RECRUIT, RetCode.SUCCESS, c);
        }

        /// <summary>803: ends a running queue and gives back stopRecruitReturnRatio percent of its resources.</summary>
        static void Cancel(Session s, byte[] body)
        {
            CancelRecruitReq req = Program.Parse<CancelRecruitReq>(body);
            Account a = s.Account;
            SoldierRecruit r = Find(a, req.recruitId);
            if (r == null || r.stateEndTime <= Program.Now())
            {
                Reply(s, MsgId.ID_CANCEL_RECRUIT, RetCode.FAIL);
                return;
            }
            Changes c = new Changes();
            Things.GiveAll(a, Refund(Costs(a, T["Soldier"][r.sid], r.count), "stopRecruitReturnRatio"), c);
            a.UserListData.soldierRecruits.Remove(r);
            c.Deletes.soldierRecruitIds.Add(r.id);
            notified.Remove(r);
            Reply(s, MsgId.ID_CANCEL_RECRUIT, RetCode.SUCCESS, c);
        }

        /// <summary>The Constants' return ratio (percent) of each cost, rounded down.</summary>
        public static Dictionary<string, long> Refund(Dictionary<string, long> costs, string ratioKey)
        {
            double ratio = Things.Num(T["Constants"], ratioKey) / 100;
            Dictionary<string, long> back = new Dictionary<string, long>();
            foreach (KeyValuePair<string, long> kv in costs)
            {
                back[kv.Key] = (long)Math.Floor(kv.Value * ratio);
            }
            return back;
        }

        /// <summary>804: dismisses number of the soldiers of the entry.</summary>
        static void Dismiss(Session s, byte[] body)
        {
            DismissSoldierReq req = Program.Parse<DismissSoldierReq>(body);
            Soldier soldier = s.Account.UserListData.soldiers.Find(x => x.id == req.soldierId);
            RetCode code = req.number <= 0 ? RetCode.NUMBER_NOT_SELECT : soldier == null || soldier.count < req.number ? RetCode.SOLDIER_SHORTAGE : RetCode.SUCCESS;
            Changes c = new Changes();
            if (code == RetCode.SUCCESS)
            {
                AddSoldiers(s.Account, soldier.sid, -req.number, 0, c);
            }
            Reply(s, MsgId.ID_DISMISS_SOLDIER, code, c);
        }

        /// <summary>806: speed-up goods on a running queue; a queue they finish is collected.</summary>
        static void SpeedUp(Session s, byte[] body)
        {
            SpeedUpRecruitReq req = Program.Parse<SpeedUpRecruitReq>(body);
            SoldierRecruit r = Find(s.Account, req.recruitId);
            Changes c = new Changes();
            RetCode code = RetCode.FAIL;
            if (r != null)
            {
                int end = r.stateEndTime;
                code = Queues.UseGoods(s.Account, req.goodsId, req.number, "trainSpeedup", ref end, c);
                SpedUp(s.Account, r, end, code, c);
            }
            Reply(s, MsgId.ID_SPEED_UP_RECRUIT, code, c);
        }

        /// <summary>807: buys the shop's speed-up goods and uses them on the queue.</summary>
        static void SpeedUpWithBuy(Session s, byte[] body)
        {
            SpeedUpRecruitWithBuyReq req = Program.Parse<SpeedUpRecruitWithBuyReq>(body);
            SoldierRecruit r = Find(s.Account, req.recruitId);
            Changes c = new Changes();
            RetCode code = RetCode.FAIL;
            if (r != null)
            {
                int end = r.stateEndTime;
                code = Queues.BuyAndUse(s.Account, req.sid, "trainSpeedup", ref end, c);
                SpedUp(s.Account, r, end, code, c);
            }
            Reply(s, MsgId.ID_SPEED_UP_RECRUIT_WITH_BUY, code, c);
        }

        static void SpedUp(Account a, SoldierRecruit r, int end, RetCode code, Changes c)
        {
            if (code != RetCode.SUCCESS)
            {
                return;
            }
            r.stateEndTime = end;
            if (end <= Program.Now())
            {
                Finish(a, r, c);
            }
            else
            {
                c.Lists.soldierRecruits.Add(r);
            }
        }

        /// <summary>The queues whose end was already pushed.</summary>
        static readonly HashSet<SoldierRecruit> notified = new HashSet<SoldierRecruit>();

        /// <summary>A queue whose time is up stays to be collected: its entry is pushed, so the barracks plate turns collectable.</summary>
        static void Tick(int now)
        {
            foreach (Account a in Program.Accounts.All())
            {
                foreach (SoldierRecruit r in a.UserListData.soldierRecruits)
                {
                    if (r.stateEndTime <= now && notified.Add(r))
                    {
                        Changes c = new Changes();
                        c.Lists.soldierRecruits.Add(r);
                        c.Push(a, MsgId.ID_SOLDIER_NOTIFY);
                    }
                }
            }
        }
    }
}
