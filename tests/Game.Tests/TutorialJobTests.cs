using data;
using GameServer;
using Launcher;
using nornera.proto;
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests {
    // J42 the forced tutorial (src/UI/Guide.cs, GuideDataRepo) of a new account, whose city (StartCity) holds what it has
    // before the tutorial; each step saved (259) in the account's guides
    public class TutorialJobTests : IDisposable {
        public TutorialJobTests() {
            EngineLoop.Reset();
            LocalServer.Start();
        }

        public void Dispose() {
            EngineLoop.Reset();
            LocalServer.Stop();
        }

        static void Click( string path ) {
            string said = Commands.Run( "click " + path );
            Assert.True( said.StartsWith( "clicked" ), said );
            for ( int i = 0; i < 30; i++ ) {
                EngineLoop.Frame( 1 / 30f );
                System.Threading.Thread.Sleep( 5 );
            }
        }

        static string Step() {
            return PlayerPrefs.GetString( "guide-" + Data.Inst.User.uid );
        }

        // typed clicks: the guide's two dialog lines (0001), its circle on the empty land 10000018 (0002) opens the build
        // list with the barracks first, build (0003) and build (0004): the server starts barracks 11000017 there (512); the
        // circle on it (0005) finishes it free (514), and the guide points at the task's claim (0006)
        [Fact]
        public void J42ANewAccountFollowsTheTutorialsFirstSteps() {
            Player.ReachTheCity( null, true );
            Assert.Equal( 2, Player.Account.UserListData.buildings.Count );
            Assert.True( Player.Until( () => Step() == "0001" ) );
            Click( "GuideLayer" );
            Click( "GuideLayer" );
            Assert.Equal( "0002", Step() );
            Assert.NotNull( GameObject.Find( "land_10000018" ) );
            Click( "GuideLayer/circle" );
            Assert.Equal( "0003", Step() );
            Click( "Build/buildButton" );
            Assert.Equal( "0004", Step() );
            Click( "BuildUpgrade/buildButton" );
            Assert.True( Player.Until( () => Step() == "0005" ) );
            Building barracks = Player.Account.UserListData.buildings.Single( b => b.land == "10000018" );
            Assert.Equal( "11000017", barracks.bid );
            Assert.Equal( Building.BuildingState.STATE_UPGRADING, barracks.state );
            Click( "GuideLayer/circle" );
            Assert.True( Player.Until( () => Step() == "0006" ) );
            Assert.Equal( 1, barracks.level );
            Assert.Equal( Building.BuildingState.STATE_NORMAL, Data.Inst.Buildings.Single( b => b.id == barracks.id ).state );

            // the finished "build a barracks" task claimed (566); a dialog line (0010); the circle on the barracks (0011) opens its
            // menu, whose "train" (0012) opens the barracks (0013); recruit (0014, 800), speed up (0015) with the second item,
            // the 1-minute speed-up (SPEED_UP_RECRUIT): a minute less; then the guide waits on the task's claim (0016)
            Click( "Main/recommendTask/claimBtn" );
            Assert.True( Player.Until( () => Step() == "0010" ) );
            Assert.True( Player.Account.UserListData.tasks.Single( t => t.tid == "buildBarracks" ).receiveAward );
            Click( "GuideLayer" );
            Assert.True( Player.Until( () => Step() == "0011" ) );
            Click( "GuideLayer/circle" );
            Assert.Equal( "0012", Step() );
            Click( "WorldUI/Menu/menu3" );
            Assert.Equal( "0013", Step() );
            Click( "Military/recruitButton" );
            Assert.True( Player.Until( () => Step() == "0014" ) );
            SoldierRecruit recruit = Assert.Single( Player.Account.UserListData.soldierRecruits );
            int end = recruit.stateEndTime;
            Click( "Military/speedButton" );
            Assert.Equal( "0015", Step() );
            Click( "SpeedUp/goodsList/1/useButton" );
            Assert.True( Player.Until( () => Step() == "0016" ) );
            Assert.Equal( end - 60, recruit.stateEndTime );
            Assert.Equal( new[] { "0001", "0002", "0003", "0004", "0005", "0006", "0010", "0011", "0012", "0013", "0014", "0015", "0016" },
                Player.Account.UserListData.guides.Select( g => g.guideId ) );
            Assert.True( Player.Account.UserListData.guides.All( g => g.type == Guide.GuideType.TYPE_NOVICE ) );
        }

        // an account past the tutorial (more than four buildings, its end saved) meets no forced guide
        [Fact]
        public void PastTheTutorialNoGuide() {
            Player.ReachTheCity();
            Assert.Contains( Player.Account.UserListData.guides, g => g.guideId == "9999" );
            Player.Until( () => false, 1 );
            Assert.Equal( "", Step() );
            Assert.Single( Player.Account.UserListData.guides );
        }

        // the tutorial's end saved on the device (9999): a trigger guide fires when its condition comes, the talent lesson
        // (300000) when the lord's view opens; saved as a trigger step (259)
        [Fact]
        public void AfterTheTutorialATriggerGuideFires() {
            Player.ReachTheCity( a => PlayerPrefs.SetString( "guide-" + a.Uid, "9999" ) );
            Click( "Main/headInfo/userIcon" );
            Assert.True( Player.Until( () => Step() == "300000" ) );
            string error;
            Assert.NotNull( Commands.Find( "GuideLayer", out error ) );
            Assert.True( Player.Until( () => Player.Account.UserListData.guides.Exists( g => g.guideId == "300000" && g.type == Guide.GuideType.TYPE_TRIGGER ) ) );
        }
    }
}
