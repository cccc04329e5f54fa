// Stand-in for the game server: the lucky wheel. The account's wheel (UserPersonalData) holds one
// row of its Wheel group for each position, drawn by the rows' probability weights; a play draws among the
// wheel's rows by the same weights (a row marked onlyOnce, once won, is out until the next refresh) and pays
// the thing. One free play a day (with the daily refresh, 568), else a wheel coin, or
// Constants.wheelBatchNeedCoins coins for wheelBatchTimes plays; a refresh (569) costs
// wheelRefreshInitialDiamond plus wheelRefreshAddDiamond per earlier paid refresh of the day, the first free.
using System;
using System.Collections.Generic;
using System.Globalization;
using LitJson;
using nornera.proto;

namespace GameServer
{
    public static class Wheel
    {
        static readonly Random random = new Random();
        /// <summary>The latest wins of every player, newest first (577).</summary>
        static readonly List<WheelLog> logs = new List<WheelLog>();
        const int LogCount = 20;

        public static void Register(Dictionary<MsgId, Action<Session, byte[]>> handlers)
        {
            handlers[MsgId.ID_AUTO_REFRESH_WHEEL] = AutoRefresh;
            handlers[MsgId.ID_REFRESH_WHEEL] = Refresh;
            handlers[MsgId.ID_PLAY_WHEEL] = Play;
            handlers[MsgId.ID_GET_WHEEL_LATEST_LOG] = LatestLog;
        }

        static string Today()
        {
            return DateTimeOffset.FromUnixTimeSeconds(Program.Now()).UtcDateTime.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        /// <summary>568: the first of a UTC day: a new wheel, the day's free play, refreshes free again; later the same day nothing changes.</summary>
        static void AutoRefresh(Session s, byte[] body)
        {
            Account a = s.Account;
            UserPersonalData d = a.UserData.userPersonalData;
            Changes c = null;
            if (d.wheelRefreshDay != Today())
            {
                c = new Changes();
                d.wheelRefreshDay = Today();
                d.wheelRefreshTimes = 0;
                d.wheelFreePlayed = true;
                Roll(d);
                c.User.userPersonalData = d;
            }
            s.Reply(MsgId.ID_AUTO_REFRESH_WHEEL, new CommonResp { code = RetCode.SUCCESS }, c);
        }

        /// <summary>569: a new wheel for the refresh price (ActivityController.RefreshWheelFunc's); DIAMOND_SHORTAGE and no change when short.</summary>
        static void Refresh(Session s, byte[] body)
        {
            Account a = s.Account;
            UserPersonalData d = a.UserData.userPersonalData;
            JsonData constants = Program.Tables["Constants"];
            int price = d.wheelRefreshTimes == 0 ? 0 : Quests.Int(constants, "wheelRefreshInitialDiamond") + (d.wheelRefreshTimes - 1) * Quests.Int(constants, "wheelRefreshAddDiamond");
            Changes c = new Changes();
            if (!Things.Take(a, "diamond", price, c))
            {
                s.Reply(MsgId.ID_REFRESH_WHEEL, new CommonResp { code = RetCode.DIAMOND_SHORTAGE });
                return;
            }
            d.wheelRefreshTimes++;
            Roll(d);
            c.User.userPersonalData = d;
            s.Reply(MsgId.ID_REFRESH_WHEEL, new CommonResp { code = RetCode.SUCCESS }, c);
        }

        /// <summary>576: one play (free once a day, else a coin) or a batch; the things won, in order; GOODS_SHORTAGE and no change without the coins.</summary>
        static void Play(Session s, byte[] body)
        {
            bool batch = Program.Parse<PlayWheelReq>(body).batch;
            Account a = s.Account;
            UserPersonalData d = a.UserData.userPersonalData;
            JsonData constants = Program.Tables["Constants"];
            string coin = Quests.Str(Program.Tables["GoodsIds"], "wheelCoinsGoodsId");
            Changes c = new Changes();
            if (string.IsNullOrEmpty(d.wheelItems))
            {
                s.Reply(MsgId.ID_PLAY_WHEEL, new ThingsResp { code = RetCode.FAIL });
                return;
            }
            bool free = !batch && d.wheelFreePlayed;
            if (!free && !Things.Take(a, coin, batch ? Quests.Int(constants, "wheelBatchNeedCoins") : 1, c))
            {
                s.Reply(MsgId.ID_PLAY_WHEEL, new ThingsResp { code = RetCode.GOODS_SHORTAGE });
                return;
            }
            if (free)
            {
                d.wheelFreePlayed = false;
            }
            ThingsResp resp = new ThingsResp { code = RetCode.SUCCESS };
            List<JsonData> group = Group(d.wheelGroup);
            for (int n = batch ? Quests.Int(constants, "wheelBatchTimes") : 1; n > 0; n--)
            {
                List<string> got = new List<string>(d.wheelGotItems.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
                string[] items = d.wheelItems.Split(',');
                List<JsonData> open = new List<JsonData>();
                foreach (string index in items)
                {
                    open.Add(got.Contains(index) ? null : group[int.Parse(index)]);
                }
                int pick = TimeTasks.PickIndex(open);
                if (pick < 0)
                {
                    break;
                }
                JsonData won = open[pick];
                string tid = Quests.Str(won, "thingId");
                int number = Quests.Int(won, "number");
                Things.Give(a, tid, number, c);
                resp.things.Add(new ThingInfo { tid = tid, number = number });
                if (Quests.Int(won, "onlyOnce") == 1)
                {
                    got.Add(items[pick]);
                    d.wheelGotItems = string.Join(",", got);
                }
                logs.Insert(0, new WheelLog { name = a.UserData.user.name, tag = "", thingId = tid, thingNumber = number });
            }
            if (logs.Count > LogCount)
            {
                logs.RemoveRange(LogCount, logs.Count - LogCount);
            }
            c.User.userPersonalData = d;
            s.Reply(MsgId.ID_PLAY_WHEEL, resp, c);
        }

        /// <summary>577: the latest wins of all players.</summary>
        static void LatestLog(Session s, byte[] body)
        {
            GetWheelLatestLogResp resp = new GetWheelLatestLogResp { code = RetCode.SUCCESS };
            resp.wheelLogs.AddRange(logs);
            s.Send(MsgId.ID_GET_WHEEL_LATEST_LOG, resp);
        }

        /// <summary>The wheel anew: for each position one row of the group (the first group of the Wheel table) by weight; nothing won yet.</summary>
        static void Roll(UserPersonalData d)
        {
            JsonData table = Program.Tables["Wheel"];
            if (string.IsNullOrEmpty(d.wheelGroup) || !table.ContainsKey(d.wheelGroup))
            {
                foreach (string key in table.Keys)
                {
                    d.wheelGroup = key;
                    break;
                }
            }
            List<JsonData> group = Group(d.wheelGroup);
            SortedSet<int> positions = new SortedSet<int>();
            foreach (JsonData row in group)
            {
                positions.Add(Quests.Int(row, "position"));
            }
            List<string> items = new List<string>();
            foreach (int position in positions)
            {
                // the rows of other positions weigh nothing in this position's draw
                List<JsonData> rows = group.ConvertAll(r => Quests.Int(r, "position") == position ? r : null);
                int pick = TimeTasks.PickIndex(rows);
                items.Add((pick < 0 ? rows.FindIndex(r => r != null) : pick).ToString());
            }
            d.wheelItems = string.Join(",", items);
            d.wheelGotItems = "";
        }

        static List<JsonData> Group(string key)
        {
            List<JsonData> rows = new List<JsonData>();
            JsonData table = Program.Tables["Wheel"];
            if (!string.IsNullOrEmpty(key) && table.ContainsKey(key))
            {
                foreach (JsonData row in table[key])
                {
                    rows.Add(row);
                }
            }
            return rows;
        }
    }
}
