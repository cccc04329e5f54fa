using data;
using FairyGUI;
using GameServer;
using Launcher;
using manager;
using nornera.proto;
using System;
using System.Collections.Generic;
using System.Linq;
using UI;
using UI.components;
using UI.union;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

namespace Game.Tests {
    // alliances: the launcher's player through the views' buttons (typed commands), the other player a second socket client
    public class AllianceJobTests : IDisposable {
        readonly ITestOutputHelper output;

        public AllianceJobTests( ITestOutputHelper output ) {
            this.output = output;
            EngineLoop.Reset();
            LocalServer.Start();
        }

        public void Dispose() {
            EngineLoop.Reset();
            LocalServer.Stop();
        }

        // the player's typed commands, printed with what they print
        string Type( params string[] commands ) {
            string all = "";
            foreach ( string c in commands ) {
                string printed = Commands.Run( c );
                output.WriteLine( "> " + c + "\n" + printed );
                all += printed;
            }
            return all;
        }

        static IEnumerable<string> Tips() {
            return Enumerable.Range( 0, GRoot.inst.numChildren ).Select( i => GRoot.inst.GetChildAt( i ) ).OfType<UITips>().Select( t => t.title );
        }

        static T Opened<T>() where T : class, IView {
            T view = null;
            Assert.True( Player.Until( () => ( view = UIManager.Inst.GetOpenedView<T>() ) != null, 10 ), typeof( T ).Name + " not open" );
            return view;
        }

        static Alliance Mine { get { return Alliances.Of( Player.Account ); } }

        // a name another alliance has is refused with its tip and nothing paid; the player creates "Knights" [KNT] through
        // the guide and create views (200 diamonds); the other player leaves its own alliance (the last member: it goes), finds
        // Knights by search and joins at once (free entry): the player sees the member count grow (1555)
        [Fact]
        public void CreateAnAllianceTheOtherFindsAndJoinsIt() {
            Player.ReachTheCity( a => { a.UserData.user.diamond = 1000; a.UserData.userFirstLog.enterUnion = true; } ); // no first-entry diamonds
            using var other = new OtherPlayer( "other" );
            other.Account.UserData.user.diamond = 1000;
            Assert.Equal( RetCode.SUCCESS, other.Request<CreateUnionResp>( MsgId.ID_CREATE_UNION, new CreateUnionReq { unionName = "Wolves", unionTag = "WLF", language = "en" } ).code );

            Type( "click ShopOne/closeButton", "click Main/menu/unionBtn", "wait 1", "click UnionGuild/createButton", "wait 1",
                "type UnionCreate/nameInput Wolves", "type UnionCreate/tagInput KNT", "click UnionCreate/createButton", "wait 1" );
            Assert.True( Player.Until( () => Tips().Contains( "That alliance name is taken." ) ), string.Join( "|", Tips() ) );
            Assert.Equal( 1000, Data.Inst.User.diamond );
            Assert.Equal( 0, Data.Inst.User.unionId );

            Type( "type UnionCreate/nameInput Knights", "click UnionCreate/createButton", "wait 1" );
            UnionHomeView home = Opened<UnionHomeView>();
            Assert.Equal( 800, Data.Inst.User.diamond );
            Assert.Equal( "Knights", Data.Inst.Union.name );
            Assert.Equal( User.UnionPos.UNION_POS_LEADER, Data.Inst.User.unionPos );
            Assert.True( Player.Until( () => home.UI.unionNameLabel.text == "[KNT]Knights" ) );
            Assert.Equal( "1/30", home.UI.memberLabel.text );

            Assert.Equal( RetCode.SUCCESS, other.Request<CommonResp>( MsgId.ID_LEAVE_UNION, new LeaveUnionReq() ).code );
            SearchUnionsResp found = other.Request<SearchUnionsResp>( MsgId.ID_SEARCH_UNIONS, new SearchUnionsReq { keyWord = "kni" } );
            UnionInfo knights = Assert.Single( found.unionInfos );
            Assert.Equal( new object[] { "Knights", "KNT", Data.Inst.User.name, 1, true }, new object[] { knights.name, knights.tag, knights.leaderName, knights.member, knights.freeAdd } );
            ApplyJoinResp joined = other.Request<ApplyJoinResp>( MsgId.ID_APPLY_JOIN, new ApplyJoinReq { unionId = knights.unionId } );
            Assert.Equal( knights.unionId, joined.unionData.union.unionId );
            Assert.Equal( knights.unionId, other.Account.UserData.user.unionId );
            Assert.True( Player.Until( () => Data.Inst.Union.member == 2 && home.UI.memberLabel.text == "2/30" ) );
            Assert.Single( Alliances.All() );
        }
        // the player's alliance "Knights" [KNT] (the create view's command) with the other player joined (free entry)
        static OtherPlayer KnightsWithTheOther() {
            Player.ReachTheCity( a => { a.UserData.user.diamond = 1000; a.UserData.userFirstLog.enterUnion = true; } );
            Commands.Run( "click ShopOne/closeButton" );
            ControllerManager.Inst.SendCommand( CommandType.CREATE_UNION, new Params { { "unionName", "Knights" }, { "unionTag", "KNT" }, { "unionFlag", "" }, { "language", "en" } } );
            Opened<UnionHomeView>();
            var other = new OtherPlayer( "other" );
            Assert.Equal( RetCode.SUCCESS, other.Request<ApplyJoinResp>( MsgId.ID_APPLY_JOIN, new ApplyJoinReq { unionId = Data.Inst.User.unionId } ).code );
            Assert.True( Player.Until( () => Data.Inst.Union.member == 2 ) );
            return other;
        }

        // a member of Knights views another alliance's info (Wolves); a change of Knights (the other member leaves) leaves
        // the screen on Wolves
        [Fact]
        public void AnotherAlliancesInfoStaysWhenTheOwnChanges() {
            using var other = KnightsWithTheOther();
            using var third = new OtherPlayer( "third" );
            CreateUnionResp wolves = third.Request<CreateUnionResp>( MsgId.ID_CREATE_UNION, new CreateUnionReq { unionName = "Wolves", unionTag = "WLF", language = "en" } );
            Assert.Equal( RetCode.SUCCESS, wolves.code );
            UnionInfoView info = UIManager.Inst.OpenFull<UnionInfoView>( new Params { { "unionId", wolves.unionData.union.unionId } } );
            Assert.True( Player.Until( () => info.UI.unionNameLabel.text == "[WLF]Wolves" ) );

            Assert.Equal( RetCode.SUCCESS, other.Request<CommonResp>( MsgId.ID_LEAVE_UNION, new LeaveUnionReq() ).code );
            Assert.True( Player.Until( () => Data.Inst.Union.member == 1 ) );
            for ( int i = 0; i < 10; i++ ) EngineLoop.Frame( 1 / 30f );
            Assert.Equal( "[WLF]Wolves", info.UI.unionNameLabel.text );
        }

        // the leader promotes the other player (the member list's rank-1 row, its menu's promote button; the list then shows
        // the member among rank 2) and writes the announcement through the home view's board and the words view; both see it. A demotion below
        // rank 1 is refused with its tip and changes nothing
        [Fact]
        public void TheLeaderPromotesAMemberAndWritesTheAnnouncement() {
            using var other = KnightsWithTheOther();
            Type( "click UnionHome/memberButton", "wait 1" );
            UnionMemberView members = Opened<UnionMemberView>();
            Assert.True( Player.Until( () => members.UI.memberGroupList.numItems == 6 ) );
            Type( "click UnionMember/memberGroupList/5/memberList/0/checkButton", "click MessagePopup/MemberMenu/promoteButton" );
            Assert.True( Player.Until( () => other.Account.UserData.user.unionPos == User.UnionPos.UNION_POS_R2 ) );
            Assert.True( Player.Until( () => other.All<DataChange>( MsgId.ID_DATA_CHANGE ).Any( d => d.msgId == MsgId.ID_PROMOTE_MEMBERS && d.userData.user.unionPos == User.UnionPos.UNION_POS_R2 ) ) );

            Assert.True( Player.Until( () => members.UI.memberGroupList.numItems == 6 && ( (UIMemberGroup)members.UI.memberGroupList.GetChildAt( 4 ) ).memberList.numItems == 1 ) );
            Type( "click UnionMember/closeButton", "click UnionHome/billBoard" );
            Opened<ChangeWordsView>();
            Type( "type ChangeWords/textInput Rally at dawn", "click ChangeWords/changeButton" );
            UnionHomeView home = Opened<UnionHomeView>();
            Assert.True( Player.Until( () => Data.Inst.Union.announcement == "Rally at dawn" && UIManager.Inst.GetCurrentView<UnionHomeView>() != null ) );
            Assert.True( Player.Until( () => home.UI.billBoard.inputTxt.text == "Rally at dawn" ) );
            Assert.True( Player.Until( () => other.All<UnionData>( MsgId.ID_UNION_DATA ).Any( u => u.union?.announcement == "Rally at dawn" ) ) );

            ControllerManager.Inst.SendCommand( CommandType.DEMOTE_MEMBERS, new Params { { "memberUid", other.Account.Uid } } );
            Assert.True( Player.Until( () => other.Account.UserData.user.unionPos == User.UnionPos.UNION_POS_R1 ) );
            var reqId = typeof( UIManager ).GetField( "_startReqId", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance );
            Assert.True( Player.Until( () => (short)reqId.GetValue( UIManager.Inst ) == 0 ) ); // the first demote's reply handled
            Type( "wait 1" );
            ControllerManager.Inst.SendCommand( CommandType.DEMOTE_MEMBERS, new Params { { "memberUid", other.Account.Uid } } );
            Assert.True( Player.Until( () => Tips().Contains( "Your rank does not allow that." ) ), string.Join( "|", Tips() ) );
            Assert.Equal( User.UnionPos.UNION_POS_R1, other.Account.UserData.user.unionPos );
        }

        // the officer group shows the four posts' slots: the other player applies for the instructor's post (1606); the
        // leader's slot opens the appoint list, whose applicants' group holds the other, and appoints it (1544, 1607); the slot
        // then shows it with the dismiss button, which takes the post back (1545)
        [Fact]
        public void AMemberAppliesForAPostTheLeaderAppointsAndDismisses() {
            using var other = KnightsWithTheOther();
            Assert.Equal( RetCode.SUCCESS, other.Request<CommonResp>( MsgId.ID_APPLY_OFFICER, new ApplyOfficerReq { unionOfficer = ApplyOfficerReq.UnionOfficer.UNION_OFFICER_INSTRUCTOR } ).code );
            Type( "click UnionHome/memberButton", "wait 1" );
            UnionMemberView members = Opened<UnionMemberView>();
            UIMemberGroup officers = null;
            Assert.True( Player.Until( () => ( officers = members.UI.memberGroupList.numItems == 6 ? (UIMemberGroup)members.UI.memberGroupList.GetChildAt( 1 ) : null )?.memberList.numItems == 4 ) );
            Assert.Equal( "appoint", ( (UIMemberItem)officers.memberList.GetChildAt( 1 ) ).typeControl.selectedPage );
            Type( "click UnionMember/memberGroupList/1/memberList/1/appointButton", "wait 1" );
            CommonMemberView appoint = Opened<CommonMemberView>();
            Assert.True( Player.Until( () => appoint.UI.memberGroupList.numItems == 5 && ( (UIMemberGroup)appoint.UI.memberGroupList.GetChildAt( 0 ) ).memberList.numItems == 1 ) );
            Type( "click CommonMember/memberGroupList/0/memberList/0/appointButton", "wait 1" );
            Assert.True( Player.Until( () => other.Account.UserData.user.unionOfficer == User.UnionOfficer.UNION_OFFICER_INSTRUCTOR ) );
            UIMemberItem slot = null;
            Assert.True( Player.Until( () => ( slot = (UIMemberItem)( (UIMemberGroup)members.UI.memberGroupList.GetChildAt( 1 ) ).memberList.GetChildAt( 1 ) ).MemberUid == other.Account.Uid && slot.typeControl.selectedPage == "dismiss" ) );
            Type( "click UnionMember/memberGroupList/1/memberList/1/dismissButton", "wait 1" );
            Assert.True( Player.Until( () => other.Account.UserData.user.unionOfficer == User.UnionOfficer.UNION_OFFICER_NONE ) );
        }

        // the leader's appoint list reloads when its keyword is cleared: a member who left meanwhile is no longer offered,
        // so with nobody left to appoint it shows its empty page
        [Fact]
        public void TheAppointListForgetsAMemberWhoLeft() {
            using var other = KnightsWithTheOther();
            Type( "click UnionHome/memberButton", "wait 1" );
            UnionMemberView members = Opened<UnionMemberView>();
            Assert.True( Player.Until( () => members.UI.memberGroupList.numItems == 6 && ( (UIMemberGroup)members.UI.memberGroupList.GetChildAt( 1 ) ).memberList.numItems == 4 ) );
            Type( "click UnionMember/memberGroupList/1/memberList/1/appointButton", "wait 1" );
            CommonMemberView appoint = Opened<CommonMemberView>();
            Assert.True( Player.Until( () => appoint.UI.memberGroupList.numItems == 5 && appoint.UI.showState.selectedPage == "normal" ) );
            Assert.Equal( RetCode.SUCCESS, other.Request<CommonResp>( MsgId.ID_LEAVE_UNION, new LeaveUnionReq() ).code );
            Assert.True( Player.Until( () => Data.Inst.Union.member == 1 ) );
            Type( "type CommonMember/keywordInput o", "type CommonMember/keywordInput", "wait 1" );
            Assert.True( Player.Until( () => appoint.UI.showState.selectedPage == "noAppoint" ) );
        }

        // the other player asks help on its castle upgrade; the leader's help (help view, help all) takes unionHelpTime off
        // its timer, earns coins and pushes 1602. Both donate to the alliance-size technology (the donate view's button; the other
        // by 1576): the day's donation task (2) is done and fills the big gift's key, so each member gets a silver chest; the player
        // opens it in the gift view. Helping again with nothing to help is refused with its tip
        [Fact]
        public void HelpShortensTheMembersUpgradeDonationsFillTheKeyAndAGiftIsOpened() {
            using var other = KnightsWithTheOther();
            Alliance al = Mine;
            al.Data.unionDaily.tid = "donate";
            int end = GameServer.Program.Now() + 3600;
            Building castle = other.Account.UserListData.buildings.Find( b => b.bid == "castle" );
            castle.state = Building.BuildingState.STATE_UPGRADING;
            castle.stateStartTime = end - 3600;
            castle.stateEndTime = castle.originalEndTime = end;
            Assert.Equal( RetCode.SUCCESS, other.Request<CommonResp>( MsgId.ID_ASK_UNION_HELP, new AskUnionHelpReq { queueType = AskUnionHelpReq.QueueType.QUEUE_TYPE_BUILDING, queueId = castle.id } ).code );
            Assert.True( Player.Until( () => Data.Inst.UnionHelps.Count == 1 ) );

            Type( "click UnionHome/speedHelpButton" );
            Opened<UnionHelpView>();
            Type( "wait 1", "click UnionHelp/helpAllButton" );
            Assert.True( Player.Until( () => castle.stateEndTime == end - 60 ) );
            Assert.True( Player.Until( () => Data.Inst.UserResource.unionCoins == 10 ) );
            Assert.True( Player.Until( () => other.All<UnionHelpNotify>( MsgId.ID_UNION_HELP_NOTIFY ).Any( n => n.helperName == Data.Inst.User.name ) ) );
            Assert.Contains( other.All<DataChange>( MsgId.ID_DATA_CHANGE ), d => d.msgId == MsgId.ID_DO_UNION_HELP && d.userListData.buildings.Any( b => b.stateEndTime == end - 60 ) );
            Assert.True( Player.Until( () => Data.Inst.UnionHelps.Single().helpUids == Data.Inst.User.uid.ToString() ) );
            Type( "click UnionHelp/helpAllButton", "wait 1" );
            Assert.Equal( end - 60, castle.stateEndTime );
            Type( "click UnionHelp/closeButton" );

            ControllerManager.Inst.SendCommand( CommandType.DONATE_UNION_TECHNOLOGY, new Params { { "tid", "1" }, { "useDiamond", false } } );
            Assert.True( Player.Until( () => Data.Inst.UnionTechnologyByTid( "1" )?.point >= 10 ) );
            Assert.Equal( RetCode.SUCCESS, other.Request<DonateUnionTechnologyResp>( MsgId.ID_DONATE_UNION_TECHNOLOGY, new DonateUnionTechnologyReq { tid = "1" } ).code );
            Assert.True( Player.Until( () => Data.Inst.UnionTechnologyByTid( "1" )?.point >= 20 && Data.Inst.UserUnionGifts.Count == 1 ) );
            Assert.Equal( "unionGiftSilver", Data.Inst.UserUnionGifts[0].gid );
            Assert.Single( other.Account.UserListData.userUnionGifts );
            Assert.True( Player.Until( () => Data.Inst.UnionDaily.summonPoint == 500 ) );

            Type( "click UnionHome/giftButton" );
            Opened<UnionGiftView>();
            Type( "wait 1", "click UnionGift/openAllButton" );
            Assert.True( Player.Until( () => !string.IsNullOrEmpty( Data.Inst.UserUnionGifts[0].thingId ) ) );
            Assert.Equal( 1, Data.Inst.Goodss.Find( g => g.gid == "speedup1h" )?.number ?? 0 );
            Assert.True( Player.Until( () => Data.Inst.Union.giftExp == 50 ) );
        }


        // the castle button with too few members shows the fortress alert and sends nothing; with ten members and the power,
        // it goes to the world map in placement mode; the placement menu's confirm at the cell it shows places the fortress with its territory (a tap on it shows its menu, whose View opens its info): both players have
        // it, the other sees it in 4098 and got the 4099 change. Then the other player leaves: the member count drops
        [Fact]
        public void TheLeaderPlacesTheFortressBothSeeItAndTheMemberLeaves() {
            using var other = KnightsWithTheOther();
            Type( "click UnionHome/baseBtn", "wait 1" );
            Assert.NotNull( UIManager.Inst.GetCurrentView<UnionHomeView>() );
            Assert.Equal( 0, Data.Inst.UnionCastle.xy );
            Alliance al = Mine;
            Player.Account.UserData.userPower.power = 100000;
            for ( int i = 0; i < 8; i++ ) Alliances.Join( GameServer.Program.Accounts.Create( "extra" + i, "en", GameServer.Program.Now() ), al, User.UnionPos.UNION_POS_R1, new Changes() );
            Assert.True( Player.Until( () => Data.Inst.Union.member == 10 && Data.Inst.Union.power >= 100000 ) );

            Type( "click UnionHome/baseBtn" );
            Assert.True( Player.Until( () => GameObject.Find( "PlaceGrid4" ) != null, 20 ) );
            var cell = System.Text.RegularExpressions.Regex.Match( Type( "wait 1", "screen" ), @"X:(\d+) Y:(\d+)" );
            int xy = GameUtils.EncodeLocation( int.Parse( cell.Groups[1].Value ), int.Parse( cell.Groups[2].Value ) );
            Type( "click WorldUI/WorldMenu/menu1" ); // the placement menu's confirm
            Assert.True( Player.Until( () => Data.Inst.UnionCastle.xy == xy && Data.Inst.UnionTerritorys.Count == 25 ) );
            Assert.Equal( xy, al.Data.unionCastle.xy );
            var at = System.Text.RegularExpressions.Regex.Match( Type( "wait 1", "screen" ), @"UnionCastle_" + xy + @"_0 \((\d+), (\d+)\)" );
            Type( "tap " + at.Groups[1].Value + " " + ( int.Parse( at.Groups[2].Value ) + 18 ), "wait 1" ); // on the fortress's own cell
            Assert.Contains( "[KNT]", ( (UI.world.UIWorldMenu)Commands.Find( "WorldUI/WorldMenu", out _ ) ).eleName.text );
            Type( "click WorldUI/WorldMenu/menu1" );
            Assert.True( Player.Until( () => UIManager.Inst.GetCurrentView<UI.world.UnionCastleInfoView>()?.UI.unionNameLabel.text == "[KNT]Knights" ) );
            Assert.True( Player.Until( () => other.All<UnionData>( MsgId.ID_UNION_DATA ).Any( u => u.unionCastle?.xy == xy ) ) );
            Assert.Contains( other.All<MapElementNotify>( MsgId.ID_MAP_ELEMENTS_NOTIFY ), n => n.worldUnionCastles.Any( c => c.xy == xy && c.unionTag == "KNT" ) );
            GetMapElementsResp map = other.Request<GetMapElementsResp>( MsgId.ID_GET_MAP_ELEMENTS, new GetMapElementsReq { kingdom = Data.Inst.City.kingdom, centerXy = xy, xys = { xy, xy + 1 } } );
            Assert.Equal( xy, Assert.Single( map.worldUnionCastles ).xy );
            Assert.Equal( 2, map.worldUnionTerritorys.Count );

            Assert.Equal( RetCode.SUCCESS, other.Request<CommonResp>( MsgId.ID_LEAVE_UNION, new LeaveUnionReq() ).code );
            Assert.True( Player.Until( () => Data.Inst.Union.member == 9 ) );
            Assert.Equal( 0, other.Account.UserData.user.unionId );
        }

        // rules: promotion stops at rank 4 (a fourth one is refused: the officer's rank comes by appointment); a kick without the
        // privilege (rank 1, then rank 4 once the leader took kickMembers from rank 4) is refused and changes nothing; given back,
        // the rank-4 member kicks (1553 to the kicked); a rank the tables don't mark editable can't be given it. Without free entry
        // an application waits (a second one refused) until a manager accepts it; the own help refused
        [Fact]
        public void PrivilegesApplicationsAndHelpRules() {
            Player.ReachTheCity();
            using var a = new OtherPlayer( "a" );
            using var b = new OtherPlayer( "b" );
            using var c = new OtherPlayer( "c" );
            a.Account.UserData.user.diamond = 1000;
            int id = a.Request<CreateUnionResp>( MsgId.ID_CREATE_UNION, new CreateUnionReq { unionName = "Ravens", unionTag = "RVN", language = "en" } ).unionData.union.unionId;
            Assert.Equal( RetCode.SUCCESS, b.Request<ApplyJoinResp>( MsgId.ID_APPLY_JOIN, new ApplyJoinReq { unionId = id } ).code );
            Assert.Equal( RetCode.SUCCESS, c.Request<ApplyJoinResp>( MsgId.ID_APPLY_JOIN, new ApplyJoinReq { unionId = id } ).code );
            Assert.Equal( RetCode.UNION_INSUFFICIENT_PRIVILEGE, b.Request<CommonResp>( MsgId.ID_KICK_MEMBERS, new KickMembersReq { memberUid = c.Account.Uid } ).code );
            for ( int i = 0; i < 3; i++ ) a.Request<CommonResp>( MsgId.ID_PROMOTE_MEMBERS, new PromoteMembersReq { memberUid = b.Account.Uid } );
            Assert.Equal( User.UnionPos.UNION_POS_R4, b.Account.UserData.user.unionPos );
            Assert.Equal( RetCode.UNION_INSUFFICIENT_PRIVILEGE, a.Request<CommonResp>( MsgId.ID_PROMOTE_MEMBERS, new PromoteMembersReq { memberUid = b.Account.Uid } ).code );
            Assert.Equal( User.UnionPos.UNION_POS_R4, b.Account.UserData.user.unionPos );
            Assert.Equal( RetCode.FAIL, a.Request<CommonResp>( MsgId.ID_EDIT_UNION_PRIVILEGE, new EditUnionPrivilegeReq { pid = "kickMembers", unionPos = EditUnionPrivilegeReq.UnionPos.UNION_POS_R2, selected = true } ).code );
            Assert.Equal( RetCode.UNION_INSUFFICIENT_PRIVILEGE, b.Request<CommonResp>( MsgId.ID_EDIT_UNION_PRIVILEGE, new EditUnionPrivilegeReq { pid = "kickMembers", unionPos = EditUnionPrivilegeReq.UnionPos.UNION_POS_R4, selected = false } ).code );
            Assert.Equal( RetCode.SUCCESS, a.Request<CommonResp>( MsgId.ID_EDIT_UNION_PRIVILEGE, new EditUnionPrivilegeReq { pid = "kickMembers", unionPos = EditUnionPrivilegeReq.UnionPos.UNION_POS_R4, selected = false } ).code );
            Assert.Equal( "5", Alliances.Get( id ).Lists.unionPrivileges.Single().positions );
            Assert.Equal( RetCode.UNION_INSUFFICIENT_PRIVILEGE, b.Request<CommonResp>( MsgId.ID_KICK_MEMBERS, new KickMembersReq { memberUid = c.Account.Uid } ).code );
            Assert.Equal( id, c.Account.UserData.user.unionId );
            a.Request<CommonResp>( MsgId.ID_EDIT_UNION_PRIVILEGE, new EditUnionPrivilegeReq { pid = "kickMembers", unionPos = EditUnionPrivilegeReq.UnionPos.UNION_POS_R4, selected = true } );
            Assert.Equal( RetCode.UNION_INSUFFICIENT_PRIVILEGE, b.Request<CommonResp>( MsgId.ID_KICK_MEMBERS, new KickMembersReq { memberUid = a.Account.Uid } ).code );
            Assert.Equal( RetCode.SUCCESS, b.Request<CommonResp>( MsgId.ID_KICK_MEMBERS, new KickMembersReq { memberUid = c.Account.Uid } ).code );
            Assert.Equal( 0, c.Account.UserData.user.unionId );
            Assert.True( Player.Until( () => c.All<CommonResp>( MsgId.ID_KICKED_FROM_UNION_NOTIFY ).Count == 1 ) );
            Assert.Equal( 2, Alliances.Get( id ).Union.member );

            Assert.Equal( RetCode.SUCCESS, a.Request<CommonResp>( MsgId.ID_EDIT_UNION_RECRUITMENT_LIMIT, new EditUnionRecruitmentLimitReq { freeAdd = false } ).code );
            ApplyJoinResp applied = c.Request<ApplyJoinResp>( MsgId.ID_APPLY_JOIN, new ApplyJoinReq { unionId = id } );
            Assert.Null( applied.unionData );
            Assert.Equal( 0, c.Account.UserData.user.unionId );
            Assert.Equal( RetCode.USER_HAS_APPLIED_UNION, c.Request<ApplyJoinResp>( MsgId.ID_APPLY_JOIN, new ApplyJoinReq { unionId = id } ).code );
            UnionApply apply = Alliances.Get( id ).Lists.unionApplys.Single();
            Assert.Equal( RetCode.SUCCESS, a.Request<CommonResp>( MsgId.ID_ACCEPT_APPLICATION, new AcceptApplicationReq { applyId = apply.id } ).code );
            Assert.Equal( id, c.Account.UserData.user.unionId );
            Assert.Empty( Alliances.Get( id ).Lists.unionApplys );
            Assert.True( Player.Until( () => c.All<JoinUnionNotify>( MsgId.ID_JOIN_UNION_NOTIFY ).Count == 1 ) );

            Building castle = c.Account.UserListData.buildings.Find( x => x.bid == "castle" );
            castle.state = Building.BuildingState.STATE_UPGRADING;
            castle.stateEndTime = GameServer.Program.Now() + 600;
            c.Request<CommonResp>( MsgId.ID_ASK_UNION_HELP, new AskUnionHelpReq { queueType = AskUnionHelpReq.QueueType.QUEUE_TYPE_BUILDING, queueId = castle.id } );
            Assert.Equal( RetCode.UNION_HELP_EXIST, c.Request<CommonResp>( MsgId.ID_ASK_UNION_HELP, new AskUnionHelpReq { queueType = AskUnionHelpReq.QueueType.QUEUE_TYPE_BUILDING, queueId = castle.id } ).code );
            int helpId = Alliances.Get( id ).Lists.unionHelps.Single().id;
            Assert.Equal( RetCode.FAIL, c.Request<CommonResp>( MsgId.ID_DO_UNION_HELP, new DoUnionHelpReq { helpIds = { helpId } } ).code );
            Assert.Equal( RetCode.SUCCESS, b.Request<CommonResp>( MsgId.ID_DO_UNION_HELP, new DoUnionHelpReq { helpIds = { helpId } } ).code );
            Assert.Equal( RetCode.FAIL, b.Request<CommonResp>( MsgId.ID_DO_UNION_HELP, new DoUnionHelpReq { helpIds = { helpId } } ).code );
            Assert.InRange( castle.stateEndTime - GameServer.Program.Now(), 530, 540 );
        }
    }
}