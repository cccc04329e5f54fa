/*
 * Drives building, upgrading, speeding up, finishing, queue limits and resource collection end to
 * end. Some facts click through UI views and taps, others send protocol requests straight to the
 * client's NetworkManager. Each then compares the client's Data.Inst with the local server's
 * Account. Until waits for a condition and also for UIManager's pending request id to clear, while
 * Send waits for a reply code and then idles past a repeat block. Server fields are changed under
 * Program.Gate to set up cases such as a short diamond balance or a due timer.
 */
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
using UI.main;
using UnityEngine;
using Xunit;
using BState = nornera.proto.Building.BuildingState;

namespace Game.Tests {
    // buildings and collecting, through the views' buttons against the in-process server stand-in
    public class BuildingJobTests : IDisposable {
        /// <summary>
        /// xUnit builds a new instance for every fact, so the loop reset and server start run
        /// before each test.
        /// </summary>
        public BuildingJobTests() {
            EngineLoop.Reset();
            LocalServer.Start();
        }

        /// <summary>
        /// Runs after each fact: the loop is reset first, then the server is stopped.
        /// </summary>
        public void Dispose() {
            EngineLoop.Reset();
            LocalServer.Stop();
        }

        /// <summary>
        /// Reads the client's copy; a null land matches any plot, so the first building with that
        /// bid wins, and null comes back when none matches.
        /// </summary>
        static nornera.proto.Building Client( string bid, string land = null ) {
            return Data.Inst.Buildings.Find( b => b.bid == bid && ( land == null || b.land == land ) );
        }

        static T Open<T>( Params p ) where T : IView, new() {
            T view = UIManager.Inst.OpenFull<T>( p );
            // Fails the test unless the view's UI gets a parent within Player.Until's limit.
            Assert.True( Player.Until( () => view.GetUI().parent != null ) );
            return view;
        }

        // the condition, and the reply that follows the data change handled (the request mask's id cleared)
        static bool Until( Func<bool> done ) {
            // Reflection on a private field: if the field is renamed, GetField yields null and
            // GetValue throws.
            var reqId = typeof( UIManager ).GetField( "_startReqId", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance );
            // The condition is checked first; the unboxing cast to short throws if the field's
            // type is anything other than short.
            return Player.Until( () => done() && (short)reqId.GetValue( UIManager.Inst ) == 0 );
        }

        static IEnumerable<string> Tips() {
            // Only top-level children of GRoot are scanned, so a tip nested inside another object
            // is not listed.
            return Enumerable.Range( 0, GRoot.inst.numChildren ).Select( i => GRoot.inst.GetChildAt( i ) ).OfType<UITips>().Select( t => t.title );
        }

        // the player's click (the launcher's typed command) on a UI object by path
        static void Click( string path ) {
            // The test fails here unless the launcher echoes exactly "clicked " plus the path.
            Assert.Equal( "clicked " + path, Launcher.Commands.Run( "click " + path ) );
        }

        // the path of the speed view's row that matches
        static string SpeedRow( BuildSpeedView view, Func<UISpeedUpGoodsItem, bool> which ) {
            // The cast through object lets the view's UI be taken as UISpeedUp; any other runtime
            // type throws.
            GList list = ( (UISpeedUp)(object)view.UI ).goodsList;
            // The row's child index becomes the last path step, e.g. "SpeedUp/goodsList/2"; First
            // throws when no row matches.
            return "SpeedUp/goodsList/" + Enumerable.Range( 0, list.numChildren ).First( i => which( (UISpeedUpGoodsItem)list.GetChildAt( i ) ) );
        }

        // build a farm on an empty plot, finish it free, upgrade the castle, speed it up with an owned item,
        // finish it with diamonds (the castle view opens); then an upgrade short of stone shows its tip and changes nothing
        [Fact]
        public void BuildUpgradeSpeedUpAndFinishThroughTheViews() {
            // The setup lambda runs on the server account before the city is reached: 2000 stone,
            // plus two 1-minute speed-ups so the batch view opens later.
            Player.ReachTheCity( a => {
                a.UserData.city.rock = 2000;
                Things.Give( a, "speedup1m", 2, new Changes() );
            } );
            // Each launcher command advances one 1/30 s frame and sleeps 1 ms, so real time passes
            // between frames.
            Launcher.Commands.Frame = () => { EngineLoop.Frame( 1 / 30f ); System.Threading.Thread.Sleep( 1 ); };
            // Snapshot taken before building, to check the 200 food and 200 wood cost below.
            long food = Data.Inst.City.food, wood = Data.Inst.City.wood;

            BuildUpgradeView build = Open<BuildUpgradeView>( new Params { { "bid", "11000011" }, { "landId", "land_farm2" }, { "type", "build" } } );
            Click( "BuildUpgrade/buildButton" );
            Assert.True( Until( () => Client( "11000011", "land_farm2" ) != null ) );
            nornera.proto.Building farm = Client( "11000011", "land_farm2" );
            Assert.Equal( BState.STATE_UPGRADING, farm.state );
            Assert.Equal( 60, farm.stateEndTime - farm.stateStartTime );
            Assert.Equal( food - 200, Data.Inst.City.food );
            Assert.Equal( wood - 200, Data.Inst.City.wood );

            // inside the free window: the speed view's finish row costs nothing
            BuildSpeedView speed = Open<BuildSpeedView>( new Params { { "queueId", farm.id } } );
            // Clicks the buy-and-use button of the row tagged Diamond.
            Click( SpeedRow( speed, r => r.itemTag == "Diamond" ) + "/buyUseButton" );
            Assert.True( Until( () => Client( "11000011", "land_farm2" ).level == 1 ) );
            // The balance stays at 500, which shows the finish was free.
            Assert.Equal( 500, Data.Inst.User.diamond );
            Assert.NotNull( Data.Inst.ResourceProduceByBuildingId( farm.id ) );
            // The client's power must equal the server account's power after the new building.
            Assert.Equal( Player.Account.UserData.userPower.power, Data.Inst.UserPower.power );

            nornera.proto.Building castle = Client( "castle" );
            // Closes the farm views so the next view is not stacked on them.
            UIManager.Inst.CloseAll();
            build = Open<BuildUpgradeView>( new Params { { "buildingId", castle.id }, { "type", "upgrade" } } );
            Click( "BuildUpgrade/buildButton" );
            Assert.True( Until( () => Client( "castle" ).state == BState.STATE_UPGRADING ) );
            int end = Client( "castle" ).stateEndTime;
            // The castle upgrade takes 960 s; with 2000 stone, 400 left means it cost 1600.
            Assert.Equal( 960, end - Client( "castle" ).stateStartTime );
            Assert.Equal( 400, Data.Inst.City.rock );
            // the upgrading castle tapped: its menu holds detail, instant, accelerate and the menus that are not timing ones
            UIManager.Inst.CloseAll();
            // Waits for the flash-guard to clear; a tap during it is not let through, as the third
            // fact shows.
            Assert.True( Player.Until( () => !GameObject.Find( "SceneLogic" ).GetComponent<CitySceneLogic>().ClickInterval ) );
            Assert.StartsWith( "tapped building_" + castle.id, Launcher.Commands.Run( "tap building_" + castle.id ) );
            string screen = Launcher.Screen.Print();
            // The count of five matches the five icon names checked next.
            Assert.Contains( "Menu UIMenu number=5\n", screen );
            // Builds "menu1 UIMenuIcon \"Detail\"" through "menu5 UIMenuIcon \"Appoint\"", and
            // each must appear in the print.
            Assert.All( new[] { "Detail", "Instant", "Accelerate", "Outline", "Appoint" }.Select( ( m, i ) => "menu" + ( i + 1 ) + " UIMenuIcon \"" + m + "\"" ), m => Assert.Contains( m, screen ) );

            speed = Open<BuildSpeedView>( new Params { { "queueId", castle.id } } );
            // The count is read before use so the number consumed can be derived.
            int owned = Data.Inst.GoodsByGid( "speedup1m" ).number;
            Click( SpeedRow( speed, r => r.Gid == "speedup1m" ) + "/batchUseButton" ); // more than one held: the batch view
            // Gives the batch view a second to open before its button is clicked.
            Launcher.Commands.Run( "wait 1" );
            Click( "BatchUse/batchUseButton" );
            Assert.True( Until( () => Client( "castle" ).stateEndTime < end ) );
            // When every item is used, GoodsByGid returns null and zero counts as left; e.g. 2
            // owned and none left gives used = 2.
            int used = owned - ( Data.Inst.GoodsByGid( "speedup1m" ) == null ? 0 : Data.Inst.GoodsByGid( "speedup1m" ).number );
            Assert.True( used > 0 );
            // Each 1-minute item takes 60 s off, so 2 used moves the end back 120 s.
            Assert.Equal( end - 60 * used, Client( "castle" ).stateEndTime );

            int left = Client( "castle" ).stateEndTime - Program.Now();
            // The price comes from the server's finish formula for the seconds still left.
            int price = Queues.BuildingFinishPrice( Player.Account, left );
            Assert.True( price > 0 );
            Click( SpeedRow( speed, r => r.itemTag == "Diamond" ) + "/buyUseButton" );
            Assert.True( Until( () => Client( "castle" ).level == 4 && UIManager.Inst.GetCurrentView<CastleUpgradeView>() != null ) );
            // The ±1 range absorbs a price that shifts if a second passes.
            Assert.InRange( Data.Inst.User.diamond, 500 - price - 1, 500 - price + 1 ); // a second may pass between
            Assert.Equal( Player.Account.UserData.user.diamond, Data.Inst.User.diamond );

            // the sawmill's next level needs 900 stone, 400 are left: the client's shortage tip, no request
            UIManager.Inst.CloseAll();
            nornera.proto.Building sawmill = Client( "11000012" );
            build = Open<BuildUpgradeView>( new Params { { "buildingId", sawmill.id }, { "type", "upgrade" } } );
            Click( "BuildUpgrade/buildButton" );
            // Thirty frames of 1/30 s give one second of loop time, without the launcher's sleep,
            // for the tip to appear.
            for ( int i = 0; i < 30; i++ ) EngineLoop.Frame( 1 / 30f );
            Assert.Contains( "Not enough stone.", Tips() );
            // Resets the launcher's frame step to a plain frame with no sleep.
            Launcher.Commands.Frame = () => EngineLoop.Frame( 1 / 30f );
            // The server's own copy is checked: the sawmill is idle and stone is still 400, so no
            // request reached it.
            Assert.Equal( BState.STATE_NORMAL, Player.Account.UserListData.buildings.Find( b => b.id == sawmill.id ).state );
            Assert.Equal( 400, Player.Account.UserData.city.rock );
        }

        // a tap on a farm with food to collect (its plate's collect state) collects: food rises by its production since its start
        [Fact]
        public void CollectFromAFarmThroughItsMenu() {
            // Back-dates every production start by 7200 s, two hours of output.
            Player.ReachTheCity( a => a.UserListData.resourceProduces.ForEach( p => p.startTime -= 7200 ) );
            nornera.proto.Building farm = Client( "11000011" );
            long food = Data.Inst.City.food;
            // Collecting moves startTime forward, so this value detects the collect.
            int started = Data.Inst.ResourceProduceByBuildingId( farm.id ).startTime;

            CitySceneLogic logic = GameObject.Find( "SceneLogic" ).GetComponent<CitySceneLogic>();
            Assert.True( Player.Until( () => !logic.ClickInterval ) );
            Assert.StartsWith( "tapped building_" + farm.id, Launcher.Commands.Run( "tap building_" + farm.id ) );
            // Waits until the start time moves and the request mask clears.
            Assert.True( Until( () => Data.Inst.ResourceProduceByBuildingId( farm.id ).startTime != started ) );
            int spent = Data.Inst.ResourceProduceByBuildingId( farm.id ).startTime - started;
            // The range allows up to a minute of real time between back-dating and collecting.
            Assert.InRange( spent, 7200, 7260 );
            // For example, 7200 s gives (int)(7200 * 200 / 3600f) = 400 food; the float result is
            // truncated.
            Assert.Equal( food + (int)( spent * 200 / 3600f ), Data.Inst.City.food ); // the level 2 farm makes 200 an hour
            Assert.Equal( Player.Account.UserData.city.food, Data.Inst.City.food );
            UIMain main = (UIMain)(object)GameObject.Find( "UIPanel" ).GetComponent<UIPanel>().ui;
            // Waits until the food button's label shows the new total in the thousands format.
            Assert.True( Player.Until( () => main.foodButton.GetChild( "title" ).text == GameUtils.FormatThousandNumber( Data.Inst.City.food ) ) );
        }

        // a tap on the castle flashes it gray and back before taps are let through again: a second tap while it flashes
        // does not close the menu the first one opens
        [Fact]
        public void ASecondTapWhileTheBuildingFlashesLeavesItsMenuOpen() {
            Player.ReachTheCity();
            CitySceneLogic logic = GameObject.Find( "SceneLogic" ).GetComponent<CitySceneLogic>();
            Assert.True( Player.Until( () => !logic.ClickInterval ) );
            // Converts the castle's world position to screen pixels for the fake touches.
            Vector3 screen = Camera.main.WorldToScreenPoint( GameObject.Find( "building_" + Client( "castle" ).id ).transform.position );
            // Two taps, each a Began frame followed by an Ended frame.
            for ( int tap = 0; tap < 2; tap++ )
                foreach ( TouchPhase phase in new[] { TouchPhase.Began, TouchPhase.Ended } ) {
                    Input.SetTouches( new Touch { position = new Vector2( screen.x, screen.y ), phase = phase } );
                    EngineLoop.Frame( 1 / 30f );
                }
            // Clears the touches so no later frame sees a held finger.
            Input.SetTouches();
            // Right after the second tap the flash is still running.
            Assert.True( logic.ClickInterval );
            // Thirty frames of 1/30 s give one second, enough for the flash to end.
            for ( int i = 0; i < 30; i++ ) EngineLoop.Frame( 1 / 30f );
            Assert.False( logic.ClickInterval );
            // The indented menu line must still be in the print, so the second tap did not close
            // the menu.
            Assert.Contains( "\n  Menu UIMenu number=5\n", Launcher.Screen.Print() );
        }

        // a request sent as the controllers send it; its reply's code
        static RetCode Send<T>( MsgId id, T req ) where T : ProtoBuf.IExtensible {
            // Nullable, so the wait ends on any arrived code, including one with value zero.
            RetCode? code = null;
            // The request is serialized with ToArray, and the callback parses the reply bytes as
            // CommonResp to read its code.
            GameSystem.Inst.GetManager<NetworkManager>().HandleProcess( id, req.ToArray(), bytes => code = bytes.ParseFrom<CommonResp>().code );
            Assert.True( Player.Until( () => code != null ) );
            // Twelve frames of 1/30 s make 0.4 s.
            for ( int i = 0; i < 12; i++ ) EngineLoop.Frame( 1 / 30f ); // past the client's 0.3 s repeat block
            return code.Value;
        }

        static nornera.proto.Building Server( string bid ) {
            // Reads the server account directly and returns the first building with that bid.
            return Player.Account.UserListData.buildings.Find( b => b.bid == bid );
        }

        // one default queue, the bought extra queue (only for jobs it outlasts), and the refund of a cancel
        [Fact]
        public void QueuesAreLimitedAndACancelRefundsHalf() {
            Player.ReachTheCity();
            City city = Player.Account.UserData.city;
            // The first upgrade takes the single default queue.
            Assert.Equal( RetCode.SUCCESS, Send( MsgId.ID_UPGRADE_BUILDING, new UpgradeBuildingReq { buildingId = Server( "11000011" ).id } ) );
            // Snapshot after the first upgrade, so the refused second one must leave wood
            // unchanged.
            long wood = city.wood, rock = city.rock, food = city.food;
            Assert.Equal( RetCode.BUILDING_QUEUE_FULL, Send( MsgId.ID_UPGRADE_BUILDING, new UpgradeBuildingReq { buildingId = Server( "11000012" ).id } ) );
            Assert.Equal( BState.STATE_NORMAL, Server( "11000012" ).state );
            Assert.Equal( wood, city.wood );

            Assert.Equal( RetCode.SUCCESS, Send( MsgId.ID_ACTIVE_EXTRA_BUILDING_QUEUE, new ActiveExtraBuildingQueueReq { number = 1 } ) );
            // Buying the extra queue took the balance from 500 to 400, a cost of 100.
            Assert.Equal( 400, Player.Account.UserData.user.diamond );
            // 172800 s is 48 hours; the 10 s range covers elapsed time.
            Assert.InRange( city.extraBuildQueueEndTime - Program.Now(), 172790, 172800 );
            Assert.True( Player.Until( () => Data.Inst.City.extraBuildQueueEndTime == city.extraBuildQueueEndTime ) );
            Assert.Equal( RetCode.SUCCESS, Send( MsgId.ID_UPGRADE_BUILDING, new UpgradeBuildingReq { buildingId = Server( "11000012" ).id } ) );
            // The second job lands in the extra queue.
            Assert.Equal( nornera.proto.Building.BuildingQueue.QUEUE_EXTRA, Server( "11000012" ).queue );
            // Both queues are busy, so a third upgrade is refused.
            Assert.Equal( RetCode.BUILDING_QUEUE_FULL, Send( MsgId.ID_UPGRADE_BUILDING, new UpgradeBuildingReq { buildingId = Server( "11000013" ).id } ) );
            // Written under Program.Gate, the same lock used for every direct edit of the server
            // account.
            lock ( Program.Gate ) city.extraBuildQueueEndTime = Program.Now() + 100; // the extra queue ends before the sawmill's job would
            // The cancel frees the extra queue, yet its 100 s remaining is too short for the
            // sawmill's job.
            Assert.Equal( RetCode.SUCCESS, Send( MsgId.ID_CANCEL_BUILDING, new CancelBuildingReq { buildingId = Server( "11000012" ).id } ) );
            Assert.Equal( RetCode.BUILDING_QUEUE_FULL, Send( MsgId.ID_UPGRADE_BUILDING, new UpgradeBuildingReq { buildingId = Server( "11000012" ).id } ) );

            // farm level 2 -> 3 cost 1800 wood, 900 stone, 1800 food; half comes back
            wood = city.wood; rock = city.rock; food = city.food;
            // Cancels the farm's level 2 to 3 job, which holds the default queue.
            Assert.Equal( RetCode.SUCCESS, Send( MsgId.ID_CANCEL_BUILDING, new CancelBuildingReq { buildingId = Server( "11000011" ).id } ) );
            // Half of each cost comes back: 1800 becomes 900, 900 becomes 450, 1800 becomes 900.
            Assert.Equal( new long[] { wood + 900, rock + 450, food + 900 }, new[] { city.wood, city.rock, city.food } );
            Assert.Equal( BState.STATE_NORMAL, Server( "11000011" ).state );
            // The level stays at 2 because the job never finished.
            Assert.Equal( 2, Server( "11000011" ).level );
            Assert.True( Player.Until( () => Data.Inst.City.wood == city.wood && Client( "11000011" ).state == BState.STATE_NORMAL ) );
            // A second cancel on an idle building answers FAIL.
            Assert.Equal( RetCode.FAIL, Send( MsgId.ID_CANCEL_BUILDING, new CancelBuildingReq { buildingId = Server( "11000011" ).id } ) );
        }

        // finishing is free inside the VIP level's window, else diamonds for the time beyond it; speed-ups; the tick's push
        [Fact]
        public void FinishingIsFreeInsideTheWindowAndTheTickEndsDueUpgrades() {
            // One 1-hour speed-up is given for the castle later.
            Player.ReachTheCity( a => Things.Give( a, "speedup1h", 1, new Changes() ) );
            Account a0 = Player.Account;
            // Starts the farm on the plot directly, without the build view.
            Assert.Equal( RetCode.SUCCESS, Send( MsgId.ID_START_BUILDING, new StartBuildingReq { bid = "11000011", land = "land_farm2" } ) );
            nornera.proto.Building farm = a0.UserListData.buildings.Find( b => b.land == "land_farm2" );
            Assert.Equal( RetCode.SUCCESS, Send( MsgId.ID_COMPLETE_BUILDING, new CompleteBuildingReq { buildingId = farm.id } ) ); // 60 s left, 300 free
            // Level 1 with 500 diamonds untouched: the finish was free.
            Assert.Equal( new[] { 1, 500 }, new[] { farm.level, a0.UserData.user.diamond } );

            nornera.proto.Building castle = Server( "castle" );
            Assert.Equal( RetCode.SUCCESS, Send( MsgId.ID_UPGRADE_BUILDING, new UpgradeBuildingReq { buildingId = castle.id } ) ); // 960 s
            // 12 is one short of the 13 worked out in the comment below.
            lock ( Program.Gate ) a0.UserData.user.diamond = 12;
            // 660 s beyond the window: between the 1-minute (5) and 1-hour (50) speed-ups, 5 + ceil(45 * 600 / 3540) = 13
            Assert.Equal( RetCode.DIAMOND_SHORTAGE, Send( MsgId.ID_COMPLETE_BUILDING, new CompleteBuildingReq { buildingId = castle.id } ) );
            // On shortage neither level nor balance changes.
            Assert.Equal( new[] { 3, 12 }, new[] { castle.level, a0.UserData.user.diamond } );
            lock ( Program.Gate ) a0.UserData.user.diamond = 13;
            Assert.Equal( RetCode.SUCCESS, Send( MsgId.ID_COMPLETE_BUILDING, new CompleteBuildingReq { buildingId = castle.id } ) );
            // The price of 13 empties the balance exactly and the castle reaches level 4.
            Assert.Equal( new[] { 4, 0 }, new[] { castle.level, a0.UserData.user.diamond } );

            // bought and used: the 1-minute offer for 5; an owned hour ends the rest
            lock ( Program.Gate ) a0.UserData.user.diamond = 5;
            // Starts the castle's upgrade to level 5 with exactly the 1-minute offer's price in
            // hand.
            Assert.Equal( RetCode.SUCCESS, Send( MsgId.ID_UPGRADE_BUILDING, new UpgradeBuildingReq { buildingId = castle.id } ) );
            int end = castle.stateEndTime;
            Assert.Equal( RetCode.SUCCESS, Send( MsgId.ID_SPEED_UP_BUILDING_WITH_BUY, new SpeedUpBuildingWithBuyReq { buildingId = castle.id, sid = "shop_speedup1m" } ) );
            // The offer takes 60 s off and spends all 5 diamonds.
            Assert.Equal( new[] { end - 60, 0 }, new[] { castle.stateEndTime, a0.UserData.user.diamond } );
            // With zero diamonds the same purchase is refused.
            Assert.Equal( RetCode.DIAMOND_SHORTAGE, Send( MsgId.ID_SPEED_UP_BUILDING_WITH_BUY, new SpeedUpBuildingWithBuyReq { buildingId = castle.id, sid = "shop_speedup1m" } ) );
            // The goods id, not the gid, names the owned item in the request.
            int goodsId = a0.UserListData.goodss.Find( g => g.gid == "speedup1h" ).id;
            Assert.Equal( RetCode.SUCCESS, Send( MsgId.ID_SPEED_UP_BUILDING, new SpeedUpBuildingReq { buildingId = castle.id, goodsId = goodsId, number = 1 } ) );
            // The hour is more than the time left, so the castle finishes at once.
            Assert.Equal( 5, castle.level );
            // The client must also see the item gone and the castle at level 5.
            Assert.True( Player.Until( () => Data.Inst.GoodsByGid( "speedup1h" ) == null && Client( "castle" ).level == 5 ) );

            // a due timer: the tick raises the level and pushes it
            Assert.Equal( RetCode.SUCCESS, Send( MsgId.ID_UPGRADE_BUILDING, new UpgradeBuildingReq { buildingId = farm.id } ) );
            // The only hour item is used up, so the same goods id now answers GOODS_SHORTAGE.
            Assert.Equal( RetCode.GOODS_SHORTAGE, Send( MsgId.ID_SPEED_UP_BUILDING, new SpeedUpBuildingReq { buildingId = farm.id, goodsId = goodsId, number = 1 } ) );
            // Makes the farm's timer due now, so only the server's tick can finish it.
            lock ( Program.Gate ) farm.stateEndTime = Program.Now();
            // Passes when the tick has raised the farm to level 2 and the client has received the
            // change.
            Assert.True( Player.Until( () => Client( "11000011", "land_farm2" ).level == 2 && Client( "11000011", "land_farm2" ).state == BState.STATE_NORMAL, 5 ) );
        }

        // production stops growing at Constants.resourceFullTime hours; only resource buildings collect
        [Fact]
        public void ProductionIsCappedAtTheFullTime() {
            // Back-dates production by 20 hours, well past the cap.
            Player.ReachTheCity( a => a.UserListData.resourceProduces.ForEach( p => p.startTime -= 20 * 3600 ) );
            long food = Player.Account.UserData.city.food;
            Assert.Equal( RetCode.SUCCESS, Send( MsgId.ID_GET_RESOURCE_PRODUCE, new GetResourceProduceReq { bid = "11000011" } ) );
            // Twenty hours passed, but only 10 count: 10 × 200 = 2000.
            Assert.Equal( food + 10 * 200, Player.Account.UserData.city.food ); // 10 hours of a level 2 farm
            Assert.Equal( RetCode.SUCCESS, Send( MsgId.ID_GET_RESOURCE_PRODUCE, new GetResourceProduceReq { bid = "11000011" } ) );
            // An immediate second collect adds at most 1, since only a few seconds have passed.
            Assert.InRange( Player.Account.UserData.city.food, food + 2000, food + 2001 );
            // The castle is not a resource building, so collecting from it answers FAIL.
            Assert.Equal( RetCode.FAIL, Send( MsgId.ID_GET_RESOURCE_PRODUCE, new GetResourceProduceReq { bid = "castle" } ) );
        }
    }
}
