/*
 * Tests the city's side systems in two ways. View tests click the real buttons, with Click
 * answering any cost confirmation through Yes, and wait with Player.Until for Data.Inst on the
 * client to change. The Rules tests open a second connection as the same account with Me, send raw
 * requests and read the server's Player.Account directly, setting up each case by editing that
 * account. Server-side helpers such as Things, Prison, Rewards and Fights are called straight on
 * accounts to give goods, capture lords or fight battles. The constructor and Dispose reset
 * EngineLoop and start or stop LocalServer, so every test gets a fresh engine and server.
 */
using data;
using FairyGUI;
using GameServer;
using Launcher;
using manager;
using network;
using nornera.proto;
using System;
using System.Collections.Generic;
using System.Linq;
using UI;
using UI.components;
using UnityEngine;
using Xunit;
using Server = GameServer.Program;

namespace Game.Tests {
    // the city's jobs (castle, wall, market, treasures, prison, altar, city boosts, relief / online / sign-in) through the views' buttons
    public class CityJobTests : IDisposable {
        public CityJobTests() {
            EngineLoop.Reset();
            LocalServer.Start();
        }

        public void Dispose() {
            EngineLoop.Reset();
            LocalServer.Stop();
        }

        static void Frames( int n = 15 ) {
            // Defaults to 15 frames of 1/30 s, half a second of engine time. Callers pass more
            // where a view needs longer to build.
            for ( int i = 0; i < n; i++ ) EngineLoop.Frame( 1 / 30f );
        }

        static List<string> Tips() {
            // Only UITips that are direct children of GRoot are counted. The list lets callers use
            // Contains with a configured tip text.
            return Enumerable.Range( 0, GRoot.inst.numChildren ).Select( i => GRoot.inst.GetChildAt( i ) ).OfType<UITips>().Select( t => t.title ).ToList();
        }

        // the player's yes on a cost confirmation, when one shows
        static void Yes() {
            // The last UIConfirm among GRoot's children is the one answered. When none is showing
            // nothing happens, so Click can be used on buttons that ask for no confirmation.
            UIConfirm c = Enumerable.Range( 0, GRoot.inst.numChildren ).Select( i => GRoot.inst.GetChildAt( i ) ).OfType<UIConfirm>().LastOrDefault();
            if ( c != null ) c.yesBtn.onClick.Call();
        }

        static void Click( GObject button ) {
            // The handler is called directly rather than through the launcher. Three frames (0.1
            // s) then let a confirmation appear before Yes answers it.
            button.onClick.Call();
            Frames( 3 );
            Yes();
        }

        static string Tip( RetCode code ) {
            // The configured tip is looked up by the code's enum name, so RetCode.FAIL is found
            // under "FAIL".
            return config.Config.Inst.FailTipHash[code.ToString()].TipText;
        }

        // a second connection as the player's account (the shared OtherPlayer client logged in by the player's passport)
        static OtherPlayer Me() {
            // Every call opens a new connection, and the tests hold each one with using so it is
            // disposed at the end of the test.
            return new OtherPlayer( Player.Account.Passport );
        }

        static void Level( Account a, string bid, int level ) {
            // Sets the level of the first server building with this bid on the given account.
            // Nothing is sent to the client.
            a.UserListData.buildings.Find( b => b.bid == bid ).level = level;
        }

        [Fact]
        public void AppointAHeroAndBuyAndWearASkin() {
            Player.ReachTheCity();
            var officers = UIManager.Inst.OpenFull<UI.castle.AppointOfficerView>();
            Frames();
            // The plus on the first post opens the hero picker, and saving there appoints the hero
            // it offers. The checks that follow expect that hero to be the first in
            // Data.Inst.Heros, placed in the building post.
            Click( officers.UI.postFirst.mainGroove.plusLoader );
            var pick = UIManager.Inst.GetOpenedView<UI.castle.AppointHerosView>();
            Click( pick.UI.saveButton );
            Assert.True( Player.Until( () => Data.Inst.CityOfficers.Count == 1 ) );
            CityOfficer officer = Data.Inst.CityOfficers[0];
            Assert.Equal( CityOfficer.OfficerPosition.POSITION_BUILDING, officer.position );
            Assert.Equal( Data.Inst.Heros[0].id, officer.heroId );
            // the post's effect as the view computes it counts in the city's buffs
            float effect = CastleCommon.Inst.GetEffect( "0", officer.heroId );
            Assert.True( effect > 0 );
            Assert.Equal( effect, Data.Inst.UserBuffByBuffId( "buildingSpeedRate" ).value, 3 );
            UIManager.Inst.CloseAll();
            // Thirty frames after CloseAll let the views close before the skin view opens.
            Frames( 30 );

            var skins = UIManager.Inst.OpenFull<UI.castle.AppearanceView>();
            Frames();
            int diamonds = Data.Inst.User.diamond;
            Click( skins.UI.buyButton );
            Assert.True( Player.Until( () => Data.Inst.CityAppearances.Count == 1 ) );
            string bought = Data.Inst.CityAppearances[0].appearance;
            // The price comes from the bought skin's AppearanceHash entry, cast to int.
            Assert.Equal( diamonds - (int)config.Config.Inst.AppearanceHash[bought].Price, Data.Inst.User.diamond );
            // wear it
            Click( skins.UI.changeButton );
            Assert.True( Player.Until( () => Data.Inst.City.castleAppearance == bought ) );

            // a second purchase of the same skin: the client stops it, the server refuses it
            using var raw = Me();
            Assert.Equal( RetCode.CITY_APPEARANCE_DUPLICATE, raw.Request<CommonResp>( MsgId.ID_BUY_CASTLE_APPEARANCE, new BuyCastleAppearanceReq { appearance = bought } ).code );
        }

        [Fact]
        public void OfficerRules() {
            Player.ReachTheCity( a => {
                // A second hero, merlin, is added with a fresh id from NewId. The account then
                // holds arthur as its first hero and merlin as its second.
                a.UserListData.heros.Add( new Hero { id = a.NewId(), hid = "merlin", level = 2, star = 1, quality = Hero.HeroQuality.QUALITY_PURPLE } );
            } );
            using var raw = Me();
            Account a = Player.Account;
            int arthur = a.UserListData.heros[0].id, merlin = a.UserListData.heros[1].id;
            // the deputy slots open at castle level 5; no such hero; then arthur to research, then moved to building
            Assert.Equal( RetCode.BUILDING_PRE_COND, raw.Request<CommonResp>( MsgId.ID_APPOINT, new AppointReq { heroId = arthur, position = 1, index = 1 } ).code );
            Assert.Equal( RetCode.HERO_NOT_EXIST, raw.Request<CommonResp>( MsgId.ID_APPOINT, new AppointReq { heroId = 999, position = 1 } ).code );
            // Arthur is appointed at position 1 and then at position 0, which the next check shows
            // to be the building post. A single officer remains, so appointing a hero who already
            // holds a post moves that hero.
            Assert.Equal( RetCode.SUCCESS, raw.Request<CommonResp>( MsgId.ID_APPOINT, new AppointReq { heroId = arthur, position = 1 } ).code );
            Assert.Equal( RetCode.SUCCESS, raw.Request<CommonResp>( MsgId.ID_APPOINT, new AppointReq { heroId = arthur, position = 0 } ).code );
            Assert.Equal( CityOfficer.OfficerPosition.POSITION_BUILDING, Assert.Single( a.UserListData.cityOfficers ).position );
            // The moved officer's old record is reported as deleted: a positive id appears among
            // the deleteListData ids of the DataChange pushes the raw connection received.
            Assert.Contains( raw.All<DataChange>( MsgId.ID_DATA_CHANGE ).SelectMany( d => d.deleteListData.cityOfficerIds ), id => id > 0 );
            // a post whose work runs keeps its officer
            a.UserListData.buildings[0].state = Building.BuildingState.STATE_UPGRADING;
            Assert.Equal( RetCode.FAIL, raw.Request<CommonResp>( MsgId.ID_CANCEL_APPOINT, new CancelAppointReq { officerId = a.UserListData.cityOfficers[0].id } ).code );
            a.UserListData.buildings[0].state = Building.BuildingState.STATE_NORMAL;
            Assert.Equal( RetCode.SUCCESS, raw.Request<CommonResp>( MsgId.ID_CANCEL_APPOINT, new CancelAppointReq { officerId = a.UserListData.cityOfficers[0].id } ).code );
            Assert.Empty( a.UserListData.cityOfficers );
            // With no officer left, the buildingSpeedRate buff is 0 to three places.
            Assert.Equal( 0, a.UserListData.userBuffs.Find( b => b.buffId == "buildingSpeedRate" ).value, 3 );
            // auto appoint: all or none (one hero twice fails)
            var twice = new AutoAppointReq();
            twice.positions.Add( new AutoAppointReq.PositionData { heroId = merlin, position = 1 } );
            twice.positions.Add( new AutoAppointReq.PositionData { heroId = merlin, position = 0 } );
            Assert.Equal( RetCode.FAIL, raw.Request<CommonResp>( MsgId.ID_AUTO_APPOINT, twice ).code );
            // With the second entry changed to arthur, each post gets its own hero and both
            // appointments are made.
            twice.positions[1].heroId = arthur;
            Assert.Equal( RetCode.SUCCESS, raw.Request<CommonResp>( MsgId.ID_AUTO_APPOINT, twice ).code );
            Assert.Equal( 2, a.UserListData.cityOfficers.Count );
            // skins: unknown, not owned, too dear
            Assert.Equal( RetCode.CITY_APPEARANCE_LACKED, raw.Request<CommonResp>( MsgId.ID_CASTLE_APPEARANCE, new CastleAppearanceReq { appearanceId = 12345 } ).code );
            // One diamond is too few for stoneKeep, and no skin is recorded.
            a.UserData.user.diamond = 1;
            Assert.Equal( RetCode.DIAMOND_SHORTAGE, raw.Request<CommonResp>( MsgId.ID_BUY_CASTLE_APPEARANCE, new BuyCastleAppearanceReq { appearance = "stoneKeep" } ).code );
            Assert.Empty( a.UserListData.cityAppearances );
        }

        [Fact]
        public void RepairTheDamagedWall() {
            // The start time is taken before ReachTheCity so that the broken state begins when the
            // test sets up.
            int start = Server.Now();
            Player.ReachTheCity( a => a.UserData.wallState = new WallState { state = WallState.StateType.STATE_BROKEN, originLoseHealth = 1250, hourRate = 10, stateStartTime = start } );
            var wall = UIManager.Inst.OpenFull<UI.wall.WallDefenceView>();
            Frames();
            int diamonds = Data.Inst.User.diamond;
            // The repair button opens DiamondRepairView. Its repairBtn pays, and Click answers any
            // confirmation.
            Click( wall.UI.repairButton );
            var repair = UIManager.Inst.GetOpenedView<UI.wall.DiamondRepairView>();
            Click( repair.UI.repairBtn );
            Assert.True( Player.Until( () => Data.Inst.WallState.state == WallState.StateType.STATE_NORMAL ) );
            // This damage costs 13 diamonds, and the lost health goes back to 0.
            Assert.Equal( diamonds - 13, Data.Inst.User.diamond );
            Assert.Equal( 0, Data.Inst.WallState.originLoseHealth );

            // a whole wall: nothing to repair, nothing paid
            using var raw = Me();
            Assert.Equal( RetCode.FAIL, raw.Request<CommonResp>( MsgId.ID_REPAIR_WALL, new RepairWallReq() ).code );
            // The server's diamonds are still the amount left after the paid repair.
            Assert.Equal( diamonds - 13, Player.Account.UserData.user.diamond );
        }

        // a second player's attack wins against the city (its soldiers away): the wall burns as the Constants say; the
        // defence view's extinguisher, bought and used there, puts the fire out and the wall repairs itself (or is whole)
        [Fact]
        public void AWallSetOnFireByALostDefenceIsPutOut() {
            // With every soldier's count at zero, the city has no defenders and the raider's
            // attack wins.
            Player.ReachTheCity( a => a.UserListData.soldiers.ForEach( x => x.count = 0 ) );
            Account me = Player.Account;
            using var raider = new OtherPlayer( "raider" );
            // The attack targets the player's own kingdom and coordinates.
            MarchTroopReq attack = new MarchTroopReq { kingdom = me.UserData.city.kingdom, targetXy = me.UserData.city.xy, troopTask = MarchTroopReq.TroopTask.TASK_ATTACK_CITY };
            attack.soldiers.Add( new SoldierData { sid = "13000001", number = 200 } );
            Assert.Equal( RetCode.SUCCESS, raider.Request<CommonResp>( MsgId.ID_MARCH_TROOPS, attack ).code );
            // Player.Until gets a limit of 30 to cover the march and the battle.
            Assert.True( Player.Until( () => Data.Inst.WallState.state == WallState.StateType.STATE_FIRE, 30 ) );
            WallState w = Data.Inst.WallState;
            // The client's hourRate and fire length are compared with the server's Constants
            // table, each read as an int.
            Assert.Equal( ( (int)Server.Tables["Constants"]["wallFireHourRate"], (int)Server.Tables["Constants"]["wallFireTime"] ), ( w.hourRate, w.fireEndTime - w.stateStartTime ) );

            var wall = UIManager.Inst.OpenFull<UI.wall.WallDefenceView>();
            Frames();
            // The defence view shows its "fire" page.
            Assert.Equal( "fire", wall.UI.stateShow.selectedPage );
            int diamonds = Data.Inst.User.diamond;
            Click( wall.UI.extinguishButton );
            // The extinguish button opens UseGoodsView. Its buy-and-use takes the shop price and
            // uses the bought extinguisher at once, so none is left afterwards.
            Click( UIManager.Inst.GetOpenedView<UseGoodsView>().UI.buyAndUseButton );
            Assert.True( Player.Until( () => Data.Inst.WallState.state != WallState.StateType.STATE_FIRE ) );
            // Once the fire is out, the wall's hourRate becomes the configured WallRepairHourRate.
            Assert.Equal( (int)config.Config.Inst.Constants.WallRepairHourRate, Data.Inst.WallState.hourRate );
            Assert.Equal( diamonds - config.Config.Inst.ShopHash["shop_extinguishFireGoods"].Price, Data.Inst.User.diamond );
            Assert.Equal( 0, Things.Count( me, "extinguishFireGoods" ) );
        }

        [Fact]
        public void WallRules() {
            Player.ReachTheCity();
            Account a = Player.Account;
            using var raw = Me();
            int now = Server.Now();
            // burning: no extinguisher
            a.UserData.wallState = new WallState { state = WallState.StateType.STATE_FIRE, originLoseHealth = 100, hourRate = 3600, stateStartTime = now - 10, fireEndTime = now + 100 };
            Assert.Equal( RetCode.GOODS_SHORTAGE, raw.Request<CommonResp>( MsgId.ID_EXTINGUISH_FIRE, new ExtinguishFireReq() ).code );
            // too few diamonds for the repair
            a.UserData.user.diamond = 1;
            Assert.Equal( RetCode.DIAMOND_SHORTAGE, raw.Request<CommonResp>( MsgId.ID_REPAIR_WALL, new RepairWallReq() ).code );
            Assert.Equal( WallState.StateType.STATE_FIRE, a.UserData.wallState.state );
            // a fire that burns out leaves the wall broken (the tick)
            a.UserData.wallState = new WallState { state = WallState.StateType.STATE_FIRE, originLoseHealth = 50, hourRate = 3600, stateStartTime = now - 20, fireEndTime = now - 10 };
            // Player.Until gets a limit of 5 for the tick to act.
            Assert.True( Player.Until( () => a.UserData.wallState.state == WallState.StateType.STATE_BROKEN, 5 ) );
            Assert.Equal( 60, a.UserData.wallState.originLoseHealth );
        }

        [Fact]
        public void RefreshLockAndBuyMarketOffers() {
            // The castle is raised to level 5 on the server account before the player reaches the
            // city. The market tests all start from that level.
            Player.ReachTheCity( a => Level( a, "castle", 5 ) );
            var market = UIManager.Inst.OpenWindow<UI.market.MarketView>();
            // Opening the view brings the offers. Their number must equal MarketThingNumber, and
            // the list must show 6 rows.
            Assert.True( Player.Until( () => Data.Inst.Markets.Count == config.Config.Inst.Constants.MarketThingNumber ) );
            Assert.True( Player.Until( () => market.UI.thingsList.numItems == 6 ) );
            var items = market.UI.thingsList.GetChildren().Cast<UI.market.UIThingItem>().ToList();
            // lock the first offer, refresh: it stays, the others are drawn anew
            int locked = items[0].marketId;
            // Clicking the lock loader locks the first offer.
            Click( items[0].lockLoader );
            Assert.True( Player.Until( () => Data.Inst.MarketById( locked ).@lock ) );
            List<int> before = Data.Inst.Markets.Select( m => m.id ).ToList();
            Click( market.UI.freeRefreshBtn );
            Assert.True( Player.Until( () => Data.Inst.MarketRefreshLog.coolDownStartTime > 0 && Data.Inst.Markets.Count == 6 ) );
            Assert.Contains( locked, Data.Inst.Markets.Select( m => m.id ) );
            // Of the old ids only one survives, the locked one, so the refresh replaced the other
            // offers with new records.
            Assert.Equal( 1, Data.Inst.Markets.Count( m => before.Contains( m.id ) ) );
            Frames();
            // After a refresh the view shows its "normalCd" cooldown page.
            Assert.Equal( "normalCd", market.UI.stateShow.selectedPage );
            // buy an offer: its price taken, its thing given
            nornera.proto.Market offer = Data.Inst.MarketById( locked );
            // The resource balance is read through UICommon by the offer's resource id, and the
            // count of things from the server account.
            long had = UICommon.Inst.GetUserResourceById( offer.needResourceId );
            long got = Things.Count( Player.Account, offer.thingId );
            var item = market.UI.thingsList.GetChildren().Cast<UI.market.UIThingItem>().First( i => i.marketId == locked );
            Click( item.exchangeButton );
            Assert.True( Player.Until( () => Data.Inst.MarketById( locked ).sold ) );
            // The price is taken and the thing is given.
            Assert.Equal( had - offer.needResourceNumber, UICommon.Inst.GetUserResourceById( offer.needResourceId ) );
            Assert.Equal( got + offer.thingNumber, Things.Count( Player.Account, offer.thingId ) );

            // a refresh during the cooldown: the tip, no new offers
            List<int> now = Data.Inst.Markets.Select( m => m.id ).ToList();
            Click( market.UI.freeRefreshBtn );
            // The tip must match the configured FAIL text, and the offer ids stay as they were.
            Assert.True( Player.Until( () => Tips().Contains( Tip( RetCode.FAIL ) ) ) );
            Assert.Equal( now, Data.Inst.Markets.Select( m => m.id ).ToList() );

            // the advanced offers, priced in diamonds: one bought
            Assert.Equal( "clicked Market/n6", Commands.Run( "click Market/n6" ) );
            Assert.True( Player.Until( () => Data.Inst.AdvanceMarkets.Count == 6 && market.UI.advThingsList.numItems == 6 ) );
            Assert.All( Data.Inst.AdvanceMarkets, m => Assert.Equal( "diamond", m.needThingId ) );
            var adv = (UI.market.UIThingItem)market.UI.advThingsList.GetChildAt( 0 );
            // The price is the offer's needThingNumber.
            int diamonds = Data.Inst.User.diamond, price = Data.Inst.AdvanceMarkets.First( m => m.id == adv.marketId ).needThingNumber;
            Click( adv.diamondExBtn );
            Assert.True( Player.Until( () => Data.Inst.AdvanceMarkets.First( m => m.id == adv.marketId ).sold ) );
            Assert.Equal( diamonds - price, Data.Inst.User.diamond );
        }

        [Fact]
        public void AdvanceMarketRules() {
            Player.ReachTheCity( a => Level( a, "castle", 5 ) );
            Account a = Player.Account;
            using var raw = Me();
            // A second init leaves the same offer ids, so it does not draw new offers.
            Assert.Equal( RetCode.SUCCESS, raw.Request<CommonResp>( MsgId.ID_INIT_ADVANCE_MARKET, new InitAdvanceMarketReq() ).code );
            Assert.Equal( 6, a.UserListData.advanceMarkets.Count );
            List<int> offers = a.UserListData.advanceMarkets.Select( m => m.id ).ToList();
            Assert.Equal( RetCode.SUCCESS, raw.Request<CommonResp>( MsgId.ID_INIT_ADVANCE_MARKET, new InitAdvanceMarketReq() ).code );
            Assert.Equal( offers, a.UserListData.advanceMarkets.Select( m => m.id ).ToList() );
            // within the cooldown a refresh is paid: the base price, then dearer
            Assert.Equal( RetCode.FAIL, raw.Request<CommonResp>( MsgId.ID_REFRESH_ADVANCE_MARKET, new RefreshAdvanceMarketReq { useDiamond = false } ).code );
            int diamonds = a.UserData.user.diamond;
            // The first paid refresh costs RefreshAdvanceMarketDiamond and the second costs that
            // plus AdvMktRefreshAddDiamond, for 2 × base + add in all. advanceRefreshTimes counts
            // 2.
            Assert.Equal( RetCode.SUCCESS, raw.Request<CommonResp>( MsgId.ID_REFRESH_ADVANCE_MARKET, new RefreshAdvanceMarketReq { useDiamond = true } ).code );
            Assert.Equal( RetCode.SUCCESS, raw.Request<CommonResp>( MsgId.ID_REFRESH_ADVANCE_MARKET, new RefreshAdvanceMarketReq { useDiamond = true } ).code );
            var c = config.Config.Inst.Constants;
            Assert.Equal( diamonds - 2 * c.RefreshAdvanceMarketDiamond - c.AdvMktRefreshAddDiamond, a.UserData.user.diamond );
            Assert.Equal( 2, a.UserData.marketRefreshLog.advanceRefreshTimes );
            // buying: the price short, then bought once
            AdvanceMarket offer = a.UserListData.advanceMarkets[0];
            // All of the priced thing is taken away and then exactly needThingNumber is given
            // back. The buy succeeds only when the price is met exactly, and a third buy of the
            // same offer fails because it is sold.
            Things.Take( a, offer.needThingId, Things.Count( a, offer.needThingId ), null );
            Assert.NotEqual( RetCode.SUCCESS, raw.Request<CommonResp>( MsgId.ID_BUY_ADVANCE_MARKET_THING, new BuyAdvanceMarketThingReq { marketId = offer.id } ).code );
            Things.Give( a, offer.needThingId, offer.needThingNumber, null );
            Assert.Equal( RetCode.SUCCESS, raw.Request<CommonResp>( MsgId.ID_BUY_ADVANCE_MARKET_THING, new BuyAdvanceMarketThingReq { marketId = offer.id } ).code );
            Assert.Equal( RetCode.FAIL, raw.Request<CommonResp>( MsgId.ID_BUY_ADVANCE_MARKET_THING, new BuyAdvanceMarketThingReq { marketId = offer.id } ).code );
            Assert.True( offer.sold );
            // after the cooldown the refresh is free and the cooldown starts again
            a.UserData.marketRefreshLog.advanceCoolDownStartTime -= c.RefreshAdvanceMarketCoolDown;
            diamonds = a.UserData.user.diamond;
            Assert.Equal( RetCode.SUCCESS, raw.Request<CommonResp>( MsgId.ID_REFRESH_ADVANCE_MARKET, new RefreshAdvanceMarketReq { useDiamond = false } ).code );
            Assert.Equal( diamonds, a.UserData.user.diamond );
            Assert.InRange( a.UserData.marketRefreshLog.advanceCoolDownStartTime, Server.Now() - 2, Server.Now() );
        }

        [Fact]
        public void MarketTabTappedBeforeTheOffersCome() {
            Player.ReachTheCity( a => Level( a, "castle", 5 ) );
            var market = UIManager.Inst.OpenWindow<UI.market.MarketView>();
            // the advanced tab tapped at once: the first offers of both markets come while it shows
            market.UI.GetChild( "n6" ).onClick.Call();
            Assert.True( Player.Until( () => market.UI.thingsList.numItems == 6 && market.UI.advThingsList.numItems == 6 ) );
            Frames();
            // each list shows its own market's offers
            Assert.Equal( Data.Inst.Markets.OrderBy( m => m.seq ).Select( m => m.id ), market.UI.thingsList.GetChildren().Cast<UI.market.UIThingItem>().Select( i => i.marketId ) );
            Assert.Equal( Data.Inst.AdvanceMarkets.OrderBy( m => m.seq ).Select( m => m.id ), market.UI.advThingsList.GetChildren().Cast<UI.market.UIThingItem>().Select( i => i.marketId ) );
        }

        [Fact]
        public void FuseATreasure() {
            // Six fragments are given, and one remains after fusing, so a fuse uses five.
            Player.ReachTheCity( a => Things.Give( a, "goldenChalice", 6, null ) );
            var view = UIManager.Inst.OpenFull<UI.warehouse.TreasureView>();
            Frames();
            var fragment = view.UI.fragmentList.GetChildren().Cast<UI.warehouse.UIFragmentItem>().Single();
            Click( fragment.fuseButton );
            Assert.True( Player.Until( () => Data.Inst.Treasures.Count == 1 ) );
            Treasure t = Data.Inst.Treasures[0];
            Assert.Equal( "goldenChalice", t.tid );
            Assert.Equal( 1, Data.Inst.TreasureFragments.Single().number );
            // The treasure disappears 86400 s after fusing, that is 24 hours, with 10 s of slack.
            Assert.InRange( t.disappearTime - Server.Now(), 86390, 86400 );
            Assert.True( Player.Until( () => UIManager.Inst.GetCurrentView<UI.warehouse.GainTreasureView>() != null ) );

            // a troop marched to dig it (as the map's dig sends it): there, it is the treasure's digger; the warehouse's row
            // counts the dig down and its speed button opens the speed-up of that troop
            ControllerManager.Inst.SendCommand( CommandType.START_MARCH, new Params { { "kingdom", t.kingdom }, { "targetXy", t.xy }, { "task", MarchTroopReq.TroopTask.TASK_DIGG }, { "soldiers", "13000001,10" } } );
            // Player.Until gets a limit of 30 for the march to arrive and the troop to stay.
            Assert.True( Player.Until( () => Data.Inst.Troopss.Count == 1 && Data.Inst.Troopss[0].state == Troops.TroopState.STATE_STAY, 30 ) );
            int troop = Data.Inst.Troopss[0].id;
            // The server records the troop as the treasure's digger.
            Assert.Equal( troop, Data.Inst.TreasureById( t.id ).troopsId );
            UIManager.Inst.CloseAll();
            // The treasure view is reopened so it shows the dig.
            view = UIManager.Inst.OpenFull<UI.warehouse.TreasureView>();
            Frames();
            Assert.Equal( "clicked Treasure/n7", Commands.Run( "click Treasure/n7" ) ); // the locations tab
            var row = (UI.warehouse.UILocationItem)view.UI.locationList.GetChildAt( 0 );
            Assert.True( Player.Until( () => row.stateShow.selectedPage == "digging" && row.countdownPb.value > 0 ) );
            // The clock shows 00:00 or 00:01 before its seconds, so under two minutes of digging
            // are left.
            Assert.Matches( "^00:0[01]:", row.countdownPb.GetChild( "value" ).text );
            Click( row.speedButton );
            Frames( 30 );
            // The speed view's QueueId is the digging troop's id.
            Assert.Equal( troop, UIManager.Inst.GetCurrentView<UI.warehouse.DigTreasureSpeedView>().QueueId );

            // the queue is full now (warehouse level 1: one treasure)
            Things.Give( Player.Account, "goldenChalice", 4, null );
            using var raw = Me();
            Assert.Equal( RetCode.TREASURE_QUEUE_FULL, raw.Request<FuseTreasureResp>( MsgId.ID_FUSE_TREASURE, new FuseTreasureReq { fragmentId = Player.Account.UserListData.treasureFragments[0].id } ).code );
        }

        // 914/915: a digging troop sped up by dig speed-ups owned, then by one bought; a troop that is not there, too few goods
        [Fact]
        public void DigSpeedUpRules() {
            Player.ReachTheCity( a => Things.Give( a, "digSpeedup", 2, null ) );
            Account a = Player.Account;
            using var raw = Me();
            int end = Server.Now() + 3600, diamonds = a.UserData.user.diamond;
            // The troop is added straight to the server account, staying and ending an hour from
            // now.
            Troops dig = new Troops { id = a.NewId(), endTime = end, state = Troops.TroopState.STATE_STAY };
            a.UserListData.troopss.Add( dig );
            int goods = a.UserListData.goodss.Find( g => g.gid == "digSpeedup" ).id;
            // 999 is not one of the account's troops.
            Assert.Equal( RetCode.TROOPS_NOT_EXIST, raw.Request<CommonResp>( MsgId.ID_SPEED_UP_DIG_TREASURE, new SpeedUpDigTreasureReq { troopsId = 999, goodsId = goods, number = 1 } ).code );
            // Three are asked for and two are owned.
            Assert.Equal( RetCode.GOODS_SHORTAGE, raw.Request<CommonResp>( MsgId.ID_SPEED_UP_DIG_TREASURE, new SpeedUpDigTreasureReq { troopsId = dig.id, goodsId = goods, number = 3 } ).code );
            Assert.Equal( RetCode.SUCCESS, raw.Request<CommonResp>( MsgId.ID_SPEED_UP_DIG_TREASURE, new SpeedUpDigTreasureReq { troopsId = dig.id, goodsId = goods, number = 2 } ).code );
            // Two dig speed-ups take 60 s each, 120 s in all.
            Assert.Equal( end - 120, dig.endTime );
            Assert.Equal( RetCode.SUCCESS, raw.Request<CommonResp>( MsgId.ID_SPEED_UP_DIG_TREASURE_WITH_BUY, new SpeedUpDigTreasureWithBuyReq { troopsId = dig.id, sid = "shop_digSpeedup" } ).code );
            // One bought dig speed-up takes another 60 s, for 180 s, and costs 10 diamonds.
            Assert.Equal( end - 180, dig.endTime );
            Assert.Equal( diamonds - 10, a.UserData.user.diamond );
            // a general speed-up does not speed a dig
            Assert.Equal( RetCode.FAIL, raw.Request<CommonResp>( MsgId.ID_SPEED_UP_DIG_TREASURE_WITH_BUY, new SpeedUpDigTreasureWithBuyReq { troopsId = dig.id, sid = "shop_speedup1m" } ).code );
        }

        // the captive: a second account whose lord the player holds
        static Account Captive( Account captor, Prisoner.PrisonerState state ) {
            Accounts.Created = null;
            Account captive = Server.Accounts.Create( "captive-" + Guid.NewGuid(), "en", Server.Now() );
            Level( captor, "castle", 5 );
            // The captor's castle is set to 5 before the capture. Prison.Capture returns the
            // prisoner record, whose state is then overwritten with the one asked for. The tests
            // call this from ReachTheCity's callback with the player's account as captor.
            Prison.Capture( captor, captive, new Changes() ).prisonerState = state;
            return captive;
        }

        [Fact]
        public void KillAPrisonerAndTheAltarShowsIt() {
            Account captive = null;
            Player.ReachTheCity( a => captive = Captive( a, Prisoner.PrisonerState.PRISONER_STATE_COULD_KILL ) );
            // The captive's leader is already in KILL_WAIT right after the capture, before any
            // kill.
            Assert.Equal( UserRole.LeaderState.LEADER_STATE_KILL_WAIT, captive.UserData.userRole.leaderState );
            var detail = UIManager.Inst.OpenFull<UI.prison.CaptiveDetailView>( new Params { { "prisonerUid", captive.Uid } } );
            Frames();
            Click( detail.UI.killButton );
            // Killing empties the prison and adds one kill log, which carries the captive's name.
            Assert.True( Player.Until( () => Data.Inst.Prisoners.Count == 0 && Data.Inst.RoleKillLogs.Count == 1 ) );
            Assert.Equal( captive.UserData.user.name, Data.Inst.RoleKillLogs[0].prisonerName );
            Assert.Equal( UserRole.LeaderState.LEADER_STATE_KILLED, captive.UserData.userRole.leaderState );
            Assert.Equal( config.Config.Inst.UserUpgradeList.Array[0].KillWaitTime, captive.UserData.userRole.stateEndTime - captive.UserData.userRole.stateStartTime ); // the revive time
            // The captive gets one roleKilledByLogs entry.
            Assert.Single( captive.UserListData.roleKilledByLogs );
            // the altar's boost of its level runs for activeAltarTime
            UIManager.Inst.CloseAll();
            // The altar view is opened for the client's altar building, found by bid, and shows
            // its "active" page.
            var altar = UIManager.Inst.OpenFull<UI.altar.AltarBoostView>( new Params { { "buildingId", Data.Inst.Buildings.Find( b => b.bid == "altar" ).id } } );
            Frames();
            Assert.Equal( "active", altar.UI.activeState.selectedPage );
            // The altar's temporary armyATKRate buff equals the first altar level's AttackAddon
            // and lasts ActiveAltarTime.
            UserBuffTemporary atk = Data.Inst.UserBuffTemporarys.Single( b => b.buffId == "armyATKRate" && b.buffType == UserBuffTemporary.BuffType.BUFF_TYPE_ALTAR );
            Assert.Equal( config.Config.Inst.AltarUpgradeList[0].AttackAddon, atk.value, 3 );
            Assert.Equal( config.Config.Inst.Constants.ActiveAltarTime, atk.endTime - atk.startTime );
            Click( altar.UI.epitaphButton );
            Frames();
            // Each GComponent under GRoot is searched together with its direct children, with
            // Prepend adding the component itself. Single requires exactly one UIEpitaph at those
            // two depths.
            UI.altar.UIEpitaph epitaph = Enumerable.Range( 0, GRoot.inst.numChildren ).Select( i => GRoot.inst.GetChildAt( i ) as GComponent ).Where( g => g != null )
                .SelectMany( g => Enumerable.Range( 0, g.numChildren ).Select( i => g.GetChildAt( i ) ).Prepend( g ) ).OfType<UI.altar.UIEpitaph>().Single();
            // The epitaph's one entry is the kill made above.
            Assert.Equal( 1, epitaph.list.numItems );
        }

        [Fact]
        public void RansomAPrisonerAndLockItsFigure() {
            Account captive = null;
            Player.ReachTheCity( a => captive = Captive( a, Prisoner.PrisonerState.PRISONER_STATE_KILL_WAIT ) );
            var detail = UIManager.Inst.OpenFull<UI.prison.CaptiveDetailView>( new Params { { "prisonerUid", captive.Uid } } );
            Frames();
            Click( detail.UI.ransomButton );
            var ransom = UIManager.Inst.GetOpenedView<UI.prison.SetRansomView>();
            Frames();
            // 2500 typed on the number pad
            foreach ( string path in new[] { "SetRansom/ransomInput", "NumberInputer/numberBtnList/1", "NumberInputer/numberBtnList/4", "NumberInputer/zeroButton", "NumberInputer/zeroButton", "NumberInputer/confirmButton" } )
                Assert.Equal( "clicked " + path, Commands.Run( "click " + path ) );
            Click( ransom.UI.setButton );
            Assert.True( Player.Until( () => Data.Inst.Prisoners[0].ransom == 2500 ) );
            // The ransom reaches both the client's prisoner and the captive's role on the server.
            Assert.Equal( 2500, captive.UserData.userRole.ransom );

            // the figure locked: without the goods the lock opens its purchase, bought there, then the lock takes it
            int diamonds = Data.Inst.User.diamond;
            // The loop runs twice. In the first round the goods are missing, so using opens
            // BuyGoods, whose button is clicked until the goods arrive. In the second round the
            // use consumes them.
            for ( int i = 0; i < 2; i++ ) {
                // The predicate clicks lockHeadButton again whenever LockFigureView is not open,
                // so the view opens once the lord's info has loaded.
                Assert.True( Player.Until( () => { if ( UIManager.Inst.GetOpenedView<UI.prison.LockFigureView>() == null ) detail.UI.lockHeadButton.onClick.Call(); return UIManager.Inst.GetCurrentView<UI.prison.LockFigureView>() != null; } ) ); // once the lord's info is in
                Assert.Equal( "clicked LockFigure/figureList/0", Commands.Run( "click LockFigure/figureList/0" ) );
                Assert.Equal( "clicked LockFigure/useButton", Commands.Run( "click LockFigure/useButton" ) );
                if ( i == 0 ) Assert.True( Player.Until( () => Commands.Run( "click BuyGoods/buyButton" ) == "clicked BuyGoods/buyButton" && Data.Inst.GoodsByGid( "lockPrisonerFigureGoods" ) != null ) );
            }
            // The server's lockedFigure is set and the goods count is back to 0.
            Assert.True( Player.Until( () => !string.IsNullOrEmpty( captive.UserData.userRole.lockedFigure ) && UICommon.Inst.GetGoodsOwnCount( "lockPrisonerFigureGoods" ) == 0 ) );
            Assert.Equal( diamonds - 30, Data.Inst.User.diamond ); // shop_lockPrisonerFigureGoods
            // the captive pays (1075): the captor gets the ransom less the ransomTax percent
            Things.Give( captive, "crystal", 1500, new Changes() ); // 2500 in all
            long crystal = Data.Inst.City.crystal;
            using var payer = new OtherPlayer( captive.Passport );
            Assert.Equal( RetCode.SUCCESS, payer.Request<CommonResp>( MsgId.ID_PAY_RANSOM, new PayRansomReq() ).code );
            // 2250 is 2500 less 10 percent, so the test expects a ransomTax of 10. The failure
            // message shows the crystal value reached.
            Assert.True( Player.Until( () => Data.Inst.City.crystal == crystal + 2250 ), Data.Inst.City.crystal + "" );
        }

        [Fact]
        public void PrisonRules() {
            Account captive = null;
            Player.ReachTheCity( a => captive = Captive( a, Prisoner.PrisonerState.PRISONER_STATE_KILL_WAIT ) );
            Account a = Player.Account;
            using var raw = Me();
            // p is the server's prisoner record, which the later steps edit directly.
            Prisoner p = a.UserListData.prisoners[0];
            // waiting: not yet to be killed, at once only with the goods
            Assert.Equal( RetCode.FAIL, raw.Request<CommonResp>( MsgId.ID_KILL_PRISONER, new KillPrisonerReq { prisonerUid = captive.Uid } ).code );
            Assert.Equal( RetCode.GOODS_SHORTAGE, raw.Request<CommonResp>( MsgId.ID_KILL_PRISONER, new KillPrisonerReq { prisonerUid = captive.Uid, immediately = true } ).code );
            // ransom below the least, the figure locked for its goods
            Assert.Equal( RetCode.FAIL, raw.Request<CommonResp>( MsgId.ID_SET_RANSOM, new SetRansomReq { prisonerUid = captive.Uid, crystal = 5 } ).code );
            Assert.Equal( RetCode.GOODS_SHORTAGE, raw.Request<CommonResp>( MsgId.ID_LOCK_PRISONER_FIGURE, new LockPrisonerFigureReq { prisonerUid = captive.Uid, fid = "pig" } ).code );
            Assert.Equal( RetCode.SUCCESS, raw.Request<CommonResp>( MsgId.ID_BUY_GOODS, new BuyGoodsReq { sid = "shop_lockPrisonerFigureGoods", number = 1 } ).code );
            Assert.Equal( RetCode.SUCCESS, raw.Request<CommonResp>( MsgId.ID_LOCK_PRISONER_FIGURE, new LockPrisonerFigureReq { prisonerUid = captive.Uid, fid = "pig" } ).code );
            Assert.Equal( "pig", captive.UserData.userRole.lockedFigure );
            // the wait over (the tick): may be killed
            p.stateEndTime = Server.Now() - 1;
            Assert.True( Player.Until( () => p.prisonerState == Prisoner.PrisonerState.PRISONER_STATE_COULD_KILL, 5 ) );
            Assert.Equal( UserRole.LeaderState.LEADER_STATE_COULD_KILL, captive.UserData.userRole.leaderState );
            // released: home again
            Assert.Equal( RetCode.SUCCESS, raw.Request<CommonResp>( MsgId.ID_RELEASE_PRISONER, new ReleasePrisonerReq { prisonerUid = captive.Uid } ).code );
            Assert.Empty( a.UserListData.prisoners );
            Assert.Equal( UserRole.LeaderState.LEADER_STATE_NORMAL, captive.UserData.userRole.leaderState );
            Assert.Equal( RetCode.FAIL, raw.Request<CommonResp>( MsgId.ID_RELEASE_PRISONER, new ReleasePrisonerReq { prisonerUid = captive.Uid } ).code );
            // a captor below the kill level holds the lord only until the wait ends, then the lord goes home
            Level( a, "castle", 3 );
            // At castle level 3 the capture gives ESCAPE_WAIT. Once its end has passed, the tick
            // removes the prisoner.
            Prisoner held = Prison.Capture( a, captive, new Changes() );
            Assert.Equal( Prisoner.PrisonerState.PRISONER_STATE_ESCAPE_WAIT, held.prisonerState );
            held.stateEndTime = Server.Now() - 1;
            Assert.True( Player.Until( () => a.UserListData.prisoners.Count == 0, 5 ) );
        }

        // a won city battle takes the lord to the winner's prison only from the castle level captureMinCastleLevel
        [Fact]
        public void ACityBattleTakesTheLordFromTheCaptureCastleLevel() {
            // The captor exists only on the server, with no client. A prison is added for it on
            // land_plot8.
            Account captor = Server.Accounts.Create( "captor-" + Guid.NewGuid(), "en", Server.Now() );
            captor.UserListData.buildings.Add( new Building { id = captor.NewId(), bid = "prison", land = "land_plot8", level = 1 } );
            int least = (int)Server.Tables["Constants"]["captureMinCastleLevel"];
            // The loop runs at one level below the least and at the least. Only the second round
            // must take the lord.
            foreach ( int level in new[] { least - 1, least } ) {
                // A fresh captive is made for each round, so the defender's report is a single
                // mail.
                Account captive = Server.Accounts.Create( "captive-" + Guid.NewGuid(), "en", Server.Now() );
                captive.UserListData.soldiers.ForEach( x => x.count = 0 ); // no defenders: the attack wins
                Level( captive, "castle", level );
                // Marches.Format turns the list of ten soldiers into the troop's soldiers field.
                var troop = new Troops { id = captor.NewId(), soldiers = Marches.Format( new List<SoldierData> { new SoldierData { sid = "13000001", number = 10 } } ) };
                // The fight is run under Server.Gate, the lock the tests take around server calls.
                lock ( Server.Gate ) Fights.City( captor, troop, captive, Server.Now(), new Changes() );
                Assert.Equal( level == least, captor.UserListData.prisoners.Exists( p => p.prisonerUid == captive.Uid ) );
                // both reports show the captive's lord caught (the defence's hero), the replay its cage (caughtHero)
                foreach ( Mails.Group g in new[] { Mails.Box( captor ).Last( x => x.MailTypeId == "battleAttackerReport" ), Mails.Box( captive ).Single( x => x.MailTypeId == "battleDefenderReport" ) } ) {
                    BHero hero = ( (BattleReport)g.Reports[0] ).defence.hero;
                    // The defence hero must be caught, be the leader and carry the captive's
                    // leader hid. All of this holds only when the lord is taken.
                    Assert.Equal( level == least, hero != null && hero.beCaught && hero.isLeader && hero.hid == captive.UserData.userRole.leader );
                    Assert.Equal( level == least, g.Rounds[0].caughtHero && g.Rounds[0].defenceSide.hid == captive.UserData.userRole.leader );
                }
            }
        }

        // a build boost and a shield bought in the bag's shop and used by its use button (545): the ends CityBuffView
        // counts down; the anti-scout bought and used on the boost list; its fury row opens the fury view
        [Fact]
        public void UseABoostItemFromTheBag() {
            Player.ReachTheCity();
            var bag = UIManager.Inst.OpenFull<UI.bag.BagStoreView>( new Params { { "type", "bag" } } );
            Frames( 30 );
            int diamonds = Data.Inst.User.diamond;
            // Each item is bought in the shop tab (n3, military goods under type3), then used from
            // the bag tab (n2, type3). Each row's nested lists are flattened to find the entry by
            // gid.
            foreach ( string gid in new[] { "buildBoost8h", "shield8h" } ) {
                Commands.Run( "click BagStore/n3" ); // the shop, its military goods
                Commands.Run( "click BagStore/type3" );
                bag.UI.goodsList.GetChildren().SelectMany( r => ( (GComponent)r ).GetChildren().OfType<GList>().SelectMany( l => l.GetChildren() ) ).OfType<UI.bag.UIStoreSubItem>().First( i => i.gid == gid ).onClick.Call();
                Click( bag.UI.buyButton );
                Assert.True( Player.Until( () => UICommon.Inst.GetGoodsOwnCount( gid ) == 1 ) );
                Commands.Run( "click BagStore/n2" ); // the bag
                Commands.Run( "click BagStore/type3" );
                bag.UI.goodsOwnList.GetChildren().SelectMany( r => ( (GComponent)r ).GetChildren().OfType<GList>().SelectMany( l => l.GetChildren() ) ).OfType<UI.bag.UIBagSubItem>().First( i => ( (nornera.proto.Goods)i.data ).gid == gid ).onClick.Call();
                Assert.True( bag.UI.useButton.visible );
                Click( bag.UI.useButton );
                Assert.True( Player.Until( () => UICommon.Inst.GetGoodsOwnCount( gid ) == 0 ) );
            }
            // The two purchases cost 200 diamonds together.
            Assert.Equal( diamonds - 200, Data.Inst.User.diamond );
            int now = Server.Now();
            UserBuffTemporary boost = Data.Inst.UserBuffTemporarys.Single( b => b.buffId == "buildingSpeedRate" );
            // Both the boost and the shield end 28800 s from now, which is 8 hours, with 10 s of
            // slack.
            Assert.InRange( boost.endTime - now, 28790, 28800 );
            Assert.InRange( Data.Inst.City.protectEndTime - now, 28790, 28800 );
            UIManager.Inst.CloseAll();
            // The view is opened with empty Params.
            var buffs = UIManager.Inst.OpenFull<UI.main.CityBuffView>( new Params() ); // as the main screen's boostButton
            Frames( 40 );
            Assert.Equal( "clicked CityBuff/buffList/0/buffList/1", Commands.Run( "click CityBuff/buffList/0/buffList/1" ) ); // anti-scout
            Frames();
            Assert.Equal( "clicked BuffGoodsList/goodsList/0/buyUseButton", Commands.Run( "click BuffGoodsList/goodsList/0/buyUseButton" ) );
            // The anti-scout end must be more than 28700 s away, within 100 s of 8 hours.
            Assert.True( Player.Until( () => Data.Inst.City.antiScoutEndTime - Server.Now() > 28700 ) );
            Commands.Run( "click BuffGoodsList/closeButton" );
            Frames();
            var rows = buffs.UI.buffList.GetChildren().Cast<UI.main.UICityBuffItem>().SelectMany( c => c.buffList.GetChildren().Cast<UI.main.UICityBuffSubItem>() ).ToList();
            foreach ( var row in rows.Where( r => r.boostData.BoostId == "buildingSpeedRate" || r.boostData.BoostId == "protect" || r.boostData.BoostId == "antiScout" ) ) {
                Assert.True( row.timePb.visible, row.boostData.BoostId );
                // Each of the three timers is visible and starts at 07:59 or 08:00, the 8 hours
                // less the seconds that have passed.
                Assert.Matches( "^0(7:59|8:00):", row.timePb.GetChild( "value" ).asTextField.text );
            }
            // Exactly three rows carry these boosts.
            Assert.Equal( 3, rows.Count( r => r.boostData.BoostId == "buildingSpeedRate" || r.boostData.BoostId == "protect" || r.boostData.BoostId == "antiScout" ) );
            Assert.Equal( "clicked CityBuff/buffList/0/buffList/2", Commands.Run( "click CityBuff/buffList/0/buffList/2" ) ); // fury
            Assert.True( Player.Until( () => UIManager.Inst.GetCurrentView<UI.main.FuryBuffView>() != null ) );
        }

        [Fact]
        public void ReliefOnlineRewardAndSignIn() {
            int now = Server.Now();
            Player.ReachTheCity( a => {
                // onlineReceiveTime is set one second in the past, so the online reward is already
                // due when the player arrives.
                a.UserData.reliefResource = new ReliefResource { food = 3000, wood = 2000, healSpeedupNumber = 2 };
                a.UserData.userPersonalData.onlineReceiveTime = now - 1;
            } );
            // relief supply from the main screen
            UI.main.UIMain main = (UI.main.UIMain)(object)GameObject.Find( "UIPanel" ).GetComponent<UIPanel>().ui;
            long food = Data.Inst.City.food;
            // The relief button shows while relief is pending.
            Assert.True( main.reliefSupply.visible );
            Click( main.reliefSupply );
            // Collecting adds the 3000 food, zeroes the relief's food and gives the 2 heal
            // speed-ups. The button then hides.
            Assert.True( Player.Until( () => Data.Inst.City.food == food + 3000 ) );
            Assert.Equal( 0, Data.Inst.ReliefResource.food );
            Assert.Equal( 2, UICommon.Inst.GetGoodsOwnCount( "oneHourHealSpeedUpGoods" ) );
            Assert.False( main.reliefSupply.visible );
            UIManager.Inst.CloseAll();
            Frames( 30 );

            // the online reward, due
            UserPersonalData d = Data.Inst.UserPersonalData;
            // The reward's thing and number are read from the client's data before the claim.
            string thing = d.onlineThingId;
            long had = Things.Count( Player.Account, thing ), number = d.onlineThingNumber;
            var online = UIManager.Inst.OpenWindow<UI.activity.OnlineRewardView>();
            Frames();
            Click( online.UI.claimButton );
            // The claim counts 1 received, adds the number to the thing's count and moves the next
            // reward time into the future.
            Assert.True( Player.Until( () => Data.Inst.UserPersonalData.onlineReceiveNumber == 1 ) );
            Assert.Equal( had + number, Things.Count( Player.Account, thing ) );
            Assert.True( Data.Inst.UserPersonalData.onlineReceiveTime > Server.Now() );

            // today's sign-in, then a second one the same day: the tip and nothing given
            Assert.True( Player.Until( () => UIManager.Inst.GetOpenedView<UI.activity.OnlineRewardView>() == null ) );
            Frames( 30 );
            var sign = UIManager.Inst.OpenFull<UI.activity.DailyRewardView>();
            Frames();
            long wood = Data.Inst.City.wood;
            // The first award of round1 is what a first sign-in gives.
            var first = config.Config.Inst.SignRoundAwardHashList["round1"][0];
            long before = Things.Count( Player.Account, first.ThingId );
            Click( sign.UI.claimButton );
            Assert.True( Player.Until( () => Data.Inst.UserPersonalData.signDays == 1 ) );
            Assert.Equal( before + first.Number, Things.Count( Player.Account, first.ThingId ) );
            // The sign day recorded is GameUtils.TodayUTC().
            Assert.Equal( GameUtils.TodayUTC(), Data.Inst.UserPersonalData.signDay );
            using var raw = Me();
            // A second sign-in sent on the raw connection the same day is refused.
            Assert.Equal( RetCode.FAIL, raw.Request<CommonResp>( MsgId.ID_RECEIVE_SIGN_AWARD, new ReceiveSignAwardReq() ).code );
            Assert.Equal( 1, Player.Account.UserData.userPersonalData.signDays );
            Assert.Equal( before + first.Number, Things.Count( Player.Account, first.ThingId ) );
        }

        [Fact]
        public void RewardRules() {
            Player.ReachTheCity();
            Account a = Player.Account;
            using var raw = Me();
            UserPersonalData d = a.UserData.userPersonalData;
            // nothing to collect; the online pack not yet due
            Assert.Equal( RetCode.FAIL, raw.Request<GetPrisonerATKRateResp>( MsgId.ID_COLLECT_RELIEF_RESOURCE, new CollectReliefResourceReq() ).code );
            // a plundered city's relief: what was taken, added up over battles, then collected
            Rewards.Relief( a, new ReliefResource { food = 300, crystal = 20 }, new Changes() );
            Rewards.Relief( a, new ReliefResource { food = 100 }, new Changes() );
            long food = a.UserData.city.food;
            Assert.Equal( RetCode.SUCCESS, raw.Request<GetPrisonerATKRateResp>( MsgId.ID_COLLECT_RELIEF_RESOURCE, new CollectReliefResourceReq() ).code );
            Assert.Equal( food + 400, a.UserData.city.food );
            Assert.Equal( 0, a.UserData.reliefResource.crystal );
            // The next online time is still in the future, so the pack is refused.
            Assert.True( d.onlineReceiveTime > Server.Now() );
            Assert.Equal( RetCode.FAIL, raw.Request<CommonResp>( MsgId.ID_RECEIVE_ONLINE_PACK, new ReceiveOnlinePackReq() ).code );
            // the critical pack: every onlinePackCritFrequency-th gives onlinePackCritRate times
            var c = config.Config.Inst.Constants;
            // The reward is made due, and onlineReceiveNumber is set one short of the frequency,
            // so this claim is the frequency-th: with a frequency of 5 the count is set to 4. The
            // claim gives number × OnlinePackCritRate, and the count goes back to 0.
            d.onlineReceiveTime = Server.Now() - 1;
            d.onlineReceiveNumber = c.OnlinePackCritFrequency - 1;
            string thing = d.onlineThingId;
            long had = Things.Count( a, thing ), number = d.onlineThingNumber;
            Assert.Equal( RetCode.SUCCESS, raw.Request<CommonResp>( MsgId.ID_RECEIVE_ONLINE_PACK, new ReceiveOnlinePackReq() ).code );
            Assert.Equal( had + number * c.OnlinePackCritRate, Things.Count( a, thing ) );
            Assert.Equal( 0, d.onlineReceiveNumber );
            // after the round's last day the next round starts
            d.signRound = "round1";
            d.signDays = 7;
            d.signDay = "2000-01-01";
            Assert.Equal( RetCode.SUCCESS, raw.Request<CommonResp>( MsgId.ID_RECEIVE_SIGN_AWARD, new ReceiveSignAwardReq() ).code );
            Assert.Equal( "round2", d.signRound );
            Assert.Equal( 1, d.signDays );
        }
    }
}
