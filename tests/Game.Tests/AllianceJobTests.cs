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
    // J29-J32 alliances: the launcher's player through the views' buttons (typed commands), the other player a second socket client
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

        // J29: a name another alliance has is refused with its tip and nothing paid; the player creates "Knights" [KNT] through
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
    }
}
