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
    }
}
