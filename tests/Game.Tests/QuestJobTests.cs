using data;
using FairyGUI;
using GameServer;
using manager;
using nornera.proto;
using System;
using System.Collections.Generic;
using System.Linq;
using UI.quest;
using UnityEngine;
using Xunit;

namespace Game.Tests {
    // J22-J26: quests and timed tasks, events, the lucky wheel, the shop and month card, VIP and nobility
    public class QuestJobTests : IDisposable {
        public QuestJobTests() {
            EngineLoop.Reset();
            LocalServer.Start();
        }

        public void Dispose() {
            EngineLoop.Reset();
            LocalServer.Stop();
        }

        // the texts of the tips on screen
        static List<string> Tips() {
            var tips = new List<string>();
            for ( int i = 0; i < GRoot.inst.numChildren; i++ )
                if ( GRoot.inst.GetChildAt( i ).name == "gametips" ) tips.Add( ( (GLabel)GRoot.inst.GetChildAt( i ) ).title );
            return tips;
        }

        static string FailTip( RetCode code ) {
            return config.Config.Inst.FailTipHash[code.ToString()].TipText;
        }

        static void Frames( int n = 30 ) {
            for ( int i = 0; i < n; i++ ) EngineLoop.Frame( 1 / 30f );
        }

        // in the city with the offer the main screen opens after the lazy login closed
        static void InTheCity( Action<Account> setup = null ) {
            Player.ReachTheCity( setup );
            Assert.True( Player.Until( () => UIManager.Inst.GetCurrentView<UI.shop.ShopOneItemView>() != null ) );
            UIManager.Inst.CloseCurrent();
            Frames();
        }

        // the request's reply handled too (the request mask's id cleared), as BuildingJobTests waits
        static bool Until( Func<bool> done ) {
            var reqId = typeof( UIManager ).GetField( "_startReqId", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance );
            return Player.Until( () => done() && (short)reqId.GetValue( UIManager.Inst ) == 0 );
        }

        // the player's click on the visible UI object at the path (Launcher.Commands)
        static void Click( string path ) {
            Assert.StartsWith( "clicked", Launcher.Commands.Run( "click " + path ) );
            Frames( 5 );
        }

        // the first object of the type on screen under the component
        static T Shown<T>( GComponent under ) where T : GObject {
            foreach ( GObject child in under.GetChildren() ) {
                T found = child as T ?? ( child is GComponent ? Shown<T>( (GComponent)child ) : null );
                if ( found != null ) return found;
            }
            return null;
        }

        static int Goods( string gid ) {
            Goods g = Data.Inst.GoodsByGid( gid );
            return g == null ? 0 : g.number;
        }

        // the castle task the start city meets is listed as complete in the quest view; its claim button pays its award
        [Fact]
        public void TheQuestViewClaimsAFinishedTask() {
            InTheCity();
            Task done = Assert.Single( Data.Inst.Tasks );
            Assert.Equal( "1", done.tid );
            Assert.False( done.receiveAward );
            long power = Data.Inst.UserPower.power;
            int packs = Goods( "foodPack" );

            MainQuestView view = UIManager.Inst.OpenFull<MainQuestView>();
            Frames();
            UILordQuestItem complete = view.UI.LordQuestList.GetChildren().Cast<UILordQuestItem>().Single( q => q.typeState.selectedPage == "finish" );
            ( (UILordQuestDetailItem)complete.questList.GetChildAt( 0 ) ).claimButton.onClick.Call();
            Assert.True( Player.Until( () => Data.Inst.Tasks[0].receiveAward ) );
            Assert.Equal( packs + 1, Goods( "foodPack" ) );
            Assert.Equal( power + 50, Data.Inst.UserPower.power );
            Assert.True( Player.Account.UserListData.tasks[0].receiveAward );
        }

        // the domestic tab starts a mission; a speed-up item from its speed view finishes and pays it; a claim before its end is refused
        [Fact]
        public void ATimedMissionStartsAndFinishesWithASpeedUp() {
            InTheCity( a => Things.Give( a, "speedup1h", 1, new Changes() ) );
            Assert.Equal( 3, Data.Inst.TimeTasks.Count( t => t.type == "interior" && t.startTime == 0 ) );
            MainQuestView view = UIManager.Inst.OpenFull<MainQuestView>( new Params { { "tab", 1 } } );
            Frames();
            UICDQuestItem first = (UICDQuestItem)view.UI.cdQuestList.GetChildAt( 0 );
            TimeTask task = first._task;
            first.startButton.onClick.Call();
            Assert.True( Player.Until( () => Data.Inst.TimeTaskById( task.id ).startTime > 0 ) );
            int time = config.Config.Inst.TimeTaskHash[task.tid].Time;
            Assert.Equal( time, Data.Inst.TimeTaskById( task.id ).endTime - Data.Inst.TimeTaskById( task.id ).startTime );

            // another mission's claim before it ran: the tip, no change
            UICDQuestItem second = (UICDQuestItem)view.UI.cdQuestList.GetChildren().First( o => ( (UICDQuestItem)o )._task.startTime == 0 );
            second.claimButton.onClick.Call();
            Assert.True( Player.Until( () => Tips().Contains( FailTip( RetCode.FAIL ) ) ) );
            Assert.Equal( 3, Data.Inst.TimeTasks.Count );

            long food = Data.Inst.City.food, exp = Data.Inst.UserResource.exp;
            ( (UICDQuestItem)view.UI.cdQuestList.GetChildren().First( o => ( (UICDQuestItem)o )._task.id == task.id ) ).speedButton.onClick.Call();
            Frames();
            TimeTaskSpeedView speed = UIManager.Inst.GetCurrentView<TimeTaskSpeedView>();
            // the largest item the view offers covers the mission's time
            UI.components.UISpeedUpGoodsItem item = speed.UI.goodsList.GetChildren().Cast<UI.components.UISpeedUpGoodsItem>()
                .Where( i => i.itemTag == "Goods" ).OrderBy( i => config.Config.Inst.GoodsHash[i.Gid].EffectValue ).Last();
            int owned = Goods( item.Gid );
            item.useButton.onClick.Call();
            Assert.True( Player.Until( () => Data.Inst.TimeTaskById( task.id ) == null ) );
            Assert.Equal( owned - 1, Goods( item.Gid ) );
            Assert.True( Data.Inst.UserResource.exp > exp );
            Assert.True( Data.Inst.City.food > food || Data.Inst.City.rock > 0 );
            Assert.Equal( 1, Data.Inst.UserTaskStatisticss.Single( st => st.sid == "interiorTimeTask" ).value );
            Assert.Contains( Data.Inst.Tasks, t => t.tid == "4" && !t.receiveAward );
        }

        // a farm upgrade (J1's views) earns building power points in the start's event: its first step pays at once and
        // the event's view shows them; the nobility event's award of the rank held is claimed, the next rank's is refused
        [Fact]
        public void EventPointsFromABuildingUpgradeAndANobilityAwardClaimed() {
            InTheCity( a => a.UserData.user.nobility = "2" );
            int packs = Goods( "foodPack" ), diamonds = Data.Inst.User.diamond;
            Building farm = Data.Inst.Buildings.Find( b => b.bid == "farm" );
            UI.building.BuildUpgradeView build = UIManager.Inst.OpenFull<UI.building.BuildUpgradeView>( new Params { { "buildingId", farm.id }, { "type", "upgrade" } } );
            Frames( 5 );
            build.UI.buildButton.onClick.Call();
            Assert.True( Until( () => Data.Inst.Buildings.Find( b => b.id == farm.id ).state == Building.BuildingState.STATE_UPGRADING ) );
            UI.building.BuildSpeedView speed = UIManager.Inst.OpenFull<UI.building.BuildSpeedView>( new Params { { "queueId", farm.id } } );
            Frames( 5 );
            ( (UI.components.UISpeedUp)(object)speed.UI ).goodsList.GetChildren().Cast<UI.components.UISpeedUpGoodsItem>().First( r => r.itemTag == "Diamond" ).buyUseButton.onClick.Call();
            Assert.True( Until( () => Data.Inst.Buildings.Find( b => b.id == farm.id ).level == 3 ) );
            CommonEvent solo = Data.Inst.CommonEvents.Single( e => e.eid == "soloEvent" );
            UserPointEvent points = Data.Inst.UserPointEventByEventId( solo.id );
            Assert.Equal( 10, points.point ); // farm power 30 - 20, one point a power
            Assert.Equal( packs + 1, Goods( "foodPack" ) ); // the 10-point step
            Assert.Contains( Data.Inst.Tasks, t => t.tid == "7" && !t.receiveAward ); // the farm task is done too
            diamonds = Data.Inst.User.diamond;

            UIManager.Inst.CloseAll();
            UIManager.Inst.OpenFull<UI.activity.ActivityView>();
            Frames();
            GList list = (GList)Launcher.Commands.Find( "Activity/activityList", out _ );
            int soloIndex = list.GetChildren().ToList().FindIndex( i => ( (UI.activity.UIActivityItem)i ).commonEvent == solo );
            Click( "Activity/activityList/" + soloIndex );
            UI.activity.PointAwardView award = UIManager.Inst.GetCurrentView<UI.activity.PointAwardView>();
            Assert.Equal( "10", award.UI.curScoreLabel.text );
            Assert.Equal( "490", award.UI.needScoreLabel.text );
            UIManager.Inst.CloseCurrent();
            Frames();

            int nobilityIndex = list.GetChildren().ToList().FindIndex( i => ( (UI.activity.UIActivityItem)i ).eid == "nobilityEvent" );
            Click( "Activity/activityList/" + nobilityIndex );
            GList rows = UIManager.Inst.GetCurrentView<UI.activity.SpecialEventView>().UI.rewardList;
            UI.activity.UISpecialRewardItem Row( string awardId ) {
                return rows.GetChildren().Cast<UI.activity.UISpecialRewardItem>().Single( r => r.targetLabel.text == config.Config.Inst.NobilityHash[awardId].Name );
            }
            Assert.Equal( "claim", Row( "2" ).state.selectedPage );
            Assert.Equal( "goto", Row( "3" ).state.selectedPage );
            Row( "2" ).claimButton.onClick.Call();
            Assert.True( Until( () => Data.Inst.EventAwardLogs.Count == 1 ) );
            Assert.Equal( diamonds + 50, Data.Inst.User.diamond );
            Assert.Equal( "claimed", Row( "2" ).state.selectedPage );

            // the next rank's award before the rank: the tip, nothing paid
            Row( "3" ).claimButton.onClick.Call();
            Assert.True( Player.Until( () => Tips().Contains( FailTip( RetCode.FAIL ) ) ) );
            Assert.Single( Player.Account.UserListData.eventAwardLogs );
            Assert.Equal( diamonds + 50, Player.Account.UserData.user.diamond );
        }

        // the wheel opens with the day's wheel and free play; the free play pays one of its slots; a paid play without
        // wheel coins is refused; the record lists the win
        [Fact]
        public void TheWheelsFreePlayPaysAndAPlayWithoutCoinsIsRefused() {
            InTheCity();
            UIManager.Inst.OpenFull<UI.activity.LuckyWheelView>();
            Assert.True( Until( () => Data.Inst.UserPersonalData.wheelItems != "" ) );
            Frames();
            string[] slots = Data.Inst.UserPersonalData.wheelItems.Split( ',' );
            Assert.Equal( 8, slots.Length );
            List<config.Wheel> rows = config.Config.Inst.WheelHashList[Data.Inst.UserPersonalData.wheelGroup].Array;
            Assert.Equal( Enumerable.Range( 0, 8 ), slots.Select( i => rows[int.Parse( i )].Position ) );
            Assert.True( Data.Inst.UserPersonalData.wheelFreePlayed );

            Click( "LuckyWheel/freeButton" );
            Assert.True( Until( () => !Data.Inst.UserPersonalData.wheelFreePlayed ) );
            Frames( 150 ); // the wheel turns, then shows what it paid
            UI.activity.LuckyRewardThingsView paid = UIManager.Inst.GetCurrentView<UI.activity.LuckyRewardThingsView>();
            UI.activity.UILuckyItem thing = (UI.activity.UILuckyItem)paid.UI.thingsList.GetChildAt( 0 );
            Assert.Equal( 1, paid.UI.thingsList.numItems );
            Assert.Contains( slots.Select( i => rows[int.Parse( i )] ), r => r.ThingId == thing.tid );

            // once more, now for a coin the account lacks: the tip, nothing changes
            string items = Player.Account.UserData.userPersonalData.wheelItems;
            Click( "LuckyRewardThings/oneButton" );
            Assert.True( Player.Until( () => Tips().Contains( FailTip( RetCode.GOODS_SHORTAGE ) ) ) );
            Assert.Equal( items, Player.Account.UserData.userPersonalData.wheelItems );
            Assert.False( Player.Account.UserData.userPersonalData.wheelFreePlayed );

            Frames();
            Click( "LuckyWheel/recordButton" );
            Assert.True( Player.Until( () => Shown<UI.activity.UIRecordPop>( GRoot.inst ) != null ) );
            UI.activity.UIRecordPop record = Shown<UI.activity.UIRecordPop>( GRoot.inst );
            Assert.Equal( 1, record.recordList.numItems );
        }

        // the city's pushed offer: buying goes to billing, which is unavailable: its tip, nothing granted; the month card's
        // day award while days are held
        [Fact]
        public void APurchaseStaysUnpaidAndTheMonthCardPaysItsDay() {
            Player.ReachTheCity( a => {
                a.UserData.userPersonalData.monthCardLeftDays = 2;
                a.UserData.userPersonalData.monthDailyAwards = "100;speedup1m;2";
            } );
            Assert.True( Player.Until( () => UIManager.Inst.GetCurrentView<UI.shop.ShopOneItemView>() != null ) );
            Frames();
            int diamonds = Data.Inst.User.diamond, speedups = Goods( "speedup1m" );
            Click( "ShopOne/shopItem/buyButton" );
            Assert.True( Player.Until( () => Tips().Contains( "Purchases are not available on this device." ) ) );
            Frames( 60 );
            Assert.Equal( diamonds, Player.Account.UserData.user.diamond );
            Assert.Equal( diamonds, Data.Inst.User.diamond );
            Assert.Equal( 0, Player.Account.UserData.userResource.vipPoint );
            UIManager.Inst.CloseAll();

            UIManager.Inst.OpenFull<UI.shop.MonthCardView>();
            Frames();
            Click( "MonthCard/claimButton" );
            Assert.True( Until( () => Data.Inst.UserPersonalData.monthCardLeftDays == 1 ) );
            Assert.Equal( diamonds + 100, Data.Inst.User.diamond );
            Assert.Equal( speedups + 2, Goods( "speedup1m" ) );
            Assert.Equal( GameUtils.TodayUTC(), Data.Inst.UserPersonalData.monthCardDay );
        }

        // VIP points from the item's use raise the VIP level; the nobility view's upgrade takes the medal and raises the rank
        [Fact]
        public void VipPointsFromAnItemAndANobilityUpgrade() {
            InTheCity( a => {
                Things.Give( a, "vipPointPack", 1, new Changes() );
                Things.Give( a, "nobilityMedal", 1, new Changes() );
            } );
            Assert.Equal( 0, Data.Inst.User.vipLevel );
            ControllerManager.Inst.SendCommand( CommandType.DIRECT_USE_GOODS, new Params { { "goodsId", Data.Inst.GoodsByGid( "vipPointPack" ).id }, { "number", 1 } } );
            Assert.True( Until( () => Data.Inst.User.vipLevel == 1 ) );
            Assert.Equal( 100, Data.Inst.UserResource.vipPoint );
            UI.vip.MainVipView vip = UIManager.Inst.OpenFull<UI.vip.MainVipView>();
            Frames();
            Assert.Contains( "1", vip.UI.nowVipTxt.text );
            UIManager.Inst.CloseAll();

            UI.nobility.MainNobilityView nobility = UIManager.Inst.OpenFull<UI.nobility.MainNobilityView>();
            Frames();
            Assert.True( nobility.UI.upgradeButton.enabled );
            Click( "MainNobility/upgradeButton" );
            Assert.True( Until( () => Data.Inst.User.nobility == "2" ) );
            Assert.Equal( 0, Goods( "nobilityMedal" ) );
            Frames();
            Assert.False( nobility.UI.upgradeButton.enabled ); // rank 3 needs 5 medals
        }
    }
}
