// Stand-in for the game server: the hospital. Healing the chosen wounded costs the Soldier rows'
// resources times the Constants' healResourceRate and their time times healTimeRate (only soldiers above one
// star take time), with the buffs HospitalCommon applies; one heal queue; the healed are collected once its
// time is up, or at once for diamonds. A cancel returns the wounded and stopHealReturnRatio percent of the
// resources. The hospitals' woundedCapacity (HospitalUpgrade, hospitalCapacity buff) bounds the wounded kept.
using System;
using System.Collections.Generic;
using LitJson;
using nornera.proto;

namespace GameServer
{
    public static class Hospital
    {
        static JsonData T { get { return Program.Tables; } }

        public static void Register(Dictionary<MsgId, Action<Session, byte[]>> handlers)
        {
            handlers[MsgId.ID_HEAL_SOLDIER] = Heal;
            handlers[MsgId.ID_COMPLETE_HEAL_SOLDIER] = Complete;
            handlers[MsgId.ID_CANCEL_HEAL_SOLDIER] = Cancel;
            handlers[MsgId.ID_DISMISS_WOUNDED_SOLDIER] = Dismiss;
            handlers[MsgId.ID_GET_WOUNDED_SOLDIER] = Collect;
            handlers[MsgId.ID_SPEED_UP_HEAL] = SpeedUp;
            handlers[MsgId.ID_SPEED_UP_HEAL_WITH_BUY] = SpeedUpWithBuy;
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

        /// <summary>HospitalCommon.TotalWoundedCapacity: the hospitals' woundedCapacity by level, with the hospitalCapacity buff.</summary>
        public static int Capacity(Account a)
        {
            JsonData levels = T["HospitalUpgrade"];
            int total = 0;
            foreach (Building b in a.UserListData.buildings)
            {
                if (b.bid == T["BuildingIds"]["hospitalId"].ToString() && b.level > 0 && b.level <= levels.Count)
                {
                    total += (int)Things.Num(levels[b.level - 1], "woundedCapacity");
                }
            }
            return (int)Math.Round(Queues.WithBuff(a, total, Queues.BuffId("hospitalCapacityId")));
        }

        /// <summary>
        /// Wounded soldiers into the hospitals, as many as their free capacity holds (battles use this);
        /// returns how many were taken in. The rest are lost.
        /// </summary>
        public static int AddWounded(Account a, string sid, int number, Changes c)
        {
            int wounded = 0;
            a.UserListData.soldiers.ForEach(x => wounded += x.woundedCount);
            int taken = Math.Max(0, Math.Min(number, Capacity(a) - wounded));
            if (taken > 0)
            {
                Barracks.AddSoldiers(a, sid, 0, taken, c);
            }
            return taken;
        }

        /// <summary>HospitalCommon.HealRealResource summed over the heal: each cost times healResourceRate rounded up, buffed, rounded.</summary>
        static Dictionary<string, long> Costs(Account a, List<SoldierData> heal)
        {
            Dictionary<string, long> costs = new Dictionary<string, long>();
            double rate = Things.Num(T["Constants"], "healResourceRate");
            foreach (SoldierData d in heal)
            {
                JsonData soldier = T["Soldier"][d.sid];
                string type = Things.Str(soldier, "type");
                JsonData typeBuff = T["SoldierBuff"].ContainsKey(type) ? T["SoldierBuff"][type] : null;
                foreach (string r in Things.CityResources)
                {
                    string rid = T["ResourceIds"][r + "Id"].ToString();
                    long n = (long)Math.Ceiling((float)Things.Num(soldier, r) * d.number * (float)rate);
                    n = (long)Math.Round(Queues.WithBuff(a, n, Queues.BuffId("healResourceReduceId"), Things.Str(typeBuff, "healResourceReduce")));
                    if (n > 0)
                    {
                        long sum;
                        costs.TryGetValue(rid, out sum);
                        costs[rid] = sum + n;
                    }
                }
            }
            return costs;
        }

        /// <summary>HospitalCommon.HealTotalTime: the time of the soldiers above one star, times healTimeRate rounded up, with the heal speed buff.</summary>
        static int Time(Account a, List<SoldierData> heal)
        {
            int total = 0;
            foreach (SoldierData d in heal)
            {
                JsonData soldier = T["Soldier"][d.sid];
                if (Things.Num(soldier, "star") > 1)
                {
                    total += (int)Things.Num(soldier, "time") * d.number;
                }
            }
            total = (int)Math.Ceiling(total * (float)Things.Num(T["Constants"], "healTimeRate"));
            return total > 0 ? Queues.BuffedTime(a, total, Queues.BuffId("healSpeedRateId")) : 0;
        }

        /// <summary>A heal's "sid,number,sid,number" list.</summary>
        static List<SoldierData> Parse(string soldiers)
        {
            List<SoldierData> list = new List<SoldierData>();
            string[] parts = (soldiers ?? "").Split(',');
            for (int i = 0; i + 1 < parts.Length; i += 2)
            {
                list.Add(new SoldierData { sid = parts[i], number = int.Parse(parts[i + 1]) });
            }
            return list;
        }

        /// <summary>816: heals the chosen wounded: a timed queue, or (immediately) back into the soldiers at once for diamonds.</summary>
        static void Heal(Session s, byte[] body)
        {
            HealSoldierReq req = Program.Parse<HealSoldierReq>(body);
            Account a = s.Account;
            List<SoldierData> heal = req.soldiers.FindAll(d => d.number != 0);
            int total = 0;
            RetCode code = RetCode.SUCCESS;
            foreach (SoldierData d in heal)
            {
                Soldier soldier = a.UserListData.soldiers.Find(x => x.sid == d.sid);
                if (d.number < 0 || soldier == null || soldier.woundedCount < d.number || heal.FindAll(x => x.sid == d.sid).Count > 1)
                {
                    code = RetCode.SOLDIER_SHORTAGE;
                }
                total += d.number;
            }
            if (code == RetCode.SUCCESS && total == 0)
            {
                code = RetCode.NUMBER_NOT_SELECT;
            }
            else if (code == RetCode.SUCCESS && a.UserListData.soldierHeals.Count > 0)
            {
                code = RetCode.SOLDIER_QUEUE_FULL;
            }
            if (code != RetCode.SUCCESS)
            {
                Reply(s, MsgId.ID_HEAL_SOLDIER, code);
                return;
            }
            Dictionary<string, long> costs = Costs(a, heal);
            int time = Time(a, heal);
            Changes c = new Changes();
            if (req.immediately)
            {
                code = Barracks.PayNow(a, costs, Queues.FinishPrice(time), c);
                if (code == RetCode.SUCCESS)
                {
                    heal.ForEach(d => Barracks.AddSoldiers(a, d.sid, d.number, -d.number, c));
                    heal.ForEach(d => Quests.Progress(a, T["TaskFinishHashIds"]["healSoldierId"].ToString(), d.number, c));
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
                    heal.ForEach(d => Barracks.AddSoldiers(a, d.sid, 0, -d.number, c));
                    List<string> parts = new List<string>();
                    heal.ForEach(d => parts.Add(d.sid + "," + d.number));
                    int now = Program.Now();
                    SoldierHeal h = new SoldierHeal { id = a.NewId(), soldiers = string.Join(",", parts), stateStartTime = now, stateEndTime = now + time, originalEndTime = now + time };
                    a.UserListData.soldierHeals.Add(h);
                    c.Lists.soldierHeals.Add(h);
                }
            }
            Reply(s, MsgId.ID_HEAL_SOLDIER, code, c);
        }

        static SoldierHeal Find(Account a, int id)
        {
            return a.UserListData.soldierHeals.Find(h => h.id == id);
        }

        /// <summary>The healed soldiers join the account's soldiers and the queue ends.</summary>
        static void Finish(Account a, SoldierHeal h, Changes c)
        {
            Parse(h.soldiers).ForEach(d => Barracks.AddSoldiers(a, d.sid, d.number, 0, c));
            Parse(h.soldiers).ForEach(d => Quests.Progress(a, T["TaskFinishHashIds"]["healSoldierId"].ToString(), d.number, c));
            End(a, h, c);
        }

        static void End(Account a, SoldierHeal h, Changes c)
        {
            a.UserListData.soldierHeals.Remove(h);
            c.Lists.soldierHeals.Remove(h);
            c.Deletes.soldierHealIds.Add(h.id);
            notified.Remove(h);
        }

        /// <summary>820: collects a heal whose time is up (the tap on the hospital plate).</summary>
        static void Collect(Session s, byte[] body)
        {
            GetWoundedSoldierReq req = Program.Parse<GetWoundedSoldierReq>(body);
            SoldierHeal h = Find(s.Account, req.healId);
            if (h == null || h.stateEndTime > Program.Now())
            {
                Reply(s, MsgId.ID_GET_WOUNDED_SOLDIER, RetCode.FAIL);
                return;
            }
            Changes c = new Changes();
            Finish(s.Account, h, c);
            Reply(s, MsgId.ID_GET_WOUNDED_SOLDIER, RetCode.SUCCESS, c);
        }

        /// <summary>817: finishes a heal now for the diamond price of its time left.</summary>
        static void Complete(Session s, byte[] body)
        {
            CompleteHealSoldierReq req = Program.Parse<CompleteHealSoldierReq>(body);
            SoldierHeal h = Find(s.Account, req.healId);
            if (h == null)
            {
                Reply(s, MsgId.ID_COMPLETE_HEAL_SOLDIER, RetCode.FAIL);
                return;
            }
            Changes c = new Changes();
            if (!Things.Take(s.Account, T["ResourceIds"]["diamondId"].ToString(), Queues.FinishPrice(h.stateEndTime - Program.Now()), c))
            {
                Reply(s, MsgId.ID_COMPLETE_HEAL_SOLDIER, RetCode.DIAMOND_SHORTAGE);
                return;
            }
            Finish(s.Account, h, c);
            Reply(s, MsgId.ID_COMPLETE_HEAL_SOLDIER, RetCode.SUCCESS, c);
        }

        /// <summary>818: ends a running heal: its soldiers are wounded again, stopHealReturnRatio percent of the resources back.</summary>
        static void Cancel(Session s, byte[] body)
        {
            CancelHealSoldierReq req = Program.Parse<CancelHealSoldierReq>(body);
            Account a = s.Account;
            SoldierHeal h = Find(a, req.healId);
            if (h == null || h.stateEndTime <= Program.Now())
            {
                Reply(s, MsgId.ID_CANCEL_HEAL_SOLDIER, RetCode.FAIL);
                return;
            }
            Changes c = new Changes();
            List<SoldierData> heal = Parse(h.soldiers);
            Things.GiveAll(a, Barracks.Refund(Costs(a, heal), "stopHealReturnRatio"), c);
            heal.ForEach(d => Barracks.AddSoldiers(a, d.sid, 0, d.number, c));
            End(a, h, c);
            Reply(s, MsgId.ID_CANCEL_HEAL_SOLDIER, RetCode.SUCCESS, c);
        }

        /// <summary>819: dismisses number of the entry's wounded.</summary>
        static void Dismiss(Session s, byte[] body)
        {
            DismissWoundedSoldierReq req = Program.Parse<DismissWoundedSoldierReq>(body);
            Soldier soldier = s.Account.UserListData.soldiers.Find(x => x.id == req.soldierId);
            RetCode code = req.number <= 0 ? RetCode.NUMBER_NOT_SELECT : soldier == null || soldier.woundedCount < req.number ? RetCode.SOLDIER_SHORTAGE : RetCode.SUCCESS;
            Changes c = new Changes();
            if (code == RetCode.SUCCESS)
            {
                Barracks.AddSoldiers(s.Account, soldier.sid, 0, -req.number, c);
            }
            Reply(s, MsgId.ID_DISMISS_WOUNDED_SOLDIER, code, c);
        }

        /// <summary>821: speed-up goods on the heal; a heal they finish is collected.</summary>
        static void SpeedUp(Session s, byte[] body)
        {
            SpeedUpHealReq req = Program.Parse<SpeedUpHealReq>(body);
            SoldierHeal h = Find(s.Account, req.healId);
            Changes c = new Changes();
            RetCode code = RetCode.FAIL;
            if (h != null)
            {
                int end = h.stateEndTime;
                code = Queues.UseGoods(s.Account, req.goodsId, req.number, "healSpeedup", ref end, c);
                SpedUp(s.Account, h, end, code, c);
            }
            Reply(s, MsgId.ID_SPEED_UP_HEAL, code, c);
        }

        /// <summary>822: buys the shop's speed-up goods and uses them on the heal.</summary>
        static void SpeedUpWithBuy(Session s, byte[] body)
        {
            SpeedUpHealWithBuyReq req = Program.Parse<SpeedUpHealWithBuyReq>(body);
            SoldierHeal h = Find(s.Account, req.healId);
            Changes c = new Changes();
            RetCode code = RetCode.FAIL;
            if (h != null)
            {
                int end = h.stateEndTime;
                code = Queues.BuyAndUse(s.Account, req.sid, "healSpeedup", ref end, c);
                SpedUp(s.Account, h, end, code, c);
            }
            Reply(s, MsgId.ID_SPEED_UP_HEAL_WITH_BUY, code, c);
        }

        static void SpedUp(Account a, SoldierHeal h, int end, RetCode code, Changes c)
        {
            if (code != RetCode.SUCCESS)
            {
                return;
            }
            h.stateEndTime = end;
            if (end <= Program.Now())
            {
                Finish(a, h, c);
            }
            else
            {
                c.Lists.soldierHeals.Add(h);
            }
        }

        static readonly HashSet<SoldierHeal> notified = new HashSet<SoldierHeal>();

        /// <summary>A heal whose time is up stays to be collected: the entry is pushed, so the hospital plate turns collectable.</summary>
        static void Tick(int now)
        {
            foreach (Account a in Program.Accounts.All())
            {
                foreach (SoldierHeal h in a.UserListData.soldierHeals)
                {
                    if (h.stateEndTime <= now && notified.Add(h))
                    {
                        Changes c = new Changes();
                        c.Lists.soldierHeals.Add(h);
                        c.Push(a, MsgId.ID_HEAL_SOLDIER);
                    }
                }
            }
        }
    }
}
