// Stand-in for the game server: the mailbox of each account (system mails with attached things, personal and
// alliance mails, the reports other jobs write) and the mail requests of MailController and MailHomeView
// (1792-1799, 1801, 1808, 535); each change of an account's unread count goes to its player as 258.
using System;
using System.Collections.Generic;
using LitJson;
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

        public static void Register(Dictionary<MsgId, Action<Session, byte[]>> handlers)
        {
            handlers[MsgId.ID_GET_OUTLINE_MAIL] = GetOutline;
            handlers[MsgId.ID_GET_MAIL_CONTENT] = GetContent;
            handlers[MsgId.ID_READ_MAIL_AND_GET_AWARD] = ReadAndClaim;
            handlers[MsgId.ID_DELETE_MAIL] = Delete;
            handlers[MsgId.ID_FAVOR_MAIL] = Favor;
            handlers[MsgId.ID_SEND_PERSON_MAIL] = SendPerson;
            handlers[MsgId.ID_SEND_UNION_MAIL] = SendUnion;
            handlers[MsgId.ID_REPLY_MAIL] = ReplyMail;
            handlers[MsgId.ID_GET_SHARE_REPORT] = ShareReport;
            handlers[MsgId.ID_GET_ROUND_BATTLE_DATA] = Rounds;
            handlers[MsgId.ID_TRANSLATE] = Translate;
        }

        static int PageSize { get { return (int)Program.Tables["Constants"]["findMailPageNumber"]; } }

        static Group Find(Account a, int groupId)
        {
            return a == null ? null : Box(a).Find(g => g.Id == groupId);
        }

        /// <summary>1792: a page of the type's groups (the favourite tab: the favoured groups of every type), newest first.</summary>
        static void GetOutline(Session s, byte[] body)
        {
            GetOutlineMailReq req = Program.Parse<GetOutlineMailReq>(body);
            List<Group> list = Box(s.Account).FindAll(g => req.type == GetOutlineMailReq.MailType.TYPE_FAVORITE ? g.Favorite : !g.Favorite && (int)g.Type == (int)req.type);
            list.Sort((x, y) => x.Time != y.Time ? y.Time.CompareTo(x.Time) : y.Id.CompareTo(x.Id));
            GetOutlineMailResp resp = new GetOutlineMailResp { code = RetCode.SUCCESS, totalNumber = list.Count };
            for (int i = Math.Max(0, req.startIndex); i < list.Count && i < req.startIndex + PageSize; i++)
            {
                Group g = list[i];
                resp.outlineMails.Add(new OutlineMail { groupId = g.Id, type = g.Type, mailTypeId = g.MailTypeId, title = g.Title, fromWhere = g.FromWhere, time = g.Time, unRead = UnreadOf(g), hasUnGetAward = g.Unclaimed });
            }
            s.Send(MsgId.ID_GET_OUTLINE_MAIL, resp);
        }

        /// <summary>1793: the group's content (merged reports a page from startIndex, newest first); what it shows is read from now on (258).</summary>
        static void GetContent(Session s, byte[] body)
        {
            GetMailContentReq req = Program.Parse<GetMailContentReq>(body);
            Group g = Find(s.Account, req.groupId);
            if (g == null)
            {
                s.Send(MsgId.ID_GET_MAIL_CONTENT, new GetMailContentResp { code = RetCode.FAIL });
                return;
            }
            GetMailContentResp resp = new GetMailContentResp { code = RetCode.SUCCESS, totalNumber = Math.Max(g.Persons.Count, g.Reports.Count) };
            List<object> shown = new List<object>(g.Reports);
            if (Merged(g))
            {
                shown.Reverse();
                shown = shown.GetRange(Math.Min(Math.Max(0, req.startIndex), shown.Count), Math.Max(0, Math.Min(PageSize, shown.Count - req.startIndex)));
            }
            if (g.System != null)
            {
                resp.systemMail.Add(g.System);
            }
            resp.personMail.AddRange(g.Persons);
            foreach (object r in shown)
            {
                if (r is BattleReport) resp.battleReport.Add((BattleReport)r);
                if (r is ScoutReport) resp.scoutReport.Add((ScoutReport)r);
                if (r is BeScoutReport) resp.beScoutReport.Add((BeScoutReport)r);
                if (r is CollectReport) resp.collectReport.Add((CollectReport)r);
                if (r is HuntReport) resp.huntReport.Add((HuntReport)r);
                if (r is TransportReport) resp.transportReport.Add((TransportReport)r);
            }
            s.Send(MsgId.ID_GET_MAIL_CONTENT, resp);
            // sent with the unread marks as they were; from now on read
            int before = UnreadOf(g);
            g.Unread = false;
            g.Persons.ForEach(p => p.unRead = false);
            shown.ForEach(r => MarkRead(r));
            PushUnread(s.Account, g.Type, UnreadOf(g) - before);
        }

        /// <summary>1794: the groups read; each unclaimed attachment given once (the groups handled and the things in the reply).</summary>
        static void ReadAndClaim(Session s, byte[] body)
        {
            ReadMailAndGetAwardReq req = Program.Parse<ReadMailAndGetAwardReq>(body);
            ReadMailAndGetAwardResp resp = new ReadMailAndGetAwardResp { code = s.Account == null ? RetCode.FAIL : RetCode.SUCCESS };
            Changes c = new Changes();
            Dictionary<OutlineMail.MailType, int> read = new Dictionary<OutlineMail.MailType, int>();
            foreach (int id in req.groupIds)
            {
                Group g = Find(s.Account, id);
                if (g == null)
                {
                    continue;
                }
                resp.groupIds.Add(id);
                int n;
                read.TryGetValue(g.Type, out n);
                read[g.Type] = n - UnreadOf(g);
                g.Unread = false;
                g.Persons.ForEach(p => p.unRead = false);
                g.Reports.ForEach(r => MarkRead(r));
                if (g.Unclaimed)
                {
                    g.Unclaimed = false;
                    foreach (ThingInfo t in g.System.awards)
                    {
                        Things.Give(s.Account, t.tid, t.number, c);
                        resp.things.Add(t);
                    }
                }
            }
            s.Reply(MsgId.ID_READ_MAIL_AND_GET_AWARD, resp, resp.things.Count > 0 ? c : null);
            foreach (KeyValuePair<OutlineMail.MailType, int> r in read)
            {
                PushUnread(s.Account, r.Key, r.Value);
            }
        }

        /// <summary>1795: the groups deleted, except those whose attachment is still unclaimed (as the client keeps them).</summary>
        static void Delete(Session s, byte[] body)
        {
            DeleteMailReq req = Program.Parse<DeleteMailReq>(body);
            DeleteMailResp resp = new DeleteMailResp { code = s.Account == null ? RetCode.FAIL : RetCode.SUCCESS };
            foreach (int id in req.groupIds)
            {
                Group g = Find(s.Account, id);
                if (g != null && !g.Unclaimed)
                {
                    Box(s.Account).Remove(g);
                    resp.groupIds.Add(id);
                    PushUnread(s.Account, g.Type, -UnreadOf(g));
                }
            }
            s.Send(MsgId.ID_DELETE_MAIL, resp);
        }

        /// <summary>1796: the group moves to the favourite tab.</summary>
        static void Favor(Session s, byte[] body)
        {
            FavorMailReq req = Program.Parse<FavorMailReq>(body);
            Group g = Find(s.Account, req.groupId);
            if (g != null)
            {
                g.Favorite = true;
            }
            s.Send(MsgId.ID_FAVOR_MAIL, new FavorMailResp { code = g == null ? RetCode.FAIL : RetCode.SUCCESS, groupId = req.groupId });
        }

        /// <summary>The title and content limits the client checks (Constants maxMailTitleLength, maxMailContentLength).</summary>
        static bool Fits(string title, string content)
        {
            JsonData c = Program.Tables["Constants"];
            return title != null && title.Length > 0 && title.Length <= (int)c["maxMailTitleLength"] && !string.IsNullOrEmpty(content) && content.Length <= (int)c["maxMailContentLength"];
        }

        static PersonMail NewPerson(Account from, string toName, string toTag, string content)
        {
            return new PersonMail { id = nextEntryId++, fromUid = from.Uid, fromName = from.UserData.user.name, fromTag = TagOf(from), fromFace = from.UserData.userRole == null ? "" : from.UserData.userRole.leader, fromLockedFigure = from.UserData.userRole == null ? "" : from.UserData.userRole.lockedFigure, toName = toName, toTag = toTag, content = content, time = Program.Now() };
        }

        static string TagOf(Account a)
        {
            return a.UnionData.union == null ? "" : a.UnionData.union.tag;
        }

        /// <summary>True when the account has blocked the other (UserBlacklists).</summary>
        public static bool Blocks(Account a, Account other)
        {
            return a.UserListData.userBlacklists.Exists(b => b.targetUid == other.Uid);
        }

        /// <summary>Adds a copy of the mail to the account's group of the thread (a new group if it has none) and pushes 258 when unread.</summary>
        static Group Deliver(Account to, int partner, int thread, string mailTypeId, string title, string fromWhere, PersonMail mail, bool unread)
        {
            Group g = Box(to).Find(x => x.Type == OutlineMail.MailType.TYPE_PERSON && x.MailTypeId == mailTypeId && (thread != 0 ? x.Thread == thread : x.Partner == partner));
            if (g == null)
            {
                g = new Group { Id = to.NewId(), Type = OutlineMail.MailType.TYPE_PERSON, MailTypeId = mailTypeId, Partner = partner, Thread = thread, Title = title, FromWhere = fromWhere };
                Box(to).Add(g);
            }
            PersonMail copy = Program.Parse<PersonMail>(Serialize(mail));
            copy.unRead = unread;
            g.Persons.Add(copy);
            g.Time = copy.time;
            if (unread)
            {
                PushUnread(to, g.Type, 1);
            }
            return g;
        }

        static byte[] Serialize<T>(T message)
        {
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            ProtoBuf.Serializer.Serialize(ms, message);
            return ms.ToArray();
        }

        static string UserMailId { get { return Program.Tables["PersonMailIds"]["userMailId"].ToString(); } }
        static string UnionMailId { get { return Program.Tables["PersonMailIds"]["unionMailId"].ToString(); } }

        /// <summary>1797: a mail to the player of that name, in a conversation group on both sides.</summary>
        static void SendPerson(Session s, byte[] body)
        {
            SendPersonMailReq req = Program.Parse<SendPersonMailReq>(body);
            Account to = Program.Accounts.All().Find(a => a.UserData.user.name == req.userName);
            RetCode code = s.Account == null || !Fits(req.title, req.content) ? RetCode.FAIL : to == null ? RetCode.USER_NOT_EXIST : Blocks(to, s.Account) ? RetCode.HAVE_BE_BLACKLISTED : RetCode.SUCCESS;
            if (code == RetCode.SUCCESS)
            {
                PersonMail mail = NewPerson(s.Account, to.UserData.user.name, TagOf(to), req.content);
                Deliver(s.Account, to.Uid, 0, UserMailId, req.title, to.UserData.user.name, mail, false).Title = req.title;
                if (to != s.Account)
                {
                    Deliver(to, s.Account.Uid, 0, UserMailId, req.title, s.Account.UserData.user.name, mail, true).Title = req.title;
                }
            }
            s.Send(MsgId.ID_SEND_PERSON_MAIL, new CommonResp { code = code });
        }

        /// <summary>1798: a mail to every member of the sender's alliance (accounts of its union id), one thread they share.</summary>
        static void SendUnion(Session s, byte[] body)
        {
            SendUnionMailReq req = Program.Parse<SendUnionMailReq>(body);
            int unionId = s.Account == null ? 0 : s.Account.UserData.user.unionId;
            RetCode code = unionId == 0 || !Fits(req.title, req.content) ? RetCode.FAIL : RetCode.SUCCESS;
            if (code == RetCode.SUCCESS)
            {
                PersonMail mail = NewPerson(s.Account, "", "", req.content);
                int thread = nextEntryId++;
                foreach (Account a in Program.Accounts.All().FindAll(x => x.UserData.user.unionId == unionId))
                {
                    Deliver(a, 0, thread, UnionMailId, req.title, s.Account.UserData.user.name, mail, a != s.Account);
                }
            }
            s.Send(MsgId.ID_SEND_UNION_MAIL, new CommonResp { code = code });
        }

        /// <summary>1799: a reply in a personal or alliance group, reaching the other side (every member's copy of an alliance thread).</summary>
        static void ReplyMail(Session s, byte[] body)
        {
            ReplyMailReq req = Program.Parse<ReplyMailReq>(body);
            Group g = Find(s.Account, req.groupId);
            Account partner = g == null || g.Partner == 0 ? null : Program.Accounts.Get(g.Partner);
            RetCode code = g == null || g.Type != OutlineMail.MailType.TYPE_PERSON || !Fits("-", req.content) || (g.Thread == 0 && partner == null) ? RetCode.FAIL
                : partner != null && Blocks(partner, s.Account) ? RetCode.HAVE_BE_BLACKLISTED : RetCode.SUCCESS;
            ReplyMailResp resp = new ReplyMailResp { code = code };
            if (code == RetCode.SUCCESS)
            {
                PersonMail mail = partner == null ? NewPerson(s.Account, "", "", req.content) : NewPerson(s.Account, partner.UserData.user.name, TagOf(partner), req.content);
                g.Persons.Add(mail);
                g.Time = mail.time;
                if (partner != null && partner != s.Account)
                {
                    Deliver(partner, s.Account.Uid, 0, g.MailTypeId, g.Title, s.Account.UserData.user.name, mail, true);
                }
                foreach (Account a in g.Thread == 0 ? new List<Account>() : Program.Accounts.All())
                {
                    if (a != s.Account && Box(a).Exists(x => x.Thread == g.Thread))
                    {
                        Deliver(a, 0, g.Thread, g.MailTypeId, g.Title, g.FromWhere, mail, true);
                    }
                }
                resp.personMail = mail;
            }
            s.Send(MsgId.ID_REPLY_MAIL, resp);
        }

        /// <summary>1801: the battle or scout report of a group of the sharing player (a report shared in chat).</summary>
        static void ShareReport(Session s, byte[] body)
        {
            GetShareReportReq req = Program.Parse<GetShareReportReq>(body);
            Group g = Find(Program.Accounts.Get(req.shareUid), req.groupId);
            object r = g == null ? null : g.Reports.Find(x => x is BattleReport || x is ScoutReport);
            GetShareReportResp resp = new GetShareReportResp { code = r == null ? RetCode.FAIL : RetCode.SUCCESS };
            if (r != null)
            {
                resp.battleReport = r as BattleReport;
                resp.scoutReport = r as ScoutReport;
                resp.time = g.Time;
            }
            s.Send(MsgId.ID_GET_SHARE_REPORT, resp);
        }

        /// <summary>1808: the battle rounds stored with a report of that player, for the replay.</summary>
        static void Rounds(Session s, byte[] body)
        {
            GetRoundBattleDataReq req = Program.Parse<GetRoundBattleDataReq>(body);
            Group g = Find(Program.Accounts.Get(req.reportUid), req.groupId);
            GetRoundBattleDataResp resp = new GetRoundBattleDataResp { code = g == null || g.Rounds.Count == 0 ? RetCode.FAIL : RetCode.SUCCESS };
            if (g != null)
            {
                resp.roundBattleResultDatas.AddRange(g.Rounds);
            }
            s.Send(MsgId.ID_GET_ROUND_BATTLE_DATA, resp);
        }

        /// <summary>535: no translation service here: the text comes back unchanged, with its id.</summary>
        static void Translate(Session s, byte[] body)
        {
            TranslateReq req = Program.Parse<TranslateReq>(body);
            s.Send(MsgId.ID_TRANSLATE, new TranslateResp { code = RetCode.SUCCESS, id = req.id, text = req.text });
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

        /// <summary>A new account's welcome mail (SystemMailIds.welcomeId) with the things of StartCity's welcomeMail row.</summary>
        public static void Welcome(Account a)
        {
            JsonData row = Program.Tables["StartCity"]["welcomeMail"];
            System(a, Program.Tables["SystemMailIds"]["welcomeId"].ToString(), Awards(row["thingIds"].ToString(), row["numbers"].ToString()), a.UserData.user.name);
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
        static bool Merged(Group g)
        {
            return g.Reports.Count > 0 && Merged(g.Reports[0]);
        }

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

        static void MarkRead(object body)
        {
            CollectReport c = body as CollectReport;
            BeScoutReport b = body as BeScoutReport;
            TransportReport t = body as TransportReport;
            if (c != null) c.unRead = false;
            if (b != null) b.unRead = false;
            if (t != null) t.unRead = false;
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
