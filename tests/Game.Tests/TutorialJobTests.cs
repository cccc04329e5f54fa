using data;
using GameServer;
using Launcher;
using nornera.proto;
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests {
    // the forced tutorial (src/UI/Guide.cs, GuideDataRepo) of a new account, whose city (StartCity) holds what it has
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
            Frames();
        }

        // a second of frames (the replies come meanwhile)
        static void Frames() {
            for ( int i = 0; i < 30; i++ ) {
                EngineLoop.Frame( 1 / 30f );
                System.Threading.Thread.Sleep( 3 );
            }
        }

        static string Step() {
            return PlayerPrefs.GetString( "guide-" + Data.Inst.User.uid );
        }

        // the tutorial typed as README shows it: each command, then the step (or view) it leads to ("" none): dialogs move on by a
        // tap on the guide layer (a tap there at a pointing step does nothing), the circle does what it points at, the views
        // opened are clicked by their own buttons; the war's dialogs by a tap on the war view
        static readonly string[] Typed = {
            "click GuideLayer|0001", "click GuideLayer|0002", "click GuideLayer|0002", "click GuideLayer/circle|0003",
            "click Build/buildButton|0004", "click BuildUpgrade/buildButton|0005", "click GuideLayer/circle|0006",
            "click Main/recommendTask/claimBtn|0010", "click GuideLayer|0011", "click GuideLayer/circle|0012", "click WorldUI/Menu/menu3|0013",
            "click Military/recruitButton|0014", "click Military/speedButton|0015", "click SpeedUp/goodsList/1/useButton|0016",
            "click Main/recommendTask/claimBtn|0020", "click GuideLayer|0021", "click Main/challengeBtn|0022", "click GuideLayer/circle|0023",
            "click ChallengeStage/attackButton|0024", "click March/btnMarch|0025", "wait 5|", "click WarMain|", "wait 5|", "click WarMain|",
            "wait 10|ChallengeResult", "click ChallengeResult/closeButton|0030", "click GuideLayer/circle|0031",
            "click ChallengeStage/attackButton|0032", "click March/btnMarch|0033", "wait 20|ChallengeResult",
            "click ChallengeResult/closeButton|0034", "click ChallengeMain/closeButton|0040", "wait 3|", "click GuideLayer|0040", "click GuideLayer|0041",
            "click GuideLayer/circle|0042", "click BuildUpgrade/buildButton|0043", "click GuideLayer/circle|0051",
            "click GuideLayer/circle|0052", "click BuildUpgrade/buildButton|0053", "click GuideLayer/circle|0061",
            "click GuideLayer/circle|0062", "click BuildUpgrade/buildButton|0063", "click GuideLayer/circle|0071",
            "click GuideLayer/circle|0072", "click BuildUpgrade/buildButton|0073", "click GuideLayer/circle|9999",
            "click GuideLayer|GameStoryLine", "click GameStoryLine|", "click GameStoryLine|", "click GameStoryLine|", "click GameStoryLine|IntroduceLayer",
            "click IntroduceLayer|" };

        // a new account (castle and wall) typed through the whole tutorial: the barracks built on the land 10000018 and finished
        // free, its task claimed; 20 infantry trained within the 1-minute speed-up, their task claimed; the challenge's first two
        // stages won; the iron mine, sawmill, farm and quarry built on the lands the guide points at; each step saved (259) up to
        // 9999, then the story; after it the talent lesson (a trigger guide) fires when the lord's view opens
        [Fact]
        public void ANewAccountTypesThroughTheTutorialToItsEnd() {
            Player.ReachTheCity( null, true );
            Assert.Equal( 2, Player.Account.UserListData.buildings.Count );
            Assert.True( Player.Until( () => Step() == "0001" ) );
            foreach ( string line in Typed ) {
                string[] t = line.Split( '|' );
                string said = "", error;
                // a player waits until what the command names shows (a scene loaded, the camera at the guide's circle)
                Assert.True( Player.Until( () => !(said = Commands.Run( t[0] )).StartsWith( "no" ), 30 ), line + ": " + said );
                Assert.True( Player.Until( () => t[1] == "" || (char.IsDigit( t[1][0] ) ? Step() == t[1] : Commands.Find( t[1], out error ) != null), 30 ),
                    line + ": step " + Step() + "\n" + Launcher.Screen.Print() );
                Frames();
                if ( t[1] == "0010" || t[1] == "0021" )
                    Assert.True( Player.Account.UserListData.tasks.Single( k => k.tid == (t[1] == "0010" ? "buildBarracks" : "trainInfantry") ).receiveAward );
            }
            Account a = Player.Account;
            Assert.Equal( "33010002", a.UserData.userChallengeLog.stage );
            Assert.Equal( new[] { "11000017@10000018", "11000014@10000043", "11000012@10000031", "11000011@10000026", "11000013@10000039" },
                a.UserListData.buildings.Skip( 2 ).Select( b => b.bid + "@" + b.land ) );
            Assert.True( a.UserListData.buildings.All( b => b.state == Building.BuildingState.STATE_NORMAL && b.level >= 1 ) );
            Assert.Equal( "9999", a.UserListData.guides.Last().guideId );
            Assert.Equal( 38, a.UserListData.guides.Count( g => g.type == Guide.GuideType.TYPE_NOVICE ) );

            Click( "Main/headInfo/userIcon" );
            Assert.True( Player.Until( () => Step() == "300000" && a.UserListData.guides.Last().type == Guide.GuideType.TYPE_TRIGGER ) );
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
        // (300000) when the lord's view opens; saved as a trigger step (259); typed to its end, the talent it points at
        // (50002001) learnt and its buff the account's
        [Fact]
        public void AfterTheTutorialATriggerGuideFires() {
            Player.ReachTheCity( a => PlayerPrefs.SetString( "guide-" + a.Uid, "9999" ) );
            Click( "Main/headInfo/userIcon" );
            Assert.True( Player.Until( () => Step() == "300000" ) );
            string error;
            Assert.NotNull( Commands.Find( "GuideLayer", out error ) );
            Assert.True( Player.Until( () => Player.Account.UserListData.guides.Exists( g => g.guideId == "300000" && g.type == Guide.GuideType.TYPE_TRIGGER ) ) );
            foreach ( string line in new[] { "GuideLayer|300002", "MainRole/talentButton|300003", "TalentConfig/developList/0/0|300004", "TalentDetail/upgradeButton|300005" } ) {
                Click( line.Split( '|' )[0] );
                Assert.True( Player.Until( () => Step() == line.Split( '|' )[1] ), line + ": step " + Step() );
            }
            Assert.True( Player.Until( () => Data.Inst.Talents.Exists( t => t.talentId == "50002001" && t.level1 == 1 ) ) );
            Assert.Equal( 1, Data.Inst.UserBuffByBuffId( "buildingSpeedRate" ).value );
            Click( "GuideLayer" );
            Assert.Null( Commands.Find( "GuideLayer", out error ) );
            Assert.True( Player.Until( () => Player.Account.UserListData.guides.Exists( g => g.guideId == "300005" ) ) );
        }
    }
}
