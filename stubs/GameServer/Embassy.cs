// Stand-in for the game server: transport to an alliance member and the watchtower. A transport (1156) takes the
// resources from the city and marches them (Constants.transportTimeRate a cell, the transport speed buffs) to the
// member's city, who gets them less the sender's embassy transportTax percent (EmbassyUpgrade of its level; the net
// within its transportLimit with the transport capacity buff, as TransportView counts it); both get a transport
// report. A reinforce march goes to an alliance member's city with an embassy, within its reinforceLimit
// (EmbassyUpgrade with the max reinforce buffs), one troop a player; it stays there, listed in the host's target
// troops (EmbassyView) and defending the city with it (Fights.City), until its owner recalls it, the host sends it
// back (1152, all 1153) or it has no soldiers left. A resource request (1154) is one a member while
// Constants.resourceNeedExpiredTime lasts, shown to the alliance; 1155 takes it back; a transport that reaches its
// asker counts a help and lowers what the request still needs by what arrived. The watchtower's alert detail (1137)
// shows the march at the city; the alert filter (1138) is kept in the account.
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
            handlers[MsgId.ID_SEND_BACK_REINFORCE_TROOPS] = SendBack;
            handlers[MsgId.ID_SEND_BACK_ALL_REINFORCE_TROOPS] = SendBackAll;
            handlers[MsgId.ID_PUBLISH_RESOURCE_NEED] = PublishNeed;
            handlers[MsgId.ID_CANCEL_RESOURCE_NEED] = CancelNeed;
        }

        // ---- reinforcements ----

        /// <summary>A troop stationed in a member's city: its owner, its host and the host's entry of it.</summary>
        public class Guest
        {
            public Account Owner;
            public Troops Troop;
            public Account Host;
            public TargetTroops Entry;
        }

        static readonly List<Guest> guests = new List<Guest>();
        static Accounts owner;

        static List<Guest> Guests
        {
            get
            {
                if (owner != Program.Accounts)
                {
                    owner = Program.Accounts;
                    guests.Clear();
                }
                return guests;
            }
        }

        /// <summary>The troops stationed in the host's city.</summary>
        public static List<Guest> At(Account host)
        {
            return Guests.FindAll(g => g.Host == host);
        }

        /// <summary>The soldiers the host's embassy holds: reinforceLimit with the max reinforce buffs (0 without an embassy).</summary>
        public static int MaxReinforce(Account host)
        {
            JsonData row = EmbassyRow(host);
            return row == null ? 0 : (int)Math.Round(Queues.WithBuff(host, (float)Things.Num(row, "reinforceLimit"), Queues.BuffId("maxReinforceSoldiersId"), Queues.BuffId("maxReinforceSoldiersRateId")));
        }

        /// <summary>The soldiers of the reinforcements at or on the way to the host's city.</summary>
        public static int Reinforce(Account host)
        {
            int n = 0;
            foreach (Troops t in Coming(host, null)) n += t.soldierNum;
            return n;
        }

        static List<Troops> Coming(Account host, Account from)
        {
            List<Troops> list = new List<Troops>();
            foreach (Account a in Program.Accounts.All())
            {
                if (a == host || from != null && a != from) continue;
                foreach (Troops t in a.UserListData.troopss)
                {
                    if (t.task == Troops.TroopTask.TASK_REINFORCE && t.state != Troops.TroopState.STATE_RETURN && t.targetXy == host.UserData.city.xy && Marches.TargetOf(a, t) == host) list.Add(t);
                }
            }
            return list;
        }

        /// <summary>A reinforcement (from a city with an embassy): a member of the same alliance with an embassy, room for the soldiers, none of the player's there yet.</summary>
        public static RetCode CanReinforce(Account a, Account target, List<SoldierData> soldiers)
        {
            if (target == null) return RetCode.TROOPS_TARGET_CHANGE;
            if (target == a) return RetCode.TROOPS_TARGET_IS_MYSELF;
            if (a.UserData.user.unionId == 0 || target.UserData.user.unionId != a.UserData.user.unionId) return RetCode.FAIL;
            if (EmbassyRow(a) == null) return RetCode.TROOPS_EMBASSY_EXIST;
            if (MaxReinforce(target) == 0) return RetCode.TARGET_NO_EMBASSY;
            if (Coming(target, a).Count > 0) return RetCode.REINFORCE_SAME_MEMBER;
            int n = 0;
            soldiers.ForEach(d => n += d.number);
            return Reinforce(target) + n > MaxReinforce(target) ? RetCode.REINFORCE_SOLDIERS_FULL : RetCode.SUCCESS;
        }

        /// <summary>At the member's city the troop stays while the embassy holds it (else it goes home).</summary>
        public static bool Arrive(Account a, Troops t, Account target, int now, Changes c)
        {
            if (target == null || a.UserData.user.unionId == 0 || target.UserData.user.unionId != a.UserData.user.unionId || Reinforce(target) > MaxReinforce(target))
            {
                return false;
            }
            t.state = Troops.TroopState.STATE_STAY;
            t.startTime = t.endTime = t.originalEndTime = now;
            c.Lists.troopss.Add(t);
            c.Push(a, MsgId.ID_TROOPS_NOTIFY);
            Marches.Show(a, t, false);
            Guest g = new Guest { Owner = a, Troop = t, Host = target, Entry = new TargetTroops { id = target.NewId(), sourceUid = a.Uid, soldiers = t.soldiers, task = TargetTroops.TroopTask.TASK_REINFORCE, state = TargetTroops.TroopState.STATE_STAY, endTime = now } };
            Guests.Add(g);
            target.UserListData.targetTroopss.Add(g.Entry);
            Changes hc = new Changes();
            hc.Lists.targetTroopss.Add(g.Entry);
            hc.Push(target, MsgId.ID_TROOPS_NOTIFY);
            Rally.Reinforced(target);
            return true;
        }

        /// <summary>The troop leaves the city it stayed in: the host's entry goes.</summary>
        public static void Leave(Account a, Troops t)
        {
            Guest g = Guests.Find(x => x.Troop == t);
            if (g == null) return;
            Changes hc = new Changes();
            Remove(g, hc);
            hc.Push(g.Host, MsgId.ID_SEND_BACK_REINFORCE_TROOPS);
        }

        /// <summary>The host's entry of the guest goes (into the host's changes); the alliance's views of a rally on it refresh.</summary>
        public static void Remove(Guest g, Changes hostChanges)
        {
            Guests.Remove(g);
            g.Host.UserListData.targetTroopss.Remove(g.Entry);
            hostChanges.Deletes.targetTroopsIds.Add(g.Entry.id);
            Rally.Reinforced(g.Host);
        }

        /// <summary>1152: the host sends one stationed troop home.</summary>
        static void SendBack(Session s, byte[] body)
        {
            int id = Program.Parse<SendBackReinforceTroopsReq>(body).troopId;
            SendHome(s, MsgId.ID_SEND_BACK_REINFORCE_TROOPS, At(s.Account).FindAll(g => g.Entry.id == id));
        }

        /// <summary>1153: the host sends every stationed troop home.</summary>
        static void SendBackAll(Session s, byte[] body)
        {
            SendHome(s, MsgId.ID_SEND_BACK_ALL_REINFORCE_TROOPS, At(s.Account));
        }

        static void SendHome(Session s, MsgId id, List<Guest> list)
        {
            if (list.Count == 0)
            {
                s.Send(id, new CommonResp { code = RetCode.TROOPS_NOT_EXIST });
                return;
            }
            Changes c = new Changes();
            list.ForEach(g => Remove(g, c));
            s.Reply(id, new CommonResp(), c);
            int now = Program.Now();
            list.ForEach(g => Marches.EndStay(g.Owner, g.Troop, now));
        }

        // ---- resource requests ----

        static bool Valid(ResourceNeed n, int now)
        {
            return n.needTime + (int)Things.Num(T["Constants"], "resourceNeedExpiredTime") > now;
        }

        /// <summary>The member's request still open, or null.</summary>
        public static ResourceNeed NeedOf(Account a)
        {
            Alliance al = Alliances.Of(a);
            return al == null ? null : al.Lists.resourceNeeds.Find(n => n.needUid == a.Uid && Valid(n, Program.Now()));
        }

        /// <summary>1154: the member asks the alliance for resources; one open request a member.</summary>
        static void PublishNeed(Session s, byte[] body)
        {
            PublishResourceNeedReq req = Program.Parse<PublishResourceNeedReq>(body);
            Account a = s.Account;
            Alliance al = Alliances.Of(a);
            RetCode code = al == null || req.food < 0 || req.wood < 0 || req.rock < 0 || req.iron < 0 || req.crystal < 0 || req.food + req.wood + req.rock + req.iron + req.crystal == 0 ? RetCode.FAIL
                : NeedOf(a) != null ? RetCode.RESOUCE_NEED_UNIQUE : RetCode.SUCCESS;
            if (code != RetCode.SUCCESS)
            {
                Console.WriteLine("   ID_PUBLISH_RESOURCE_NEED refused: " + code);
                s.Send(MsgId.ID_PUBLISH_RESOURCE_NEED, new CommonResp { code = code });
                return;
            }
            List<ResourceNeed> old = al.Lists.resourceNeeds.FindAll(n => n.needUid == a.Uid);
            old.ForEach(n => al.Lists.resourceNeeds.Remove(n));
            ResourceNeed need = new ResourceNeed { id = al.NewId(), needUid = a.Uid, needFood = req.food, needWood = req.wood, needRock = req.rock, needIron = req.iron, needCrystal = req.crystal, needTime = Program.Now() };
            al.Lists.resourceNeeds.Add(need);
            Alliances.Tell(al, s, MsgId.ID_PUBLISH_RESOURCE_NEED, new CommonResp(), null, c =>
            {
                c.UnionLists = new UnionListData { resourceNeeds = { need } };
                if (old.Count > 0) c.UnionDeletes = new UnionDeleteListData { resourceNeedIds = { old[0].id } };
            });
        }

        /// <summary>1155: the member's open request is taken back.</summary>
        static void CancelNeed(Session s, byte[] body)
        {
            Alliance al = Alliances.Of(s.Account);
            ResourceNeed need = NeedOf(s.Account);
            if (need == null)
            {
                s.Send(MsgId.ID_CANCEL_RESOURCE_NEED, new CommonResp { code = RetCode.FAIL });
                return;
            }
            al.Lists.resourceNeeds.Remove(need);
            Alliances.Tell(al, s, MsgId.ID_CANCEL_RESOURCE_NEED, new CommonResp(), null, c => c.UnionDeletes = new UnionDeleteListData { resourceNeedIds = { need.id } });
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
            else if (row == null) code = RetCode.TROOPS_EMBASSY_EXIST;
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
            Dictionary<string, long> arrived = new Dictionary<string, long>();
            foreach (KeyValuePair<string, long> kv in trip.Load)
            {
                long net = (long)Math.Floor(kv.Value * (100 - tax) / 100);
                arrived[kv.Key] = net;
                Things.Give(target, kv.Key, net, tc);
                got.Add(kv.Key);
                got.Add(net.ToString());
            }
            trip.Load.Clear();
            tc.Push(target, MsgId.ID_TRANSPORT);
            ResourceNeed need = NeedOf(target);
            if (need != null)
            {
                need.helpTimes++;
                need.needFood = Less(need.needFood, arrived, "food");
                need.needWood = Less(need.needWood, arrived, "wood");
                need.needRock = Less(need.needRock, arrived, "rock");
                need.needIron = Less(need.needIron, arrived, "iron");
                need.needCrystal = Less(need.needCrystal, arrived, "crystal");
                Alliances.PushAll(Alliances.Of(target), MsgId.ID_TRANSPORT, x => x.UnionLists = new UnionListData { resourceNeeds = { need } });
            }
            TransportReport report = new TransportReport { success = true, sendUid = a.Uid, sendName = a.UserData.user.name, targetUid = target.Uid, targetName = target.UserData.user.name, resource = string.Join(",", got), time = now };
            Mails.Report(a, T["ReportIds"]["transportReportId"].ToString(), target.UserData.user.name, target.UserData.user.name, report);
            Mails.Report(target, T["ReportIds"]["beTransportReportId"].ToString(), a.UserData.user.name, a.UserData.user.name, new TransportReport { success = true, sendUid = a.Uid, sendName = a.UserData.user.name, targetUid = target.Uid, targetName = target.UserData.user.name, resource = report.resource, time = now });
        }

        /// <summary>What the request still needs of the resource after the delivery of what arrived.</summary>
        static long Less(long need, Dictionary<string, long> arrived, string resource)
        {
            long n;
            return arrived.TryGetValue(T["ResourceIds"][resource + "Id"].ToString(), out n) ? Math.Max(0, need - n) : need;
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
