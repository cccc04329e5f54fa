// Stand-in for the game server: players' profiles, rankings and settings. A profile is read from the
// player's account; rankings are computed from all accounts; settings are kept in the account. The statistics
// count each battle between players and the loot of a won city battle.
using System;
using System.Collections.Generic;
using nornera.proto;

namespace GameServer
{
    public static class Users
    {
        public static void Register(Dictionary<MsgId, Action<Session, byte[]>> handlers)
        {
            handlers[MsgId.ID_LOAD_USER_INFO] = LoadUserInfo;
            handlers[MsgId.ID_LOAD_USERS_INFO] = LoadUsersInfo;
            handlers[MsgId.ID_LOAD_USER_STATISTICS_INFO] = LoadUserStatisticsInfo;
            handlers[MsgId.ID_GET_RANK_LIST] = GetRankList;
            handlers[MsgId.ID_MODIFY_SETTINGS] = ModifySettings;
            handlers[MsgId.ID_SET_NOTIFICATION] = SetNotification;
            handlers[MsgId.ID_GET_SCORE_AWARD] = GetScoreAward;
        }

        /// <summary>What another player sees of the account: name, level, place, power, kills, alliance, lord and armour.</summary>
        public static UserInfo Info(Account a)
        {
            User u = a.UserData.user;
            UserInfo info = new UserInfo
            {
                uid = u.uid,
                userName = u.name,
                level = u.level,
                xy = a.UserData.city.xy,
                kingdom = a.UserData.city.kingdom,
                userKingdom = u.kingdom,
                power = a.UserData.userPower.power,
                troopsKilled = a.UserData.userDataStatistics.troopsKilled,
                online = Program.SessionOf(u.uid) != null,
                nobility = u.nobility,
                vipLevel = u.vipLevel,
                unionId = u.unionId,
                unionPos = (UserInfo.UnionPos)(int)u.unionPos,
                unionOfficer = (UserInfo.UnionOfficer)(int)u.unionOfficer,
                leader = a.UserData.userRole.leader,
                lockedFigure = a.UserData.userRole.lockedFigure,
                reinforce = Embassy.Reinforce(a),
                maxReinforce = Embassy.MaxReinforce(a)
            };
            info.armors.AddRange(a.UserListData.armors.FindAll(x => x.@using));
            info.vassalTitleIds.AddRange(a.UserListData.userVassalTitles.ConvertAll(x => x.tid));
            if (UnionOf != null)
            {
                UnionOf(a, info);
            }
            return info;
        }

        /// <summary>Fills the profile's alliance name and tag (set by the alliance registry).</summary>
        public static Action<Account, UserInfo> UnionOf;

        /// <summary>528: one player's profile; an unknown uid is USER_NOT_EXIST.</summary>
        static void LoadUserInfo(Session s, byte[] body)
        {
            LoadUserInfoReq req = Program.Parse<LoadUserInfoReq>(body);
            Account a = Program.Accounts.Get(req.searchUid);
            s.Reply(MsgId.ID_LOAD_USER_INFO, a == null ? new LoadUserInfoResp { code = RetCode.USER_NOT_EXIST } : new LoadUserInfoResp { code = RetCode.SUCCESS, userInfo = Info(a) });
        }

        /// <summary>529: the profiles of the known uids among those asked, in the asked order.</summary>
        static void LoadUsersInfo(Session s, byte[] body)
        {
            LoadUsersInfoReq req = Program.Parse<LoadUsersInfoReq>(body);
            LoadUsersInfoResp resp = new LoadUsersInfoResp { code = RetCode.SUCCESS };
            foreach (int uid in req.searchUids)
            {
                Account a = Program.Accounts.Get(uid);
                if (a != null)
                {
                    resp.userInfos.Add(Info(a));
                }
            }
            s.Reply(MsgId.ID_LOAD_USERS_INFO, resp);
        }

        /// <summary>533: a player's battle and help statistics.</summary>
        static void LoadUserStatisticsInfo(Session s, byte[] body)
        {
            LoadUserStatisticsInfoReq req = Program.Parse<LoadUserStatisticsInfoReq>(body);
            Account a = Program.Accounts.Get(req.searchUid);
            s.Reply(MsgId.ID_LOAD_USER_STATISTICS_INFO, a == null ? new LoadUserStatisticsInfoResp { code = RetCode.USER_NOT_EXIST } : new LoadUserStatisticsInfoResp { code = RetCode.SUCCESS, userDataStatistics = a.UserData.userDataStatistics });
        }

        /// <summary>
        /// A battle between players (both sides with players) counts for each player of each side: the enemy's fallen as
        /// troops killed, the enemy's wounded (those its hospitals took, as the report shows: count after the losses), the
        /// side's fallen as troops lost, a win or a loss and the win rate (percent).
        /// </summary>
        public static void CountBattle(BattleSide attack, BattleSide defence, bool attackWon)
        {
            if (attack.Uids.Count > 0 && defence.Uids.Count > 0)
            {
                CountSide(attack, defence, attackWon);
                CountSide(defence, attack, !attackWon);
            }
        }

        static void CountSide(BattleSide side, BattleSide enemy, bool won)
        {
            int lost = 0, killed = 0, wounded = 0;
            side.Troops.ForEach(t => lost += t.Count - t.Survive);
            enemy.Troops.ForEach(t => { killed += t.Count - t.Survive; wounded += t.Wounded; });
            foreach (int uid in side.Uids)
            {
                Account a = Program.Accounts.Get(uid);
                if (a == null) continue;
                UserDataStatistics st = a.UserData.userDataStatistics;
                st.troopsKilled += killed;
                st.enemyWounded += wounded;
                st.troopsLost += lost;
                st.win += won ? 1 : 0;
                st.lose += won ? 0 : 1;
                st.winRate = st.win * 100 / (st.win + st.lose);
                Changes c = new Changes();
                c.User.userDataStatistics = st;
                c.Push(a, MsgId.ID_MARCH_TROOPS);
            }
        }

        /// <summary>The resources a won city battle took, added to the attacker's plundered statistics (in its changes).</summary>
        public static void CountLoot(Account a, ReliefResource got, Changes c)
        {
            UserDataStatistics st = a.UserData.userDataStatistics;
            st.foodPlundered += got.food;
            st.woodPlundered += got.wood;
            st.rockPlundered += got.rock;
            st.ironPlundered += got.iron;
            st.crystalPlundered += got.crystal;
            c.User.userDataStatistics = st;
        }

        /// <summary>How many players a ranking lists.</summary>
        const int RankSize = 100;

        /// <summary>
        /// 536: the players (or alliances) by kills or power, highest first; _SERVER types count only the asker's
        /// kingdom, _ALL every kingdom. myRank is the asker's (or its alliance's) place from 1, 0 when not listed.
        /// </summary>
        static void GetRankList(Session s, byte[] body)
        {
            GetRankListReq.RankType type = Program.Parse<GetRankListReq>(body).rankType;
            string name = type.ToString();
            bool byKills = name.StartsWith("KILL");
            bool server = name.EndsWith("SERVER");
            string kingdom = s.Account.UserData.city.kingdom;
            List<UserInfo> users = new List<UserInfo>();
            foreach (Account a in Program.Accounts.All())
            {
                if (!server || a.UserData.city.kingdom == kingdom)
                {
                    users.Add(Info(a));
                }
            }
            GetRankListResp resp = new GetRankListResp { code = RetCode.SUCCESS };
            if (name.Contains("UNION"))
            {
                List<UnionInfo> unions = UnionRanks == null ? new List<UnionInfo>() : UnionRanks(users);
                unions.Sort((x, y) => (byKills ? y.troopsKilled.CompareTo(x.troopsKilled) : y.power.CompareTo(x.power)));
                resp.myRank = unions.FindIndex(x => x.unionId != 0 && x.unionId == s.Account.UserData.user.unionId) + 1;
                resp.unionInfos.AddRange(unions.GetRange(0, Math.Min(RankSize, unions.Count)));
            }
            else
            {
                users.Sort((x, y) => (byKills ? y.troopsKilled.CompareTo(x.troopsKilled) : y.power.CompareTo(x.power)));
                resp.myRank = users.FindIndex(x => x.uid == s.Account.Uid) + 1;
                resp.userInfos.AddRange(users.GetRange(0, Math.Min(RankSize, users.Count)));
            }
            s.Reply(MsgId.ID_GET_RANK_LIST, resp);
        }

        /// <summary>The alliances of the ranked players, with their summed power and kills (set by the alliance registry).</summary>
        public static Func<List<UserInfo>, List<UnionInfo>> UnionRanks;

        /// <summary>534: the player's language.</summary>
        static void ModifySettings(Session s, byte[] body)
        {
            ModifySettingsReq req = Program.Parse<ModifySettingsReq>(body);
            Changes c = new Changes();
            s.Account.UserData.user.locale = req.language;
            c.User.user = s.Account.UserData.user;
            s.Reply(MsgId.ID_MODIFY_SETTINGS, new CommonResp { code = RetCode.SUCCESS }, c);
        }

        /// <summary>4164: a notification switched off (an entry kept) or on again (the entry deleted).</summary>
        static void SetNotification(Session s, byte[] body)
        {
            SetNotificationReq req = Program.Parse<SetNotificationReq>(body);
            List<NotificationDisabled> list = s.Account.UserListData.notificationDisableds;
            NotificationDisabled entry = list.Find(x => x.nid == req.nid);
            Changes c = new Changes();
            if (req.disabled && entry == null)
            {
                entry = new NotificationDisabled { id = s.Account.NewId(), nid = req.nid };
                list.Add(entry);
                c.Lists.notificationDisableds.Add(entry);
            }
            else if (!req.disabled && entry != null)
            {
                list.Remove(entry);
                c.Deletes.notificationDisabledIds.Add(entry.id);
            }
            s.Reply(MsgId.ID_SET_NOTIFICATION, new CommonResp { code = RetCode.SUCCESS }, c);
        }

        /// <summary>4165: the rating award, Constants.scoreDiamond once per account.</summary>
        static void GetScoreAward(Session s, byte[] body)
        {
            UserData d = s.Account.UserData;
            if (d.userFirstLog.score)
            {
                s.Reply(MsgId.ID_GET_SCORE_AWARD, new CommonResp { code = RetCode.FAIL });
                return;
            }
            Changes c = new Changes();
            d.userFirstLog.score = true;
            d.user.diamond += (int)Program.Tables["Constants"]["scoreDiamond"];
            c.User.userFirstLog = d.userFirstLog;
            c.User.user = d.user;
            s.Reply(MsgId.ID_GET_SCORE_AWARD, new CommonResp { code = RetCode.SUCCESS }, c);
        }
    }
}
