using data;
using FairyGUI;
using GameServer;
using manager;
using nornera.proto;
using System;
using System.Collections.Generic;
using System.Linq;
using UI;
using UI.building;
using UI.castle;
using UI.components;
using UnityEngine;
using Xunit;
using BState = nornera.proto.Building.BuildingState;

namespace Game.Tests {
    // J1-J2: buildings and collecting, through the views' buttons against the in-process server stand-in
    public class BuildingJobTests : IDisposable {
        public BuildingJobTests() {
            EngineLoop.Reset();
            LocalServer.Start();
        }

        public void Dispose() {
            EngineLoop.Reset();
            LocalServer.Stop();
        }

        static nornera.proto.Building Client( string bid, string land = null ) {
            return Data.Inst.Buildings.Find( b => b.bid == bid && ( land == null || b.land == land ) );
        }

        static T Open<T>( Params p ) where T : IView, new() {
            T view = UIManager.Inst.OpenFull<T>( p );
            for ( int i = 0; i < 5; i++ ) EngineLoop.Frame( 1 / 30f );
            return view;
        }

        // the condition, and the reply that follows the data change handled (the request mask's id cleared)
        static bool Until( Func<bool> done ) {
            var reqId = typeof( UIManager ).GetField( "_startReqId", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance );
            return Player.Until( () => done() && (short)reqId.GetValue( UIManager.Inst ) == 0 );
        }

        static IEnumerable<string> Tips() {
            return Enumerable.Range( 0, GRoot.inst.numChildren ).Select( i => GRoot.inst.GetChildAt( i ) ).OfType<UITips>().Select( t => t.title );
        }

        static UISpeedUpGoodsItem SpeedRow( BuildSpeedView view, Func<UISpeedUpGoodsItem, bool> which ) {
            GList list = ( (UISpeedUp)(object)view.UI ).goodsList;
            return Enumerable.Range( 0, list.numChildren ).Select( i => (UISpeedUpGoodsItem)list.GetChildAt( i ) ).First( which );
        }

        // build a farm on an empty plot, finish it free, upgrade the castle, speed it up with an owned item,
        // finish it with diamonds (the castle view opens); then an upgrade short of stone shows its tip and changes nothing
        [Fact]
        public void BuildUpgradeSpeedUpAndFinishThroughTheViews() {
            Player.ReachTheCity( a => {
                a.UserData.city.rock = 2000;
                a.UserListData.goodss.RemoveAll( g => g.gid == "speedup1m" );
                a.UserListData.goodss.Add( new Goods { id = a.NewId(), gid = "speedup1m", number = 2 } );
            } );
            long food = Data.Inst.City.food, wood = Data.Inst.City.wood;

            BuildUpgradeView build = Open<BuildUpgradeView>( new Params { { "bid", "farm" }, { "landId", "land_farm2" }, { "type", "build" } } );
            build.UI.buildButton.onClick.Call();
            Assert.True( Until( () => Client( "farm", "land_farm2" ) != null ) );
            nornera.proto.Building farm = Client( "farm", "land_farm2" );
            Assert.Equal( BState.STATE_UPGRADING, farm.state );
            Assert.Equal( 60, farm.stateEndTime - farm.stateStartTime );
            Assert.Equal( food - 200, Data.Inst.City.food );
            Assert.Equal( wood - 200, Data.Inst.City.wood );

            // inside the free window: the speed view's finish row costs nothing
            BuildSpeedView speed = Open<BuildSpeedView>( new Params { { "queueId", farm.id } } );
            SpeedRow( speed, r => r.itemTag == "Diamond" ).buyUseButton.onClick.Call();
            Assert.True( Until( () => Client( "farm", "land_farm2" ).level == 1 ) );
            Assert.Equal( 500, Data.Inst.User.diamond );
            Assert.NotNull( Data.Inst.ResourceProduceByBuildingId( farm.id ) );
            Assert.Equal( Player.Account.UserData.userPower.power, Data.Inst.UserPower.power );

            nornera.proto.Building castle = Client( "castle" );
            UIManager.Inst.CloseAll();
            build = Open<BuildUpgradeView>( new Params { { "buildingId", castle.id }, { "type", "upgrade" } } );
            build.UI.buildButton.onClick.Call();
            Assert.True( Until( () => Client( "castle" ).state == BState.STATE_UPGRADING ) );
            int end = Client( "castle" ).stateEndTime;
            Assert.Equal( 960, end - Client( "castle" ).stateStartTime );
            Assert.Equal( 400, Data.Inst.City.rock );

            speed = Open<BuildSpeedView>( new Params { { "queueId", castle.id } } );
            SpeedRow( speed, r => r.Gid == "speedup1m" ).useButton.onClick.Call();
            Assert.True( Until( () => Client( "castle" ).stateEndTime == end - 60 ) );
            Assert.Equal( 1, Data.Inst.GoodsByGid( "speedup1m" ).number );

            int left = Client( "castle" ).stateEndTime - Program.Now();
            int price = Queues.BuildingFinishPrice( Player.Account, left );
            Assert.True( price > 0 );
            SpeedRow( speed, r => r.itemTag == "Diamond" ).buyUseButton.onClick.Call();
            Assert.True( Until( () => Client( "castle" ).level == 4 && UIManager.Inst.GetCurrentView<CastleUpgradeView>() != null ) );
            Assert.InRange( Data.Inst.User.diamond, 500 - price - 1, 500 - price + 1 ); // a second may pass between
            Assert.Equal( Player.Account.UserData.user.diamond, Data.Inst.User.diamond );

            // the sawmill's next level needs 900 stone, 400 are left: the client's shortage tip, no request
            UIManager.Inst.CloseAll();
            nornera.proto.Building sawmill = Client( "sawmill" );
            build = Open<BuildUpgradeView>( new Params { { "buildingId", sawmill.id }, { "type", "upgrade" } } );
            build.UI.buildButton.onClick.Call();
            for ( int i = 0; i < 30; i++ ) EngineLoop.Frame( 1 / 30f );
            Assert.Contains( "Not enough stone.", Tips() );
            Assert.Equal( BState.STATE_NORMAL, Player.Account.UserListData.buildings.Find( b => b.id == sawmill.id ).state );
            Assert.Equal( 400, Player.Account.UserData.city.rock );
        }
    }
}
