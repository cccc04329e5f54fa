/*
 * Drives the client from launch into the city and across to the world map and back, with the
 * server running in the same process. The constructor resets the engine loop and starts the
 * server, and Dispose undoes both, so no scene or account carries over between tests. Assertions
 * read live scene objects, FairyGUI panels and the Data singleton that the server's replies fill.
 */
using data;
using FairyGUI;
using Launcher;
using manager;
using System;
using System.Linq;
using UI;
using UI.components;
using UI.main;
using UI.world;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests {
    // the whole start through the real classes: the launcher's scenes and frame loop against the in-process server stand-in
    public class StartTests : IDisposable {
        public StartTests() {
            EngineLoop.Reset();
            LocalServer.Start();
        }

        public void Dispose() {
            EngineLoop.Reset();
            LocalServer.Stop();
        }

        static bool AllBuildingsPlaced() {
            // Returns false while the building list is still empty, so a city whose data has not
            // yet arrived never counts as placed. Otherwise every building needs a scene object
            // named building_ plus its id.
            return Data.Inst.Buildings.Count > 0 && Data.Inst.Buildings.TrueForAll( b => GameObject.Find( "building_" + b.id ) != null );
        }

        static void ReachTheCity() {
            Player.ReachTheCity();
        }

        static nornera.proto.Building Castle() {
            // Returns the first building whose bid equals the configured castle id, or null if the
            // account has none.
            return Data.Inst.Buildings.Find( b => b.bid == config.Config.Inst.BuildingIds.CastleId );
        }

        [Fact]
        public void LoadingEndsInTheCityWithTheAccountsData() {
            ReachTheCity();
            CitySceneUI host = GameObject.Find( "UIPanel" ).GetComponent<CitySceneUI>();
            Assert.IsType<MainView>( host.ui );
            // Cast through object to reach the UIMain held by the city's UIPanel.
            UIMain main = (UIMain)(object)GameObject.Find( "UIPanel" ).GetComponent<UIPanel>().ui;
            nornera.proto.City city = Data.Inst.City;
            Assert.True( city.food > 0 );
            // Labels are compared with GameUtils.FormatThousandNumber of the server's values, so
            // the check holds whatever the amounts are.
            Assert.Equal( GameUtils.FormatThousandNumber( city.food ), main.foodButton.GetChild( "title" ).text );
            Assert.Equal( GameUtils.FormatThousandNumber( city.wood ), main.woodButton.GetChild( "title" ).text );
            Assert.Equal( GameUtils.FormatThousandNumber( city.iron ), main.ironButton.GetChild( "title" ).text );
            Assert.Equal( GameUtils.FormatThousandNumber( Data.Inst.UserPower.power ), main.headInfo.powerValue.text );
            foreach ( nornera.proto.Building building in Data.Inst.Buildings )
                Assert.Equal( "Building", GameObject.Find( "building_" + building.id ).tag );
        }

        // a player's tap (touch began, then ended) on the castle opens its building menu with the castle's items
        [Fact]
        public void TappingTheCastleOpensItsMenu() {
            ReachTheCity();
            CitySceneLogic logic = GameObject.Find( "SceneLogic" ).GetComponent<CitySceneLogic>();
            // Waits until the scene logic's ClickInterval flag clears before touching. RunUntil's
            // result is asserted, so a flag that never clears fails here rather than later as a
            // missing menu.
            Assert.True( LocalServer.RunUntil( () => !logic.ClickInterval, 10 ) );
            // Projects the castle's world position to screen pixels so the synthetic touch lands
            // on it.
            Vector3 screen = Camera.main.WorldToScreenPoint( GameObject.Find( "building_" + Castle().id ).transform.position );
            foreach ( TouchPhase phase in new[] { TouchPhase.Began, TouchPhase.Ended } ) {
                Input.SetTouches( new Touch { position = new Vector2( screen.x, screen.y ), phase = phase } );
                // One frame per phase, so the scene logic sees Began and Ended in separate
                // updates.
                EngineLoop.Frame( 1 / 30f );
            }
            // Clears the touches, then runs 30 frames (one second at 1/30) to give the menu time
            // to open.
            Input.SetTouches();
            for ( int i = 0; i < 30; i++ ) EngineLoop.Frame( 1 / 30f );

            GComponent parent = UIManager.Inst.WorldParent;
            // SingleOrDefault fails the test if more than one visible menu sits under the world
            // parent.
            UIMenu menu = Enumerable.Range( 0, parent.numChildren ).Select( i => parent.GetChildAt( i ) as UIMenu ).SingleOrDefault( m => m != null && m.visible );
            Assert.NotNull( menu );
            // number.selectedIndex + 1 is used as the count of icons shown, named menu1 upward;
            // five entries means an index of 4.
            Assert.Equal( new[] { "detail", "upgrade", "outline", "appoint", "appearance" },
                Enumerable.Range( 1, menu.number.selectedIndex + 1 ).Select( i => ( (UIMenuIcon)menu.GetChild( "menu" + i ) ).menuId ) );
        }

        // to the world map (the player's castle from the server's map elements, its level on the plate) and back to the city,
        // which centres the board of the online pack now due: the buildings show around it and a tap opens one's menu
        [Fact]
        public void TheWorldMapShowsTheCastleAndLeadsBack() {
            // Sets onlineReceiveTime one second in the past, so the online pack is already due
            // when the city loads.
            Player.ReachTheCity( a => a.UserData.userPersonalData.onlineReceiveTime = GameServer.Program.Now() - 1 );
            LocalData.Inst.SetRoleRenamed();
            UICommon.Inst.GotoMap();
            // Also waits for the scene-switch cloud to be gone. On a timeout the message names the
            // scene that was reached.
            Assert.True( LocalServer.RunUntil( () => SceneManager.GetActiveScene().name == "WorldScene" && ObjectUtils.WorldSceneLogic() != null && !UICloudSpineLoad.Exist, 30 ),
                "not in the world; scene " + SceneManager.GetActiveScene().name );

            Assert.IsType<WorldMainView>( GameObject.Find( "UIPanel" ).GetComponent<WorldSceneUI>().ui );
            // Assert.Single requires exactly one object tagged WorldCastle.
            GameObject castle = Assert.Single( GameObject.FindGameObjectsWithTag( "WorldCastle" ) );
            UILevelInfo plate = (UILevelInfo)castle.transform.Find( "levelInfo" ).GetComponent<UIPanel>().ui;
            // The level plate under the castle object must show the castle building's level as
            // text.
            Assert.Equal( Castle().level.ToString(), plate.level.text );

            UICommon.Inst.GotoCity();
            Assert.True( LocalServer.RunUntil( () => SceneManager.GetActiveScene().name == "CityScene" && AllBuildingsPlaced(), 30 ),
                "not back in the city; scene " + SceneManager.GetActiveScene().name );
            string home = "building_" + Castle().id;
            // The screen command prints objects one per indented line as a name followed by " (".
            // Waiting for the castle's line means it is on screen before the tap. The screen dump
            // serves as the failure message.
            Assert.True( LocalServer.RunUntil( () => !UICloudSpineLoad.Exist && Commands.Run( "screen" ).Contains( "\n  " + home + " (" ), 10 ), Commands.Run( "screen" ) );
            Assert.StartsWith( "tapped " + home, Commands.Run( "tap " + home ) );
            // The second icon of the opened menu must be the Upgrade entry, which shows that the
            // tap reached the building.
            Assert.Contains( "menu2 UIMenuIcon \"Upgrade\"", Commands.Run( "screen" ) );
        }
    }
}
