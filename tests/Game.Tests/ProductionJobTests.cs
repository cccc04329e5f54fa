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
    // J3–J6: barracks, hospital, academy and blacksmith through their views' buttons against the server stand-in's rules
    public class ProductionJobTests : IDisposable {
        public ProductionJobTests() {
            EngineLoop.Reset();
            LocalServer.Start();
        }

        public void Dispose() {
            EngineLoop.Reset();
            LocalServer.Stop();
        }

        static T Open<T>( Params p ) where T : UI.IView, new() {
            UIManager.Inst.OpenFull<T>( p );
            Assert.True( Player.Until( () => UIManager.Inst.GetCurrentView<T>() != null ) );
            return UIManager.Inst.GetCurrentView<T>();
        }

        static Building BuildingOf( string bid ) {
            return Data.Inst.Buildings.Find( b => b.bid == bid );
        }

        // the texts of the tips on screen
        static string[] Tips() {
            return Enumerable.Range( 0, GRoot.inst.numChildren ).Select( i => GRoot.inst.GetChildAt( i ) )
                .Where( o => o.name == "gametips" ).Select( o => ( (GComponent)o ).GetChild( "title" ).text ).ToArray();
        }

        static string FailTip( RetCode code ) {
            return config.Config.Inst.FailTipHash[code.ToString()].TipText;
        }

        // the time a server queue has left runs out (the player waits), then the tick pushes it
        static void TimePasses( Action<Account, int> end, Func<bool> pushed ) {
            lock ( GameServer.Program.Gate ) end( Player.Account, GameServer.Program.Now() - 1 );
            Assert.True( Player.Until( pushed, 5 ) );
        }

        // the tap on a building's plate (collect)
        static void TapPlate( Building b ) {
            GameObject.Find( "SceneLogic" ).GetComponent<CitySceneLogic>().BuildingInfoViewDict[b.id].HitHandle();
        }

        [Fact]
        public void J3_TrainingSoldiersFillsTheBarracksQueueAndTheirCollectionRaisesTheSoldiers() {
            Player.ReachTheCity();
            Building barracks = BuildingOf( "barracks" );
            BarracksView view = Open<BarracksView>( new Params { { "buildingId", barracks.id } } );
            long food = Data.Inst.City.food;
            view.UI.numberSlider.Number = 20;
            view.UI.recruitButton.onClick.Call();
            Assert.True( Player.Until( () => Data.Inst.SoldierRecruits.Count == 1 ) );
            SoldierRecruit recruit = Data.Inst.SoldierRecruits[0];
            config.Soldier row = config.Config.Inst.SoldierHash[recruit.sid];
            Assert.Equal( new object[] { barracks.id, 20, 20 * row.Time, food - 20 * (long)row.Food },
                new object[] { recruit.buildingId, recruit.count, recruit.stateEndTime - recruit.stateStartTime, Data.Inst.City.food } );
            int before = Data.Inst.Soldiers.Where( s => s.sid == recruit.sid ).Sum( s => s.count );

            // the queue is busy: the client's tip, no second queue
            view.UI.recruitButton.onClick.Call();
            Assert.Contains( FailTip( RetCode.SOLDIER_QUEUE_FULL ), Tips() );
            Player.Until( () => false, 1 );
            Assert.Single( Data.Inst.SoldierRecruits );

            TimePasses( ( a, t ) => a.UserListData.soldierRecruits[0].stateEndTime = t, () => Data.Inst.SoldierRecruits[0].stateEndTime <= GameUtils.NowUTC() );
            UIManager.Inst.CloseAll();
            Assert.True( Player.Until( () => GameObject.Find( "SceneLogic" ).GetComponent<CitySceneLogic>().BuildingInfoViewDict.ContainsKey( barracks.id ) ) );
            TapPlate( barracks );
            Assert.True( Player.Until( () => Data.Inst.SoldierRecruits.Count == 0 ) );
            Assert.Equal( before + 20, Data.Inst.Soldiers.Where( s => s.sid == recruit.sid ).Sum( s => s.count ) );
        }
    }
}
