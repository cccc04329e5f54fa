using GameServer;
using Launcher;
using UnityEngine;
using nornera.proto;
using System;
using System.Linq;
using Xunit;

namespace Game.Tests {
    // J39 challenge mode and the one battle rule (stubs/GameServer/Battle.cs) it rests on
    public class ChallengeJobTests : IDisposable {
        public ChallengeJobTests() {
            EngineLoop.Reset();
            LocalServer.Start();
        }

        public void Dispose() {
            EngineLoop.Reset();
            LocalServer.Stop();
        }

        // 300 against 50 infantry1 (attack 3, defence 2, health 10): teams of 100 deal 100×3×3/5 = 180, 18 kills on the
        // team of their slot (18, 16, 16); those hit back 18×1.8 and 16×1.8: 3, 2 and 2 losses; the defender is gone in one turn
        [Fact]
        public void TheBattleOutcomeComesFromTheSoldiersNumbers() {
            BattleSide attack = new BattleSide { WoundedPercent = 50 }.Add( "infantry1", 300 );
            BattleSide defence = new BattleSide().Add( "infantry1", 50 );
            RoundBattleResultData round = Battle.Fight( attack, defence, 1000 );

            Assert.True( round.warResult );
            Assert.False( round.hasWall );
            BattleTurn turn = Assert.Single( round.battleTurns );
            Assert.Equal( new[] { "TEAM_INFANTRY_1>TEAM_INFANTRY_1:97", "TEAM_INFANTRY_2>TEAM_INFANTRY_2:98", "TEAM_INFANTRY_3>TEAM_INFANTRY_3:98" },
                turn.attackTurnTeams.Select( t => t.teamId + ">" + t.targetTeamId + ":" + t.survive ) );
            Assert.Equal( new[] { 0, 0, 0 }, turn.defenceTurnTeams.Select( t => t.survive ) );
            Assert.Equal( 293, turn.attackSurvive );
            Assert.Equal( 0, turn.defenceSurvive );
            Assert.Equal( new[] { "infantry1", "300", "293" }, new[] { round.attackSide.soldiers[0].configId, round.attackSide.soldiers[0].original + "", round.attackSide.soldiers[0].survive + "" } );
            Assert.Equal( new[] { 293, 3, 4 }, new[] { attack.Troops[0].Survive, attack.Troops[0].Wounded, attack.Troops[0].Dead } );
            Assert.Equal( 50, defence.Troops[0].Dead );
        }

        // a wall of level 10 (10000 health, defence 0.1) takes 100×3×0.9 = 270 a turn from 100 infantry (267 from 99 after the
        // one defender's 1.8 a turn takes a soldier in turn 6): it stands through the turn limit with 7312, and the defender holds
        [Fact]
        public void TheTurnLimitEndsTheRoundAndTheDefenderHolds() {
            BattleSide attack = new BattleSide().Add( "infantry1", 100 );
            BattleSide defence = new BattleSide().WithWall( 10, 0 ).Add( "infantry1", 1 );
            RoundBattleResultData round = Battle.Fight( attack, defence, 1000 );

            Assert.False( round.warResult );
            Assert.True( round.hasWall );
            Assert.Equal( Battle.TurnLimit, round.battleTurns.Count );
            Assert.All( round.battleTurns.SelectMany( t => t.attackTurnTeams ), t => Assert.Equal( BattleTeamId.TEAM_WALL, t.targetTeamId ) );
            Assert.Equal( 7312, round.battleTurns.Last().wallTeam.survive );
            Assert.Equal( 7312, defence.WallHp );
            Assert.Equal( new[] { 99, 1 }, new[] { attack.Troops[0].Survive, defence.Troops[0].Survive } );
        }
    }
}
