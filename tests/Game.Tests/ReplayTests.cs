/*
 * Plays battle replays end to end: each test brings the player into the city, starts a WarScene
 * replay, watches the running WarSceneLogic until its last turn, then leaves through the pause
 * mask. The replay is started either by setting WarSceneLogic.warParams directly or by pressing a
 * mail report's replay button. The hunt and defence tests put their reports on the server inside
 * the ReachTheCity callback. Construction and Dispose both clear the transition singletons and
 * reset EngineLoop, so no test sees another's scene state.
 */
using FairyGUI;
using Launcher;
using nornera.proto;
using System;
using System.Collections.Generic;
using UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using war;
using Xunit;

namespace Game.Tests {
    // a battle replay (WarScene) as a report hands it, played through the soldiers' animation events
    public class ReplayTests : IDisposable {
        public ReplayTests() {
            // the singletons are cleared before the reset so that no test starts with an instance
            // whose art has already been destroyed.
            ForgetTransitions();
            EngineLoop.Reset();
            LocalServer.Start();
        }

        public void Dispose() {
            ForgetTransitions();
            EngineLoop.Reset();
            // the server is stopped only after the engine has been reset, mirroring the
            // constructor in reverse.
            LocalServer.Stop();
        }

        // the scene transitions' singletons hold art objects that EngineLoop.Reset destroys: each test makes new ones
        static void ForgetTransitions() {
            // the private static _inst field is set to null through reflection; if either type had
            // no such field, GetField would return null and setup would throw.
            foreach ( Type t in new[] { typeof( UI.components.UICloudSpineLoad ), typeof( UI.components.UILightScreenLoad ) } )
                t.GetField( "_inst", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static ).SetValue( null, null );
        }

        // the attacker's infantry and masters against the defender's infantry: three turns, the attacker wins
        static RoundBattleResultData Battle() {
            // the attack starts with 600 infantry and 300 masters, 900 in all, and ends at 450
            // plus 250; the defence goes from 600 to 0.
            var data = new RoundBattleResultData { warResult = true,
                attackSide = new BattleResultSide { userName = "A" },
                defenceSide = new BattleResultSide { userName = "D" } };
            data.attackSide.uids.Add( 1 );
            data.defenceSide.uids.Add( 2 );
            data.attackSide.soldiers.Add( new BattleSoldier { configId = "13000001", original = 600, survive = 450 } );
            data.attackSide.soldiers.Add( new BattleSoldier { configId = "13000003", original = 300, survive = 250 } );
            data.defenceSide.soldiers.Add( new BattleSoldier { configId = "13000005", original = 600, survive = 0 } );
            // the defence's survivors after each turn: 400, 150, 0, the last equal to its
            // soldier's survive of 0.
            int[] defence = { 400, 150, 0 };
            int[] attack = { 550, 500, 450 };
            for ( int t = 0; t < 3; t++ ) {
                // attackSurvive adds the masters' constant 250 to the infantry figure: turn 0
                // gives 550 + 250 = 800, and turn 2 gives 700, matching the soldiers' 450 + 250.
                var turn = new BattleTurn { attackSurvive = attack[t] + 250, defenceSurvive = defence[t] };
                foreach ( BattleTeamId id in new[] { BattleTeamId.TEAM_INFANTRY_1, BattleTeamId.TEAM_INFANTRY_2, BattleTeamId.TEAM_INFANTRY_3 } ) {
                    // each team targets the enemy team with the same id; integer division makes
                    // team totals fall short of the side total, for example 3 × 183 = 549 against
                    // 550.
                    turn.attackTurnTeams.Add( new BattleTurnTeam { teamId = id, targetTeamId = id, survive = attack[t] / 3 } );
                    turn.defenceTurnTeams.Add( new BattleTurnTeam { teamId = id, targetTeamId = id, survive = defence[t] / 3 } );
                }
                // only the attack side has masters, and all three target TEAM_INFANTRY_2 with 250
                // / 3 = 83 each.
                foreach ( BattleTeamId id in new[] { BattleTeamId.TEAM_MASTER_1, BattleTeamId.TEAM_MASTER_2, BattleTeamId.TEAM_MASTER_3 } )
                    turn.attackTurnTeams.Add( new BattleTurnTeam { teamId = id, targetTeamId = BattleTeamId.TEAM_INFANTRY_2, survive = 250 / 3 } );
                data.battleTurns.Add( turn );
            }
            return data;
        }

        [Fact]
        public void AReplayPlaysEveryTurnToItsResultAndReturns() {
            Player.ReachTheCity();
            RoundBattleResultData battle = Battle();
            WarSceneLogic.warParams = new WarSceneLogic.WarParams();
            // two separate Battle() objects are passed, so the replay has a second round that
            // follows the first's win.
            WarSceneLogic.warParams.InitNormal( new List<RoundBattleResultData> { battle, Battle() }, 1 );
            UICommon.Inst.GotoWar( true );
            WarSceneLogic logic = null;
            // the lambda assigns logic as it polls, so the lines below use the scene logic it
            // found.
            Assert.True( Player.Until( () => ( logic = ObjectUtils.WarSceneLogic() ) != null && logic.IsRun, 30 ), "the replay does not start" );

            // the speed button (x2), a pause that holds the turn, and the pause mask's continue
            Assert.Equal( "clicked WarMain/speedButton", Commands.Run( "click WarMain/speedButton" ) );
            // one click of the speed button doubles Unity's time scale.
            Assert.Equal( 2, Time.timeScale );
            Commands.Run( "click WarMain/pauseButton" );
            int turn = logic.currentTurn;
            Commands.Run( "wait 3" );
            // three seconds of waiting while paused must leave the turn unchanged.
            Assert.Equal( turn, logic.currentTurn );
            Commands.Run( "click WarMain/pauseMask/continueButton" );

            // both rounds (the second after the first's win) through every turn, then the result: the mask to exit
            var turns = new List<int> { logic.currentTurn };
            Assert.True( Player.Until( () => {
                // a turn is recorded only when it differs from the last one recorded, so eight
                // entries mean seven changes across both rounds.
                if ( turns[turns.Count - 1] != logic.currentTurn ) turns.Add( logic.currentTurn );
                return turns.Count == 8;
            }, 90 ), "turns played: " + string.Join( ",", turns ) );
            // each round counts from 0 to its three turns, and the second round starts again at 0.
            Assert.Equal( new[] { 0, 1, 2, 3, 0, 1, 2, 3 }, turns );
            Assert.True( Player.Until( () => Commands.Run( "screen" ).Contains( "type=exit" ), 10 ), Commands.Run( "screen" ) );

            Commands.Run( "click WarMain/pauseMask/exitButton" );
            // the wait also holds until the cloud transition no longer exists, so the next test
            // starts with no transition in progress.
            Assert.True( Player.Until( () => SceneManager.GetActiveScene().name == "CityScene" && !UI.components.UICloudSpineLoad.Exist, 30 ), "not back in the city" );
        }

        // a goblin hunt fought by the server's battle rule and reported by mail: the report's replay (1808) plays the monster's
        // turns to the result and returns to the mail
        [Fact]
        public void AHuntReportsReplayPlaysFromTheMail() {
            int turns = 0;
            Player.ReachTheCity( a => {
                var monster = new GameServer.BattleSide { UserName = "goblin", OneTeam = true };
                monster.Troops.Add( new GameServer.BattleTroop { Sid = "goblin", Type = "infantry", Attack = 1, Defence = 1, Health = 5, Count = 100 } );
                // 100 soldiers of 13000001 fight the goblins through the server's own battle rule,
                // so the number of turns comes from that rule rather than being fixed here.
                RoundBattleResultData round = GameServer.Battle.Fight( new GameServer.BattleSide().Add( "13000001", 100 ), monster, GameServer.Program.Now() );
                turns = round.battleTurns.Count;
                // the round is attached to the mail, and it is the battle that the replay button
                // plays.
                GameServer.Mails.Report( a, "huntReport", "Mid_goblin", "", new HuntReport { success = round.warResult, monster = new BMonster { mid = "goblin", level = 1, number = 100 } }, round );
            } );
            Assert.Equal( "clicked Main/menu/mailBtn", Commands.Run( "click Main/menu/mailBtn" ) );
            // the system list must be shown before the report button is pressed.
            Assert.True( Player.Until( () => Commands.Run( "screen" ).Contains( "mailTitleTxt GTextField \"Welcome" ) ) ); // the system mails first
            Assert.Equal( "clicked MailSystem/reportButton", Commands.Run( "click MailSystem/reportButton" ) );
            // the report list replaces the system list when its outline arrives: its first mail, the hunt report
            Assert.True( Player.Until( () => Commands.Run( "click MailSystem/mailList/0" ).StartsWith( "clicked" ) && Commands.Run( "wait 0.1" ) != null
                && Commands.Run( "screen" ).Contains( "icon=AB://icons/Monsters/goblin" ) ), Commands.Run( "screen" ) );
            Commands.Run( "click MailSystem/huntContent/result/replayButton" );
            WarSceneLogic logic = null;
            Assert.True( Player.Until( () => ( logic = ObjectUtils.WarSceneLogic() ) != null && logic.IsRun, 30 ), "the replay does not start" );
            // a replay opened from a hunt report runs with the HUNT war type.
            Assert.Equal( WarSceneLogic.WarType.HUNT, WarSceneLogic.warParams.WarType );
            // the end is reached when the mask shows its pause state and the current turn equals
            // the server's turn count.
            Assert.True( Player.Until( () => Commands.Run( "screen" ).Contains( "maskState=pause" ) && logic.currentTurn == turns, 60 ), "turn " + logic.currentTurn + " of " + turns );
            Assert.Contains( "turn GTextField \"Turn " + turns + "/" + turns + "\"", Commands.Run( "screen" ) );
            Commands.Run( "click WarMain/pauseMask/exitButton" );
            // exiting returns to the city with the mail window still open.
            Assert.True( Player.Until( () => SceneManager.GetActiveScene().name == "CityScene" && Commands.Run( "screen" ).Contains( "MailSystem" ), 30 ), "not back at the mail" );
        }

        // a city attacked with its wall standing (the start's wall, infantry and cavalry): the defence report's replay plays
        // every turn to the result, the defender's infantry and cavalry holding back behind the wall
        [Fact]
        public void AWalledCitysDefenceReportPlaysEveryTurn() {
            // a new account per run whose name carries a Guid, so repeated runs never reuse a
            // name.
            GameServer.Account raider = GameServer.Program.Accounts.Create( "raider" + Guid.NewGuid(), "en", GameServer.Program.Now() );
            var troop = new Troops { id = raider.NewId(), soldiers = GameServer.Marches.Format( new List<SoldierData> { new SoldierData { sid = "13000001", number = 188 }, new SoldierData { sid = "13000002", number = 100 } } ) };
            RoundBattleResultData round = null;
            Player.ReachTheCity( a => {
                // the raider's 188 and 100 soldiers attack the player's city; the first mail that
                // has rounds holds the battle.
                GameServer.Fights.City( raider, troop, a, GameServer.Program.Now(), new GameServer.Changes() );
                round = GameServer.Mails.Box( a ).Find( g => g.Rounds.Count > 0 ).Rounds[0];
            } );
            // the start's city has a wall, so the report must record it.
            Assert.True( round.hasWall );
            Commands.Run( "click Main/menu/mailBtn" );
            Assert.True( Player.Until( () => Commands.Run( "screen" ).Contains( "mailTitleTxt GTextField \"Welcome" ) ) );
            Commands.Run( "click MailSystem/reportButton" );
            // the first report must be the castle battle before its replay button is pressed.
            Assert.True( Player.Until( () => Commands.Run( "click MailSystem/mailList/0" ).StartsWith( "clicked" ) && Commands.Run( "screen" ).Contains( "contentState=castle" ) ), Commands.Run( "screen" ) );
            Commands.Run( "click MailSystem/battleContent/result/replayButton" );
            WarSceneLogic logic = null;
            Assert.True( Player.Until( () => ( logic = ObjectUtils.WarSceneLogic() ) != null && logic.IsRun, 30 ), "the replay does not start" );
            // the turn count is read from the mailed round, the same data the replay plays.
            int turns = round.battleTurns.Count;
            Assert.True( Player.Until( () => Commands.Run( "screen" ).Contains( "maskState=pause" ) && logic.currentTurn == turns, 90 ), "turn " + logic.currentTurn + " of " + turns );
            Assert.Contains( "turn GTextField \"Turn " + turns + "/" + turns + "\"", Commands.Run( "screen" ) );
            Commands.Run( "click WarMain/pauseMask/exitButton" );
            // as with the hunt, exiting must land on the mail in the city.
            Assert.True( Player.Until( () => SceneManager.GetActiveScene().name == "CityScene" && Commands.Run( "screen" ).Contains( "MailSystem" ), 30 ), "not back at the mail" );
        }
    }
}
