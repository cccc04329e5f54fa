using data;
using FairyGUI;
using GameServer;
using Launcher;
using Server = GameServer.Program;
using manager;
using network;
using nornera.proto;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests {
    // profiles and rankings, settings and account, notifications (stubs/GameServer/Users.cs)
    public class ProfileJobTests : IDisposable {
        public ProfileJobTests() {
            EngineLoop.Reset();
            LocalServer.Start();
        }

        public void Dispose() {
            EngineLoop.Reset();
            LocalServer.Stop();
        }

        // the player's typed click (the launcher's command), then a second of frames
        static void Click( string path ) {
            string said = Commands.Run( "click " + path );
            Assert.True( said.StartsWith( "clicked" ), said );
            Frames( 20 );
        }

        // frames of 1/30 s with the socket's replies between them
        static void Frames( int n ) {
            for ( int i = 0; i < n; i++ ) {
                EngineLoop.Frame( 1 / 30f );
                System.Threading.Thread.Sleep( 5 );
            }
        }

        static string Text( string path ) {
            string error;
            GObject o = Commands.Find( path, out error );
            Assert.True( o != null, error );
            return o.text;
        }

        static bool Tip( string text ) {
            return Player.Until( () => GRoot.inst.GetChildren().Any( c => c.name == "gametips" && c.asCom.GetChild( "title" ).text == text ), 5 );
        }

        static void Castle( Account a, int level ) {
            a.UserListData.buildings.Find( b => b.bid == Server.Tables["BuildingIds"]["castleId"].ToString() ).level = level;
        }

        // a second player: an account of the server made as a login makes it
        static Account Other( int power ) {
            Account other = Server.Accounts.Create( "other-player", "en", Server.Now() );
            other.UserData.userPower.power = power;
            return other;
        }

        // the offer that pops up on entering the city closed, then head → role → settings
        static void OpenSettings() {
            string error;
            if ( Player.Until( () => Commands.Find( "ShopOne/closeButton", out error ) != null, 2 ) ) Click( "ShopOne/closeButton" );
            Click( "Main/headInfo/userIcon" );
            Click( "MainRole/setButton" );
        }

        // typed clicks: head → role → settings → ranking, the power tab: both players, the stronger first, with the server's
        // power; the other's icon opens the profile (528) with the name and power; its menu → statistics (533)
        [Fact]
        public void TheRankingAndAnotherPlayersProfile() {
            Account other = Other( 90000 );
            other.UserData.userDataStatistics.troopsKilled = 321;
            Player.ReachTheCity( a => Castle( a, 6 ) );
            OpenSettings();
            Click( "MainSet/rankButton" );
            Click( "RankInfo/personPowerButton" );
            Assert.True( Player.Until( () => UIManager.Inst.GetOpenedView<UI.set.RankInfoView>().UI.rankList.numItems == 2 ) );
            Assert.Equal( other.UserData.user.name, Text( "RankInfo/rankList/0/nameTxt" ) );
            Assert.Equal( "90,000", Text( "RankInfo/rankList/0/countTxt" ) );
            Assert.Equal( Data.Inst.User.name, Text( "RankInfo/rankList/1/nameTxt" ) );
            Assert.Equal( 2, UI.set.RankInfoView.myRank );

            Click( "RankInfo/rankList/0/playerIcon" );
            Assert.True( Player.Until( () => Text( "RoleInfo/userNameTxt" ) == other.UserData.user.name ) );
            Assert.Equal( "321", Text( "RoleInfo/enemyKillTxt" ) );
            Click( "RoleInfo/setButton" );
            Click( "MessagePopup/3/statButton" );
            Assert.True( Player.Until( () => UIManager.Inst.GetOpenedView<UI.role.StatisticsView>() != null ) );
            Assert.Equal( "Troops Killed", Text( "Statistics/statisticsList/0/detailList/0/buffName" ) );
            Assert.Equal( "+321", Text( "Statistics/statisticsList/0/detailList/0/buffValue" ) );
        }

        // the power's parts (typed clicks: head → role → statistics, then the ranking): the server counts the soldiers
        // in the city at their Soldier power (200 + 100 at 1), the farming research's level row (20), the heroes as HeroCommon
        // reckons them, the dragon as DragonCommon does (ember's level 1, 200, and its flame aura's, 100), the lord's level row
        // (50); the statistics list each part, the ranking their sum
        [Fact]
        public void ThePowersPartsInTheStatisticsAndTheRanking() {
            Player.ReachTheCity( a => {
                Castle( a, 6 );
                a.UserListData.technologys.Add( new Technology { id = a.NewId(), tid = "farming", level = 1 } );
                GameServer.Buildings.Power( a, new Changes() );
            } );
            UserPower p = Player.Account.UserData.userPower;
            Assert.Equal( new float[] { 300, 20, 300, 50 }, new[] { p.soldierPower, p.technicPower, p.dragonPower, p.rolePower } );
            Assert.Equal( Data.Inst.Heros.Sum( h => HeroCommon.Inst.GetHeroPower( h.id ) ), p.heroPower );
            Assert.Equal( p.buildingPower + p.technicPower + p.taskPower + p.heroPower + p.soldierPower + p.dragonPower + p.rolePower, Data.Inst.UserPower.power );

            if ( Player.Until( () => Commands.Find( "ShopOne/closeButton", out string error ) != null, 2 ) ) Click( "ShopOne/closeButton" );
            Click( "Main/headInfo/userIcon" );
            Click( "MainRole/statisticButton" );
            Assert.Equal( "Power", Text( "Statistics/statisticsList/3/categoryTxt" ) );
            float[] parts = { p.buildingPower, p.technicPower, p.taskPower, p.heroPower, p.soldierPower, p.dragonPower, p.rolePower };
            string[] names = { "Building Power", "Research Power", "Quest Power", "Hero Power", "Troop Power", "Dragon Power", "Lord Power" };
            for ( int i = 0; i < parts.Length; i++ ) {
                Assert.Equal( names[i], Text( "Statistics/statisticsList/3/detailList/" + i + "/buffName" ) );
                Assert.Equal( "+" + GameUtils.FormatThousandNumber( parts[i] ), Text( "Statistics/statisticsList/3/detailList/" + i + "/buffValue" ) );
            }

            UIManager.Inst.CloseAll();
            OpenSettings();
            Click( "MainSet/rankButton" );
            Click( "RankInfo/personPowerButton" );
            Assert.True( Player.Until( () => UIManager.Inst.GetOpenedView<UI.set.RankInfoView>().UI.rankList.numItems == 1 ) );
            Assert.Equal( GameUtils.FormatThousandNumber( Data.Inst.UserPower.power ), Text( "RankInfo/rankList/0/countTxt" ) );
        }

        // typed clicks: the language list → Chinese: the server keeps the locale (534), the game reloads through the loading
        // scene into the city with the new locale; and back to English. Below castle level 6 the ranking only shows its tip.
        [Fact]
        public void LanguageAndBack() {
            Player.ReachTheCity();
            OpenSettings();
            Click( "MainSet/rankButton" );
            Assert.True( Tip( "Rankings open at castle level 6." ) );
            Assert.Null( UIManager.Inst.GetOpenedView<UI.set.RankInfoView>() );
            foreach ( string locale in new[] { "zhs", "en" } ) {
                if ( locale == "en" ) OpenSettings();
                Click( "MainSet/languageButton" );
                Click( "LanguageInfo/languageList/" + ( locale == "zhs" ? 1 : 0 ) );
                Assert.Equal( "LoadScene", SceneManager.GetActiveScene().name );
                Assert.True( Player.Until( () => SceneManager.GetActiveScene().name == "CityScene" && Data.Inst.Buildings.TrueForAll( b => GameObject.Find( "building_" + b.id ) != null ), 30 ) );
                Assert.Equal( locale, GameSystem.Inst.GetManager<LocaleManager>().Language );
                Assert.Equal( locale, Player.Account.UserData.user.locale );
                Assert.Equal( locale, Data.Inst.User.locale );
            }
        }

        // typed clicks: settings → notifications: the two kinds with their settings; unchecking "shield ended" keeps it off
        // on the server (4164); the blacklist shows the blocked player (529); the account shows the game id, no Facebook
        // buttons (never initialised, not clickable), and the bind window only its own failure; the castle's upgrade to 6 offers the rating, whose
        // five stars give the award once (4165); the lord's buff statistics
        [Fact]
        public void NotificationsBlacklistAccountAndRating() {
            Account other = Other( 100 );
            Player.ReachTheCity( a => { a.UserListData.userBlacklists.Add( new UserBlacklist { id = a.NewId(), targetUid = other.Uid } ); Castle( a, 5 ); } );
            OpenSettings();
            Click( "MainSet/noticeButton" );
            Assert.Equal( "Safety", Text( "NotificationsInfo/noticeList/1/cateName" ) );
            Assert.Equal( "Shield ended", Text( "NotificationsInfo/noticeList/1/detailList/0/descTxt" ) );
            Click( "NotificationsInfo/noticeList/1/detailList/0/checkButton" );
            Assert.True( Player.Until( () => Data.Inst.NotificationDisableds.Count == 1 ) );
            Assert.Equal( "protectEnd", Assert.Single( Player.Account.UserListData.notificationDisableds ).nid );
            Click( "NotificationsInfo/closeButton" );

            Click( "MainSet/blackListButton" );
            Assert.True( Player.Until( () => Text( "BlackListInfo/blackList/0/nameTxt" ) == other.UserData.user.name ) );
            Click( "BlackListInfo/closeButton" );

            Click( "MainSet/accountButton" );
            Assert.Equal( Data.Inst.User.uid.ToString(), Text( "AccountInfo/gameId" ) );
            UI.set.UIAccountInfo account = UIManager.Inst.GetOpenedView<UI.set.AccountInfoView>().UI;
            Assert.False( account.fbBindGp.visible || account.fbLoginGp.visible );
            Assert.StartsWith( "not touchable", Commands.Run( "click AccountInfo/fbLoginButton" ) );
            UIManager.Inst.OpenWindow<UI.set.AccountConfirmView>( new Params { { "operation", "bind" } } );
            Frames( 20 );
            Click( "AccountConfirm/operateButton" );
            Assert.True( Tip( "Facebook Initialized Fail." ) );
            Assert.NotEqual( User.BindingType.FACEBOOK, Player.Account.UserData.user.bindingType );
            UIManager.Inst.CloseAll();

            // the castle's upgrade to 6 for diamonds; its reward window closed, the rating window opens
            Assert.StartsWith( "tapped", Commands.Run( "tap building_" + Data.Inst.GetBuildingsByBid( config.Config.Inst.BuildingIds.CastleId )[0].id ) );
            Click( "WorldUI/Menu/menu2" );
            Click( "BuildUpgrade/fastBuildButton" );
            Assert.True( Player.Until( () => Commands.Run( "screen" ).Contains( "titleTxt GLabel \"Castle level 6\"" ) ) );
            Click( "CastleUpgradeReward/closeButton" );
            int diamond = Data.Inst.User.diamond;
            Click( "FiveStarMark/star5" );
            Assert.True( Player.Until( () => Data.Inst.User.diamond == diamond + (int)Server.Tables["Constants"]["scoreDiamond"] ) );
            Assert.True( Data.Inst.UserFirstLog.score );

            // the lord's buff statistics: its categories with their buffs
            UIManager.Inst.CloseAll();
            Click( "Main/headInfo/userIcon" );
            Click( "MainRole/buffInfoButton" );
            Assert.Equal( "Military", Text( "Statistics/statisticsList/1/categoryTxt" ) );
            Assert.Equal( "March Speed", Text( "Statistics/statisticsList/1/detailList/5/buffName" ) );
        }

        // the shield's two reminders and the others due are scheduled through the device's notification service when the
        // game quits (OnApplicationQuit), each with its id, delay and text; a setting switched off (4164) leaves its one out
        [Fact]
        public void QuittingSchedulesTheNotifications() {
            int now = Server.Now();
            Player.ReachTheCity( a => a.UserData.city.protectEndTime = now + 3600 );
            OpenSettings();
            Click( "MainSet/noticeButton" );
            Click( "NotificationsInfo/noticeList/1/detailList/1/checkButton" );
            Assert.True( Player.Until( () => Data.Inst.NotificationDisableds.Count == 1 ) );
            EngineLoop.SendApplicationPause( false );
            TextWriter console = Console.Out;
            StringWriter log = new StringWriter();
            Console.SetOut( log );
            try {
                EngineLoop.SendApplicationQuit();
            } finally {
                Console.SetOut( console );
            }
            string[] created = log.ToString().Split( '\n' ).Where( l => l.StartsWith( "android com.dorrelia.notification.NotificationService.createNotification(" ) ).ToArray();
            string shield = Assert.Single( created, l => l.Contains( "(Shield," ) );
            int delay = int.Parse( shield.Split( ", " )[1] );
            Assert.InRange( delay, 3500, 3600 );
            Assert.EndsWith( ", Your shield has ended.)", shield.TrimEnd() );
            Assert.DoesNotContain( created, l => l.Contains( "(Shield_A10," ) );
        }

        // rankings from every account, highest first, the asker's place; SERVER counts the asker's kingdom only; profiles and
        // statistics of unknown players; the switches kept once and deleted; the rating award once
        [Fact]
        public void ProfileAndSettingsRules() {
            OtherPlayer me = new OtherPlayer( "me" ), far = new OtherPlayer( "far" ), near = new OtherPlayer( "near" );
            me.Account.UserData.userPower.power = 500;
            me.Account.UserData.userDataStatistics.troopsKilled = 9;
            near.Account.UserData.userPower.power = 700;
            far.Account.UserData.userPower.power = 900;
            far.Account.UserData.city.kingdom = "far-kingdom";
            GetRankListResp all = me.Request<GetRankListResp>( MsgId.ID_GET_RANK_LIST, new GetRankListReq { rankType = GetRankListReq.RankType.POWER_ALL } );
            Assert.Equal( new[] { far.Account.Uid, near.Account.Uid, me.Account.Uid }, all.userInfos.Select( u => u.uid ) );
            Assert.Equal( 3, all.myRank );
            GetRankListResp server = me.Request<GetRankListResp>( MsgId.ID_GET_RANK_LIST, new GetRankListReq { rankType = GetRankListReq.RankType.POWER_SERVER } );
            Assert.Equal( new[] { near.Account.Uid, me.Account.Uid }, server.userInfos.Select( u => u.uid ) );
            GetRankListResp kills = me.Request<GetRankListResp>( MsgId.ID_GET_RANK_LIST, new GetRankListReq { rankType = GetRankListReq.RankType.KILL_SERVER } );
            Assert.Equal( me.Account.Uid, kills.userInfos[0].uid );
            Assert.Equal( 1, kills.myRank );
            Assert.Equal( 9, kills.userInfos[0].troopsKilled );

            Assert.Equal( RetCode.USER_NOT_EXIST, me.Request<LoadUserInfoResp>( MsgId.ID_LOAD_USER_INFO, new LoadUserInfoReq { searchUid = 1 } ).code );
            Assert.Equal( RetCode.USER_NOT_EXIST, me.Request<LoadUserStatisticsInfoResp>( MsgId.ID_LOAD_USER_STATISTICS_INFO, new LoadUserStatisticsInfoReq { searchUid = 1 } ).code );
            LoadUsersInfoReq some = new LoadUsersInfoReq();
            some.searchUids.AddRange( new[] { near.Account.Uid, 1, far.Account.Uid } );
            Assert.Equal( new[] { near.Account.Uid, far.Account.Uid }, me.Request<LoadUsersInfoResp>( MsgId.ID_LOAD_USERS_INFO, some ).userInfos.Select( u => u.uid ) );

            for ( int i = 0; i < 2; i++ )
                Assert.Equal( RetCode.SUCCESS, me.Request<CommonResp>( MsgId.ID_SET_NOTIFICATION, new SetNotificationReq { nid = "staminaFull", disabled = true } ).code );
            Assert.Single( me.Account.UserListData.notificationDisableds );
            me.Request<CommonResp>( MsgId.ID_SET_NOTIFICATION, new SetNotificationReq { nid = "staminaFull", disabled = false } );
            Assert.Empty( me.Account.UserListData.notificationDisableds );

            int diamond = me.Account.UserData.user.diamond;
            Assert.Equal( RetCode.SUCCESS, me.Request<CommonResp>( MsgId.ID_GET_SCORE_AWARD, new GetScoreAwardReq() ).code );
            Assert.Equal( RetCode.FAIL, me.Request<CommonResp>( MsgId.ID_GET_SCORE_AWARD, new GetScoreAwardReq() ).code );
            Assert.Equal( diamond + (int)Server.Tables["Constants"]["scoreDiamond"], me.Account.UserData.user.diamond );
        }
    }
}
