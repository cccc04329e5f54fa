using data;
using FairyGUI;
using Launcher;
using System;
using UI.main;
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
            return Data.Inst.Buildings.Count > 0 && Data.Inst.Buildings.TrueForAll( b => GameObject.Find( "building_" + b.id ) != null );
        }

        [Fact]
        public void LoadingEndsInTheCityWithTheAccountsData() {
            Scenes.Register();
            SceneManager.LoadScene( "LoadScene" );
            Assert.True( LocalServer.RunUntil( () => SceneManager.GetActiveScene().name == "CityScene" && AllBuildingsPlaced(), 60 ),
                "not in the city with its buildings; scene " + SceneManager.GetActiveScene().name );

            CitySceneUI host = GameObject.Find( "UIPanel" ).GetComponent<CitySceneUI>();
            Assert.IsType<MainView>( host.ui );
            UIMain main = (UIMain)(object)GameObject.Find( "UIPanel" ).GetComponent<UIPanel>().ui;
            nornera.proto.City city = Data.Inst.City;
            Assert.True( city.food > 0 );
            Assert.Equal( GameUtils.FormatThousandNumber( city.food ), main.foodButton.GetChild( "title" ).text );
            Assert.Equal( GameUtils.FormatThousandNumber( city.wood ), main.woodButton.GetChild( "title" ).text );
            Assert.Equal( GameUtils.FormatThousandNumber( city.iron ), main.ironButton.GetChild( "title" ).text );
            Assert.Equal( GameUtils.FormatThousandNumber( Data.Inst.UserPower.power ), main.headInfo.powerValue.text );
            foreach ( nornera.proto.Building building in Data.Inst.Buildings )
                Assert.Equal( "Building", GameObject.Find( "building_" + building.id ).tag );
        }
    }
}
