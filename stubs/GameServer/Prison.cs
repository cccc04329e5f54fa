// Stand-in for the game server: the prison and the altar. A lord taken in a city battle (Capture) waits
// for execution PrisonUpgrade.killWaitingTime of the prison level (KILL_WAIT), then may be killed (COULD_KILL); one
// complete-kill goods kills at once. A captor without the castle level Constants.killMinCastleLevel or an altar
// holds the lord only until that time (ESCAPE_WAIT), when the lord goes home. Killing writes the kill logs of
// both lords and lights the captor's altar: the AltarUpgrade addons of its level as altar buffs (attack, defence,
// health, march speed) for Constants.activeAltarTime. Releasing sends the lord home; a ransom (0 or at least
// Constants.minRansom crystal) and a locked figure (one lock-figure goods, a LockedUserFigure id) are set on the
// captive's lord too. The captive's account sees each change of its lord.
using System;
using System.Collections.Generic;
using LitJson;
using nornera.proto;

namespace GameServer
{
    public static class Prison
    {
        public static void Register(Dictionary<MsgId, Action<Session, byte[]>> handlers)
        {
            handlers[MsgId.ID_KILL_PRISONER] = Kill;
            handlers[MsgId.ID_RELEASE_PRISONER] = Release;
            handlers[MsgId.ID_SET_RANSOM] = SetRansom;
            handlers[MsgId.ID_LOCK_PRISONER_FIGURE] = LockFigure;
            Program.Ticks.Add(Tick);
        }

        static JsonData T { get { return Program.Tables; } }

        static int Level(Account a, string key)
        {
            return Castle.MaxLevel(a, T["BuildingIds"][key].ToString());
        }

        /// <summary>The captor may execute: castle level killMinCastleLevel and an altar.</summary>
        static bool MayKill(Account a)
        {
            return Level(a, "castleId") >= (int)Things.Num(T["Constants"], "killMinCastleLevel") && Level(a, "altarId") > 0;
        }

        static void Mirror(Prisoner p, Account captive, Account captor)
        {
            UserRole role = captive.UserData.userRole;
            role.leaderState = (UserRole.LeaderState)(int)p.prisonerState;
            role.stateStartTime = p.stateStartTime;
            role.stateEndTime = p.stateEndTime;
            role.capturedByUid = captor.Uid;
            role.ransom = p.ransom;
        }

        static void PushRole(Account captive, MsgId id)
        {
            Changes c = new Changes();
            c.User.userRole = captive.UserData.userRole;
            c.User.userDataStatistics = captive.UserData.userDataStatistics;
            c.Push(captive, id);
        }

        /// <summary>For city battles: the captor takes the captive's lord (the captor's changes in c, the captive's pushed).</summary>
        public static Prisoner Capture(Account captor, Account captive, Changes c)
        {
            int now = Program.Now();
            int level = Math.Max(1, Math.Min(T["PrisonUpgrade"].Count, Level(captor, "prisonId")));
            Prisoner p = new Prisoner
            {
                id = captor.NewId(),
                prisonerUid = captive.Uid,
                prisonerState = MayKill(captor) ? Prisoner.PrisonerState.PRISONER_STATE_KILL_WAIT : Prisoner.PrisonerState.PRISONER_STATE_ESCAPE_WAIT,
                stateStartTime = now,
                stateEndTime = now + (int)Things.Num(T["PrisonUpgrade"][level - 1], "killWaitingTime")
            };
            captor.UserListData.prisoners.Add(p);
            c.Lists.prisoners.Add(p);
            captor.UserData.userDataStatistics.enemyRoleCaptured++;
            captive.UserData.userDataStatistics.roleCaptured++;
            c.User.userDataStatistics = captor.UserData.userDataStatistics;
            Mirror(p, captive, captor);
            PushRole(captive, MsgId.ID_KILL_PRISONER);
            return p;
        }

        /// <summary>The lord is no longer the captor's: the prisoner entry goes, the captive's lord takes the state.</summary>
        public static void Free(Account captor, Prisoner p, UserRole.LeaderState state, Changes c, MsgId id)
        {
            captor.UserListData.prisoners.Remove(p);
            c.Deletes.prisonerIds.Add(p.id);
            Account captive = Program.Accounts.Get(p.prisonerUid);
            if (captive != null)
            {
                UserRole role = captive.UserData.userRole;
                role.leaderState = state;
                role.stateStartTime = Program.Now();
                role.stateEndTime = state == UserRole.LeaderState.LEADER_STATE_KILLED ? role.stateStartTime + (int)T["UserUpgrade"][captive.UserData.user.level - 1]["killWaitTime"] : 0;
                role.capturedByUid = 0;
                role.ransom = 0;
                PushRole(captive, id);
            }
        }

        /// <summary>1057: kills a lord whose wait is over, or at once for one complete-kill goods.</summary>
        static void Kill(Session s, byte[] body)
        {
            KillPrisonerReq req = Program.Parse<KillPrisonerReq>(body);
            Account a = s.Account;
            Prisoner p = a.UserListData.prisoners.Find(x => x.prisonerUid == req.prisonerUid);
            Changes c = new Changes();
            RetCode code = RetCode.SUCCESS;
            bool waiting = p != null && (p.prisonerState == Prisoner.PrisonerState.PRISONER_STATE_KILL_WAIT || p.prisonerState == Prisoner.PrisonerState.PRISONER_STATE_POISONING);
            if (p == null || !MayKill(a) || !(req.immediately ? waiting : p.prisonerState == Prisoner.PrisonerState.PRISONER_STATE_COULD_KILL))
            {
                code = RetCode.FAIL;
            }
            else if (req.immediately && !Things.Take(a, T["GoodsIds"]["completeKillGoodsId"].ToString(), 1, c))
            {
                code = RetCode.GOODS_SHORTAGE;
            }
            if (code != RetCode.SUCCESS)
            {
                s.Send(MsgId.ID_KILL_PRISONER, new CommonResp { code = code });
                return;
            }
            int now = Program.Now();
            Account captive = Program.Accounts.Get(p.prisonerUid);
            if (captive != null)
            {
                RoleKillLog kill = new RoleKillLog { id = a.NewId(), prisonerName = captive.UserData.user.name, prisonerUnionTag = Tag(captive), prisonerLeader = captive.UserData.userRole.leader, prisonerLevel = captive.UserData.user.level, killedTime = now };
                a.UserListData.roleKillLogs.Add(kill);
                c.Lists.roleKillLogs.Add(kill);
                a.UserData.userDataStatistics.enemyRoleKilled++;
                captive.UserData.userDataStatistics.roleKilled++;
                c.User.userDataStatistics = a.UserData.userDataStatistics;
                RoleKilledByLog by = new RoleKilledByLog { id = captive.NewId(), userName = a.UserData.user.name, unionTag = Tag(a), userLeader = a.UserData.userRole.leader, userLevel = a.UserData.user.level, killedTime = now };
                captive.UserListData.roleKilledByLogs.Add(by);
                Changes logs = new Changes();
                logs.Lists.roleKilledByLogs.Add(by);
                logs.Push(captive, MsgId.ID_KILL_PRISONER);
            }
            Free(a, p, UserRole.LeaderState.LEADER_STATE_KILLED, c, MsgId.ID_KILL_PRISONER);
            Altar(a, now, c);
            s.Reply(MsgId.ID_KILL_PRISONER, new CommonResp(), c);
        }

        static string Tag(Account a)
        {
            return a.UnionData.union == null ? "" : a.UnionData.union.tag;
        }

        /// <summary>The altar's boost of its level (AltarBoostView: attack, defence, health, march speed) for activeAltarTime.</summary>
        static void Altar(Account a, int now, Changes c)
        {
            int level = Level(a, "altarId");
            if (level <= 0 || level > T["AltarUpgrade"].Count)
            {
                return;
            }
            JsonData row = T["AltarUpgrade"][level - 1];
            string[] buffs = { "armyATKRateId", "armyDEFRateId", "armyHPRateId", "marchSpeedRateId" };
            string[] addons = { "attackAddon", "defenceAddon", "healthAddon", "speedAddon" };
            for (int i = 0; i < buffs.Length; i++)
            {
                string buffId = Queues.BuffId(buffs[i]);
                UserBuffTemporary b = a.UserListData.userBuffTemporarys.Find(x => x.buffType == UserBuffTemporary.BuffType.BUFF_TYPE_ALTAR && x.buffId == buffId);
                if (b == null)
                {
                    b = new UserBuffTemporary { id = a.NewId(), buffType = UserBuffTemporary.BuffType.BUFF_TYPE_ALTAR, buffId = buffId };
                    a.UserListData.userBuffTemporarys.Add(b);
                }
                b.value = (float)Things.Num(row, addons[i]);
                b.startTime = now;
                b.endTime = now + (int)Things.Num(T["Constants"], "activeAltarTime");
                c.Lists.userBuffTemporarys.Add(b);
            }
        }

        static bool Captured(Prisoner p)
        {
            return p != null && (p.prisonerState == Prisoner.PrisonerState.PRISONER_STATE_KILL_WAIT || p.prisonerState == Prisoner.PrisonerState.PRISONER_STATE_ESCAPE_WAIT
                || p.prisonerState == Prisoner.PrisonerState.PRISONER_STATE_COULD_KILL || p.prisonerState == Prisoner.PrisonerState.PRISONER_STATE_POISONING);
        }

        /// <summary>1058: the lord goes home.</summary>
        static void Release(Session s, byte[] body)
        {
            ReleasePrisonerReq req = Program.Parse<ReleasePrisonerReq>(body);
            Prisoner p = s.Account.UserListData.prisoners.Find(x => x.prisonerUid == req.prisonerUid);
            if (!Captured(p))
            {
                s.Send(MsgId.ID_RELEASE_PRISONER, new CommonResp { code = RetCode.FAIL });
                return;
            }
            Changes c = new Changes();
            Free(s.Account, p, UserRole.LeaderState.LEADER_STATE_NORMAL, c, MsgId.ID_RELEASE_PRISONER);
            s.Reply(MsgId.ID_RELEASE_PRISONER, new CommonResp(), c);
        }

        /// <summary>1059: the crystal the captive's lord may be bought back for (0: none).</summary>
        static void SetRansom(Session s, byte[] body)
        {
            SetRansomReq req = Program.Parse<SetRansomReq>(body);
            Account a = s.Account;
            Prisoner p = a.UserListData.prisoners.Find(x => x.prisonerUid == req.prisonerUid);
            Account captive = p == null ? null : Program.Accounts.Get(p.prisonerUid);
            if (!Captured(p) || captive == null || req.crystal < 0 || req.crystal != 0 && req.crystal < Things.Num(T["Constants"], "minRansom"))
            {
                s.Send(MsgId.ID_SET_RANSOM, new CommonResp { code = RetCode.FAIL });
                return;
            }
            p.ransom = req.crystal;
            Changes c = new Changes();
            c.Lists.prisoners.Add(p);
            Mirror(p, captive, a);
            PushRole(captive, MsgId.ID_SET_RANSOM);
            s.Reply(MsgId.ID_SET_RANSOM, new CommonResp(), c);
        }

        /// <summary>1060: the captive's figure locked to a LockedUserFigure id, for one lock-figure goods.</summary>
        static void LockFigure(Session s, byte[] body)
        {
            LockPrisonerFigureReq req = Program.Parse<LockPrisonerFigureReq>(body);
            Account a = s.Account;
            Prisoner p = a.UserListData.prisoners.Find(x => x.prisonerUid == req.prisonerUid);
            Account captive = p == null ? null : Program.Accounts.Get(p.prisonerUid);
            Changes c = new Changes();
            RetCode code = RetCode.SUCCESS;
            if (!Captured(p) || captive == null || req.fid == null || !T["LockedUserFigure"].ContainsKey(req.fid))
            {
                code = RetCode.FAIL;
            }
            else if (!Things.Take(a, T["GoodsIds"]["lockPrisonerFigureGoodsId"].ToString(), 1, c))
            {
                code = RetCode.GOODS_SHORTAGE;
            }
            if (code != RetCode.SUCCESS)
            {
                s.Send(MsgId.ID_LOCK_PRISONER_FIGURE, new CommonResp { code = code });
                return;
            }
            captive.UserData.userRole.lockedFigure = req.fid;
            PushRole(captive, MsgId.ID_LOCK_PRISONER_FIGURE);
            s.Reply(MsgId.ID_LOCK_PRISONER_FIGURE, new CommonResp(), c);
        }

        /// <summary>At the end of the wait a lord to be executed may be killed; one held without execution goes home.</summary>
        static void Tick(int now)
        {
            foreach (Account a in Program.Accounts.All())
            {
                Changes c = null;
                foreach (Prisoner p in a.UserListData.prisoners.FindAll(x => x.stateEndTime <= now && (x.prisonerState == Prisoner.PrisonerState.PRISONER_STATE_KILL_WAIT || x.prisonerState == Prisoner.PrisonerState.PRISONER_STATE_ESCAPE_WAIT)))
                {
                    c = c ?? new Changes();
                    if (p.prisonerState == Prisoner.PrisonerState.PRISONER_STATE_ESCAPE_WAIT)
                    {
                        Free(a, p, UserRole.LeaderState.LEADER_STATE_NORMAL, c, MsgId.ID_RELEASE_PRISONER);
                        continue;
                    }
                    p.prisonerState = Prisoner.PrisonerState.PRISONER_STATE_COULD_KILL;
                    c.Lists.prisoners.Add(p);
                    Account captive = Program.Accounts.Get(p.prisonerUid);
                    if (captive != null)
                    {
                        Mirror(p, captive, a);
                        PushRole(captive, MsgId.ID_KILL_PRISONER);
                    }
                }
                if (c != null)
                {
                    c.Push(a, MsgId.ID_KILL_PRISONER);
                }
            }
        }
    }
}
