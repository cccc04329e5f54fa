/*
 * Runs the barracks, hospital, academy and blacksmith flows end to end against a local server
 * started fresh for each test. The first tests drive the views through buttons and Commands.Run
 * paths, then read the results from Data.Inst once the server's DataChange arrives. The Rules
 * tests send requests through Ask and compare the returned RetCode and the resources left. Queue
 * times are cut short by TimePasses, which edits the server's account under Program.Gate. A
 * finished queue's result is collected with TapPlate, the tap a player makes.
 */
using data;
using FairyGUI;
using GameServer;
using Launcher;
using manager;
using nornera.proto;
using System;
using System.Linq;
using UI.blacksmith;
using UI.hospital;
using UI.military;
using UI.technology;
using UnityEngine;
using Xunit;

namespace Game.Tests {
    // barracks, hospital, academy and blacksmith through their views' buttons against the server stand-in's rules
    public class ProductionJobTests : IDisposable {
        public ProductionJobTests() {
            EngineLoop.Reset();
            LocalServer.Start();
        }

        public void Dispose() {
            EngineLoop.Reset();
            LocalServer.Stop();
        }

        // the view as its menu or button opens it, over the city (what was open closed first)
        static T Open<T>( Params p ) where T : UI.IView, new() {
            // Closing everything and waiting until no view is current makes sure the view found
            // next is the one just opened, not one left over. A failed wait names what is on top.
            UIManager.Inst.CloseAll();
            Assert.True( Player.Until( () => UIManager.Inst.GetCurrentViewBase() == null ) );
            UIManager.Inst.OpenFull<T>( p );
            Assert.True( Player.Until( () => UIManager.Inst.GetCurrentView<T>() != null ), "on top: " + UIManager.Inst.GetCurrentViewBase() );
            return UIManager.Inst.GetCurrentView<T>();
        }

        // into the city; the offer the main screen opens on its own (castle level 3) is closed as a player does
        static void ReachTheCity( Action<Account> setup = null ) {
            // The wait for the offer is not asserted and may time out; the close runs either way,
            // so the test goes on whether or not the offer showed.
            Player.ReachTheCity( setup );
            Player.Until( () => UIManager.Inst.GetCurrentView<UI.shop.ShopOneItemView>() != null, 5 );
            UIManager.Inst.CloseAll();
            Assert.True( Player.Until( () => UIManager.Inst.GetCurrentView<UI.shop.ShopOneItemView>() == null ) );
        }

        // a request as the client sends it, straight to the server stand-in; the reply's code
        static RetCode Ask<T>( MsgId id, T req ) where T : ProtoBuf.IExtensible {
            // The request goes through NetworkManager.HandleProcess as serialized bytes, and every
            // reply is parsed as CommonResp to read only its code. The method waits for the
            // callback to run and returns that code.
            RetCode? code = null;
            GameSystem.Inst.GetManager<NetworkManager>().HandleProcess( (short)id, req.ToArray(), b => code = b.ParseFrom<CommonResp>().code );
            Assert.True( Player.Until( () => code != null ) );
            return code.Value;
        }

        /// <summary>
        /// 0 when the player has no row of that sid
        /// </summary>
        static int Count( string sid ) {
            Soldier s = Data.Inst.Soldiers.Find( x => x.sid == sid );
            return s == null ? 0 : s.count;
        }

        /// <summary>
        /// 0 when no material of that mid is held
        /// </summary>
        static int Material( string mid ) {
            nornera.proto.Material m = Data.Inst.MaterialByMid( mid );
            return m == null ? 0 : m.number;
        }

        static Building BuildingOf( string bid ) {
            return Data.Inst.Buildings.Find( b => b.bid == bid );
        }

        // the texts of the tips on screen
        static string[] Tips() {
            // Each tip is a GRoot child named "gametips", read through its "title" child.
            return Enumerable.Range( 0, GRoot.inst.numChildren ).Select( i => GRoot.inst.GetChildAt( i ) )
                .Where( o => o.name == "gametips" ).Select( o => ( (GComponent)o ).GetChild( "title" ).text ).ToArray();
        }

        /// <summary>
        /// The client's text for a failure code, keyed by the enum's name:
        /// RetCode.SOLDIER_QUEUE_FULL looks up "SOLDIER_QUEUE_FULL".
        /// </summary>
        static string FailTip( RetCode code ) {
            return config.Config.Inst.FailTipHash[code.ToString()].TipText;
        }

        // the time a server queue has left runs out (the player waits), then the tick pushes it
        static void TimePasses( Action<Account, int> end, Func<bool> pushed ) {
            // end receives the server's account and Now() - 1, so the queue it edits ends just
            // before now. pushed then has up to 5 to see the server's tick send the change.
            lock ( GameServer.Program.Gate ) end( Player.Account, GameServer.Program.Now() - 1 );
            Assert.True( Player.Until( pushed, 5 ) );
        }

        // the tap on a building's plate (collect)
        static void TapPlate( Building b ) {
            // The plate must exist in CitySceneLogic's BuildingInfoViewDict under the building's
            // id, which is why the training test waits for it after closing the views.
            GameObject.Find( "SceneLogic" ).GetComponent<CitySceneLogic>().BuildingInfoViewDict[b.id].HitHandle();
        }

        [Fact]
        public void TrainingSoldiersFillsTheBarracksQueueAndTheirCollectionRaisesTheSoldiers() {
            ReachTheCity();
            Building barracks = BuildingOf( "11000017" );
            BarracksView view = Open<BarracksView>( new Params { { "buildingId", barracks.id } } );
            long food = Data.Inst.City.food;
            // Twenty soldiers are set on the slider before the recruit button sends them.
            view.UI.numberSlider.Number = 20;
            view.UI.recruitButton.onClick.Call();
            Assert.True( Player.Until( () => Data.Inst.SoldierRecruits.Count == 1 ) );
            SoldierRecruit recruit = Data.Inst.SoldierRecruits[0];
            config.Soldier row = config.Config.Inst.SoldierHash[recruit.sid];
            // The expected values come from the queued sid's row. If the row's Time were 5 and its
            // Food 10, twenty soldiers would give a queue of 100 and cost 200 food.
            Assert.Equal( new object[] { barracks.id, 20, 20 * row.Time, food - 20 * (long)row.Food },
                new object[] { recruit.buildingId, recruit.count, recruit.stateEndTime - recruit.stateStartTime, Data.Inst.City.food } );
            // The count is summed over every row of that sid, for comparison after the collection.
            int before = Data.Inst.Soldiers.Where( s => s.sid == recruit.sid ).Sum( s => s.count );

            // the queue is busy: the client's tip, no second queue
            view.UI.recruitButton.onClick.Call();
            // The tip is checked at once, with no wait, so it comes from the client before any
            // request is sent.
            Assert.Contains( FailTip( RetCode.SOLDIER_QUEUE_FULL ), Tips() );
            // A wait that can only time out, giving anything sent a second to arrive before the
            // queue count is checked.
            Player.Until( () => false, 1 );
            Assert.Single( Data.Inst.SoldierRecruits );

            // The server's queue is made to end, and the wait lasts until the client's copy shows
            // that end time as past.
            TimePasses( ( a, t ) => a.UserListData.soldierRecruits[0].stateEndTime = t, () => Data.Inst.SoldierRecruits[0].stateEndTime <= GameUtils.NowUTC() );
            UIManager.Inst.CloseAll();
            // Closing the views brings the city back, and the barracks' plate must exist before
            // the tap.
            Assert.True( Player.Until( () => GameObject.Find( "SceneLogic" ).GetComponent<CitySceneLogic>().BuildingInfoViewDict.ContainsKey( barracks.id ) ) );
            long power = Data.Inst.UserPower.power;
            TapPlate( barracks );
            // The collection empties the queue and adds the twenty to the soldiers.
            Assert.True( Player.Until( () => Data.Inst.SoldierRecruits.Count == 0 ) );
            Assert.Equal( before + 20, Data.Inst.Soldiers.Where( s => s.sid == recruit.sid ).Sum( s => s.count ) );
            Assert.Equal( power + 20 * row.Power, Data.Inst.UserPower.power ); // their Soldier row's power each
        }
        // the cavalry tab's carousel: a tapped item and the arrows bring Recruit Cavalry to the centre; its detail dismisses some
        [Fact]
        public void RecruitCavalryIsChosenInTheCavalryTabAndDismissed() {
            ReachTheCity();
            BarracksView view = Open<BarracksView>( new Params { { "buildingId", BuildingOf( "11000017" ).id } } );
            // A Commands.Run path names a view and then a chain of children. The list item's index
            // is looked up so the path reaches the item with sid 13000002.
            Commands.Run( "click Military/cavalryButton" );
            Commands.Run( "click Military/soldierList/list/" + view.UI.soldierList.list.GetChildIndex( view.GetItemWithSid( "13000002" ) ) );
            Assert.Equal( "Recruit Cavalry", view.UI.soldierName.text );
            // The right arrow moves to the next soldier, and the left arrow moves back.
            Commands.Run( "click Military/rightArrow" );
            Assert.Equal( "Veteran Cavalry", view.UI.soldierName.text );
            Commands.Run( "click Military/leftArrow" );
            Assert.Equal( "Recruit Cavalry", view.UI.soldierName.text );

            int count = Count( "13000002" );
            long power = Data.Inst.UserPower.power;
            Commands.Run( "click Military/detailButton" );
            Assert.True( Player.Until( () => UIManager.Inst.GetCurrentView<SoldierDetailView>() != null ) );
            // Three taps on the add button take the slider to 3.
            for ( int i = 0; i < 3; i++ ) Commands.Run( "click SoldierDetail/numberSlider/addButton" );
            Commands.Run( "click SoldierDetail/dissmionButton" );
            string screen = Commands.Run( "screen" );
            // The confirm says 3 soldiers cost 3 power, so each of these soldiers counts 1, and
            // the power after the dismissal falls by exactly that.
            Assert.Contains( "Dismiss 3 soldiers? You lose 3 power.", screen );
            // Run answers "clicked" with the path when the button was found and clicked.
            Assert.Equal( "clicked Confirm/yesBtn", Commands.Run( "click Confirm/yesBtn" ) );
            Assert.True( Player.Until( () => Count( "13000002" ) == count - 3 ) );
            Assert.Equal( power - 3, Data.Inst.UserPower.power ); // what the confirm said
        }

        // a speed-up bought with diamonds (none owned) that finishes the queue: the tip names the queue's soldiers, not the shop item
        [Fact]
        public void ABoughtSpeedUpThatFinishesTheQueueNamesItsSoldiers() {
            // The player owns no speedup1m, so the item can only be bought with diamonds and used
            // in one step.
            ReachTheCity( a => a.UserListData.goodss.RemoveAll( g => g.gid == "speedup1m" ) );
            BarracksView view = Open<BarracksView>( new Params { { "buildingId", BuildingOf( "11000017" ).id } } );
            view.UI.numberSlider.Number = 20;
            Commands.Run( "click Military/recruitButton" );
            Assert.True( Player.Until( () => Data.Inst.SoldierRecruits.Count == 1 ) );
            Commands.Run( "click Military/speedButton" );
            // The list holds more than one child once the goods are in.
            Assert.True( Player.Until( () => UIManager.Inst.GetCurrentView<TrainSpeedView>() != null && UIManager.Inst.GetCurrentView<TrainSpeedView>().UI.goodsList.numChildren > 1 ) );
            GList goods = UIManager.Inst.GetCurrentView<TrainSpeedView>().UI.goodsList;
            // The index of the one speedup1m item. The "as" cast skips children that are not goods
            // items, and Single fails the test if there are none or several.
            int i = Enumerable.Range( 0, goods.numChildren ).Single( n => ( goods.GetChildAt( n ) as UI.components.UISpeedUpGoodsItem )?.Gid == "speedup1m" );
            Assert.Equal( "clicked SpeedUp/goodsList/" + i + "/buyUseButton", Commands.Run( "click SpeedUp/goodsList/" + i + "/buyUseButton" ) );
            // Waiting on the empty queue and on a tip ending " trained." catches the completion
            // tip whatever its first words.
            Assert.True( Player.Until( () => Data.Inst.SoldierRecruits.Count == 0 && Tips().Any( t => t.EndsWith( " trained." ) ) ) );
            Assert.Contains( "Recruit Infantry x20 trained.", Tips() );
        }

        [Fact]
        public void HealingTheWoundedRunsAHealQueueAndItsCollectionReturnsThemToTheSoldiers() {
            ReachTheCity();
            Building hospital = BuildingOf( "hospital" );
            HealView view = Open<HealView>( new Params { { "buildingId", hospital.id } } );
            long food = Data.Inst.City.food;
            // The heal button heals all the wounded, as the zero wounded total afterwards shows.
            view.UI.healButton.onClick.Call();
            Assert.True( Player.Until( () => Data.Inst.SoldierHeals.Count == 1 ) );
            // Worked numbers: food falls by 150 for the 30 and by 400 for the 40, 550 in all, and
            // the time is 40 × 20 = 800 from the 40 alone. soldiers lists sid,count pairs with
            // 13000005 first.
            SoldierHeal heal = Data.Inst.SoldierHeals[0];
            // 30 13000001 and 40 13000005 at healResourceRate 0.5; time only for the two-star ones at healTimeRate 1
            Assert.Equal( new object[] { "13000005,40,13000001,30", 40 * 20, food - 150 - 400, 0 },
                new object[] { heal.soldiers, heal.stateEndTime - heal.stateStartTime, Data.Inst.City.food, HospitalCommon.Inst.TotalWoundedCount() } );

            // the heal queue is busy: the client's tip, no second queue
            view.UI.healButton.onClick.Call();
            Assert.Contains( FailTip( RetCode.SOLDIER_QUEUE_FULL ), Tips() );
            Assert.Single( Data.Inst.SoldierHeals );

            TimePasses( ( a, t ) => a.UserListData.soldierHeals[0].stateEndTime = t, () => Data.Inst.SoldierHeals[0].stateEndTime <= GameUtils.NowUTC() );
            UIManager.Inst.CloseAll();
            Player.Until( () => false, 1 );
            TapPlate( hospital );
            Assert.True( Player.Until( () => Data.Inst.SoldierHeals.Count == 0 ) );
            // After the collection 13000001 counts 230, the 30 healed added to the 200 already
            // there, and 13000005 counts its 40.
            Assert.Equal( new[] { 230, 40 }, new[] { "13000001", "13000005" }.Select( sid => Data.Inst.Soldiers.Find( s => s.sid == sid ).count ) );
        }

        [Fact]
        public void ResearchingATechnologyAndSpeedingItUpRaisesItsLevelAndItsBuff() {
            ReachTheCity( a => a.UserListData.goodss.Add( new Goods { id = a.NewId(), gid = "speedup1h", number = 1 } ) );
            // construction needs farming: the research view's tip, nothing sent
            TechnologyResearchView view = Open<TechnologyResearchView>( new Params { { "tId", "construction" }, { "type", "research" }, { "typeId", "development" } } );
            view.UI.researchButton.onClick.Call();
            Assert.Contains( FailTip( RetCode.TECHNOLOGY_PRE_COND ), Tips() );
            // A full-timeout wait gives any request that was sent time to add a technology.
            Player.Until( () => false, 1 );
            Assert.Empty( Data.Inst.Technologys );

            long food = Data.Inst.City.food;
            long power = Data.Inst.UserPower.power;
            view = Open<TechnologyResearchView>( new Params { { "tId", "farming" }, { "type", "research" }, { "typeId", "development" } } );
            // The label ends with the closing colour tag after "+20", the power this research
            // adds.
            Assert.EndsWith( "+20[/color]", view.UI.powerAddLabel.text );
            view.UI.researchButton.onClick.Call();
            Assert.True( Player.Until( () => Data.Inst.Technologys.Count == 1 ) );
            Technology tech = Data.Inst.Technologys[0];
            // A research starts as a level 0 record in STATE_UPGRADING, with a queue of 300 and a
            // cost of 500 food.
            Assert.Equal( new object[] { "farming", 0, Technology.TechnologyState.STATE_UPGRADING, 300, food - 500 },
                new object[] { tech.tid, tech.level, tech.state, tech.stateEndTime - tech.stateStartTime, Data.Inst.City.food } );

            // The speed-up view is opened for the research queue by its record's id.
            ResearchSpeedView speed = Open<ResearchSpeedView>( new Params { { "queueId", tech.id } } );
            Assert.True( Player.Until( () => speed.UI.goodsList.numChildren > 1 ) );
            // Items are read from index 1 onwards, child 0 not being taken as a goods item; the
            // one speedup1h item's use button is tapped.
            Enumerable.Range( 1, speed.UI.goodsList.numChildren - 1 ).Select( i => (UI.components.UISpeedUpGoodsItem)speed.UI.goodsList.GetChildAt( i ) )
                .Single( item => item.Gid == "speedup1h" ).useButton.onClick.Call();
            // The hour speed-up finishes the 300 research, raising farming to level 1 and
            // returning it to STATE_NORMAL.
            Assert.True( Player.Until( () => Data.Inst.TechnologyByTid( "farming" ).level == 1 ) );
            Assert.Equal( Technology.TechnologyState.STATE_NORMAL, Data.Inst.TechnologyByTid( "farming" ).state );
            // At level 1 the foodProduceRate buff reads 2; the academy rules test below sees 6 at
            // level 3.
            Assert.Equal( 2f, Data.Inst.UserBuffByBuffId( "foodProduceRate" ).value );
            Assert.Equal( power + 20, Data.Inst.UserPower.power ); // the view's "Power +20"
            // the one speedup1h added at login is spent
            Assert.DoesNotContain( Data.Inst.Goodss, g => g.gid == "speedup1h" );
        }

        [Fact]
        public void ForgingFromMaterialsFusingAndInlayingAGem() {
            ReachTheCity();
            // the start armours come with their gem slots empty ("0"), as the inlay view reads them
            Assert.All( Data.Inst.Armors, x => Assert.All( x.gems.Split( ',' ), g => Assert.Equal( "0", g ) ) );
            Building smith = BuildingOf( "blacksmith" );
            int armors = Data.Inst.Armors.Count;
            ForgeUpgradeView view = Open<ForgeUpgradeView>( new Params { { "aid", "ironSword" } } );
            // Forging the iron sword takes ore, leaving 10, and starts a 600 queue.
            view.UI.forgeButton.onClick.Call();
            Assert.True( Player.Until( () => Data.Inst.Armors.Count == armors + 1 ) );
            // The new armour is the one still forging.
            Armor armor = Data.Inst.Armors.Find( x => x.state == Armor.ArmorState.STATE_FORGING );
            Assert.Equal( new object[] { "ironSword", Armor.ArmorState.STATE_FORGING, 600, 10 },
                new object[] { armor.aid, armor.state, armor.stateEndTime - armor.stateStartTime, Data.Inst.MaterialByMid( "ironOre" ).number } );

            TimePasses( ( a, t ) => a.UserListData.armors.Find( x => x.id == armor.id ).stateEndTime = t, () => Data.Inst.ArmorById( armor.id ).stateEndTime <= GameUtils.NowUTC() );
            UIManager.Inst.CloseAll();
            Player.Until( () => false, 1 );
            // Tapping the blacksmith's plate collects the finished armour.
            TapPlate( smith );
            Assert.True( Player.Until( () => Data.Inst.ArmorById( armor.id ).state == Armor.ArmorState.STATE_NORMAL ) );

            MaterialView material = Open<MaterialView>( new Params { { "mid", "ironOre" } } );
            // Fusing turns 4 ore into one bar: 10 ore become 6 and the bar appears.
            material.UI.fuseButton.onClick.Call();
            Assert.True( Player.Until( () => Data.Inst.MaterialByMid( "ironBar" ) != null ) );
            Assert.Equal( new[] { 6, 1 }, new[] { "ironOre", "ironBar" }.Select( m => Data.Inst.MaterialByMid( m ).number ) );
            // the view's divide tab divides the bar back
            Assert.Equal( "clicked Material/n25", Commands.Run( "click Material/n25" ) );
            // n25 is the view's divide tab, named by its component name; dividing the bar returns
            // the 4 ore.
            material.UI.fuseButton.onClick.Call();
            Assert.True( Player.Until( () => Material( "ironBar" ) == 0 ) );
            Assert.Equal( 10, Material( "ironOre" ) );

            // a gem from the storeroom's gem tab: three fused into the next level, which the divide tab divides back
            Open<StoreroomView>( new Params { { "type", "armor" } } );
            // n7 is the storeroom's gem tab, and its first list's first item opens GemView.
            Commands.Run( "click Storeroom/n7" );
            Assert.Equal( "clicked Storeroom/storeList/0/targetDataList/0", Commands.Run( "click Storeroom/storeList/0/targetDataList/0" ) );
            Assert.True( Player.Until( () => UIManager.Inst.GetCurrentView<GemView>() != null ) );
            // Fusing takes three rubyI to make one rubyII.
            UIManager.Inst.GetCurrentView<GemView>().UI.fuseButton.onClick.Call();
            Func<string, int> gems = gid => Data.Inst.GemByGid( gid )?.number ?? 0;
            Assert.True( Player.Until( () => gems( "rubyII" ) == 1 ) );
            // The same divide tab path serves GemView, and the division returns the three rubyI: 1
            // + 3 = 4.
            Commands.Run( "click Material/n25" );
            UIManager.Inst.GetCurrentView<GemView>().UI.fuseButton.onClick.Call();
            Assert.True( Player.Until( () => gems( "rubyII" ) == 0 ) );
            Assert.Equal( 4, gems( "rubyI" ) );

            Open<InlayGemView>( new Params { { "armorId", armor.id } } );
            Assert.True( Player.Until( () => Data.Inst.Gems.Count > 0 ) );
            // The choose pop-up is built directly and set for slot 0 of the new armour; its OK
            // button inlays a rubyI there.
            UIGemsChoosePopup popup = UIGemsChoosePopup.CreateInstance();
            popup.Init( armor.id, 0 );
            popup.okButton.onClick.Call();
            // The armour's gems string becomes "rubyI", and one rubyI leaves the stock.
            Assert.True( Player.Until( () => Data.Inst.ArmorById( armor.id ).gems == "rubyI" ) );
            Assert.Equal( 3, Data.Inst.Gems.Find( g => g.gid == "rubyI" ).number );
        }
        // capacity by the barracks level, the soldier's unlocking research, one queue, the refund of a cancel, dismissing
        [Fact]
        public void BarracksRules() {
            ReachTheCity();
            Building barracks = BuildingOf( "11000017" );
            long food = Data.Inst.City.food;
            // Capacity comes from the row for the barracks' level, so level 1 reads index 0.
            int limit = config.Config.Inst.BarrackUpgradeList[barracks.level - 1].TrainingLimit;
            // One soldier over capacity is refused, and 13000005 still needs its research; neither
            // request creates a queue.
            Assert.Equal( RetCode.SOLDIER_EXCEED_TRAINING_CAPACITY, Ask( MsgId.ID_RECRUIT_SOLDIER, new RecruitSoldierReq { buildingId = barracks.id, sid = "13000001", number = limit + 1 } ) );
            Assert.Equal( RetCode.TECHNOLOGY_PRE_COND, Ask( MsgId.ID_RECRUIT_SOLDIER, new RecruitSoldierReq { buildingId = barracks.id, sid = "13000005", number = 1 } ) );
            Assert.Empty( Data.Inst.SoldierRecruits );
            Assert.Equal( RetCode.SUCCESS, Ask( MsgId.ID_RECRUIT_SOLDIER, new RecruitSoldierReq { buildingId = barracks.id, sid = "13000001", number = limit } ) );
            // A second recruit, even of another sid, finds the one queue full.
            Assert.Equal( RetCode.SOLDIER_QUEUE_FULL, Ask( MsgId.ID_RECRUIT_SOLDIER, new RecruitSoldierReq { buildingId = barracks.id, sid = "13000002", number = 1 } ) );
            // 13000001 costs 10 food each, so a limit of 50 would cost 500.
            Assert.Equal( food - 10 * limit, Data.Inst.City.food );
            Assert.Equal( RetCode.SUCCESS, Ask( MsgId.ID_CANCEL_RECRUIT, new CancelRecruitReq { recruitId = Data.Inst.SoldierRecruits[0].id } ) );
            // The cancel refunds half. 10 * limit / 2 is evaluated left to right, so with a limit
            // of 50 food ends 250 below the start.
            Assert.Equal( food - 10 * limit / 2, Data.Inst.City.food );
            Assert.Empty( Data.Inst.SoldierRecruits );

            int count = Count( "13000002" );
            int id = Data.Inst.Soldiers.Find( x => x.sid == "13000002" ).id;
            // Dismissing one more than held fails and changes nothing.
            Assert.Equal( RetCode.SOLDIER_SHORTAGE, Ask( MsgId.ID_DISMISS_SOLDIER, new DismissSoldierReq { soldierId = id, number = count + 1 } ) );
            Assert.Equal( count, Count( "13000002" ) );

            // at once for diamonds: the time's price, the soldiers straight in
            int diamond = Data.Inst.User.diamond;
            // With immediately set, the 30 soldiers join at once and diamonds fall by
            // RecruitRealDiamond( 300 ), the price of the time the queue would have run.
            Assert.Equal( RetCode.SUCCESS, Ask( MsgId.ID_RECRUIT_SOLDIER, new RecruitSoldierReq { buildingId = barracks.id, sid = "13000002", number = 30, immediately = true } ) );
            Assert.Equal( new[] { count + 30, diamond - BarracksCommon.Inst.RecruitRealDiamond( 300 ) }, new[] { Count( "13000002" ), Data.Inst.User.diamond } );
        }

        // wounded only as many as there are, one heal queue, a cancel returns the wounded and half the resources
        [Fact]
        public void HospitalRules() {
            ReachTheCity();
            long food = Data.Inst.City.food;
            // 41 is one more than the 40 wounded 13000005.
            Assert.Equal( RetCode.SOLDIER_SHORTAGE, Ask( MsgId.ID_HEAL_SOLDIER, new HealSoldierReq { soldiers = { new SoldierData { sid = "13000005", number = 41 } } } ) );
            // an empty list fails with NUMBER_NOT_SELECT
            Assert.Equal( RetCode.NUMBER_NOT_SELECT, Ask( MsgId.ID_HEAL_SOLDIER, new HealSoldierReq() ) );
            Assert.Equal( RetCode.SUCCESS, Ask( MsgId.ID_HEAL_SOLDIER, new HealSoldierReq { soldiers = { new SoldierData { sid = "13000005", number = 40 } } } ) );
            Assert.Equal( RetCode.SOLDIER_QUEUE_FULL, Ask( MsgId.ID_HEAL_SOLDIER, new HealSoldierReq { soldiers = { new SoldierData { sid = "13000001", number = 1 } } } ) );
            // All 40 wounded went into the queue, and with no healthy ones left the sid has no row
            // at all.
            Assert.DoesNotContain( Data.Inst.Soldiers, x => x.sid == "13000005" );
            // healing the 40 13000005 costs 400 food
            Assert.Equal( food - 400, Data.Inst.City.food );
            Assert.Equal( RetCode.SUCCESS, Ask( MsgId.ID_CANCEL_HEAL_SOLDIER, new CancelHealSoldierReq { healId = Data.Inst.SoldierHeals[0].id } ) );
            // The cancel returns the 40 wounded and half the food, 200, and leaves no queue.
            Assert.Equal( new long[] { food - 200, 40, 0 }, new long[] { Data.Inst.City.food, Data.Inst.Soldiers.Find( x => x.sid == "13000005" ).woundedCount, Data.Inst.SoldierHeals.Count } );
            Soldier wounded = Data.Inst.Soldiers.Find( x => x.sid == "13000001" );
            Assert.Equal( RetCode.SUCCESS, Ask( MsgId.ID_DISMISS_WOUNDED_SOLDIER, new DismissWoundedSoldierReq { soldierId = wounded.id, number = 10 } ) );
            // Dismissing 10 of the 30 wounded 13000001 leaves 20.
            Assert.Equal( 20, Data.Inst.Soldiers.Find( x => x.sid == "13000001" ).woundedCount );
        }

        // prerequisites (research and building), one research queue, a cancel's refund, no level past the table
        [Fact]
        public void AcademyRules() {
            ReachTheCity();
            long wood = Data.Inst.City.wood;
            // construction needs farming first
            Assert.Equal( RetCode.TECHNOLOGY_PRE_COND, Ask( MsgId.ID_START_TECHNOLOGY, new StartTechnologyReq { tid = "construction" } ) );
            Assert.Equal( RetCode.SUCCESS, Ask( MsgId.ID_START_TECHNOLOGY, new StartTechnologyReq { tid = "farming" } ) );
            // Only one research runs at a time, and asking for farming again while it runs gives
            // TECHNOLOGY_ALREADY_UPGRADE.
            Assert.Equal( RetCode.TECHNOLOGY_QUEUE_FULL, Ask( MsgId.ID_START_TECHNOLOGY, new StartTechnologyReq { tid = "forestry" } ) );
            Assert.Equal( RetCode.TECHNOLOGY_ALREADY_UPGRADE, Ask( MsgId.ID_START_TECHNOLOGY, new StartTechnologyReq { tid = "farming" } ) );
            // starting farming costs 500 wood
            Assert.Equal( wood - 500, Data.Inst.City.wood );
            Assert.Equal( RetCode.SUCCESS, Ask( MsgId.ID_CANCEL_TECHNOLOGY, new CancelTechnologyReq { technologyId = Data.Inst.TechnologyByTid( "farming" ).id } ) );
            // The cancel refunds half, 250, and removes the level 0 record entirely.
            Assert.Equal( wood - 250, Data.Inst.City.wood );
            Assert.Empty( Data.Inst.Technologys );

            // at once, level by level to the table's last, then no further; the buff follows the level
            for ( int level = 1; level <= 3; level++ ) {
                Technology farming = Data.Inst.TechnologyByTid( "farming" );
                // The first pass starts farming, since no record exists yet, and the later passes
                // upgrade it; immediately skips the queue.
                Assert.Equal( RetCode.SUCCESS, farming == null ? Ask( MsgId.ID_START_TECHNOLOGY, new StartTechnologyReq { tid = "farming", immediately = true } )
                    : Ask( MsgId.ID_UPGRADE_TECHNOLOGY, new UpgradeTechnologyReq { technologyId = farming.id, immediately = true } ) );
                Assert.Equal( level, Data.Inst.TechnologyByTid( "farming" ).level );
            }
            // At level 3 the buff reads 6, which is 2 per level given level 1's 2.
            Assert.Equal( 6f, Data.Inst.UserBuffByBuffId( "foodProduceRate" ).value );
            // Level 3 is the table's last, so a further upgrade is refused.
            Assert.Equal( RetCode.TECHNOLOGY_CANNOT_UPGRADING, Ask( MsgId.ID_UPGRADE_TECHNOLOGY, new UpgradeTechnologyReq { technologyId = Data.Inst.TechnologyByTid( "farming" ).id, immediately = true } ) );
            // With farming researched, construction's prerequisite is met.
            Assert.Equal( RetCode.SUCCESS, Ask( MsgId.ID_START_TECHNOLOGY, new StartTechnologyReq { tid = "construction" } ) );
        }

        // fusion and division by combineNum, the forge's recipe and prior armour, gems' fusion, inlay and extraction
        [Fact]
        public void BlacksmithRules() {
            // The extractGemGoods added here is what the extraction below uses up.
            ReachTheCity( a => a.UserListData.goodss.Add( new Goods { id = a.NewId(), gid = "extractGemGoods", number = 1 } ) );
            Func<string, int> id = mid => Data.Inst.MaterialByMid( mid ).id;
            // fuseAll turns all the ore into bars, leaving no ore and 3 bars.
            Assert.Equal( RetCode.SUCCESS, Ask( MsgId.ID_FUSE_MATERIAL, new FuseMaterialReq { materialId = id( "ironOre" ), fuseAll = true } ) );
            Assert.Equal( new[] { 0, 3 }, new[] { Material( "ironOre" ), Material( "ironBar" ) } );
            // 3 bars are too few to fuse, which gives FUSE_MATERIAL_SHORTAGE.
            Assert.Equal( RetCode.FUSE_MATERIAL_SHORTAGE, Ask( MsgId.ID_FUSE_MATERIAL, new FuseMaterialReq { materialId = id( "ironBar" ) } ) );
            Assert.Equal( RetCode.SUCCESS, Ask( MsgId.ID_DIVIDE_MATERIAL, new DivideMaterialReq { materialId = id( "ironBar" ) } ) );
            // Dividing one bar gives 4 ore and leaves 2 bars.
            Assert.Equal( new[] { 4, 2 }, new[] { Material( "ironOre" ), Material( "ironBar" ) } );

            // steelSword needs an armour to be forged from.
            Assert.Equal( RetCode.FORGE_ARMOR_PRE_COND, Ask( MsgId.ID_FORGE_ARMOR, new ForgeArmorReq { aid = "steelSword" } ) );
            int armors = Data.Inst.Armors.Count;
            // ironSword succeeds at once, while ironHelm's materials are not held.
            Assert.Equal( RetCode.SUCCESS, Ask( MsgId.ID_FORGE_ARMOR, new ForgeArmorReq { aid = "ironSword", immediately = true } ) );
            Assert.Equal( RetCode.FORGE_MATERIAL_PRE_COND, Ask( MsgId.ID_FORGE_ARMOR, new ForgeArmorReq { aid = "ironHelm" } ) );
            Armor sword = Data.Inst.Armors.Last();
            Assert.Equal( RetCode.SUCCESS, Ask( MsgId.ID_FORGE_ARMOR, new ForgeArmorReq { aid = "steelSword", armorId = sword.id } ) );
            Armor steel = Data.Inst.Armors.Last();
            // Forging steel from the sword consumes the sword and the materials, leaving 2 ore and
            // no bars.
            Assert.Equal( new object[] { "steelSword", Armor.ArmorState.STATE_FORGING, 2, 0, null }, new object[] { steel.aid, steel.state, Material( "ironOre" ), Material( "ironBar" ), Data.Inst.ArmorById( sword.id ) } );
            Assert.Equal( RetCode.SUCCESS, Ask( MsgId.ID_CANCEL_FORGE, new CancelForgeReq { armorId = steel.id } ) );
            // The cancel removes the steel forge and returns one bar. The armour count is back at
            // its value before the iron sword, so the sword is not given back.
            Assert.Equal( new[] { armors, 1 }, new[] { Data.Inst.Armors.Count, Material( "ironBar" ) } );

            // gems: 3 of a level fuse into one of the next; one of a buff on an armour; extraction takes the chisel
            Assert.Equal( RetCode.SUCCESS, Ask( MsgId.ID_FORGE_ARMOR, new ForgeArmorReq { aid = "ironSword", immediately = true } ) );
            // The wait lets the gem stock arrive before it is used.
            Assert.True( Player.Until( () => Data.Inst.Gems.Count > 0 ) );
            // Fusing three of the four rubyI makes one rubyII, leaving one of each.
            Assert.Equal( RetCode.SUCCESS, Ask( MsgId.ID_FUSE_GEM, new FuseGemReq { gemId = Data.Inst.Gems.Find( g => g.gid == "rubyI" ).id } ) );
            Assert.Equal( new[] { 1, 1 }, new[] { "rubyI", "rubyII" }.Select( gid => Data.Inst.Gems.Find( g => g.gid == gid ).number ) );
            int armorId = Data.Inst.Armors.Last().id;
            // below the Constants' gemOpenLevel the slots stay locked
            Building smith = Player.Account.UserListData.buildings.Find( b => b.bid == "blacksmith" );
            // The server's own building record for the blacksmith, changed under Gate.
            lock ( GameServer.Program.Gate ) smith.level = config.Config.Inst.Constants.GemOpenLevel - 1;
            // One level below GemOpenLevel the slot is locked and the inlay fails; at level 10 it
            // succeeds.
            Assert.Equal( RetCode.FAIL, Ask( MsgId.ID_INLAY_GEM, new InlayGemReq { gemId = Data.Inst.Gems.Find( g => g.gid == "rubyII" ).id, armorId = armorId, gemPosition = 0 } ) );
            lock ( GameServer.Program.Gate ) smith.level = 10;
            Assert.Equal( RetCode.SUCCESS, Ask( MsgId.ID_INLAY_GEM, new InlayGemReq { gemId = Data.Inst.Gems.Find( g => g.gid == "rubyII" ).id, armorId = armorId, gemPosition = 0 } ) );
            Assert.Equal( RetCode.FAIL, Ask( MsgId.ID_INLAY_GEM, new InlayGemReq { gemId = Data.Inst.Gems.Find( g => g.gid == "rubyI" ).id, armorId = armorId, gemPosition = 0 } ) );
            // The extraction uses up the extractGemGoods and frees slot 0.
            Assert.Equal( RetCode.SUCCESS, Ask( MsgId.ID_EXTRACT_GEM, new ExtractGemReq { armorId = armorId, gemPosition = 0 } ) );
            Assert.Equal( RetCode.GOODS_SHORTAGE, Ask( MsgId.ID_INLAY_GEM, new InlayGemReq { gemId = 0, armorId = armorId, gemPosition = 0 } ) );
            // The gems string is "0" again, the empty slot, and rubyII is back to one.
            Assert.Equal( new object[] { "0", 1 }, new object[] { Data.Inst.ArmorById( armorId ).gems, Data.Inst.Gems.Find( g => g.gid == "rubyII" ).number } );
        }
    }
}
