// Stand-in for the game server: the alliance registry shared by all accounts. An alliance's blocks
// (UnionData, UnionListData) are the very objects its members' accounts hold, so the login snapshot and the
// on-demand union data show them; a change goes to the acting player before its reply and to the other online
// members as a push (union blocks 36/37/38, 1555 when a player joins, 1553 when one is put out).
// Who may do what: the alliance's UnionPrivilege entries, else the UnionPrivilegePos rows (an officer counts as
// the leader, as UnionCommon.CheckPrivilege reads it). Costs and limits from the Constants the views show.
using System;
using System.Collections.Generic;
using LitJson;
using nornera.proto;

namespace GameServer
{
    public class Alliance
    {
        public UnionData Data;
        public readonly UnionListData Lists = new UnionListData();
        public readonly List<int> Members = new List<int>();
        /// <summary>The messages other alliances (and its own members) left on its diplomacy board.</summary>
        public readonly List<UnionDiplomacy> Diplomacy = new List<UnionDiplomacy>();
        /// <summary>Each member's donation points: [0] today, [1] this week, [2] in all, with the day and week they count.</summary>
        public readonly Dictionary<int, long[]> Donations = new Dictionary<int, long[]>();
        int nextId = 1;

        public Union Union { get { return Data.union; } }

        public int NewId()
        {
            return nextId++;
        }
    }

    public static class Alliances
    {
        static readonly Dictionary<int, Alliance> byId = new Dictionary<int, Alliance>();
        static object owner;
        static int nextUnionId = 1;

        static JsonData T { get { return Program.Tables; } }

        static int Const(string key)
        {
            return (int)Things.Num(T["Constants"], key);
        }

        public static void Register(Dictionary<MsgId, Action<Session, byte[]>> handlers)
        {
            handlers[MsgId.ID_SEARCH_UNIONS] = Search;
            handlers[MsgId.ID_LOAD_UNION_INFO] = LoadInfo;
            handlers[MsgId.ID_CREATE_UNION] = Create;
            handlers[MsgId.ID_APPLY_JOIN] = ApplyJoin;
            handlers[MsgId.ID_LEAVE_UNION] = LeaveUnion;
            handlers[MsgId.ID_DISBAND_UNION] = Disband;
            handlers[MsgId.ID_INVITE_TO_UNION] = Invite;
            handlers[MsgId.ID_ACCEPT_INVITE] = AcceptInvite;
            handlers[MsgId.ID_LOAD_UNION_MEMBERS] = LoadMembers;
            handlers[MsgId.ID_PROMOTE_MEMBERS] = Promote;
            handlers[MsgId.ID_DEMOTE_MEMBERS] = Demote;
            handlers[MsgId.ID_KICK_MEMBERS] = Kick;
            handlers[MsgId.ID_APPOINT_OFFICER] = Appoint;
            handlers[MsgId.ID_CANCEL_APPOINT_OFFICER] = CancelAppoint;
            handlers[MsgId.ID_TRANSFER_LEADER] = TransferLeader;
            handlers[MsgId.ID_APPLY_OFFICER] = ApplyOfficer;
            handlers[MsgId.ID_GET_APPLY_OFFICER_MEMBERS] = ApplyOfficerMembers;
            handlers[MsgId.ID_EDIT_UNION_PRIVILEGE] = EditPrivilege;
            handlers[MsgId.ID_EDIT_UNION_INFO] = EditInfo;
            handlers[MsgId.ID_EDIT_UNION_INTRO] = EditIntro;
            handlers[MsgId.ID_EDIT_UNION_ANNOUNCEMENT] = EditAnnouncement;
            handlers[MsgId.ID_EDIT_UNION_RECRUITMENT_LIMIT] = EditRecruitment;
            handlers[MsgId.ID_ACCEPT_APPLICATION] = AcceptApplication;
            handlers[MsgId.ID_REFUSE_APPLICATION] = RefuseApplication;
            Users.UnionOf = (a, info) =>
            {
                Alliance al = Of(a);
                if (al != null)
                {
                    info.unionName = al.Union.name;
                    info.unionTag = al.Union.tag;
                }
            };
            Users.UnionRanks = Ranks;
        }

        // ---- the registry ----

        static Dictionary<int, Alliance> Registry
        {
            get
            {
                if (owner != Program.Accounts)
                {
                    // a server started again (tests): new accounts, no alliances
                    owner = Program.Accounts;
                    byId.Clear();
                    nextUnionId = 1;
                }
                return byId;
            }
        }

        public static Alliance Get(int unionId)
        {
            Alliance al;
            return Registry.TryGetValue(unionId, out al) ? al : null;
        }

        /// <summary>The account's alliance, null when it has none.</summary>
        public static Alliance Of(Account a)
        {
            return a == null || a.UserData.user.unionId == 0 ? null : Get(a.UserData.user.unionId);
        }

        public static List<Alliance> All()
        {
            return new List<Alliance>(Registry.Values);
        }

        public static List<Account> MembersOf(Alliance al)
        {
            List<Account> list = new List<Account>();
            foreach (int uid in al.Members)
            {
                Account m = Program.Accounts.Get(uid);
                if (m != null)
                {
                    list.Add(m);
                }
            }
            return list;
        }

        /// <summary>Whether another alliance has the name or the tag (case ignored); for 532 and edits.</summary>
        public static bool Taken(string name, string tag, Alliance except = null)
        {
            foreach (Alliance al in Registry.Values)
            {
                if (al != except && ((!string.IsNullOrEmpty(name) && string.Equals(al.Union.name, name, StringComparison.OrdinalIgnoreCase))
                    || (!string.IsNullOrEmpty(tag) && string.Equals(al.Union.tag, tag, StringComparison.OrdinalIgnoreCase))))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>The member cap: Constants.initialUnionMember plus the enlargeUnion technology's effect at its level.</summary>
        public static int MaxMember(Alliance al)
        {
            return Const("initialUnionMember") + (int)TechEffect(al, T["UnionTechnologyIds"]["enlargeUnionId"].ToString());
        }

        /// <summary>The effectValue of the alliance's technology at its level (0 below level 1).</summary>
        public static double TechEffect(Alliance al, string tid)
        {
            UnionTechnology tech = al.Lists.unionTechnologys.Find(x => x.tid == tid);
            JsonData rows = T["UnionTechnologyUpgrade"].ContainsKey(tid) ? T["UnionTechnologyUpgrade"][tid] : null;
            return tech == null || tech.level <= 0 || rows == null || tech.level > rows.Count ? 0 : Things.Num(rows[tech.level - 1], "effectValue");
        }

        /// <summary>Power, kills, member count and cap from the members' accounts.</summary>
        public static void Recount(Alliance al)
        {
            long power = 0, kills = 0;
            List<Account> members = MembersOf(al);
            foreach (Account m in members)
            {
                power += m.UserData.userPower.power;
                kills += m.UserData.userDataStatistics.troopsKilled;
            }
            al.Union.power = power;
            al.Union.troopsKilled = kills;
            al.Union.member = members.Count;
            al.Union.maxMember = MaxMember(al);
        }

        // ---- rights ----

        /// <summary>The rank the privilege tables read: an officer's is the leader's.</summary>
        static int PosOf(Account a)
        {
            User u = a.UserData.user;
            return u.unionOfficer != User.UnionOfficer.UNION_OFFICER_NONE ? (int)User.UnionPos.UNION_POS_LEADER : (int)u.unionPos;
        }

        /// <summary>The ranks the UnionPrivilegePos rows give the privilege.</summary>
        static List<int> DefaultPositions(string pid)
        {
            List<int> list = new List<int>();
            if (T["UnionPrivilegePos"].ContainsKey(pid))
            {
                foreach (JsonData row in T["UnionPrivilegePos"][pid])
                {
                    list.Add((int)Things.Num(row, "unionPos"));
                }
            }
            return list;
        }

        /// <summary>Whether the member may do what the privilege (a UnionPrivilegeIds value) names.</summary>
        public static bool Can(Account a, string pid)
        {
            Alliance al = Of(a);
            if (al == null)
            {
                return false;
            }
            int pos = PosOf(a);
            UnionPrivilege set = al.Lists.unionPrivileges.Find(x => x.pid == pid);
            if (set != null)
            {
                return Array.Exists(set.positions.Split(','), p => p.Trim() == pos.ToString());
            }
            return DefaultPositions(pid).Contains(pos);
        }

        static string Pid(string key)
        {
            return T["UnionPrivilegeIds"][key].ToString();
        }

        // ---- sending ----

        /// <summary>The union block as a change.</summary>
        public static Changes UnionChange(Alliance al)
        {
            return new Changes { Union = new UnionData { union = al.Union } };
        }

        /// <summary>
        /// The acting player's reply with its changes, and to every other online member of the alliance the
        /// changes fill makes (the union's changed blocks) with the request's id.
        /// </summary>
        public static void Tell<T>(Alliance al, Session s, MsgId id, T reply, Changes mine, Action<Changes> fill)
        {
            foreach (Account m in MembersOf(al))
            {
                if (m != s.Account)
                {
                    Changes c = new Changes();
                    fill(c);
                    c.Push(m, id);
                }
            }
            if (mine == null)
            {
                mine = new Changes();
            }
            fill(mine);
            s.Reply(id, reply, mine);
        }

        /// <summary>The changes to every online member (a tick's or another player's change).</summary>
        public static void PushAll(Alliance al, MsgId id, Action<Changes> fill)
        {
            foreach (Account m in MembersOf(al))
            {
                Changes c = new Changes();
                fill(c);
                c.Push(m, id);
            }
        }

        static void Fail(Session s, MsgId id, RetCode code)
        {
            s.Send(id, new CommonResp { code = code });
        }

        // ---- joining and leaving ----

        /// <summary>
        /// The account joins as a rank-1 member: it holds the alliance's blocks from now on; its applications
        /// elsewhere go; the first alliance gives Constants.firstEnterUnionDiamond and finishes the beUnionMember task.
        /// c gets the account's changes; the other members get 1555 with the whole alliance.
        /// </summary>
        public static void Join(Account a, Alliance al, User.UnionPos pos, Changes c)
        {
            User u = a.UserData.user;
            u.unionId = al.Union.unionId;
            u.unionPos = pos;
            u.unionOfficer = User.UnionOfficer.UNION_OFFICER_NONE;
            a.UnionData = al.Data;
            a.UnionListData = al.Lists;
            al.Members.Add(a.Uid);
            foreach (Alliance other in Registry.Values)
            {
                UnionApply apply = other.Lists.unionApplys.Find(x => x.uid == a.Uid);
                if (apply != null)
                {
                    other.Lists.unionApplys.Remove(apply);
                    PushAll(other, MsgId.ID_ACCEPT_APPLICATION, x => x.UnionDeletes = new UnionDeleteListData { unionApplyIds = { apply.id } });
                }
            }
            if (!a.UserData.userFirstLog.enterUnion)
            {
                a.UserData.userFirstLog.enterUnion = true;
                c.User.userFirstLog = a.UserData.userFirstLog;
                Things.Give(a, T["ResourceIds"]["diamondId"].ToString(), Const("firstEnterUnionDiamond"), c);
            }
            Quests.Progress(a, T["TaskIds"]["beUnionMemberId"].ToString(), 1, c);
            c.User.user = u;
            Recount(al);
            foreach (Account m in MembersOf(al))
            {
                Session ms = Program.SessionOf(m.Uid);
                if (m != a && ms != null)
                {
                    ms.Send(MsgId.ID_JOIN_UNION_NOTIFY, new JoinUnionNotify { unionData = al.Data, unionListData = al.Lists });
                }
            }
        }

        /// <summary>The account is out of its alliance: its blocks are empty again, its help requests go.</summary>
        public static void Leave(Account a, Alliance al, Changes c)
        {
            User u = a.UserData.user;
            al.Members.Remove(a.Uid);
            u.unionId = 0;
            u.unionPos = User.UnionPos.UNION_POS_R1;
            u.unionOfficer = User.UnionOfficer.UNION_OFFICER_NONE;
            a.UnionData = new UnionData();
            a.UnionListData = new UnionListData();
            c.User.user = u;
            if (a.UserListData.userOfficerApplys.Count > 0)
            {
                a.UserListData.userOfficerApplys.ForEach(x => c.Deletes.userOfficerApplyIds.Add(x.id));
                a.UserListData.userOfficerApplys.Clear();
            }
            List<UnionHelp> mine = al.Lists.unionHelps.FindAll(h => h.uid == a.Uid);
            foreach (UnionHelp h in mine)
            {
                al.Lists.unionHelps.Remove(h);
                AllianceHelp.Unmark(a, h, c);
            }
            if (al.Members.Count > 0)
            {
                Recount(al);
                PushAll(al, MsgId.ID_LEAVE_UNION, x =>
                {
                    x.Union = new UnionData { union = al.Union };
                    if (mine.Count > 0)
                    {
                        x.UnionDeletes = new UnionDeleteListData();
                        mine.ForEach(h => x.UnionDeletes.unionHelpIds.Add(h.id));
                    }
                });
            }
        }

        /// <summary>Put out (kicked or disbanded): out of the alliance, told by 1553 after the change.</summary>
        static void PutOut(Account a, Alliance al, MsgId id)
        {
            Changes c = new Changes();
            Leave(a, al, c);
            Session ms = Program.SessionOf(a.Uid);
            if (ms != null)
            {
                c.Send(ms, id);
                ms.Send(MsgId.ID_KICKED_FROM_UNION_NOTIFY, new CommonResp());
            }
        }

        // ---- finding, creating, joining and leaving ----

        static UnionInfo Info(Alliance al, Account viewer)
        {
            Union u = al.Union;
            Account leader = Program.Accounts.Get(u.leader);
            return new UnionInfo
            {
                unionId = u.unionId, name = u.name, tag = u.tag, flag = u.flag, intro = u.intro, power = u.power,
                leastPowerLimit = (int)u.leastPowerLimit, freeAdd = u.freeAdd, member = u.member, maxMember = u.maxMember,
                giftLevel = u.giftLevel, language = u.language, troopsKilled = u.troopsKilled,
                leaderName = leader == null ? "" : leader.UserData.user.name,
                applied = viewer != null && al.Lists.unionApplys.Exists(x => x.uid == viewer.Uid),
                unionCastleLevel = al.Data.unionCastle.xy == 0 ? 0 : al.Data.unionCastle.level
            };
        }

        /// <summary>1556: the alliances whose name or tag holds the key word (all for none), by power, a page from startIndex.</summary>
        static void Search(Session s, byte[] body)
        {
            SearchUnionsReq req = Program.Parse<SearchUnionsReq>(body);
            string key = (req.keyWord ?? "").Trim();
            List<Alliance> found = All().FindAll(al => key == "" || al.Union.name.IndexOf(key, StringComparison.OrdinalIgnoreCase) >= 0
                || al.Union.tag.IndexOf(key, StringComparison.OrdinalIgnoreCase) >= 0);
            found.ForEach(Recount);
            found.Sort((x, y) => y.Union.power.CompareTo(x.Union.power));
            SearchUnionsResp resp = new SearchUnionsResp { code = RetCode.SUCCESS, unionNumber = found.Count };
            int page = Math.Max(1, Const("searchUnionPageNumber"));
            for (int i = Math.Max(0, req.startIndex); i < found.Count && i < req.startIndex + page; i++)
            {
                resp.unionInfos.Add(Info(found[i], s.Account));
            }
            s.Reply(MsgId.ID_SEARCH_UNIONS, resp);
        }

        /// <summary>1557: one alliance's card; UNION_NOT_EXIST for an unknown id.</summary>
        static void LoadInfo(Session s, byte[] body)
        {
            Alliance al = Get(Program.Parse<LoadUnionInfoReq>(body).unionId);
            if (al == null)
            {
                s.Send(MsgId.ID_LOAD_UNION_INFO, new LoadUnionInfoResp { code = RetCode.UNION_NOT_EXIST });
                return;
            }
            Recount(al);
            s.Reply(MsgId.ID_LOAD_UNION_INFO, new LoadUnionInfoResp { code = RetCode.SUCCESS, unionInfo = Info(al, s.Account) });
        }

        /// <summary>The name and tag rules of UnionCommon.CheckUnionNameAndTagError (lengths inclusive).</summary>
        static bool Fits(string name, string tag)
        {
            return !string.IsNullOrWhiteSpace(name) && !string.IsNullOrWhiteSpace(tag)
                && name.Length >= Const("minUnionNameLength") && name.Length <= Const("maxUnionNameLength")
                && tag.Length >= Const("minUnionTagLength") && tag.Length <= Const("maxUnionTagLength");
        }

        /// <summary>
        /// 1536: a new alliance led by the player for Constants.createUnionDiamond: its name and tag free and
        /// fitting, the player in none; free entry, the first daily task and big gift, the privileges of the tables.
        /// </summary>
        static void Create(Session s, byte[] body)
        {
            CreateUnionReq req = Program.Parse<CreateUnionReq>(body);
            Account a = s.Account;
            string name = (req.unionName ?? "").Trim(), tag = (req.unionTag ?? "").Trim();
            RetCode code = a.UserData.user.unionId != 0 ? RetCode.USER_HAS_JOINED_UNION
                : !Fits(name, tag) ? RetCode.NAME_INVALID
                : Taken(name, null) ? RetCode.UNION_NAME_EXIST
                : Taken(null, tag) ? RetCode.UNION_TAG_EXIST
                : Things.Short(a, T["ResourceIds"]["diamondId"].ToString(), Const("createUnionDiamond"));
            if (code != RetCode.SUCCESS)
            {
                s.Send(MsgId.ID_CREATE_UNION, new CreateUnionResp { code = code });
                return;
            }
            Changes c = new Changes();
            Things.Take(a, T["ResourceIds"]["diamondId"].ToString(), Const("createUnionDiamond"), c);
            int id = nextUnionId++;
            Alliance al = new Alliance();
            al.Data = new UnionData
            {
                union = new Union
                {
                    unionId = id, name = name, tag = tag, flag = req.unionFlag ?? "", language = req.language ?? "", leader = a.Uid,
                    kingdom = a.UserData.city.kingdom, freeAdd = true, giftLevel = 1, intro = "", announcement = ""
                },
                unionBigGift = new UnionBigGift { gid = T["Constants"]["initialUnionBigGift"].ToString() },
                unionCastle = new UnionCastle(),
                unionDaily = new UnionDaily()
            };
            Registry[id] = al;
            AllianceHelp.NewDay(al, Program.Now());
            Join(a, al, User.UnionPos.UNION_POS_LEADER, c);
            s.Reply(MsgId.ID_CREATE_UNION, new CreateUnionResp { code = RetCode.SUCCESS, unionData = al.Data, unionListData = al.Lists }, c);
        }

        /// <summary>
        /// 1539: joined at once where entry is free (within the member cap and the least power), else an
        /// application the managers see; USER_HAS_APPLIED_UNION for a second one.
        /// </summary>
        static void ApplyJoin(Session s, byte[] body)
        {
            Account a = s.Account;
            Alliance al = Get(Program.Parse<ApplyJoinReq>(body).unionId);
            RetCode code = a.UserData.user.unionId != 0 ? RetCode.USER_HAS_JOINED_UNION
                : al == null ? RetCode.UNION_NOT_EXIST
                : al.Members.Count >= MaxMember(al) ? RetCode.USER_UNION_MEMBER_FULL
                : a.UserData.userPower.power < al.Union.leastPowerLimit ? RetCode.UNION_POWER_SHORTAGE
                : !al.Union.freeAdd && al.Lists.unionApplys.Exists(x => x.uid == a.Uid) ? RetCode.USER_HAS_APPLIED_UNION
                : RetCode.SUCCESS;
            if (code != RetCode.SUCCESS)
            {
                s.Send(MsgId.ID_APPLY_JOIN, new ApplyJoinResp { code = code });
                return;
            }
            if (al.Union.freeAdd)
            {
                Changes c = new Changes();
                Join(a, al, User.UnionPos.UNION_POS_R1, c);
                s.Reply(MsgId.ID_APPLY_JOIN, new ApplyJoinResp { code = RetCode.SUCCESS, unionData = al.Data, unionListData = al.Lists }, c);
                return;
            }
            UnionApply apply = new UnionApply { id = al.NewId(), uid = a.Uid, time = Program.Now() };
            al.Lists.unionApplys.Add(apply);
            PushAll(al, MsgId.ID_APPLY_JOIN, x => x.UnionLists = new UnionListData { unionApplys = { apply } });
            s.Reply(MsgId.ID_APPLY_JOIN, new ApplyJoinResp { code = RetCode.SUCCESS });
        }

        /// <summary>1537: a member leaves (the leader only as the last one: the alliance goes with it).</summary>
        static void LeaveUnion(Session s, byte[] body)
        {
            Account a = s.Account;
            Alliance al = Of(a);
            if (al == null || (al.Union.leader == a.Uid && al.Members.Count > 1))
            {
                Fail(s, MsgId.ID_LEAVE_UNION, al == null ? RetCode.USER_HAS_NOT_JOINED_UNION : RetCode.UNION_INSUFFICIENT_PRIVILEGE);
                return;
            }
            Changes c = new Changes();
            Leave(a, al, c);
            if (al.Members.Count == 0)
            {
                Registry.Remove(al.Union.unionId);
                AllianceCastle.Removed(al);
            }
            s.Reply(MsgId.ID_LEAVE_UNION, new CommonResp { code = RetCode.SUCCESS }, c);
        }

        /// <summary>1538: the leader ends the alliance; every member is put out (1553), the leader too before the reply.</summary>
        static void Disband(Session s, byte[] body)
        {
            Account a = s.Account;
            Alliance al = Of(a);
            if (al == null || al.Union.leader != a.Uid)
            {
                Fail(s, MsgId.ID_DISBAND_UNION, al == null ? RetCode.USER_HAS_NOT_JOINED_UNION : RetCode.UNION_INSUFFICIENT_PRIVILEGE);
                return;
            }
            foreach (Account m in MembersOf(al))
            {
                PutOut(m, al, MsgId.ID_DISBAND_UNION);
            }
            Registry.Remove(al.Union.unionId);
            AllianceCastle.Removed(al);
            s.Reply(MsgId.ID_DISBAND_UNION, new CommonResp { code = RetCode.SUCCESS });
        }

        /// <summary>1603: a system mail (unionInvite: inviter, tag, name) to a player in no alliance; the inviteToUnion privilege.</summary>
        static void Invite(Session s, byte[] body)
        {
            Account a = s.Account;
            Account target = Program.Accounts.Get(Program.Parse<InviteToUnionReq>(body).targetUid);
            Alliance al = Of(a);
            RetCode code = al == null ? RetCode.USER_HAS_NOT_JOINED_UNION
                : !Can(a, Pid("inviteToUnionId")) ? RetCode.UNION_INSUFFICIENT_PRIVILEGE
                : target == null ? RetCode.USER_NOT_EXIST
                : target.UserData.user.unionId != 0 ? RetCode.USER_HAS_JOINED_UNION
                : RetCode.SUCCESS;
            if (code == RetCode.SUCCESS)
            {
                Mails.Invite(target, al.Union.unionId, a.UserData.user.name, al.Union.tag, al.Union.name);
            }
            s.Send(MsgId.ID_INVITE_TO_UNION, new CommonResp { code = code });
        }

        /// <summary>1604: the invite mail (groupId) accepted: joined when its alliance still stands and has room.</summary>
        static void AcceptInvite(Session s, byte[] body)
        {
            Account a = s.Account;
            int groupId = Program.Parse<AcceptInviteReq>(body).groupId;
            Mails.Group g = Mails.Box(a).Find(x => x.Id == groupId);
            Alliance al = g == null || g.System == null ? null : Get(g.System.inviteUnionId);
            RetCode code = a.UserData.user.unionId != 0 ? RetCode.USER_HAS_JOINED_UNION
                : al == null ? RetCode.UNION_NOT_EXIST
                : al.Members.Count >= MaxMember(al) ? RetCode.USER_UNION_MEMBER_FULL
                : RetCode.SUCCESS;
            if (code != RetCode.SUCCESS)
            {
                s.Send(MsgId.ID_ACCEPT_INVITE, new AcceptInviteResp { code = code });
                return;
            }
            Changes c = new Changes();
            Join(a, al, User.UnionPos.UNION_POS_R1, c);
            s.Reply(MsgId.ID_ACCEPT_INVITE, new AcceptInviteResp { code = RetCode.SUCCESS, unionData = al.Data, unionListData = al.Lists }, c);
        }

        // ---- members, ranks, officers and settings ----

        /// <summary>1540: the profiles of the members of the player's alliance (or of the one asked).</summary>
        static void LoadMembers(Session s, byte[] body)
        {
            LoadUnionMembersReq req = Program.Parse<LoadUnionMembersReq>(body);
            Alliance al = req.unionId != 0 ? Get(req.unionId) : Of(s.Account);
            if (al == null)
            {
                s.Send(MsgId.ID_LOAD_UNION_MEMBERS, new LoadUnionMembersResp { code = RetCode.UNION_NOT_EXIST });
                return;
            }
            LoadUnionMembersResp resp = new LoadUnionMembersResp { code = RetCode.SUCCESS };
            MembersOf(al).ForEach(m => resp.userInfos.Add(Users.Info(m)));
            s.Reply(MsgId.ID_LOAD_UNION_MEMBERS, resp);
        }

        /// <summary>The other member a rank request names, with the code when it fails.</summary>
        static RetCode Target(Session s, int memberUid, string pid, out Alliance al, out Account target)
        {
            al = Of(s.Account);
            target = Program.Accounts.Get(memberUid);
            if (al == null)
            {
                return RetCode.USER_HAS_NOT_JOINED_UNION;
            }
            if (target == null || target == s.Account || !al.Members.Contains(target.Uid))
            {
                return RetCode.USER_NOT_EXIST;
            }
            return pid == null ? (al.Union.leader == s.Account.Uid ? RetCode.SUCCESS : RetCode.UNION_INSUFFICIENT_PRIVILEGE)
                : Can(s.Account, Pid(pid)) ? RetCode.SUCCESS : RetCode.UNION_INSUFFICIENT_PRIVILEGE;
        }

        /// <summary>The member's changed user block to its player (pushed with the request's id).</summary>
        static void TellMember(Account m, MsgId id)
        {
            Changes c = new Changes();
            c.User.user = m.UserData.user;
            c.Push(m, id);
        }

        /// <summary>1541: one rank up, below the actor's rank and at most UNION_POS_R4 (UIMemberMenu's rule; UNION_POS_OFFICER comes by appointment); promoteMembers.</summary>
        static void Promote(Session s, byte[] body)
        {
            Alliance al;
            Account m;
            RetCode code = Target(s, Program.Parse<PromoteMembersReq>(body).memberUid, "promoteMembersId", out al, out m);
            int to = m == null ? 0 : (int)m.UserData.user.unionPos + 1;
            if (code == RetCode.SUCCESS && (to > (int)User.UnionPos.UNION_POS_R4 || to >= (int)s.Account.UserData.user.unionPos))
            {
                code = RetCode.UNION_INSUFFICIENT_PRIVILEGE;
            }
            Rank(s, MsgId.ID_PROMOTE_MEMBERS, code, m, to);
        }

        /// <summary>1542: one rank down from above R1, for a member below the actor's rank; demoteMembers.</summary>
        static void Demote(Session s, byte[] body)
        {
            Alliance al;
            Account m;
            RetCode code = Target(s, Program.Parse<DemoteMembersReq>(body).memberUid, "demoteMembersId", out al, out m);
            int to = m == null ? 0 : (int)m.UserData.user.unionPos - 1;
            if (code == RetCode.SUCCESS && (to < 0 || m.UserData.user.unionPos >= s.Account.UserData.user.unionPos))
            {
                code = RetCode.UNION_INSUFFICIENT_PRIVILEGE;
            }
            Rank(s, MsgId.ID_DEMOTE_MEMBERS, code, m, to);
        }

        static void Rank(Session s, MsgId id, RetCode code, Account m, int to)
        {
            if (code != RetCode.SUCCESS)
            {
                Fail(s, id, code);
                return;
            }
            m.UserData.user.unionPos = (User.UnionPos)to;
            TellMember(m, id);
            s.Reply(id, new CommonResp { code = RetCode.SUCCESS });
        }

        /// <summary>1543: a member below the actor's rank put out (1553 to them); kickMembers.</summary>
        static void Kick(Session s, byte[] body)
        {
            Alliance al;
            Account m;
            RetCode code = Target(s, Program.Parse<KickMembersReq>(body).memberUid, "kickMembersId", out al, out m);
            if (code == RetCode.SUCCESS && m.UserData.user.unionPos >= s.Account.UserData.user.unionPos)
            {
                code = RetCode.UNION_INSUFFICIENT_PRIVILEGE;
            }
            if (code != RetCode.SUCCESS)
            {
                Fail(s, MsgId.ID_KICK_MEMBERS, code);
                return;
            }
            PutOut(m, al, MsgId.ID_KICK_MEMBERS);
            s.Reply(MsgId.ID_KICK_MEMBERS, new CommonResp { code = RetCode.SUCCESS }, UnionChange(al));
        }

        /// <summary>1544: the leader names a member to an officer post; the post's former holder loses it.</summary>
        static void Appoint(Session s, byte[] body)
        {
            AppointOfficerReq req = Program.Parse<AppointOfficerReq>(body);
            Alliance al;
            Account m;
            RetCode code = Target(s, req.memberUid, null, out al, out m);
            if (code == RetCode.SUCCESS && req.unionOfficer == AppointOfficerReq.UnionOfficer.UNION_OFFICER_NONE)
            {
                code = RetCode.FAIL;
            }
            if (code != RetCode.SUCCESS)
            {
                Fail(s, MsgId.ID_APPOINT_OFFICER, code);
                return;
            }
            User.UnionOfficer post = (User.UnionOfficer)(int)req.unionOfficer;
            foreach (Account holder in MembersOf(al))
            {
                if (holder != m && holder.UserData.user.unionOfficer == post)
                {
                    holder.UserData.user.unionOfficer = User.UnionOfficer.UNION_OFFICER_NONE;
                    TellMember(holder, MsgId.ID_APPOINT_OFFICER);
                }
            }
            m.UserData.user.unionOfficer = post;
            Changes mc = new Changes();
            mc.User.user = m.UserData.user;
            m.UserListData.userOfficerApplys.ForEach(x => mc.Deletes.userOfficerApplyIds.Add(x.id));
            m.UserListData.userOfficerApplys.Clear();
            mc.Push(m, MsgId.ID_APPOINT_OFFICER);
            s.Reply(MsgId.ID_APPOINT_OFFICER, new CommonResp { code = RetCode.SUCCESS });
        }

        /// <summary>1545: the leader takes a member's officer post away.</summary>
        static void CancelAppoint(Session s, byte[] body)
        {
            Alliance al;
            Account m;
            RetCode code = Target(s, Program.Parse<CancelAppointOfficerReq>(body).memberUid, null, out al, out m);
            if (code == RetCode.SUCCESS && m.UserData.user.unionOfficer == User.UnionOfficer.UNION_OFFICER_NONE)
            {
                code = RetCode.FAIL;
            }
            if (code != RetCode.SUCCESS)
            {
                Fail(s, MsgId.ID_CANCEL_APPOINT_OFFICER, code);
                return;
            }
            m.UserData.user.unionOfficer = User.UnionOfficer.UNION_OFFICER_NONE;
            TellMember(m, MsgId.ID_CANCEL_APPOINT_OFFICER);
            s.Reply(MsgId.ID_CANCEL_APPOINT_OFFICER, new CommonResp { code = RetCode.SUCCESS });
        }

        /// <summary>1605: the leader hands the alliance to a member and becomes rank 4.</summary>
        static void TransferLeader(Session s, byte[] body)
        {
            Alliance al;
            Account m;
            RetCode code = Target(s, Program.Parse<TransferLeaderReq>(body).memberUid, null, out al, out m);
            if (code != RetCode.SUCCESS)
            {
                Fail(s, MsgId.ID_TRANSFER_LEADER, code);
                return;
            }
            User me = s.Account.UserData.user;
            me.unionPos = User.UnionPos.UNION_POS_R4;
            m.UserData.user.unionPos = User.UnionPos.UNION_POS_LEADER;
            m.UserData.user.unionOfficer = User.UnionOfficer.UNION_OFFICER_NONE;
            al.Union.leader = m.Uid;
            TellMember(m, MsgId.ID_TRANSFER_LEADER);
            Changes c = new Changes();
            c.User.user = me;
            Tell(al, s, MsgId.ID_TRANSFER_LEADER, new CommonResp { code = RetCode.SUCCESS }, c, x => x.Union = new UnionData { union = al.Union });
        }

        /// <summary>1606: a member (not the leader, no post yet) applies for an officer post, once a post.</summary>
        static void ApplyOfficer(Session s, byte[] body)
        {
            ApplyOfficerReq req = Program.Parse<ApplyOfficerReq>(body);
            Account a = s.Account;
            Alliance al = Of(a);
            UserOfficerApply.UnionOfficer post = (UserOfficerApply.UnionOfficer)(int)req.unionOfficer;
            RetCode code = al == null ? RetCode.USER_HAS_NOT_JOINED_UNION
                : al.Union.leader == a.Uid || a.UserData.user.unionOfficer != User.UnionOfficer.UNION_OFFICER_NONE
                    || (int)post == 0 || a.UserListData.userOfficerApplys.Exists(x => x.unionOfficer == post) ? RetCode.FAIL
                : RetCode.SUCCESS;
            if (code != RetCode.SUCCESS)
            {
                Fail(s, MsgId.ID_APPLY_OFFICER, code);
                return;
            }
            UserOfficerApply apply = new UserOfficerApply { id = a.NewId(), unionOfficer = post };
            a.UserListData.userOfficerApplys.Add(apply);
            Changes c = new Changes();
            c.Lists.userOfficerApplys.Add(apply);
            s.Reply(MsgId.ID_APPLY_OFFICER, new CommonResp { code = RetCode.SUCCESS }, c);
        }

        /// <summary>1607: the members who applied for the post.</summary>
        static void ApplyOfficerMembers(Session s, byte[] body)
        {
            GetApplyOfficerMembersReq req = Program.Parse<GetApplyOfficerMembersReq>(body);
            Alliance al = Of(s.Account);
            GetApplyOfficerMembersResp resp = new GetApplyOfficerMembersResp { code = al == null ? RetCode.USER_HAS_NOT_JOINED_UNION : RetCode.SUCCESS };
            if (al != null)
            {
                foreach (Account m in MembersOf(al))
                {
                    if (m.UserListData.userOfficerApplys.Exists(x => (int)x.unionOfficer == (int)req.unionOfficer))
                    {
                        resp.memberUids.Add(m.Uid);
                    }
                }
            }
            s.Reply(MsgId.ID_GET_APPLY_OFFICER_MEMBERS, resp);
        }

        /// <summary>
        /// 1554: the leader gives or takes a privilege from a rank the UnionPrivilegePos rows mark editable; the
        /// alliance's entry starts from the rows' ranks.
        /// </summary>
        static void EditPrivilege(Session s, byte[] body)
        {
            EditUnionPrivilegeReq req = Program.Parse<EditUnionPrivilegeReq>(body);
            Account a = s.Account;
            Alliance al = Of(a);
            int pos = (int)req.unionPos;
            JsonData rows = T["UnionPrivilegePos"].ContainsKey(req.pid ?? "") ? T["UnionPrivilegePos"][req.pid] : null;
            bool editable = false;
            if (rows != null)
            {
                foreach (JsonData row in rows)
                {
                    editable |= (int)Things.Num(row, "unionPos") == pos && Things.Num(row, "editable") > 0;
                }
            }
            RetCode code = al == null ? RetCode.USER_HAS_NOT_JOINED_UNION
                : al.Union.leader != a.Uid ? RetCode.UNION_INSUFFICIENT_PRIVILEGE
                : !editable ? RetCode.FAIL
                : RetCode.SUCCESS;
            if (code != RetCode.SUCCESS)
            {
                Fail(s, MsgId.ID_EDIT_UNION_PRIVILEGE, code);
                return;
            }
            UnionPrivilege entry = al.Lists.unionPrivileges.Find(x => x.pid == req.pid);
            if (entry == null)
            {
                entry = new UnionPrivilege { id = al.NewId(), pid = req.pid, positions = string.Join(",", DefaultPositions(req.pid)) };
                al.Lists.unionPrivileges.Add(entry);
            }
            List<string> positions = new List<string>(entry.positions.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
            positions.Remove(pos.ToString());
            if (req.selected)
            {
                positions.Add(pos.ToString());
            }
            entry.positions = string.Join(",", positions);
            Tell(al, s, MsgId.ID_EDIT_UNION_PRIVILEGE, new CommonResp { code = RetCode.SUCCESS }, null, x => x.UnionLists = new UnionListData { unionPrivileges = { entry } });
        }

        /// <summary>
        /// 1558: a new flag (changeUnionFlag, Constants.changeUnionFlagDiamond), or name and tag (editUnionNameAndTag,
        /// Constants.editUnionNameAndTagDiamond), one fee per edit as the controller prices it; the language (chooseUnionLanguage) free.
        /// </summary>
        static void EditInfo(Session s, byte[] body)
        {
            EditUnionInfoReq req = Program.Parse<EditUnionInfoReq>(body);
            Account a = s.Account;
            Alliance al = Of(a);
            bool flag = !string.IsNullOrWhiteSpace(req.unionFlag), name = !string.IsNullOrWhiteSpace(req.unionName), tag = !string.IsNullOrWhiteSpace(req.unionTag);
            bool language = !string.IsNullOrWhiteSpace(req.language);
            int price = flag ? Const("changeUnionFlagDiamond") : name || tag ? Const("editUnionNameAndTagDiamond") : 0;
            string newName = name ? req.unionName.Trim() : al == null ? "" : al.Union.name, newTag = tag ? req.unionTag.Trim() : al == null ? "" : al.Union.tag;
            RetCode code = al == null ? RetCode.USER_HAS_NOT_JOINED_UNION
                : (flag && !Can(a, Pid("changeUnionFlagId"))) || ((name || tag) && !Can(a, Pid("editUnionNameAndTagId"))) || (language && !Can(a, Pid("chooseUnionLanguageId"))) ? RetCode.UNION_INSUFFICIENT_PRIVILEGE
                : !Fits(newName, newTag) ? RetCode.NAME_INVALID
                : name && Taken(newName, null, al) ? RetCode.UNION_NAME_EXIST
                : tag && Taken(null, newTag, al) ? RetCode.UNION_TAG_EXIST
                : Things.Short(a, T["ResourceIds"]["diamondId"].ToString(), price);
            if (code != RetCode.SUCCESS)
            {
                Fail(s, MsgId.ID_EDIT_UNION_INFO, code);
                return;
            }
            Changes c = new Changes();
            Things.Take(a, T["ResourceIds"]["diamondId"].ToString(), price, c);
            if (flag) al.Union.flag = req.unionFlag;
            al.Union.name = newName;
            al.Union.tag = newTag;
            if (language) al.Union.language = req.language;
            Tell(al, s, MsgId.ID_EDIT_UNION_INFO, new CommonResp { code = RetCode.SUCCESS }, c, x => x.Union = new UnionData { union = al.Union });
        }

        /// <summary>A text edit of the union block under the privilege, within the Constants length.</summary>
        static void EditText(Session s, MsgId id, string text, string pidKey, string maxKey, Action<Union, string> set)
        {
            Alliance al = Of(s.Account);
            RetCode code = al == null ? RetCode.USER_HAS_NOT_JOINED_UNION
                : !Can(s.Account, Pid(pidKey)) ? RetCode.UNION_INSUFFICIENT_PRIVILEGE
                : (text ?? "").Length > Const(maxKey) ? RetCode.NAME_INVALID
                : RetCode.SUCCESS;
            if (code != RetCode.SUCCESS)
            {
                Fail(s, id, code);
                return;
            }
            set(al.Union, text ?? "");
            Tell(al, s, id, new CommonResp { code = RetCode.SUCCESS }, null, x => x.Union = new UnionData { union = al.Union });
        }

        /// <summary>1559: the intro (editUnionIntro, Constants.maxUnionIntroLength).</summary>
        static void EditIntro(Session s, byte[] body)
        {
            EditText(s, MsgId.ID_EDIT_UNION_INTRO, Program.Parse<EditUnionIntroReq>(body).intro, "editUnionIntroId", "maxUnionIntroLength", (u, t) => u.intro = t);
        }

        /// <summary>1560: the announcement (editUnionAnnouncement, Constants.maxUnionAnnouncementLength).</summary>
        static void EditAnnouncement(Session s, byte[] body)
        {
            EditText(s, MsgId.ID_EDIT_UNION_ANNOUNCEMENT, Program.Parse<EditUnionAnnouncementReq>(body).announcement, "editUnionAnnouncementId", "maxUnionAnnouncementLength", (u, t) => u.announcement = t);
        }

        /// <summary>1561: free entry and the least power of applicants (openRecruitmentAndApplications); the view sends -1, no limit, with free entry.</summary>
        static void EditRecruitment(Session s, byte[] body)
        {
            EditUnionRecruitmentLimitReq req = Program.Parse<EditUnionRecruitmentLimitReq>(body);
            Alliance al = Of(s.Account);
            RetCode code = al == null ? RetCode.USER_HAS_NOT_JOINED_UNION
                : !Can(s.Account, Pid("openRecruitmentAndApplicationsId")) ? RetCode.UNION_INSUFFICIENT_PRIVILEGE
                : RetCode.SUCCESS;
            if (code != RetCode.SUCCESS)
            {
                Fail(s, MsgId.ID_EDIT_UNION_RECRUITMENT_LIMIT, code);
                return;
            }
            al.Union.freeAdd = req.freeAdd;
            al.Union.leastPowerLimit = req.leastPowerLimit;
            Tell(al, s, MsgId.ID_EDIT_UNION_RECRUITMENT_LIMIT, new CommonResp { code = RetCode.SUCCESS }, null, x => x.Union = new UnionData { union = al.Union });
        }

        /// <summary>The application of the request, with the code when it fails (manageApplications).</summary>
        static RetCode Application(Session s, int applyId, out Alliance al, out UnionApply apply)
        {
            al = Of(s.Account);
            apply = al == null ? null : al.Lists.unionApplys.Find(x => x.id == applyId);
            return al == null ? RetCode.USER_HAS_NOT_JOINED_UNION
                : !Can(s.Account, Pid("manageApplicationsId")) ? RetCode.UNION_INSUFFICIENT_PRIVILEGE
                : apply == null ? RetCode.UNION_APPLY_NOT_EXIST
                : RetCode.SUCCESS;
        }

        /// <summary>1568: the applicant joins (within the cap; the application goes either way once it can't be).</summary>
        static void AcceptApplication(Session s, byte[] body)
        {
            Alliance al;
            UnionApply apply;
            RetCode code = Application(s, Program.Parse<AcceptApplicationReq>(body).applyId, out al, out apply);
            Account m = apply == null ? null : Program.Accounts.Get(apply.uid);
            if (code == RetCode.SUCCESS)
            {
                code = m == null || m.UserData.user.unionId != 0 ? RetCode.USER_HAS_JOINED_UNION
                    : al.Members.Count >= MaxMember(al) ? RetCode.USER_UNION_MEMBER_FULL
                    : RetCode.SUCCESS;
            }
            if (code != RetCode.SUCCESS)
            {
                Fail(s, MsgId.ID_ACCEPT_APPLICATION, code);
                return;
            }
            al.Lists.unionApplys.Remove(apply);
            Changes mc = new Changes();
            Join(m, al, User.UnionPos.UNION_POS_R1, mc);
            Session ms = Program.SessionOf(m.Uid);
            if (ms != null)
            {
                mc.Send(ms, MsgId.ID_ACCEPT_APPLICATION);
                ms.Send(MsgId.ID_JOIN_UNION_NOTIFY, new JoinUnionNotify { unionData = al.Data, unionListData = al.Lists });
            }
            Tell(al, s, MsgId.ID_ACCEPT_APPLICATION, new CommonResp { code = RetCode.SUCCESS }, null, x => x.UnionDeletes = new UnionDeleteListData { unionApplyIds = { apply.id } });
        }

        /// <summary>1569: the application deleted.</summary>
        static void RefuseApplication(Session s, byte[] body)
        {
            Alliance al;
            UnionApply apply;
            RetCode code = Application(s, Program.Parse<RefuseApplicationReq>(body).applyId, out al, out apply);
            if (code != RetCode.SUCCESS)
            {
                Fail(s, MsgId.ID_REFUSE_APPLICATION, code);
                return;
            }
            al.Lists.unionApplys.Remove(apply);
            Tell(al, s, MsgId.ID_REFUSE_APPLICATION, new CommonResp { code = RetCode.SUCCESS }, null, x => x.UnionDeletes = new UnionDeleteListData { unionApplyIds = { apply.id } });
        }

        /// <summary>536's alliance rankings: the ranked players' alliances with their summed power and kills.</summary>
        static List<UnionInfo> Ranks(List<UserInfo> users)
        {
            Dictionary<int, UnionInfo> byUnion = new Dictionary<int, UnionInfo>();
            foreach (UserInfo u in users)
            {
                Alliance al = u.unionId == 0 ? null : Get(u.unionId);
                if (al == null)
                {
                    continue;
                }
                UnionInfo info;
                if (!byUnion.TryGetValue(u.unionId, out info))
                {
                    info = Info(al, null);
                    info.power = info.troopsKilled = 0;
                    byUnion[u.unionId] = info;
                }
                info.power += u.power;
                info.troopsKilled += u.troopsKilled;
            }
            return new List<UnionInfo>(byUnion.Values);
        }
    }
}
