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

        // the view as its menu or button opens it, over the city (what was open closed first)
        static T Open<T>( Params p ) where T : UI.IView, new() {
            UIManager.Inst.CloseAll();
            Assert.True( Player.Until( () => UIManager.Inst.GetCurrentViewBase() == null ) );
            UIManager.Inst.OpenFull<T>( p );
            Assert.True( Player.Until( () => UIManager.Inst.GetCurrentView<T>() != null ), "on top: " + UIManager.Inst.GetCurrentViewBase() );
            return UIManager.Inst.GetCurrentView<T>();
        }

        // into the city; the offer the main screen opens on its own (castle level 3) is closed as a player does
        static void ReachTheCity( Action<Account> setup = null ) {
            Player.ReachTheCity( setup );
            Player.Until( () => UIManager.Inst.GetCurrentView<UI.shop.ShopOneItemView>() != null, 5 );
            UIManager.Inst.CloseAll();
            Assert.True( Player.Until( () => UIManager.Inst.GetCurrentView<UI.shop.ShopOneItemView>() == null ) );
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
            ReachTheCity();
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
        [Fact]
        public void J4_HealingTheWoundedRunsAHealQueueAndItsCollectionReturnsThemToTheSoldiers() {
            ReachTheCity();
            Building hospital = BuildingOf( "hospital" );
            HealView view = Open<HealView>( new Params { { "buildingId", hospital.id } } );
            long food = Data.Inst.City.food;
            view.UI.healButton.onClick.Call();
            Assert.True( Player.Until( () => Data.Inst.SoldierHeals.Count == 1 ) );
            SoldierHeal heal = Data.Inst.SoldierHeals[0];
            // 30 infantry1 and 40 infantry2 at healResourceRate 0.5; time only for the two-star ones at healTimeRate 1
            Assert.Equal( new object[] { "infantry2,40,infantry1,30", 40 * 20, food - 150 - 400, 0 },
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
            Assert.Equal( new[] { 230, 40 }, new[] { "infantry1", "infantry2" }.Select( sid => Data.Inst.Soldiers.Find( s => s.sid == sid ).count ) );
        }

        [Fact]
        public void J5_ResearchingATechnologyAndSpeedingItUpRaisesItsLevelAndItsBuff() {
            ReachTheCity( a => a.UserListData.goodss.Add( new Goods { id = a.NewId(), gid = "speedup1h", number = 1 } ) );
            // construction needs farming: the research view's tip, nothing sent
            TechnologyResearchView view = Open<TechnologyResearchView>( new Params { { "tId", "construction" }, { "type", "research" }, { "typeId", "development" } } );
            view.UI.researchButton.onClick.Call();
            Assert.Contains( FailTip( RetCode.TECHNOLOGY_PRE_COND ), Tips() );
            Player.Until( () => false, 1 );
            Assert.Empty( Data.Inst.Technologys );

            long food = Data.Inst.City.food;
            view = Open<TechnologyResearchView>( new Params { { "tId", "farming" }, { "type", "research" }, { "typeId", "development" } } );
            view.UI.researchButton.onClick.Call();
            Assert.True( Player.Until( () => Data.Inst.Technologys.Count == 1 ) );
            Technology tech = Data.Inst.Technologys[0];
            Assert.Equal( new object[] { "farming", 0, Technology.TechnologyState.STATE_UPGRADING, 300, food - 500 },
                new object[] { tech.tid, tech.level, tech.state, tech.stateEndTime - tech.stateStartTime, Data.Inst.City.food } );

            ResearchSpeedView speed = Open<ResearchSpeedView>( new Params { { "queueId", tech.id } } );
            Assert.True( Player.Until( () => speed.UI.goodsList.numChildren > 1 ) );
            ( (UI.components.UISpeedUpGoodsItem)speed.UI.goodsList.GetChildAt( 1 ) ).useButton.onClick.Call();
            Assert.True( Player.Until( () => Data.Inst.TechnologyByTid( "farming" ).level == 1 ) );
            Assert.Equal( Technology.TechnologyState.STATE_NORMAL, Data.Inst.TechnologyByTid( "farming" ).state );
            Assert.Equal( 2f, Data.Inst.UserBuffByBuffId( "foodProduceRate" ).value );
            Assert.DoesNotContain( Data.Inst.Goodss, g => g.gid == "speedup1h" );
        }

        [Fact]
        public void J6_ForgingFromMaterialsFusingAndInlayingAGem() {
            ReachTheCity();
            Building smith = BuildingOf( "blacksmith" );
            ForgeUpgradeView view = Open<ForgeUpgradeView>( new Params { { "aid", "ironSword" } } );
            view.UI.forgeButton.onClick.Call();
            Assert.True( Player.Until( () => Data.Inst.Armors.Count == 1 ) );
            Armor armor = Data.Inst.Armors[0];
            Assert.Equal( new object[] { "ironSword", Armor.ArmorState.STATE_FORGING, 600, 10 },
                new object[] { armor.aid, armor.state, armor.stateEndTime - armor.stateStartTime, Data.Inst.MaterialByMid( "ironOre" ).number } );

            TimePasses( ( a, t ) => a.UserListData.armors[0].stateEndTime = t, () => Data.Inst.Armors[0].stateEndTime <= GameUtils.NowUTC() );
            UIManager.Inst.CloseAll();
            Player.Until( () => false, 1 );
            TapPlate( smith );
            Assert.True( Player.Until( () => Data.Inst.Armors[0].state == Armor.ArmorState.STATE_NORMAL ) );

            MaterialView material = Open<MaterialView>( new Params { { "mid", "ironOre" } } );
            material.UI.fuseButton.onClick.Call();
            Assert.True( Player.Until( () => Data.Inst.MaterialByMid( "ironBar" ) != null ) );
            Assert.Equal( new[] { 6, 1 }, new[] { "ironOre", "ironBar" }.Select( m => Data.Inst.MaterialByMid( m ).number ) );

            Open<InlayGemView>( new Params { { "armorId", armor.id } } );
            Assert.True( Player.Until( () => Data.Inst.Gems.Count > 0 ) );
            UIGemsChoosePopup popup = UIGemsChoosePopup.CreateInstance();
            popup.Init( armor.id, 0 );
            popup.okButton.onClick.Call();
            Assert.True( Player.Until( () => Data.Inst.Armors[0].gems == "rubyI" ) );
            Assert.Equal( 3, Data.Inst.Gems.Find( g => g.gid == "rubyI" ).number );
        }
    }
}
