using data;
using FairyGUI;
using GameServer;
using Launcher;
using manager;
using nornera.proto;
using System;
using System.Linq;
using UI;
using UI.main;
using UnityEngine;
using UnityEngine.SceneManagement;
using war;
using Xunit;

namespace Game.Tests {
    // challenge mode and the one battle rule (stubs/GameServer/Battle.cs) it rests on
    public class ChallengeJobTests : IDisposable {
        public ChallengeJobTests() {
            EngineLoop.Reset();
            LocalServer.Start();
        }

        public void Dispose() {
            EngineLoop.Reset();
            LocalServer.Stop();
        }

        // the player's typed click (the launcher's command)
        static void Click( string path ) {
            Assert.StartsWith( "clicked", Commands.Run( "click " + path ) );
        }

        static T Opened<T>() where T : class, IView {
            T view = null;
            Assert.True( Player.Until( () => ( view = UIManager.Inst.GetOpenedView<T>() ) != null, 10 ), typeof( T ).Name + " not open" );
            return view;
        }

        // typed clicks: main challenge button → ChallengeScene, collect the idle reward; a tap on the current stage (33010002, after
        // the cleared 33010001) → attack → the quick choice cleared and march: only the tip; quick choice and march: the
        // server's round goes to the WarScene, the stage is cleared with its crystal, the fallen leave the account's soldiers; the
        // replay plays to its last turn and the result (victory, statistics); closed, the map shows the next stage current
        [Fact]
        public void AWinUnlocksTheNextStage() {
            Player.ReachTheCity( a => { Cleared( a, "33010001", GameServer.Program.Now() - 3600 ); a.UserData.userResource.exp = 300; } );
            long crystal = Data.Inst.City.crystal, heroSoul = Data.Inst.UserResource.heroSoul;
            Click( "Main/challengeBtn" );
            Assert.True( Player.Until( () => SceneManager.GetActiveScene().name == "ChallengeScene" && GameObject.Find( "stage2" )?.GetComponent<BoxCollider>() != null, 30 ) );
            ChallengeMainView main = Assert.IsType<ChallengeMainView>( GameObject.Find( "UIPanel" ).GetComponent<ChallengeSceneUI>().ui );

            // an hour idle at the cleared stage's rates (33010001: 20 crystal, 10 hero soul, 100 exp an hour)
            Click( "ChallengeMain/collectButton" );
            Assert.True( Player.Until( () => Data.Inst.City.crystal == crystal + 20, 10 ) );
            Assert.Equal( heroSoul + 10, Data.Inst.UserResource.heroSoul );
            // and 100 exp: the lord reaches the second UserUpgrade row's 400, level 2 with its power
            Assert.Equal( 2, Data.Inst.User.level );
            Assert.Equal( 100, Data.Inst.UserPower.rolePower );
            Assert.Equal( "0", main.UI.crystalLabel.text );
            crystal += 20;

            Assert.StartsWith( "tapped stage2", Commands.Run( "tap stage2" ) );
            Opened<ChallengeStageView>();
            Click( "ChallengeStage/attackButton" );
            Opened<ChallengeAtkView>();

            Click( "March/quickChooseButton" );
            Click( "March/btnMarch" );
            Assert.Equal( "No soldiers chosen.", GRoot.inst.GetChildren().Last( t => t.name == "gametips" ).asCom.GetChild( "title" ).text );
            Assert.Equal( "33010001", Data.Inst.UserChallengeLog.stage );

            Click( "March/quickChooseButton" );
            Click( "March/btnMarch" );
            Assert.True( Player.Until( () => SceneManager.GetActiveScene().name == "WarScene", 30 ) );
            Assert.Equal( "33010002", Data.Inst.UserChallengeLog.stage );
            Assert.Equal( "33010002", Player.Account.UserData.userChallengeLog.stage );
            Assert.Equal( crystal + 200, Data.Inst.City.crystal );
            RoundBattleResultData round = Assert.Single( WarSceneLogic.warParams.BattleDatas );
            Assert.True( round.warResult );
            Assert.Equal( WarSceneLogic.WarType.CHALLENGE, WarSceneLogic.warParams.WarType );
            Assert.Equal( "33010002", WarSceneLogic.warParams.ChallengeStage );
            int lost = round.attackSide.soldiers.Sum( s => s.original - s.survive );
            Assert.True( lost > 0 );
            Assert.Equal( 300 - lost, Data.Inst.Soldiers.Sum( s => s.count ) );

            ChallengeResultView result = Opened<ChallengeResultView>();
            Assert.Equal( "victory", result.UI.resultControl.selectedPage );
            WarMainView war = Assert.IsType<WarMainView>( GameObject.Find( "UIPanel" ).GetComponent<WarSceneUI>().ui );
            Assert.Equal( "Turn " + round.battleTurns.Count + "/" + round.battleTurns.Count, war.UI.turn.text );
            Click( "ChallengeResult/statisticsButton" );
            Opened<ChallengeStatisticsView>();
            Click( "ChallengeStatistics/closeButton" );
            Click( "ChallengeResult/closeButton" );
            Assert.True( Player.Until( () => SceneManager.GetActiveScene().name == "ChallengeScene" && GameObject.Find( "stage3" )?.GetComponent<BoxCollider>() != null, 30 ) );
            main = Assert.IsType<ChallengeMainView>( GameObject.Find( "UIPanel" ).GetComponent<ChallengeSceneUI>().ui );
            Assert.Equal( "3/10", main.UI.processNumberLabel.text );
        }

        // 300 against 50 13000001 (attack 3, defence 2, health 10): teams of 100 deal 100×3×3/5 = 180, 18 kills on the
        // team of their slot (18, 16, 16); those hit back 18×1.8 and 16×1.8: 3, 2 and 2 losses; the defender is gone in one turn
        [Fact]
        public void TheBattleOutcomeComesFromTheSoldiersNumbers() {
            BattleSide attack = new BattleSide { WoundedPercent = 50 }.Add( "13000001", 300 );
            BattleSide defence = new BattleSide().Add( "13000001", 50 );
            RoundBattleResultData round = Battle.Fight( attack, defence, 1000 );

            Assert.True( round.warResult );
            Assert.False( round.hasWall );
            BattleTurn turn = Assert.Single( round.battleTurns );
            Assert.Equal( new[] { "TEAM_INFANTRY_1>TEAM_INFANTRY_1:97", "TEAM_INFANTRY_2>TEAM_INFANTRY_2:98", "TEAM_INFANTRY_3>TEAM_INFANTRY_3:98" },
                turn.attackTurnTeams.Select( t => t.teamId + ">" + t.targetTeamId + ":" + t.survive ) );
            Assert.Equal( new[] { 0, 0, 0 }, turn.defenceTurnTeams.Select( t => t.survive ) );
            Assert.Equal( 293, turn.attackSurvive );
            Assert.Equal( 0, turn.defenceSurvive );
            Assert.Equal( new[] { "13000001", "300", "293" }, new[] { round.attackSide.soldiers[0].configId, round.attackSide.soldiers[0].original + "", round.attackSide.soldiers[0].survive + "" } );
            Assert.Equal( new[] { 293, 3, 4 }, new[] { attack.Troops[0].Survive, attack.Troops[0].Wounded, attack.Troops[0].Dead } );
            Assert.Equal( 50, defence.Troops[0].Dead );
        }

        // a wall of level 10 (10000 health, defence 0.1) takes 100×3×0.9 = 270 a turn from 100 infantry, the one defender's
        // infantry holding back behind it: it stands through the turn limit with 7300, and the defender holds
        [Fact]
        public void TheTurnLimitEndsTheRoundAndTheDefenderHolds() {
            BattleSide attack = new BattleSide().Add( "13000001", 100 );
            BattleSide defence = new BattleSide().WithWall( 10, 0 ).Add( "13000001", 1 );
            RoundBattleResultData round = Battle.Fight( attack, defence, 1000 );

            Assert.False( round.warResult );
            Assert.True( round.hasWall );
            Assert.Equal( Battle.TurnLimit, round.battleTurns.Count );
            Assert.All( round.battleTurns.SelectMany( t => t.attackTurnTeams ), t => Assert.Equal( BattleTeamId.TEAM_WALL, t.targetTeamId ) );
            Assert.All( round.battleTurns.SelectMany( t => t.defenceTurnTeams ), t => Assert.Equal( BattleTeamId.TEAM_NONE, t.targetTeamId ) );
            Assert.Equal( 7300, round.battleTurns.Last().wallTeam.survive );
            Assert.Equal( 7300, defence.WallHp );
            Assert.Equal( new[] { 100, 1 }, new[] { attack.Troops[0].Survive, defence.Troops[0].Survive } );
        }

        // the account's cleared stage and the start of its idle time, 200 13000001 and 100 13000002 (whatever a new account holds)
        static Account Cleared( Account a, string stage, int afkStart ) {
            a.UserData.userChallengeLog = new UserChallengeLog { stage = stage, afkStartTime = afkStart };
            a.UserListData.soldiers.RemoveAll( s => s.sid == "13000001" || s.sid == "13000002" );
            a.UserListData.soldiers.Add( new Soldier { id = a.NewId(), sid = "13000001", count = 200 } );
            a.UserListData.soldiers.Add( new Soldier { id = a.NewId(), sid = "13000002", count = 100 } );
            return a;
        }

        static StartChallengeReq Req( params object[] sidNumbers ) {
            StartChallengeReq req = new StartChallengeReq();
            for ( int i = 0; i < sidNumbers.Length; i += 2 ) req.soldiers.Add( new SoldierData { sid = (string)sidNumbers[i], number = (int)sidNumbers[i + 1] } );
            return req;
        }

        // against 33010002 (100 13000001) 10 infantry fall and the stage stays; too many soldiers or an unknown hero change nothing
        [Fact]
        public void ALostChallengeLeavesTheStageAndCostsTheFallen() {
            Account a = Cleared( GameServer.Program.Accounts.Create( null, "en", 1000 ), "33010001", 1000 );
            var rounds = new System.Collections.Generic.List<RoundBattleResultData>();
            Changes c = new Changes();
            Assert.Equal( RetCode.SOLDIER_SHORTAGE, Challenge.Fight( a, Req( "13000001", 201 ), 2000, c, rounds ) );
            Assert.Equal( RetCode.HERO_NOT_EXIST, Challenge.Fight( a, new StartChallengeReq { heroId = 999 }, 2000, c, rounds ) );
            Assert.Empty( rounds );
            Assert.Empty( c.Lists.soldiers );

            Assert.Equal( RetCode.SUCCESS, Challenge.Fight( a, Req( "13000001", 10 ), 2000, c, rounds ) );
            Assert.False( Assert.Single( rounds ).warResult );
            Assert.Equal( "33010001", a.UserData.userChallengeLog.stage );
            Assert.Null( c.User.userChallengeLog );
            Assert.Equal( 190, Assert.Single( c.Lists.soldiers ).count );
            Assert.Equal( 190, a.UserListData.soldiers.Find( x => x.sid == "13000001" ).count );
        }

        // nothing accrues before a first cleared stage, whose win starts the idle time; 33010001 gives 100 exp, 10 hero soul and
        // 20 crystal an hour, up to afkAwardFullTime (8) hours with what is banked; a won stage banks what accrued at the old
        // rate and accrues from then at the new one
        [Fact]
        public void TheIdleRewardAccruesAtTheClearedStagesRateUpToTheFullTime() {
            Account fresh = Cleared( GameServer.Program.Accounts.Create( null, "en", 5000 ), "", 0 );
            Assert.Equal( new long[] { 0, 0, 0 }, Challenge.Accrued( fresh, 9000 ) );
            Assert.Equal( RetCode.SUCCESS, Challenge.Fight( fresh, Req( "13000001", 200 ), 9000, new Changes(), new System.Collections.Generic.List<RoundBattleResultData>() ) );
            Assert.Equal( new object[] { "33010001", 9000 }, new object[] { fresh.UserData.userChallengeLog.stage, fresh.UserData.userChallengeLog.afkStartTime } );

            Account a = Cleared( GameServer.Program.Accounts.Create( null, "en", 10000 ), "33010001", 10000 );
            Assert.Equal( new long[] { 50, 5, 10 }, Challenge.Accrued( a, 10000 + 1800 ) );
            Assert.Equal( new long[] { 800, 80, 160 }, Challenge.Accrued( a, 10000 + 100 * 3600 ) );
            a.UserData.userChallengeLog.afkExp = 300;
            Assert.Equal( new long[] { 800, 50, 100 }, Challenge.Accrued( a, 10000 + 100 * 3600 ) );

            a.UserData.userChallengeLog.afkExp = 0;
            Assert.Equal( RetCode.SUCCESS, Challenge.Fight( a, Req( "13000001", 200, "13000002", 100 ), 10000 + 3600, new Changes(), new System.Collections.Generic.List<RoundBattleResultData>() ) );
            UserChallengeLog log = a.UserData.userChallengeLog;
            Assert.Equal( new object[] { "33010002", 10000 + 3600, 100, 10, 20L }, new object[] { log.stage, log.afkStartTime, log.afkExp, log.afkHeroSoul, log.afkCrystal } );
            Assert.Equal( new long[] { 100 + 120, 10 + 12, 20 + 25 }, Challenge.Accrued( a, 10000 + 2 * 3600 ) );
        }
    }
}
