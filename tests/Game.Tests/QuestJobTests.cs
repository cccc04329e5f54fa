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
    }
}
