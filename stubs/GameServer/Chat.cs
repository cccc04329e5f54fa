// Stand-in for the game server: the chat channels (the world channel of each kingdom, the alliance channel of
// each union id) with their history, the 22786 push to every online member, and the block list (1123/1124):
// a player does not get the messages of those it blocks, nor mails from them.
using System;
using System.Collections.Generic;
using nornera.proto;

namespace GameServer
{
    public static class Chat
    {
        static readonly Dictionary<string, List<ChatMessage>> channels = new Dictionary<string, List<ChatMessage>>();
        static Accounts owner;

        public static void Register(Dictionary<MsgId, Action<Session, byte[]>> handlers)
        {
            handlers[MsgId.ID_SEND_CHAT] = Send;
            handlers[MsgId.ID_GET_CHAT] = Get;
            handlers[MsgId.ID_BLACKLISTED_USER] = Block;
            handlers[MsgId.ID_UN_BLACKLISTED_USER] = Unblock;
        }

        /// <summary>The channel's key for the account: its city's kingdom, or its union id; null when it has no alliance.</summary>
        static string KeyOf(Account a, ChatChannel channel)
        {
            if (channel == ChatChannel.UNION)
            {
                return a.UserData.user.unionId == 0 ? null : "union " + a.UserData.user.unionId;
            }
            return "world " + a.UserData.city.kingdom;
        }

        /// <summary>The messages of the channel (kept while the server runs).</summary>
        static List<ChatMessage> History(string key)
        {
            if (owner != Program.Accounts)
            {
                // a server started again (tests): its accounts are new, so is the chat
                owner = Program.Accounts;
                channels.Clear();
            }
            List<ChatMessage> list;
            if (!channels.TryGetValue(key, out list))
            {
                list = new List<ChatMessage>();
                channels[key] = list;
            }
            return list;
        }

        /// <summary>The channel with its history as the account sees it (without the players it blocks), for 257 and 22784.</summary>
        public static ChatChannelData Channel(Account a, ChatChannel channel)
        {
            ChatChannelData data = new ChatChannelData { chatChannel = channel };
            string key = KeyOf(a, channel);
            if (key != null)
            {
                data.chatMessage.AddRange(History(key).FindAll(m => m.userInfo == null || !a.UserListData.userBlacklists.Exists(b => b.targetUid == m.userInfo.uid)));
            }
            return data;
        }

        /// <summary>The account's channels: the world's, and the alliance's for a member.</summary>
        public static List<ChatChannelData> Channels(Account a)
        {
            List<ChatChannelData> list = new List<ChatChannelData> { Channel(a, ChatChannel.WORLD) };
            if (a.UserData.user.unionId != 0)
            {
                list.Add(Channel(a, ChatChannel.UNION));
            }
            return list;
        }

        static UserInfo InfoOf(Account a)
        {
            User u = a.UserData.user;
            Union union = a.UnionData.union;
            return new UserInfo
            {
                uid = a.Uid, userName = u.name, level = u.level, vipLevel = u.vipLevel, nobility = u.nobility, kingdom = a.UserData.city.kingdom, userKingdom = u.kingdom,
                xy = a.UserData.city.xy, unionId = u.unionId, unionTag = union == null ? "" : union.tag, unionName = union == null ? "" : union.name,
                leader = a.UserData.userRole == null ? "" : a.UserData.userRole.leader, lockedFigure = a.UserData.userRole == null ? "" : a.UserData.userRole.lockedFigure, online = true
            };
        }

        /// <summary>
        /// 22785: the message (a text, emoticon, shared location, report, alliance or rally) stamped with the sender and
        /// the time, kept in the channel and pushed (22786) to every online member who does not block the sender.
        /// </summary>
        static void Send(Session s, byte[] body)
        {
            SendChatMsgReq req = Program.Parse<SendChatMsgReq>(body);
            string key = s.Account == null ? null : KeyOf(s.Account, req.chatChannel);
            ChatMessage m = req.chatMessage;
            bool empty = m == null || ((m.chatType == ChatType.MESSAGE || m.chatType == ChatType.EMOTICON) && string.IsNullOrEmpty((m.msg ?? "").Trim()));
            if (key == null || empty)
            {
                s.Send(MsgId.ID_SEND_CHAT, new CommonResp { code = RetCode.FAIL });
                return;
            }
            s.Send(MsgId.ID_SEND_CHAT, new CommonResp { code = RetCode.SUCCESS });
            Post(s.Account, req.chatChannel, m);
        }

        /// <summary>The message stamped with the sender and the time, kept in the sender's channel and pushed (22786) to its online members.</summary>
        public static void Post(Account from, ChatChannel channel, ChatMessage m)
        {
            string key = KeyOf(from, channel);
            if (key == null) return;
            m.userInfo = InfoOf(from);
            m.time = Program.Now();
            History(key).Add(m);
            foreach (Account a in Program.Accounts.All())
            {
                Session to = Program.SessionOf(a.Uid);
                if (to != null && KeyOf(a, channel) == key && !Mails.Blocks(a, from))
                {
                    to.Send(MsgId.ID_CHAT_NOTIFY, new ChatNotify { chatChannel = channel, chatMessage = m });
                }
            }
        }

        /// <summary>22784: the channel's history.</summary>
        static void Get(Session s, byte[] body)
        {
            GetChatMsgReq req = Program.Parse<GetChatMsgReq>(body);
            if (s.Account == null)
            {
                s.Send(MsgId.ID_GET_CHAT, new GetChatMsgResp { code = RetCode.FAIL });
                return;
            }
            s.Send(MsgId.ID_GET_CHAT, new GetChatMsgResp { code = RetCode.SUCCESS, chatChannelData = Channel(s.Account, req.chatChannel) });
        }

        /// <summary>1123: the player joins the account's block list (USER_NOT_EXIST for an unknown uid; one entry a player).</summary>
        static void Block(Session s, byte[] body)
        {
            BlacklistedUserReq req = Program.Parse<BlacklistedUserReq>(body);
            Account target = Program.Accounts.Get(req.targetUid);
            RetCode code = s.Account == null ? RetCode.FAIL : target == null ? RetCode.USER_NOT_EXIST
                : target == s.Account || Mails.Blocks(s.Account, target) ? RetCode.FAIL : RetCode.SUCCESS;
            Changes c = null;
            if (code == RetCode.SUCCESS)
            {
                UserBlacklist entry = new UserBlacklist { id = s.Account.NewId(), targetUid = target.Uid };
                s.Account.UserListData.userBlacklists.Add(entry);
                c = new Changes();
                c.Lists.userBlacklists.Add(entry);
            }
            s.Reply(MsgId.ID_BLACKLISTED_USER, new CommonResp { code = code }, c);
        }

        /// <summary>1124: the block list entry removed.</summary>
        static void Unblock(Session s, byte[] body)
        {
            UnBlacklistedUserReq req = Program.Parse<UnBlacklistedUserReq>(body);
            UserBlacklist entry = s.Account == null ? null : s.Account.UserListData.userBlacklists.Find(b => b.id == req.blacklistId);
            Changes c = null;
            if (entry != null)
            {
                s.Account.UserListData.userBlacklists.Remove(entry);
                c = new Changes();
                c.Deletes.userBlacklistIds.Add(entry.id);
            }
            s.Reply(MsgId.ID_UN_BLACKLISTED_USER, new CommonResp { code = entry == null ? RetCode.FAIL : RetCode.SUCCESS }, c);
        }
    }
}
