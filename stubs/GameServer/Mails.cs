// Stand-in for the game server: the mailbox of each account (system mails with attached things, personal and
// alliance mails, the reports other jobs write) and the mail requests of MailController and MailHomeView
// (1792-1799, 1801, 1808, 535); each change of an account's unread count goes to its player as 258.
using System;
using System.Collections.Generic;
using nornera.proto;

namespace GameServer
{
    public static class Mails
    {
        /// <summary>One mail group of a mailbox, as one row of MailHomeView's list.</summary>
        public class Group
        {
            public int Id;
            public OutlineMail.MailType Type;
            /// <summary>The SystemMail, Report or PersonMail row id the client chooses the content panel by.</summary>
            public string MailTypeId;
            /// <summary>Comma list of the arguments of the row's title template (or the person mail's title).</summary>
            public string Title = "";
            public string FromWhere = "";
            public int Time;
            public bool Favorite;
            /// <summary>User mail: the other player's uid; alliance mail: 0.</summary>
            public int Partner;
            /// <summary>Alliance mail: the thread every member's copy shares (replies reach them all); else 0.</summary>
            public int Thread;
            public SystemMail System;
            public bool Unclaimed;
            /// <summary>Single-entry groups (system, battle, scout, hunt): not yet read.</summary>
            public bool Unread;
            public readonly List<PersonMail> Persons = new List<PersonMail>();
            /// <summary>The report bodies: one, or for collect/be-scout/transport reports every one of that type merged.</summary>
            public readonly List<object> Reports = new List<object>();
            public readonly List<RoundBattleResultData> Rounds = new List<RoundBattleResultData>();
        }

        static readonly Dictionary<Account, List<Group>> boxes = new Dictionary<Account, List<Group>>();
        static int nextEntryId = 1;

        /// <summary>The account's mail groups (created empty on first use).</summary>
        public static List<Group> Box(Account a)
        {
            List<Group> box;
            if (!boxes.TryGetValue(a, out box))
            {
                box = new List<Group>();
                boxes[a] = box;
            }
            return box;
        }

        /// <summary>
        /// Puts a system mail into the account's mailbox and pushes 258. systemMailId is the SystemMail row id
        /// (the values of the SystemMailIds table, e.g. Program.Tables["SystemMailIds"]["welcomeId"]); args fill
        /// the row's title and content placeholders; awards (may be null or empty) are claimed once by 1794.
        /// Returns the new group id.
        /// </summary>
        public static int System(Account to, string systemMailId, List<ThingInfo> awards, params string[] args)
        {
            return AddSystem(to, systemMailId, awards, 0, args);
        }

        /// <summary>The alliance invite (SystemMailIds.unionInviteId) with the union's id for the mail's accept button.</summary>
        public static int Invite(Account to, int unionId, params string[] args)
        {
            return AddSystem(to, Program.Tables["SystemMailIds"]["unionInviteId"].ToString(), null, unionId, args);
        }

        /// <summary>The things of a table row's "thingIds" and "numbers" columns (comma lists), as mail awards.</summary>
        public static List<ThingInfo> Awards(string thingIds, string numbers)
        {
            List<ThingInfo> awards = new List<ThingInfo>();
            string[] ids = thingIds.Split(',');
            string[] counts = numbers.Split(',');
            for (int i = 0; i < ids.Length; i++)
            {
                if (ids[i].Trim() != "")
                {
                    awards.Add(new ThingInfo { tid = ids[i].Trim(), number = i < counts.Length ? int.Parse(counts[i]) : 1 });
                }
            }
            return awards;
        }

        /// <summary>
        /// Puts a report into the account's mailbox and pushes 258. reportId is the Report row id (the values of
        /// the ReportIds table); title is the comma list of the row's title template arguments (tokens "Mid_",
        /// "MType_", "Res_", "MEvent_" are looked up by the client); fromWhere is the list's second line; body is
        /// the report as the client reads it: BattleReport, ScoutReport, BeScoutReport, CollectReport, HuntReport
        /// or TransportReport (collect, be-scout and transport reports merge into one group per report id, their
        /// id and unRead set here); rounds are the battle's RoundBattleResultData that 1808 hands to the replay.
        /// Returns the group id (a chat share names it).
        /// </summary>
        public static int Report(Account to, string reportId, string title, string fromWhere, object body, params RoundBattleResultData[] rounds)
        {
            int now = Program.Now();
            Group g = null;
            if (Merged(body))
            {
                g = Box(to).Find(x => x.MailTypeId == reportId);
                SetEntry(body, nextEntryId++, now);
            }
            if (g == null)
            {
                g = new Group { Id = to.NewId(), Type = OutlineMail.MailType.TYPE_REPORT, MailTypeId = reportId, Unread = !Merged(body) };
                Box(to).Add(g);
            }
            g.Title = title ?? "";
            g.FromWhere = fromWhere ?? "";
            g.Time = now;
            g.Reports.Add(body);
            g.Rounds.AddRange(rounds ?? new RoundBattleResultData[0]);
            PushUnread(to, g.Type, 1);
            return g.Id;
        }

        /// <summary>The account's unread count of each type (system, person, report), as 257 sends them.</summary>
        public static List<UnreadMail> Unread(Account a)
        {
            List<UnreadMail> list = new List<UnreadMail>();
            foreach (OutlineMail.MailType type in new[] { OutlineMail.MailType.TYPE_SYSTEM, OutlineMail.MailType.TYPE_PERSON, OutlineMail.MailType.TYPE_REPORT })
            {
                int n = 0;
                Box(a).FindAll(g => g.Type == type).ForEach(g => n += UnreadOf(g));
                list.Add(new UnreadMail { type = (UnreadMail.MailType)(int)type, number = n });
            }
            return list;
        }

        /// <summary>The unread entries of a group: its person mails or merged reports not yet read, else 1 while unread.</summary>
        public static int UnreadOf(Group g)
        {
            int n = g.Unread ? 1 : 0;
            g.Persons.ForEach(p => n += p.unRead ? 1 : 0);
            g.Reports.ForEach(r => n += UnreadEntry(r) ? 1 : 0);
            return n;
        }

        /// <summary>258: the change of the account's unread count of the type (new mail +, read or deleted -), when online.</summary>
        public static void PushUnread(Account a, OutlineMail.MailType type, int delta)
        {
            Session s = Program.SessionOf(a.Uid);
            if (s != null && delta != 0)
            {
                s.Send(MsgId.ID_LAZY_DATA_UPDATE_NOTIFY, new LazyDataUpdateNotify { unreadMail = new UnreadMail { type = (UnreadMail.MailType)(int)type, number = delta } });
            }
        }

        static int AddSystem(Account to, string systemMailId, List<ThingInfo> awards, int unionId, string[] args)
        {
            string list = string.Join(",", args ?? new string[0]);
            SystemMail mail = new SystemMail { content = list, inviteUnionId = unionId };
            if (awards != null)
            {
                mail.awards.AddRange(awards);
            }
            Group g = new Group { Id = to.NewId(), Type = OutlineMail.MailType.TYPE_SYSTEM, MailTypeId = systemMailId, Title = list, Time = Program.Now(), System = mail, Unclaimed = mail.awards.Count > 0, Unread = true };
            Box(to).Add(g);
            PushUnread(to, g.Type, 1);
            return g.Id;
        }

        /// <summary>Collect, be-scout and transport reports: several in one group, each with its id and unread flag.</summary>
        static bool Merged(object body)
        {
            return body is CollectReport || body is BeScoutReport || body is TransportReport;
        }

        static void SetEntry(object body, int id, int now)
        {
            CollectReport c = body as CollectReport;
            BeScoutReport b = body as BeScoutReport;
            TransportReport t = body as TransportReport;
            if (c != null) { c.id = id; c.unRead = true; if (c.time == 0) c.time = now; }
            if (b != null) { b.id = id; b.unRead = true; if (b.time == 0) b.time = now; }
            if (t != null) { t.id = id; t.unRead = true; if (t.time == 0) t.time = now; }
        }

        static bool UnreadEntry(object body)
        {
            CollectReport c = body as CollectReport;
            BeScoutReport b = body as BeScoutReport;
            TransportReport t = body as TransportReport;
            return c != null ? c.unRead : b != null ? b.unRead : t != null && t.unRead;
        }
    }
}
