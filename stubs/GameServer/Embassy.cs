// Stand-in for the game server: transport to an alliance member and the watchtower (J36). A transport (1156) takes the
// resources from the city and marches them (Constants.transportTimeRate a cell, the transport speed buffs) to the
// member's city, who gets them less the sender's embassy transportTax percent (EmbassyUpgrade of its level; the net
// within its transportLimit with the transport capacity buff, as TransportView counts it); both get a transport
// report. Reinforcements are not kept: a reinforce march is refused. The watchtower's alert detail (1137) shows
// the march at the city; the alert filter (1138) is kept in the account.
using System;
using System.Collections.Generic;
using LitJson;
using nornera.proto;

namespace GameServer
{
    public static class Embassy
    {
        static JsonData T { get { return Program.Tables; } }

        public static void Register(Dictionary<MsgId, Action<Session, byte[]>> handlers)
        {
            handlers[MsgId.ID_TRANSPORT] = Transport;
            handlers[MsgId.ID_GET_ALERT_DETAIL] = AlertDetail;
            handlers[MsgId.ID_SET_ALERT_FILTER] = AlertFilter;
        }

        public static RetCode CanReinforce(Account a, Account target, List<SoldierData> soldiers)
        {
            return RetCode.FAIL;
        }

        public static bool Arrive(Account a, Troops t, Account target, int now, Changes c)
        {
            return false;
        }

        public static void Leave(Account a, Troops t)
        {
        }

        static JsonData EmbassyRow(Account a)
        {
            int level = Castle.MaxLevel(a, T["BuildingIds"]["embassyId"].ToString());
            return level > 0 && level <= T["EmbassyUpgrade"].Count ? T["EmbassyUpgrade"][level - 1] : null;
        }

        /// <summary>1156: the resources leave for the member's city.</summary>
        static void Transport(Session s, byte[] body)
        {
            TransportReq req = Program.Parse<TransportReq>(body);
            Account a = s.Account;
            Account target = Program.Accounts.Get(req.targetUid);
            JsonData row = EmbassyRow(a);
            Dictionary<string, long> sent = new Dictionary<string, long>();
            long[] amounts = { req.food, req.wood, req.rock, req.iron, req.crystal };
            long total = 0;
            for (int i = 0; i < Things.CityResources.Length; i++)
            {
                if (amounts[i] > 0) sent[T["ResourceIds"][Things.CityResources[i] + "Id"].ToString()] = amounts[i];
                total += Math.Max(0, amounts[i]);
            }
            double tax = Things.Num(row, "transportTax");
            double capacity = Queues.WithBuff(a, (float)Things.Num(row, "transportLimit"), Queues.BuffId("transportCapacityRateId"));
            RetCode code = RetCode.SUCCESS;
            if (target == null || target == a || a.UserData.user.unionId == 0 || target.UserData.user.unionId != a.UserData.user.unionId || total <= 0) code = RetCode.FAIL;
            else if (row == null) code = RetCode.TARGET_NO_EMBASSY;
            else if (Math.Floor(total * (100 - tax) / 100) > capacity) code = RetCode.TRANSPORT_CAPACITY_FULL;
            else code = Marches.Check(a, a.UserData.city.kingdom, target.UserData.city.xy, new List<SoldierData>(), false);
            string lacking = code == RetCode.SUCCESS ? Things.Lacking(a, sent) : null;
            if (lacking != null) code = Things.Short(a, lacking, sent[lacking]);
            if (code != RetCode.SUCCESS)
            {
                Console.WriteLine("   ID_TRANSPORT refused: " + code);
                s.Send(MsgId.ID_TRANSPORT, new CommonResp { code = code });
                return;
            }
            Changes c = new Changes();
            Things.TakeAll(a, sent, c);
            float distance = Marches.Distance(a.UserData.city.xy, target.UserData.city.xy, true);
            Troops t = Marches.Leave(a, a.UserData.city.kingdom, target.UserData.city.xy, new List<SoldierData>(), 0, 0, Troops.TroopTask.TASK_TRANSPORT, Marches.MarchTime(a, Troops.TroopTask.TASK_TRANSPORT, distance, null), c);
            foreach (KeyValuePair<string, long> kv in sent)
            {
                Marches.TripOf(t).Load[kv.Key] = kv.Value;
            }
            s.Reply(MsgId.ID_TRANSPORT, new CommonResp(), c);
            Marches.Show(a, t, false);
        }

        /// <summary>At the member's city: the load less the tax goes into its stores; the troop goes home empty; both get a report.</summary>
        public static void Deliver(Account a, Troops t, Account target, int now)
        {
            Marches.Trip trip = Marches.TripOf(t);
            if (target == null || target.UserData.user.unionId != a.UserData.user.unionId)
            {
                return; // the load goes home
            }
            double tax = Things.Num(EmbassyRow(a), "transportTax");
            Changes tc = new Changes();
            List<string> got = new List<string>();
            foreach (KeyValuePair<string, long> kv in trip.Load)
            {
                long net = (long)Math.Floor(kv.Value * (100 - tax) / 100);
                Things.Give(target, kv.Key, net, tc);
                got.Add(kv.Key);
                got.Add(net.ToString());
            }
            trip.Load.Clear();
            tc.Push(target, MsgId.ID_TRANSPORT);
            TransportReport report = new TransportReport { success = true, sendUid = a.Uid, sendName = a.UserData.user.name, targetUid = target.Uid, targetName = target.UserData.user.name, resource = string.Join(",", got), time = now };
            Mails.Report(a, T["ReportIds"]["transportReportId"].ToString(), target.UserData.user.name, "", report);
            Mails.Report(target, T["ReportIds"]["beTransportReportId"].ToString(), a.UserData.user.name, "", new TransportReport { success = true, sendUid = a.Uid, sendName = a.UserData.user.name, targetUid = target.Uid, targetName = target.UserData.user.name, resource = report.resource, time = now });
        }

        /// <summary>1137: the march at the city: its player, soldiers, hero and load.</summary>
        static void AlertDetail(Session s, byte[] body)
        {
            GetAlertDetailReq req = Program.Parse<GetAlertDetailReq>(body);
            foreach (Account a in Program.Accounts.All())
            {
                Troops t = a.UserListData.troopss.Find(x => x.id == req.troopId && x.targetXy == s.Account.UserData.city.xy);
                if (t == null)
                {
                    continue;
                }
                GetAlertDetailResp resp = new GetAlertDetailResp { code = RetCode.SUCCESS, accurate = true, uid = a.Uid, userName = a.UserData.user.name, unionId = a.UserData.user.unionId, unionTag = a.UnionData.union == null ? "" : a.UnionData.union.tag, XY = a.UserData.city.xy, targetXY = t.targetXy, leader = a.UserData.userRole.leader, lockedFigure = a.UserData.userRole.lockedFigure };
                foreach (SoldierData d in Marches.Parse(t.soldiers))
                {
                    resp.soldiers.Add(new GetAlertDetailResp.SoldierInfo { sid = d.sid, number = d.number });
                }
                Hero h = a.UserListData.heros.Find(x => x.id == t.heroId);
                if (h != null)
                {
                    resp.heroId = h.hid;
                    resp.heroLevel = h.level;
                    resp.heroStar = h.star;
                }
                s.Send(MsgId.ID_GET_ALERT_DETAIL, resp);
                return;
            }
            s.Send(MsgId.ID_GET_ALERT_DETAIL, new GetAlertDetailResp { code = RetCode.TROOPS_NOT_EXIST });
        }

        /// <summary>1138: which alerts the watchtower shows (scouts, marches from a soldier number on).</summary>
        static void AlertFilter(Session s, byte[] body)
        {
            SetAlertFilterReq req = Program.Parse<SetAlertFilterReq>(body);
            AlertFilter f = s.Account.UserData.alertFilter;
            f.scout = req.scout;
            f.soldierNumber = Math.Max(0, req.soldierNumber);
            Changes c = new Changes();
            c.User.alertFilter = f;
            s.Reply(MsgId.ID_SET_ALERT_FILTER, new CommonResp(), c);
        }
    }
}
