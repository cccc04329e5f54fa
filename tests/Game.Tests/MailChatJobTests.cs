/*
 * Runs mail, report and chat flows end to end against a local game server started fresh for each
 * test. The launcher's own player is driven through its views and checked in Data.Inst and
 * LocalCache.Inst. OtherPlayer opens further raw socket connections, logs in with its own passport
 * and speaks the same frames. Server-side state is read directly from GameServer.Program.Accounts,
 * Mails and Chat, under Program.Gate where the server may be writing it. Pushed data arrives
 * asynchronously, so checks on it wait with Player.Until instead of asserting at once.
 */
using data;
using Launcher;
using FairyGUI;
using GameServer;
using manager;
using network;
using nornera.proto;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using UI;
using UI.components;
using UnityEngine;
using UI.chat;
using UI.mail;
using UI.main;
using Xunit;

namespace Game.Tests {
    // another player: a second socket client speaking the client's frames to the same server stand-in
    class OtherPlayer : IDisposable {
        readonly TcpClient tcp = new TcpClient();
        /// <summary>
        /// Every frame received, in arrival order, as message id and body. The reader thread
        /// appends while test code reads, so both sides take the lock on this list.
        /// </summary>
        readonly List<(MsgId id, byte[] body)> frames = new List<(MsgId, byte[])>();
        /// <summary>
        /// The server's own record for this player, found by the uid in the login reply; tests read
        /// and change it directly.
        /// </summary>
        public Account Account;

        public OtherPlayer( string passport ) {
            // The host is always loopback, and the port is the part after the colon in
            // GAME_SERVER, so "host:7000" gives 7000. If the variable is unset,
            // GetEnvironmentVariable returns null and the Split call throws.
            tcp.Connect( "127.0.0.1", int.Parse( Environment.GetEnvironmentVariable( "GAME_SERVER" ).Split( ':' )[1] ) );
            // The reader starts before the login request is sent so that the reply is collected.
            // As a background thread it does not keep the test process alive.
            new Thread( Read ) { IsBackground = true }.Start();
            LoginResp login = Request<LoginResp>( MsgId.ID_LOGIN, new LoginReq { passport = passport, locale = "en" } );
            Account = GameServer.Program.Accounts.Get( login.userData.user.uid );
        }

        void Read() {
            try {
                Stream s = tcp.GetStream();
                byte[] head = new byte[7];
                while ( true ) {
                    s.ReadExactly( head );
                    // Each frame is a 7-byte head followed by a body. Byte 0 is passed on without
                    // being read here, bytes 1 and 2 hold the message id high byte first, and
                    // bytes 3 to 6 hold the body length high byte first, so 00 00 00 10 gives a
                    // 16-byte body.
                    int length = head[3] << 24 | head[4] << 16 | head[5] << 8 | head[6];
                    byte[] body = new byte[length];
                    s.ReadExactly( body );
                    // The stored body is the pbByteDatas that SocketData.BuildWithSocketData
                    // returns from the same head fields, not the raw bytes read.
                    body = SocketData.BuildWithSocketData( head[0], (short)( head[1] << 8 | head[2] ), length, body ).pbByteDatas;
                    lock ( frames ) frames.Add( ( (MsgId)(short)( head[1] << 8 | head[2] ), body ) );
                }
            }
            catch ( Exception ) { } // closed
        }

        public void Send<T>( MsgId id, T req ) {
            var ms = new MemoryStream();
            // The request is serialized with protobuf-net and wrapped by
            // SocketData.BuildWithPbData under the id cast to a short.
            Serializer.Serialize( ms, req );
            tcp.GetStream().Write( SocketData.BuildWithPbData( (short)id, ms.ToArray() ).byteArray );
        }

        // the frames of that id received so far (replies and pushes), parsed
        public List<T> All<T>( MsgId id ) {
            // Each call copies the matching frames under the lock and parses every body anew, so a
            // later call also sees frames that arrived since.
            lock ( frames ) return frames.Where( f => f.id == id ).Select( f => Serializer.Deserialize<T>( new MemoryStream( f.body ) ) ).ToList();
        }

        // sends and waits for the next frame of the same id (frames run meanwhile for the launcher's player)
        public T Request<T>( MsgId id, object req ) {
            // Counting this id's frames first makes index before the first frame to arrive after
            // the send: with 2 already received, the reply is the third, at index 2.
            int before = All<T>( id ).Count;
            // Send is generic while req is typed object here, so reflection instantiates Send with
            // the request's runtime type.
            typeof( OtherPlayer ).GetMethod( "Send" ).MakeGenericMethod( req.GetType() ).Invoke( this, new[] { (object)id, req } );
            // The 10 is handed to Player.Until as it stands; on time-out the test fails with a
            // message naming the id.
            Assert.True( Player.Until( () => All<T>( id ).Count > before, 10 ), "no reply " + id );
            return All<T>( id )[before];
        }

        public void Dispose() {
            // Closing also ends the reader thread through its catch.
            tcp.Close();
        }
    }

    // mail and reports, and chat: the launcher's player through the views' buttons, another player as a second socket client
    public class MailChatJobTests : IDisposable {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test starts with a reset engine loop
        /// and a newly started server, and Dispose stops both.
        /// </summary>
        public MailChatJobTests() {
            EngineLoop.Reset();
            LocalServer.Start();
        }

        public void Dispose() {
            EngineLoop.Reset();
            LocalServer.Stop();
        }

        /// <summary>
        /// Advances the engine n frames of 1/30 s each, for places where there is no state to wait
        /// for.
        /// </summary>
        static void Frames( int n = 10 ) {
            for ( int i = 0; i < n; i++ ) EngineLoop.Frame( 1 / 30f );
        }

        /// <summary>
        /// The titles of the UITips pop-ups currently under GRoot.
        /// </summary>
        static IEnumerable<string> Tips() {
            return Enumerable.Range( 0, GRoot.inst.numChildren ).Select( i => GRoot.inst.GetChildAt( i ) ).OfType<UITips>().Select( t => t.title );
        }

        static UIMain Main {
            // Looked up anew on each use: the ui of the UIPanel component on the GameObject named
            // "UIPanel", cast through object to UIMain.
            get { return (UIMain)(object)UnityEngine.GameObject.Find( "UIPanel" ).GetComponent<UIPanel>().ui; }
        }

        // the welcome mail's things claimed and the mail favoured; a mail from the other player by name, the reply reaches
        // them, the conversation deleted; a mail to an unknown name shows its tip and changes nothing
        [Fact]
        public void WelcomeMailClaimedFavouredAndAMailExchangedThroughTheViews() {
            Player.ReachTheCity();
            using var other = new OtherPlayer( "other" );
            string me = Data.Inst.User.name;
            // Wood is read before the claim so the award can be checked as a difference of 5000.
            long wood = Data.Inst.City.wood;
            Assert.True( Player.Until( () => Main.menu.mailBtn.numberTip.title == "1" ) ); // the welcome mail, unread (257)

            // The other player addresses the player by the name the client holds for itself.
            Assert.Equal( RetCode.SUCCESS, other.Request<CommonResp>( MsgId.ID_SEND_PERSON_MAIL, new SendPersonMailReq { userName = me, title = "Hello", content = "Shall we trade?" } ).code );
            // the welcome mail plus the other's new mail make two unread
            Assert.True( Player.Until( () => LocalCache.Inst.TotalUnreadMails() == 2 ) ); // 258 pushed

            // The menu's mail button opens MailHomeView, which the next wait finds on top.
            Main.menu.mailBtn.onClick.Call();
            Assert.True( Player.Until( () => UIManager.Inst.GetCurrentView<MailHomeView>() != null ) );
            MailHomeView view = UIManager.Inst.GetCurrentView<MailHomeView>();
            // The system tab shows the welcome mail, whose attachment is still to be claimed.
            Assert.True( Player.Until( () => view.UI.systemContent.AwardState.selectedPage == "ToClaim" ) );
            view.UI.systemContent.claimBUtton.onClick.Call();
            // The claim adds 5000 wood and one woodPack, the same things the server lists for the
            // welcome mail in the reports test below.
            Assert.True( Player.Until( () => Data.Inst.City.wood == wood + 5000 ) );
            Assert.Equal( 1, Data.Inst.Goodss.Find( g => g.gid == "woodPack" ).number );
            Assert.True( Player.Until( () => view.UI.systemContent.AwardState.selectedPage == "BeClaimed" ) );
            view.UI.markLittleButton.onClick.Call();
            // The favour is checked in the server's own mailbox, on its one system mail.
            Assert.True( Player.Until( () => Mails.Box( Player.Account ).Single( g => g.Type == OutlineMail.MailType.TYPE_SYSTEM ).Favorite ) );

            // Switching the tab to Mail shows the person conversation, which holds the other's one
            // message.
            view.UI.tabState.selectedPage = "Mail";
            Assert.True( Player.Until( () => view.UI.mailType.selectedPage == "person" && view.UI.mailContent.contentList.numItems == 1 ) );
            Assert.Equal( "AB://icons/Heros/Body/" + other.Account.UserData.userRole.leader, ( (UIMailContentMine)view.UI.mailContent.contentList.GetChildAt( 0 ) ).playerIcon.GetChild( "icon" ).icon ); // the sender's leader (fromFace)
            view.UI.mailContent.inputField.text = "Yes: wood for iron";
            // The reply is typed into the conversation and sent with its button; the list growing
            // to two shows it was taken.
            view.UI.mailContent.sendButton.onClick.Call();
            Assert.True( Player.Until( () => view.UI.mailContent.contentList.numItems == 2 ) );
            // the other player got exactly one push counting one unread person mail: the reply
            Assert.Equal( 1, other.All<LazyDataUpdateNotify>( MsgId.ID_LAZY_DATA_UPDATE_NOTIFY ).Count( n => n.unreadMail.type == UnreadMail.MailType.TYPE_PERSON && n.unreadMail.number == 1 ) );
            // The other reads the conversation by the group id in their own mailbox, which need
            // not equal the player's id for it.
            int theirs = Mails.Box( other.Account ).Single( g => g.Type == OutlineMail.MailType.TYPE_PERSON ).Id;
            GetMailContentResp thread = other.Request<GetMailContentResp>( MsgId.ID_GET_MAIL_CONTENT, new GetMailContentReq { groupId = theirs } );
            Assert.Equal( new[] { "Shall we trade?", "Yes: wood for iron" }, thread.personMail.Select( m => m.content ) );
            // Claiming the welcome mail and opening the conversation left nothing unread.
            Assert.Equal( 0, LocalCache.Inst.TotalUnreadMails() );

            view.UI.deleteButton.onClick.Call();
            Assert.True( Player.Until( () => { lock ( GameServer.Program.Gate ) return !Mails.Box( Player.Account ).Exists( g => g.Type == OutlineMail.MailType.TYPE_PERSON ); } ) ); // the server's mailbox, read under its lock

            // a mistake: no player of that name
            UIManager.Inst.OpenFull<WriteMailView>( new Params { { "name", "" } } );
            // The write view opens with an empty name, as when no recipient is preset, and the
            // frames let it build before its fields are filled.
            Frames();
            WriteMailView write = UIManager.Inst.GetCurrentView<WriteMailView>();
            write.UI.toTxt.text = "Nobody";
            write.UI.titleTxt.text = "Hi";
            write.UI.contentTxt.text = "Anyone there?";
            write.UI.sendButton.onClick.Call();
            Assert.True( Player.Until( () => Tips().Contains( "No player of that name." ) ) );
            // Neither mailbox grew. The player keeps only the welcome mail, since the conversation
            // was deleted. The other keeps their welcome mail and their side of the conversation.
            Assert.Equal( 1, Mails.Box( Player.Account ).Count );
            Assert.Equal( 2, Mails.Box( other.Account ).Count );
        }

        // both players chat in the world channel and each sees the other's message arrive; an empty message sends nothing;
        // after the player blocks the other through the sender's pop-up, the other's messages no longer reach them
        [Fact]
        public void WorldChatBothWaysThenBlockTheOtherThroughTheViews() {
            Player.ReachTheCity( a => a.UserListData.tasks.Add( new Task { id = a.NewId(), tid = "rename" } ) );
            using var other = new OtherPlayer( "other" );
            // The other posts first, so the world channel holds their message before the player
            // opens chat.
            Assert.Equal( RetCode.SUCCESS, other.Request<CommonResp>( MsgId.ID_SEND_CHAT, new SendChatMsgReq { chatChannel = ChatChannel.WORLD, chatMessage = new ChatMessage { chatType = ChatType.MESSAGE, msg = "Hello, kingdom" } } ).code );
            Assert.True( Player.Until( () => LocalCache.Inst.WorldChatDatas.Exists( m => m.msg == "Hello, kingdom" && m.userInfo.uid == other.Account.Uid ) ) );

            Main.chatCom.chatBg.onClick.Call();
            Assert.True( Player.Until( () => UIManager.Inst.GetCurrentView<ChatView>() != null ) );
            ChatView chat = UIManager.Inst.GetCurrentView<ChatView>();
            // On failure the message shows the chat tab and the list's count.
            Assert.True( Player.Until( () => chat.UI.worldChatList.numItems == LocalCache.Inst.WorldChatDatas.Count ), chat.UI.tab.selectedPage + " " + chat.UI.worldChatList.numItems );
            // A message of spaces only; the frames give it time to go out if it were sent, and the
            // counts below show it was not.
            chat.UI.messageInput.text = "   ";
            chat.UI.sendButton.onClick.Call();
            Frames();
            chat.UI.messageInput.text = "Hello, neighbour";
            chat.UI.sendButton.onClick.Call();
            // The other's two notices are their own earlier message echoed back, then the player's
            // message, which is why index 1 holds "Hello, neighbour".
            Assert.True( Player.Until( () => other.All<ChatNotify>( MsgId.ID_CHAT_NOTIFY ).Count == 2 ) );
            Assert.Equal( "Hello, neighbour", other.All<ChatNotify>( MsgId.ID_CHAT_NOTIFY )[1].chatMessage.msg );
            Assert.Equal( Data.Inst.User.uid, other.All<ChatNotify>( MsgId.ID_CHAT_NOTIFY )[1].chatMessage.userInfo.uid );
            Assert.Equal( 2, Chat.Channel( other.Account, ChatChannel.WORLD ).chatMessage.Count ); // the blank one never went out

            // The pop-up is built and filled directly with the sender of the first world message,
            // the other player.
            UICheckPlayerPop pop = UICheckPlayerPop.CreateInstance();
            pop.InitData( LocalCache.Inst.WorldChatDatas[0].userInfo );
            pop.blackButton.onClick.Call();
            // The block arrives in Data.Inst as a blacklist entry for the other's uid.
            Assert.True( Player.Until( () => Data.Inst.UserBlacklists.Exists( b => b.targetUid == other.Account.Uid ) ) );
            other.Request<CommonResp>( MsgId.ID_SEND_CHAT, new SendChatMsgReq { chatChannel = ChatChannel.WORLD, chatMessage = new ChatMessage { chatType = ChatType.MESSAGE, msg = "Still there?" } } );
            // An absence cannot be waited on, so a fixed 30 frames pass before checking.
            Frames( 30 );
            Assert.DoesNotContain( LocalCache.Inst.WorldChatDatas, m => m.msg == "Still there?" );
        }
    

        /// <summary>
        /// The unread counts from the lazy login data. In these tests a new account has three
        /// entries, with 1 in the first for the welcome mail.
        /// </summary>
        static List<UnreadMail> Unread( OtherPlayer p ) {
            return p.Request<LazyLoginDataResp>( MsgId.ID_LAZY_LOGIN_DATA, new LazyLoginDataReq() ).unreadMails;
        }

        static int Pushed( OtherPlayer p, UnreadMail.MailType type ) {
            // Sums the numbers of every push of that type received so far. The tests see this sum
            // drop back to 0 after a read, so the pushes that follow a read carry negative
            // numbers.
            return p.All<LazyDataUpdateNotify>( MsgId.ID_LAZY_DATA_UPDATE_NOTIFY ).Where( n => n.unreadMail.type == type ).Sum( n => n.unreadMail.number );
        }

        static List<OutlineMail> Outline( OtherPlayer p, GetOutlineMailReq.MailType type ) {
            // The outline of one tab, requested fresh on each call.
            return p.Request<GetOutlineMailResp>( MsgId.ID_GET_OUTLINE_MAIL, new GetOutlineMailReq { type = type } ).outlineMails;
        }

        // unread counts (257, 258, outlines) follow new, read and deleted mail; an attachment is claimed once and its
        // mail cannot be deleted before; favoured mail moves to its tab; merged reports, a battle's rounds, a share, translate
        [Fact]
        public void UnreadCountsAttachmentsOnceFavouritesAndReports() {
            using var a = new OtherPlayer( "a" );
            using var b = new OtherPlayer( "b" );
            // a new account starts with only the welcome mail unread
            Assert.Equal( new[] { 1, 0, 0 }, Unread( a ).Select( u => u.number ) );
            int welcome = Outline( a, GetOutlineMailReq.MailType.TYPE_SYSTEM ).Single().groupId;
            // the welcome mail still holds its attachment, so the delete returns no ids
            Assert.Empty( a.Request<DeleteMailResp>( MsgId.ID_DELETE_MAIL, new DeleteMailReq { groupIds = { welcome } } ).groupIds );

            // Two mails from b to a by name, which land in one conversation.
            for ( int i = 0; i < 2; i++ )
                b.Request<CommonResp>( MsgId.ID_SEND_PERSON_MAIL, new SendPersonMailReq { userName = a.Account.UserData.user.name, title = "Hi", content = "Mail " + i } );
            Assert.True( Player.Until( () => Pushed( a, UnreadMail.MailType.TYPE_PERSON ) == 2 ) );
            OutlineMail talk = Outline( a, GetOutlineMailReq.MailType.TYPE_PERSON ).Single();
            // The conversation counts both mails unread and names b as its sender.
            Assert.Equal( ( 2, b.Account.UserData.user.name ), ( talk.unRead, talk.fromWhere ) );
            // the sender's own copy counts nothing unread
            Assert.Equal( 0, Outline( b, GetOutlineMailReq.MailType.TYPE_PERSON ).Single().unRead );
            // Fetching the content reports both messages unread and marks them read: the pushes
            // then sum to 0 and the counts fall back to the welcome mail alone.
            Assert.Equal( 2, a.Request<GetMailContentResp>( MsgId.ID_GET_MAIL_CONTENT, new GetMailContentReq { groupId = talk.groupId } ).personMail.Count( m => m.unRead ) );
            Assert.True( Player.Until( () => Pushed( a, UnreadMail.MailType.TYPE_PERSON ) == 0 ) );
            Assert.Equal( new[] { 1, 0, 0 }, Unread( a ).Select( u => u.number ) );

            long wood = a.Account.UserData.city.wood;
            ReadMailAndGetAwardResp claim = a.Request<ReadMailAndGetAwardResp>( MsgId.ID_READ_MAIL_AND_GET_AWARD, new ReadMailAndGetAwardReq { groupIds = { welcome } } );
            // The first claim returns the attachment's things.
            Assert.Equal( new[] { "wood:5000", "woodPack:1" }, claim.things.Select( t => t.tid + ":" + t.number ) );
            Assert.Equal( wood + 5000, a.Account.UserData.city.wood );
            claim = a.Request<ReadMailAndGetAwardResp>( MsgId.ID_READ_MAIL_AND_GET_AWARD, new ReadMailAndGetAwardReq { groupIds = { welcome } } );
            // A second claim still answers with the group id but gives no things and leaves wood
            // as it was.
            Assert.Equal( ( 1, 0 ), ( claim.groupIds.Count, claim.things.Count ) );
            Assert.Equal( wood + 5000, a.Account.UserData.city.wood );
            // After the claim nothing is unread.
            Assert.Equal( new[] { 0, 0, 0 }, Unread( a ).Select( u => u.number ) );

            Assert.Equal( RetCode.SUCCESS, a.Request<FavorMailResp>( MsgId.ID_FAVOR_MAIL, new FavorMailReq { groupId = welcome } ).code );
            // an id that is not in the mailbox fails
            Assert.Equal( RetCode.FAIL, a.Request<FavorMailResp>( MsgId.ID_FAVOR_MAIL, new FavorMailReq { groupId = 999999 } ).code );
            // Favouring moves the welcome mail out of the system tab and into the favourite tab.
            Assert.Empty( Outline( a, GetOutlineMailReq.MailType.TYPE_SYSTEM ) );
            Assert.Equal( welcome, Outline( a, GetOutlineMailReq.MailType.TYPE_FAVORITE ).Single().groupId );
            // Once claimed, the mail can be deleted, and it leaves the favourite tab too.
            Assert.Equal( new[] { welcome }, a.Request<DeleteMailResp>( MsgId.ID_DELETE_MAIL, new DeleteMailReq { groupIds = { welcome } } ).groupIds );
            Assert.Empty( Outline( a, GetOutlineMailReq.MailType.TYPE_FAVORITE ) );

            // reports other jobs write: gathering reports merge, a battle keeps its rounds for the replay and can be shared
            int collect = 0, battle = 0;
            // The reports are written straight into the server's mailbox under Gate, as the
            // server's own jobs would write them.
            lock ( GameServer.Program.Gate ) {
                collect = Mails.Report( a.Account, "collectReport", "Res_1", "1:2", new CollectReport { resourceId = "wood" } );
                // The same report type and the same "Res_1" key return the same group id, so the
                // second gathering report merges into the first.
                Assert.Equal( collect, Mails.Report( a.Account, "collectReport", "Res_1", "1:3", new CollectReport { resourceId = "food" } ) );
                // Only the battle report is given round data, which is what the rounds request
                // below depends on.
                battle = Mails.Report( a.Account, "battleAttackerReport", "", "K1", new BattleReport { win = true }, new RoundBattleResultData() );
            }
            List<OutlineMail> reports = Outline( a, GetOutlineMailReq.MailType.TYPE_REPORT );
            // The battle report, written last, is listed first; the merged gathering report counts
            // its two parts as unread.
            Assert.Equal( new[] { ( battle, 1 ), ( collect, 2 ) }, reports.Select( o => ( o.groupId, o.unRead ) ) );
            // three pushed: two gathering parts and one battle
            Assert.True( Player.Until( () => Pushed( a, UnreadMail.MailType.TYPE_REPORT ) == 3 ) );
            // The merged content lists the newer part, food, before wood.
            Assert.Equal( new[] { "food", "wood" }, a.Request<GetMailContentResp>( MsgId.ID_GET_MAIL_CONTENT, new GetMailContentReq { groupId = collect } ).collectReport.Select( r => r.resourceId ) );
            // Another player can fetch the battle's rounds by the owner's uid and group id. A
            // gathering report has no rounds, so asking for them fails.
            Assert.Equal( RetCode.SUCCESS, b.Request<GetRoundBattleDataResp>( MsgId.ID_GET_ROUND_BATTLE_DATA, new GetRoundBattleDataReq { reportUid = a.Account.Uid, groupId = battle } ).code );
            Assert.Equal( RetCode.FAIL, b.Request<GetRoundBattleDataResp>( MsgId.ID_GET_ROUND_BATTLE_DATA, new GetRoundBattleDataReq { reportUid = a.Account.Uid, groupId = collect } ).code );
            // Sharing works the same way: the battle report comes back whole, and the gathering
            // report fails.
            Assert.True( b.Request<GetShareReportResp>( MsgId.ID_GET_SHARE_REPORT, new GetShareReportReq { shareUid = a.Account.Uid, groupId = battle } ).battleReport.win );
            Assert.Equal( RetCode.FAIL, b.Request<GetShareReportResp>( MsgId.ID_GET_SHARE_REPORT, new GetShareReportReq { shareUid = a.Account.Uid, groupId = collect } ).code );
            TranslateResp tr = b.Request<TranslateResp>( MsgId.ID_TRANSLATE, new TranslateReq { id = "7", text = "Bonjour" } );
            // Translation returns the id and the text unchanged.
            Assert.Equal( ( RetCode.SUCCESS, "7", "Bonjour" ), ( tr.code, tr.id, tr.text ) );
        }

        // names and limits of mail; alliance mail and chat reach the members only; a block keeps the blocked player's
        // mail and chat from the blocker until unblocked
        [Fact]
        public void NamesAllianceMembersAndBlocks() {
            using var a = new OtherPlayer( "a" );
            using var b = new OtherPlayer( "b" );
            using var c = new OtherPlayer( "c" );
            string bName = b.Account.UserData.user.name;
            // An unknown name gives USER_NOT_EXIST, an empty title gives FAIL, and alliance mail
            // fails while a has no alliance. None of these adds a mail, so a's box holds only the
            // welcome mail.
            Assert.Equal( RetCode.USER_NOT_EXIST, a.Request<CommonResp>( MsgId.ID_SEND_PERSON_MAIL, new SendPersonMailReq { userName = "Nobody", title = "Hi", content = "?" } ).code );
            Assert.Equal( RetCode.FAIL, a.Request<CommonResp>( MsgId.ID_SEND_PERSON_MAIL, new SendPersonMailReq { userName = bName, title = "", content = "?" } ).code );
            Assert.Equal( RetCode.FAIL, a.Request<CommonResp>( MsgId.ID_SEND_UNION_MAIL, new SendUnionMailReq { title = "All", content = "?" } ).code );
            Assert.Single( Mails.Box( a.Account ) );

            // Only a and b are put in alliance 7, set on the server under Gate; c stays out.
            lock ( GameServer.Program.Gate ) a.Account.UserData.user.unionId = b.Account.UserData.user.unionId = 7;
            Assert.Equal( RetCode.SUCCESS, a.Request<CommonResp>( MsgId.ID_SEND_UNION_MAIL, new SendUnionMailReq { title = "All", content = "Rally at noon" } ).code );
            // c received nothing, so its box still holds just its welcome mail.
            Assert.Single( Mails.Box( c.Account ) );
            // b finds the alliance mail among its person outlines by its mailTypeId and replies to
            // it.
            int theirs = Outline( b, GetOutlineMailReq.MailType.TYPE_PERSON ).Single( o => o.mailTypeId == "unionMail" ).groupId;
            Assert.Equal( RetCode.SUCCESS, b.Request<ReplyMailResp>( MsgId.ID_REPLY_MAIL, new ReplyMailReq { groupId = theirs, content = "Coming" } ).code );
            OutlineMail mine = Outline( a, GetOutlineMailReq.MailType.TYPE_PERSON ).Single();
            // a sees one unread message in the thread: b's reply after a's own mail.
            Assert.Equal( 1, mine.unRead );
            Assert.Equal( new[] { "Rally at noon", "Coming" }, a.Request<GetMailContentResp>( MsgId.ID_GET_MAIL_CONTENT, new GetMailContentReq { groupId = mine.groupId } ).personMail.Select( m => m.content ) );
            a.Request<CommonResp>( MsgId.ID_SEND_CHAT, new SendChatMsgReq { chatChannel = ChatChannel.UNION, chatMessage = new ChatMessage { msg = "Union only" } } );
            // c, outside the alliance, cannot post to its channel, and a blank world message also
            // fails on the server.
            Assert.Equal( RetCode.FAIL, c.Request<CommonResp>( MsgId.ID_SEND_CHAT, new SendChatMsgReq { chatChannel = ChatChannel.UNION, chatMessage = new ChatMessage { msg = "Me too" } } ).code );
            Assert.Equal( RetCode.FAIL, c.Request<CommonResp>( MsgId.ID_SEND_CHAT, new SendChatMsgReq { chatChannel = ChatChannel.WORLD, chatMessage = new ChatMessage { msg = " " } } ).code );
            // Only b, a member, received the alliance chat; c received none.
            Assert.True( Player.Until( () => b.All<ChatNotify>( MsgId.ID_CHAT_NOTIFY ).Count == 1 ) );
            Assert.Empty( c.All<ChatNotify>( MsgId.ID_CHAT_NOTIFY ) );

            // Blocking a uid that no account holds gives USER_NOT_EXIST.
            Assert.Equal( RetCode.USER_NOT_EXIST, b.Request<CommonResp>( MsgId.ID_BLACKLISTED_USER, new BlacklistedUserReq { targetUid = 1 } ).code );
            Assert.Equal( RetCode.SUCCESS, b.Request<CommonResp>( MsgId.ID_BLACKLISTED_USER, new BlacklistedUserReq { targetUid = a.Account.Uid } ).code );
            // The block reaches b as a DataChange whose entry id is needed later to unblock.
            UserBlacklist entry = b.All<DataChange>( MsgId.ID_DATA_CHANGE ).Last().userListData.userBlacklists.Single();
            Assert.Equal( a.Account.Uid, entry.targetUid );
            // blocking the same player twice fails
            Assert.Equal( RetCode.FAIL, b.Request<CommonResp>( MsgId.ID_BLACKLISTED_USER, new BlacklistedUserReq { targetUid = a.Account.Uid } ).code );
            // a's mail to b is refused with HAVE_BE_BLACKLISTED
            Assert.Equal( RetCode.HAVE_BE_BLACKLISTED, a.Request<CommonResp>( MsgId.ID_SEND_PERSON_MAIL, new SendPersonMailReq { userName = bName, title = "Hi", content = "?" } ).code );
            a.Request<CommonResp>( MsgId.ID_SEND_CHAT, new SendChatMsgReq { chatChannel = ChatChannel.WORLD, chatMessage = new ChatMessage { msg = "World" } } );
            // a's world message reaches c but not b, who still holds only the alliance chat
            // notice. b's world history also leaves it out, while c's history has it.
            Assert.True( Player.Until( () => c.All<ChatNotify>( MsgId.ID_CHAT_NOTIFY ).Count == 1 ) );
            Assert.Single( b.All<ChatNotify>( MsgId.ID_CHAT_NOTIFY ) );
            Assert.Empty( b.Request<GetChatMsgResp>( MsgId.ID_GET_CHAT, new GetChatMsgReq { chatChannel = ChatChannel.WORLD } ).chatChannelData.chatMessage );
            Assert.Single( c.Request<GetChatMsgResp>( MsgId.ID_GET_CHAT, new GetChatMsgReq { chatChannel = ChatChannel.WORLD } ).chatChannelData.chatMessage );

            // Unblocking by the entry id sends that id in the next DataChange's delete list. A
            // second unblock fails, and a's mail to b goes through again.
            Assert.Equal( RetCode.SUCCESS, b.Request<CommonResp>( MsgId.ID_UN_BLACKLISTED_USER, new UnBlacklistedUserReq { blacklistId = entry.id } ).code );
            Assert.Equal( new[] { entry.id }, b.All<DataChange>( MsgId.ID_DATA_CHANGE ).Last().deleteListData.userBlacklistIds );
            Assert.Equal( RetCode.FAIL, b.Request<CommonResp>( MsgId.ID_UN_BLACKLISTED_USER, new UnBlacklistedUserReq { blacklistId = entry.id } ).code );
            Assert.Equal( RetCode.SUCCESS, a.Request<CommonResp>( MsgId.ID_SEND_PERSON_MAIL, new SendPersonMailReq { userName = bName, title = "Hi", content = "Friends again?" } ).code );
        }
    }
}
