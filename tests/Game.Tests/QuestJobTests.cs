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
    // quests and timed tasks, events, the lucky wheel, the shop and month card, VIP and nobility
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

        // the domestic tab's refresh with no refresh goods offers no Use button, its buy button buys and uses one: new missions;
        // the tab starts a mission; a speed-up item from its speed view finishes and pays it; a claim before its end is refused
        [Fact]
        public void ATimedMissionStartsAndFinishesWithASpeedUp() {
            InTheCity( a => Things.Give( a, "speedup1h", 1, new Changes() ) );
            Assert.Equal( 3, Data.Inst.TimeTasks.Count( t => t.type == "interior" && t.startTime == 0 ) );
            MainQuestView view = UIManager.Inst.OpenFull<MainQuestView>( new Params { { "tab", 1 } } );
            Frames();
            List<int> rolled = Data.Inst.TimeTasks.Select( t => t.id ).ToList();
            int diamond = Data.Inst.User.diamond;
            Click( "MainQuest/refresnButton" );
            Assert.StartsWith( "not touchable", Launcher.Commands.Run( "click UseGoods/actionButton" ) );
            Click( "UseGoods/buyAndUseButton" );
            Assert.True( Until( () => Data.Inst.TimeTasks.Count == 3 && !Data.Inst.TimeTasks.Any( t => rolled.Contains( t.id ) ) ) );
            Assert.Equal( diamond - 10, Data.Inst.User.diamond );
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
            Assert.Equal( owned - 1 + ( task.thingId == item.Gid ? 1 : 0 ), Goods( item.Gid ) ); // the mission's thing may be one
            Assert.True( Data.Inst.UserResource.exp > exp );
            Assert.True( Data.Inst.City.food > food || Data.Inst.City.rock > 0 );
            Assert.Equal( 1, Data.Inst.UserTaskStatisticss.Single( st => st.sid == "interiorTimeTask" ).value );
            Assert.Contains( Data.Inst.Tasks, t => t.tid == "4" && !t.receiveAward );
        }

        // a farm upgrade (the building views) earns building power points in the start's event: its first step pays at once and
        // the event's view shows them; the nobility event's award of the rank held is claimed, the next rank's is refused
        [Fact]
        public void EventPointsFromABuildingUpgradeAndANobilityAwardClaimed() {
            InTheCity( a => a.UserData.user.nobility = "2" );
            int packs = Goods( "foodPack" ), diamonds = Data.Inst.User.diamond;
            Building farm = Data.Inst.Buildings.Find( b => b.bid == "11000011" );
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
        // wheel coins is refused; a coin bought from its buy dialog pays for the next; the record lists the wins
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

            Click( "LuckyWheel/moreButton" );
            Click( "BuyGoods/buyButton" );
            Assert.True( Until( () => Goods( "wheelCoinsGoods" ) == 1 ) );
            Click( "LuckyWheel/oneTimesButton" );
            Assert.True( Until( () => Goods( "wheelCoinsGoods" ) == 0 && Player.Account.UserData.userPersonalData.wheelItems == items ) );
            Frames( 150 );
            Click( "LuckyRewardThings/closeButton" );
            Click( "LuckyWheel/recordButton" );
            Assert.True( Player.Until( () => Shown<UI.activity.UIRecordPop>( GRoot.inst ) != null ) );
            UI.activity.UIRecordPop record = Shown<UI.activity.UIRecordPop>( GRoot.inst );
            Assert.Equal( 2, record.recordList.numItems );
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
            InTheCity( a => Things.Give( a, "vipPointPack", 1, new Changes() ) ); // the start city gives a medal
            Assert.Equal( 0, Data.Inst.User.vipLevel );
            ControllerManager.Inst.SendCommand( CommandType.DIRECT_USE_GOODS, new Params { { "goodsId", Data.Inst.GoodsByGid( "vipPointPack" ).id }, { "number", 1 } } );
            Assert.True( Until( () => Data.Inst.User.vipLevel == 1 ) );
            Assert.Equal( 100, Data.Inst.UserResource.vipPoint );
            UI.vip.MainVipView vip = UIManager.Inst.OpenFull<UI.vip.MainVipView>();
            Frames();
            Assert.Contains( "1", vip.UI.nowVipTxt.text );
            Assert.Contains( "\"1.Free building speed-up: [color=#10aa00]6m[/color]\"", Launcher.Commands.Run( "screen" ) );
            Assert.Contains( "\"2.City missions finish at once\"", Launcher.Commands.Run( "screen" ) );
            UIManager.Inst.CloseAll();

            UI.nobility.MainNobilityView nobility = UIManager.Inst.OpenFull<UI.nobility.MainNobilityView>();
            Frames();
            Assert.True( nobility.UI.upgradeButton.enabled );
            long power = Data.Inst.UserPower.power;
            Click( "MainNobility/upgradeButton" );
            Assert.True( Until( () => Data.Inst.User.nobility == "2" ) );
            Assert.Equal( power, Data.Inst.UserPower.power ); // the rank's Nobility power is what it needs, not a part of the lord's power
            Assert.Equal( 0, Goods( "nobilityMedal" ) );
            Frames();
            Assert.False( nobility.UI.upgradeButton.enabled ); // rank 3 needs 5 medals
        }

        // the other player's socket client (OtherPlayer) with the data changes of its last request
        sealed class Bare : IDisposable {
            readonly OtherPlayer other = new OtherPlayer( Guid.NewGuid().ToString() );
            public List<DataChange> Changes = new List<DataChange>();
            public Account Account { get { return other.Account; } }

            public Bare( Action<Account> setup = null ) {
                lock ( Program.Gate ) setup?.Invoke( Account );
            }

            public T Ask<T>( MsgId id, object req ) {
                int before = other.All<DataChange>( MsgId.ID_DATA_CHANGE ).Count;
                T reply = other.Request<T>( id, req );
                Changes = other.All<DataChange>( MsgId.ID_DATA_CHANGE ).Skip( before ).ToList();
                return reply;
            }

            public RetCode Code( MsgId id, object req ) {
                return Ask<CommonResp>( id, req ).code;
            }

            public void Dispose() {
                other.Dispose();
            }
        }

        static int Count( Account a, string gid ) {
            Goods g = a.UserListData.goodss.Find( x => x.gid == gid );
            return g == null ? 0 : g.number;
        }

        // statistics count the other jobs' progress once each; a task finishes once, is claimed once; event points by the
        // rules of the running event only, each step paid once
        [Fact]
        public void ProgressCountsTasksAndEventPoints() {
            using ( var p = new Bare() ) {
                Account a = p.Account;
                Assert.Equal( new[] { "1" }, a.UserListData.tasks.Select( t => t.tid ) ); // castle 3 at the start
                Assert.Equal( 3, a.UserListData.userTaskStatisticss.Single( s => s.sid == "castle" ).value );
                Assert.Equal( 0, a.UserListData.userTaskStatisticss.Single( s => s.sid == "buildings-11000011" ).value ); // no farm before the tutorial
                lock ( Program.Gate ) {
                    var c = new Changes();
                    Quests.Progress( a, "collectResource", 4000, c );
                    Assert.Empty( c.Lists.tasks );
                    Quests.Progress( a, "collectResource", 6000, c );
                    Assert.Equal( "3", Assert.Single( c.Lists.tasks ).tid );
                    Assert.Equal( 10000, Assert.Single( c.Lists.userTaskStatisticss ).value );
                    Quests.Progress( a, "collectResource", 5000, c );
                    Quests.Reach( a, "castle", 4, c );
                    Quests.Reach( a, "castle", 2, c ); // a level is not lowered
                    Assert.Equal( new[] { "3", "6" }, c.Lists.tasks.Select( t => t.tid ) );
                    Assert.Equal( 4, a.UserListData.userTaskStatisticss.Single( s => s.sid == "castle" ).value );
                }
                Task castle = a.UserListData.tasks.Single( t => t.tid == "6" );
                long power = a.UserData.userPower.power;
                int hours = Count( a, "speedup1h" );
                Assert.Equal( RetCode.SUCCESS, p.Code( MsgId.ID_GET_TASK_AWARD, new GetTaskAwardReq { taskId = castle.id } ) );
                Assert.True( Assert.Single( p.Changes ).userListData.tasks.Single().receiveAward );
                Assert.Equal( power + 100, a.UserData.userPower.power );
                Assert.Equal( hours + 1, Count( a, "speedup1h" ) );
                Assert.Equal( RetCode.FAIL, p.Code( MsgId.ID_GET_TASK_AWARD, new GetTaskAwardReq { taskId = castle.id } ) );
                Assert.Equal( RetCode.FAIL, p.Code( MsgId.ID_GET_TASK_AWARD, new GetTaskAwardReq { taskId = 99999 } ) );
                Assert.Empty( p.Changes );

                lock ( Program.Gate ) {
                    var c = new Changes();
                    int packs = Count( a, "foodPack" ), wood = Count( a, "woodPack" );
                    Events.Add( a, "collectFood", 5000, c ); // the gathering category is not the start event's
                    Assert.Empty( c.Lists.userPointEvents );
                    Events.Add( a, "buildingPower", 25, c );
                    Events.Add( a, "buildingPower", 5, c );
                    UserPointEvent points = a.UserListData.userPointEvents.Single();
                    Assert.Equal( 30, points.point );
                    Assert.Equal( packs + 1, Count( a, "foodPack" ) ); // the 10-point step, once
                    Events.Add( a, "buildingPower", 480, c );
                    Assert.Equal( wood + 2, Count( a, "woodPack" ) ); // the 500-point step
                    Assert.Equal( "10,500", points.awards );
                    a.CustomListData.commonEvents.Single().endTime = Program.Now() - 1;
                    Events.Add( a, "buildingPower", 100, c ); // the event has ended
                    Assert.Equal( 510, points.point );
                }
            }
        }

        // one mission of a kind runs at a time; no claim before its end; finish-now takes the client's price and pays;
        // refresh only after the cool-down, rolling the idle ones anew; the VIP level that finishes at once
        [Fact]
        public void TimedMissionRules() {
            using ( var p = new Bare() ) {
                Account a = p.Account;
                List<TimeTask> tasks = a.UserListData.timeTasks;
                Assert.Equal( 3, tasks.Count );
                Assert.All( tasks, t => Assert.Equal( "interior", t.type ) );
                int first = tasks[0].id, second = tasks[1].id;
                Assert.Equal( RetCode.SUCCESS, p.Code( MsgId.ID_START_TIME_TASK, new StartTimeTaskReq { taskId = first } ) );
                Assert.Equal( RetCode.FAIL, p.Code( MsgId.ID_START_TIME_TASK, new StartTimeTaskReq { taskId = second } ) );
                Assert.Equal( RetCode.FAIL, p.Code( MsgId.ID_GET_TIME_TASK_REWARD, new GetTimeTaskRewardReq { taskId = first } ) );
                Assert.Equal( RetCode.FAIL, p.Code( MsgId.ID_COMPLETE_TIME_TASK, new CompleteTimeTaskReq { taskId = second } ) );
                Assert.Empty( p.Changes );

                int diamonds = a.UserData.user.diamond;
                int price = Queues.FinishPrice( tasks[0].endTime - Program.Now() );
                Assert.True( price > 0 );
                Assert.Equal( RetCode.SUCCESS, p.Code( MsgId.ID_COMPLETE_TIME_TASK, new CompleteTimeTaskReq { taskId = first } ) );
                Assert.InRange( a.UserData.user.diamond, diamonds - price, diamonds - price + 1 ); // a second may pass
                Assert.Equal( new[] { first }, p.Changes.Single().deleteListData.timeTaskIds );
                Assert.Equal( 1, a.UserListData.userTaskStatisticss.Single( s => s.sid == "interiorTimeTask" ).value );

                Assert.Equal( RetCode.FAIL, p.Code( MsgId.ID_REFRESH_TIME_TASK, new RefreshTimeTaskReq() ) );
                lock ( Program.Gate ) a.UserData.taskRefreshLog.refreshTime -= 3600;
                Assert.Equal( RetCode.SUCCESS, p.Code( MsgId.ID_REFRESH_TIME_TASK, new RefreshTimeTaskReq() ) );
                Assert.Equal( 3, tasks.Count );
                Assert.Equal( 2, p.Changes.Single().deleteListData.timeTaskIds.Count );
                Assert.DoesNotContain( tasks, t => t.id == second );

                lock ( Program.Gate ) a.UserData.user.vipLevel = 1; // VIPUnlock interiorTaskAutoFinish
                Assert.Equal( RetCode.SUCCESS, p.Code( MsgId.ID_GET_TIME_TASK_REWARD, new GetTimeTaskRewardReq { taskId = tasks[0].id } ) );
                Assert.Equal( 2, tasks.Count );
            }
        }

        // the wheel's slots are one row of each position; plays draw by the rows' weights, an onlyOnce row at most once
        // until a refresh; refreshes free, then priced by the Constants; no coins or diamonds: refused, no change
        [Fact]
        public void WheelDrawsByWeightAndPrices() {
            using ( var p = new Bare( a => {
                Things.Give( a, "wheelCoinsGoods", 2001, new Changes() );
                a.UserData.user.diamond = 30;
            } ) ) {
                Account a = p.Account;
                UserPersonalData d = a.UserData.userPersonalData;
                Assert.Equal( RetCode.SUCCESS, p.Code( MsgId.ID_AUTO_REFRESH_WHEEL, new AutoRefreshWheelReq() ) );
                Assert.Single( p.Changes );
                Assert.Equal( RetCode.SUCCESS, p.Code( MsgId.ID_AUTO_REFRESH_WHEEL, new AutoRefreshWheelReq() ) );
                Assert.Empty( p.Changes ); // the same day: nothing new

                foreach ( int cost in new[] { 0, 10, 20 } ) {
                    Assert.Equal( RetCode.SUCCESS, p.Code( MsgId.ID_REFRESH_WHEEL, new RefreshWheelReq() ) );
                    Assert.Equal( 30 - ( cost == 0 ? 0 : cost == 10 ? 10 : 30 ), a.UserData.user.diamond );
                }
                Assert.Equal( RetCode.DIAMOND_SHORTAGE, p.Code( MsgId.ID_REFRESH_WHEEL, new RefreshWheelReq() ) );
                Assert.Equal( 3, d.wheelRefreshTimes );

                lock ( Program.Gate ) d.wheelItems = "0,1,2,3,4,5,6,7"; // the first row of each position
                JsonRows rows = new JsonRows( Program.Tables["Wheel"][d.wheelGroup] );
                var won = new Dictionary<int, int>();
                for ( int i = 0; i < 200; i++ ) {
                    ThingsResp r = p.Ask<ThingsResp>( MsgId.ID_PLAY_WHEEL, new PlayWheelReq { batch = true } );
                    Assert.Equal( 10, r.things.Count );
                    foreach ( ThingInfo t in r.things ) {
                        int row = rows.Find( t.tid, t.number );
                        won[row] = won.TryGetValue( row, out int n ) ? n + 1 : 1;
                    }
                }
                Assert.Equal( 1, won[5] ); // onlyOnce rows
                Assert.Equal( 1, won[7] );
                Assert.Equal( "5,7", string.Join( ",", d.wheelGotItems.Split( ',' ).OrderBy( x => x ) ) );
                // the others by weight (20, 20, 15, 8, 12, 12 of 87) over 1998 plays
                Assert.InRange( won[0], 360, 560 );
                Assert.InRange( won[2], 260, 430 );
                Assert.InRange( won[3], 120, 250 );
                Assert.Equal( 1, Count( a, "wheelCoinsGoods" ) );
                Assert.Equal( RetCode.GOODS_SHORTAGE, p.Ask<ThingsResp>( MsgId.ID_PLAY_WHEEL, new PlayWheelReq { batch = true } ).code );
                Assert.Empty( p.Changes );
            }
        }

        // the rows of a Wheel group, to tell which one paid
        sealed class JsonRows {
            readonly LitJson.JsonData rows;
            public JsonRows( LitJson.JsonData rows ) { this.rows = rows; }
            public int Find( string tid, int number ) {
                for ( int i = 0; i < rows.Count; i++ )
                    if ( rows[i]["thingId"].ToString() == tid && (int)rows[i]["number"] == number && (int)rows[i]["position"] == i ) return i;
                return -1;
            }
        }

        // billing completed no order, so every verification is refused and grants nothing; the month card pays once a day
        // while days are held; the castle fund's award needs the fund; nobility needs the rank's power and things
        [Fact]
        public void PurchasesAreRefusedMonthCardAndNobilityRules() {
            using ( var p = new Bare( a => Things.Take( a, "nobilityMedal", 1, new Changes() ) ) ) {
                Account a = p.Account;
                int diamonds = a.UserData.user.diamond;
                Assert.Equal( RetCode.PURCHASE_INVALID, p.Ask<UnityPurchaseVerifyResp>( MsgId.ID_UNITY_PURCHASE_VERIFY, new UnityPurchaseVerifyReq { purchaseKey = "diamonds_500", receipt = "{}" } ).code );
                Assert.Equal( RetCode.PURCHASE_ITEM_NOT_EXIST, p.Ask<UnityPurchaseVerifyResp>( MsgId.ID_UNITY_PURCHASE_VERIFY, new UnityPurchaseVerifyReq { purchaseKey = "nothing", receipt = "{}" } ).code );
                Assert.Empty( p.Changes );
                Assert.Equal( diamonds, a.UserData.user.diamond );
                Assert.Equal( 0, a.UserData.user.payDollar );

                Assert.Equal( RetCode.FAIL, p.Code( MsgId.ID_GET_MONTH_CARD_AWARD, new GetMonthCardAwardReq() ) );
                lock ( Program.Gate ) {
                    a.UserData.userPersonalData.monthCardLeftDays = 1;
                    a.UserData.userPersonalData.monthDailyAwards = "100;;";
                }
                Assert.Equal( RetCode.SUCCESS, p.Code( MsgId.ID_GET_MONTH_CARD_AWARD, new GetMonthCardAwardReq() ) );
                Assert.Equal( diamonds + 100, a.UserData.user.diamond );
                Assert.Equal( 0, a.UserData.userPersonalData.monthCardLeftDays );
                Assert.Equal( RetCode.FAIL, p.Code( MsgId.ID_GET_MONTH_CARD_AWARD, new GetMonthCardAwardReq() ) );

                Assert.Equal( RetCode.FAIL, p.Code( MsgId.ID_GET_EVENT_AWARD, new GetEventAwardReq { eid = "castleFundEvent", awardId = "4" } ) );
                lock ( Program.Gate ) a.UserData.userPower.power = 499;
                Assert.Equal( RetCode.FAIL, p.Code( MsgId.ID_UPGRADE_NOBILITY, new UpgradeNobilityReq() ) );
                lock ( Program.Gate ) a.UserData.userPower.power = 500;
                Assert.Equal( RetCode.GOODS_SHORTAGE, p.Code( MsgId.ID_UPGRADE_NOBILITY, new UpgradeNobilityReq() ) );
                Assert.Empty( p.Changes );
                lock ( Program.Gate ) Things.Give( a, "nobilityMedal", 1, new Changes() );
                Assert.Equal( RetCode.SUCCESS, p.Code( MsgId.ID_UPGRADE_NOBILITY, new UpgradeNobilityReq() ) );
                Assert.Equal( "2", a.UserData.user.nobility );
                lock ( Program.Gate ) {
                    a.UserData.user.nobility = "4"; // the last rank
                    Vip.AddPoints( a, 450, new Changes() );
                }
                Assert.Equal( RetCode.FAIL, p.Code( MsgId.ID_UPGRADE_NOBILITY, new UpgradeNobilityReq() ) );
                Assert.Equal( 2, a.UserData.user.vipLevel ); // 450 points: level 2 (400)
            }
        }
    }
}
