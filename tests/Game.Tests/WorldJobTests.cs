using data;
using FairyGUI;
using GameServer;
using Launcher;
using manager;
using nornera.proto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UI;
using UI.components;
using UI.main;
using UI.military;
using UI.world;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests {
    // the world map: the launcher's player through the views' buttons and taps, another player as a second socket client
    public class WorldJobTests : IDisposable {
        public WorldJobTests() {
            EngineLoop.Reset();
            LocalServer.Start();
        }

        public void Dispose() {
            EngineLoop.Reset();
            LocalServer.Stop();
            // the cloud of the scene switch is a static widget over the scene's spine object, which the reset destroyed
            typeof( UICloudSpineLoad ).GetField( "_inst", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static ).SetValue( null, null );
        }

        static IEnumerable<string> Tips() {
            return Enumerable.Range( 0, GRoot.inst.numChildren ).Select( i => GRoot.inst.GetChildAt( i ) ).OfType<UITips>().Select( t => t.title );
        }

        static UIMain Main {
            get { return (UIMain)(object)GameObject.Find( "UIPanel" ).GetComponent<UIPanel>().ui; }
        }

        // a player who has the rename task (the world opens without the first rename) and the soldiers of the start
        static void Ready( Account a ) {
            a.UserListData.tasks.Add( new nornera.proto.Task { id = a.NewId(), tid = GameServer.Program.Tables["TaskIds"]["renameId"].ToString() } );
        }

        static void EnterTheWorld() {
            LocalData.Inst.SetRoleRenamed(); // renamed, and the map introduced before
            LocalData.Inst.HasMapIntroduced = 1;
            Main.sceneSwitchButton.onClick.Call();
            Assert.True( Player.Until( () => SceneManager.GetActiveScene().name == "WorldScene" && ObjectUtils.WorldSceneLogic() != null && !UICloudSpineLoad.Exist, 30 ), "not in the world" );
        }

        static T View<T>() where T : class, UI.IView {
            return Player.Until( () => UIManager.Inst.GetCurrentView<T>() != null, 10 ) ? UIManager.Inst.GetCurrentView<T>() : null;
        }

        // a finger on the middle of the map's cell (a four-cell object stands on its cells' shared corner)
        static void TapCell( int xy ) {
            Vector3 p = Camera.main.WorldToScreenPoint( GameUtils.Location2Point( xy, false ) );
            Commands.Run( "tap " + (int)p.x + " " + (int)p.y );
        }

        // a level-1 goblin three cells east of the player's city
        static int AGoblinNear( Account me ) {
            lock ( GameServer.Program.Gate ) {
                int xy = World.Xy( World.X( me.UserData.city.xy ) + 3, World.Y( me.UserData.city.xy ) );
                World.Of( me.UserData.city.kingdom ).Elements[xy] = new nornera.proto.WorldMonster { id = World.NewId(), xy = xy, mid = "goblin", level = 1, endTime = GameServer.Program.Now() + 3600 };
                return xy;
            }
        }

        // the world shows a monster near the city; a tap opens its info, attack opens the march; the troop goes, fights
        // by the battle rule, comes home with the monster's pack and the hunt report; the map saw the march; without stamina the tip
        [Fact]
        public void AMonsterTappedOnTheMapIsHuntedAndTheTroopComesBackWithAReport() {
            Player.ReachTheCity( a => { Ready( a ); a.UserData.userResource.stamina = 9; a.UserData.userResource.staminaRecoverTime = GameServer.Program.Now() - 8; } );
            Account me = Player.Account;
            int monsterXy = AGoblinNear( me );
            EnterTheWorld();
            Assert.True( Player.Until( () => GameObject.Find( "Monster_" + monsterXy ) != null, 20 ), "no monster on the map " + monsterXy + Launcher.Screen.Print().Split( "scene WorldScene" )[1] );
            Assert.StartsWith( "tapped Monster_" + monsterXy, Commands.Run( "tap Monster_" + monsterXy ) ); // the typed tap on the model
            MonsterInfoView info = View<MonsterInfoView>();
            Assert.True( Player.Until( () => info.UI.healthPb.max == 500 ) ); // 4119: the monster's health
            info.UI.attackBtn.onClick.Call(); // 9 stamina of the 10 it needs: the tip, nothing sent
            Assert.True( Player.Until( () => Tips().Contains( "Not enough stamina." ) ) );
            Assert.Null( UIManager.Inst.GetCurrentView<MarchView>() );
            Assert.True( Player.Until( () => WorldCommon.Inst.CurrentStamina() == 10, 5 ) ); // a point every 10 s (originalStaminaRecover 360 an hour)
            info.UI.attackBtn.onClick.Call();
            MarchView march = View<MarchView>();
            Assert.True( march != null, string.Join( ";", Tips() ) + Launcher.Screen.Print() );
            Assert.True( Player.Until( () => march.UI.selection.selectedPage == "true" ) ); // the view fills the rows up to the hero's leadership
            march.UI.btnMarch.onClick.Call();
            Assert.True( Player.Until( () => Data.Inst.Troopss.Count == 1 ), string.Join( ";", Tips() ) + Launcher.Screen.Print() );
            Troops troop = Data.Inst.Troopss[0];
            Assert.True( Player.Until( () => GameObject.FindGameObjectsWithTag( "MarchingTroops" ).Length == 1 ) ); // the troop on the map
            Assert.Equal( Troops.TroopTask.TASK_ATTACK_MONSTER, troop.task );
            Assert.Equal( 10 - 10, Data.Inst.UserResource.stamina ); // huntOriginalStamina 10, needStamina 10
            long exp = Data.Inst.UserResource.exp;
            Assert.True( Player.Until( () => Data.Inst.Troopss.Count == 0, 60 ), "the troop did not come home" );
            Assert.True( Data.Inst.UserResource.exp > exp );
            Assert.Single( Mails.Box( me ).FindAll( g => g.MailTypeId == "huntReport" && g.Rounds.Count == 1 && ( (HuntReport)g.Reports[0] ).success ) );

        }

        // an attack tapped as soon as the monster's info opens, before its 4119 reply, opens the march to the tapped cell
        [Fact]
        public void AnAttackTappedBeforeTheMonsterInfoArrivesOpensTheMarch() {
            Player.ReachTheCity( Ready );
            int monsterXy = AGoblinNear( Player.Account );
            EnterTheWorld();
            Assert.True( Player.Until( () => GameObject.Find( "Monster_" + monsterXy ) != null, 20 ), "no monster on the map " + monsterXy );
            lock ( GameServer.Program.Gate ) { // the server answers 4119 only after the tap on attack
                Assert.StartsWith( "tapped Monster_" + monsterXy, Commands.Run( "tap Monster_" + monsterXy ) );
                UIManager.Inst.GetCurrentView<MonsterInfoView>().UI.attackBtn.onClick.Call();
            }
            Assert.NotNull( March() );
        }

        // after a search (the kingdom as the search writes it, "001", as the city's) the world is still the player's
        // kingdom: a monster there keeps its attack, is bookmarked as an enemy and attacked; the bookmark list shows it
        // under "all" and the enemies tab, none under the marks
        [Fact]
        public void AfterASearchAMonsterIsBookmarkedAndAttackedInTheOwnKingdom() {
            Player.ReachTheCity( Ready );
            Account me = Player.Account;
            int monsterXy = AGoblinNear( me );
            EnterTheWorld();
            Assert.StartsWith( "clicked", Commands.Run( "click LocationDistance/distanceXy" ) );
            Assert.NotNull( View<SearchView>() );
            Assert.StartsWith( "clicked", Commands.Run( "click Search/gotoButton" ) );
            Assert.True( Player.Until( () => UIManager.Inst.GetCurrentView<SearchView>() == null && GameObject.Find( "Monster_" + monsterXy ) != null, 20 ), "the search did not go" );
            Assert.Equal( "001", ObjectUtils.WorldSceneLogic().kingdom );
            Assert.StartsWith( "tapped", Commands.Run( "tap Monster_" + monsterXy ) );
            MonsterInfoView info = View<MonsterInfoView>();
            Assert.True( Player.Until( () => info.UI.healthPb.max == 500 ) ); // 4119 answered
            Assert.True( info.UI.attackBtn.touchable && !info.UI.attackBtn.grayed );
            Assert.StartsWith( "clicked", Commands.Run( "click MonsterInfo/collectBtn" ) );
            Assert.NotNull( View<BookmarkView>() );
            Commands.Run( "click Bookmark/enemyCheck" );
            Commands.Run( "click Bookmark/confirmButton" );
            Assert.True( Player.Until( () => Data.Inst.Bookmarks.Count == 1 ) );
            Assert.Equal( (BookmarkType.TYPE_ENEMIES, Data.Inst.City.kingdom, monsterXy), (Data.Inst.Bookmarks[0].type, Data.Inst.Bookmarks[0].kingdom, Data.Inst.Bookmarks[0].xy) );
            Assert.StartsWith( "clicked", Commands.Run( "click MonsterInfo/attackBtn" ) );
            March().UI.btnMarch.onClick.Call();
            Assert.True( Player.Until( () => Data.Inst.Troopss.Count == 1 ), string.Join( ";", Tips() ) );
            Assert.Equal( Troops.TroopTask.TASK_ATTACK_MONSTER, Data.Inst.Troopss[0].task );

            Commands.Run( "wait 1" ); // the march view has closed
            Assert.StartsWith( "clicked", Commands.Run( "click LocationDistance/favouriteMark" ) );
            BookmarkDetailView list = View<BookmarkDetailView>();
            Assert.Equal( 1, list.UI.bookmarkList.numItems ); // all
            Commands.Run( "click BookmarkDetail/n2" );
            Assert.Equal( "true", list.UI.isEmpty.selectedPage ); // marks
            Commands.Run( "click BookmarkDetail/n4" );
            Assert.Equal( (1, "p3"), (list.UI.bookmarkList.numItems, list.UI.tabControl.selectedPage) ); // enemies
        }

        static void Menu( int item ) {
            Assert.True( Player.Until( () => !Commands.Run( "screen" ).Contains( "no WorldMenu" ) && Commands.Run( "screen" ).Contains( "WorldMenu UIWorldMenu" ), 5 ), "no menu" );
            Assert.StartsWith( "clicked", Commands.Run( "click WorldUI/WorldMenu/menu" + item ) );
        }

        static MarchView March() {
            MarchView march = View<MarchView>();
            Assert.True( march != null, string.Join( ";", Tips() ) + Launcher.Screen.Print() );
            Assert.True( Player.Until( () => march.UI.selection.selectedPage == "true" ) );
            return march;
        }

        // another player's city shows its castle's new level on the map, is scouted then attacked; they see the march at them,
        // their fallen go to their hospital as far as it has room, their resources beyond the warehouse's protection are carried
        // home; both get the battle report with the replay
        [Fact]
        public void ACityIsScoutedAndAttacked() {
            Player.ReachTheCity( Ready );
            Accounts.Created = a => { // a city past the tutorial without a wall, with 20 soldiers and room for 5 wounded (of 500)
                Player.PastTheTutorial( a );
                a.UserListData.soldiers.ForEach( x => { x.count = x.sid == "13000001" ? 20 : 0; x.woundedCount = x.sid == "13000005" ? 495 : 0; } );
                a.UserListData.buildings.RemoveAll( b => b.bid == GameServer.Program.Tables["BuildingIds"]["wallId"].ToString() );
            };
            using var other = new OtherPlayer( "other" );
            Accounts.Created = null;
            Account me = Player.Account, them = other.Account;
            int theirXy = them.UserData.city.xy;
            long food = Data.Inst.City.food, crystal = Data.Inst.City.crystal, theirFood = them.UserData.city.food;
            EnterTheWorld();
            Assert.True( Player.Until( () => GameObject.Find( "Caslte_" + theirXy + "_1" ) != null, 20 ) );
            Building castle = them.UserListData.buildings.Find( b => b.bid == "castle" );
            int level = castle.level;
            lock ( GameServer.Program.Gate ) { castle.state = Building.BuildingState.STATE_UPGRADING; castle.stateEndTime = GameServer.Program.Now(); } // their upgrade ends on the tick
            Assert.True( Player.Until( () => ( (UILevelInfo)GameObject.Find( "Caslte_" + theirXy + "_1" ).transform.Find( "levelInfo" ).GetComponent<UIPanel>().ui ).level.text == "" + ( level + 1 ) ) ); // the map, not left
            TapCell( theirXy );
            Assert.True( Player.Until( () => Commands.Run( "screen" ).Contains( "eleName GTextField \"" + them.UserData.user.name + " Lv." + ( level + 1 ) + "\"" ) ) );
            Menu( 2 ); // info, scout, attack, rally
            ScoutView scout = View<ScoutView>();
            Assert.NotNull( scout );
            Assert.True( Player.Until( () => scout.UI.scoutButton.GetChild( "label" ).text == "2" ) ); // 4130: a crystal a cell
            scout.UI.scoutButton.onClick.Call();
            Assert.True( Player.Until( () => Mails.Box( me ).Exists( g => g.MailTypeId == "scoutUserReport" ) && Mails.Box( them ).Exists( g => g.MailTypeId == "beScoutReport" ), 20 ) );
            Assert.Equal( crystal - 2, Data.Inst.City.crystal );
            Assert.Contains( Mails.Box( them ), g => g.MailTypeId == "beScoutReport" && g.FromWhere == me.UserData.user.name ); // the list's "Scouted by <name>"
            Assert.Contains( Mails.Box( me ), g => g.MailTypeId == "scoutUserReport" && g.FromWhere == them.UserData.user.name );
            Assert.True( Player.Until( () => Data.Inst.Troopss.Count == 0, 20 ) );

            TapCell( theirXy );
            Menu( 3 );
            March().UI.btnMarch.onClick.Call();
            Assert.True( Player.Until( () => Data.Inst.Troopss.Count == 1 ), string.Join( ";", Tips() ) );
            Assert.True( Player.Until( () => other.All<RelatedTroopsNotify>( MsgId.ID_RELATED_TROOPS_NOTIFY ).Exists( n => n.marchingTroopss[0].isEnemy && n.marchingTroopss[0].uid == me.Uid ) ) );
            Assert.True( Player.Until( () => Data.Inst.Troopss.Count == 0, 30 ), "the troop did not come home" );
            Soldier theirs = them.UserListData.soldiers.Find( x => x.sid == "13000001" );
            Assert.True( theirs.count == 0, string.Join( ",", Mails.Box( me ).Select( g => g.MailTypeId ) ) + " " + Data.Inst.Troopss.Count );
            Assert.Equal( 0, theirs.count );
            Assert.Equal( 5, theirs.woundedCount );
            Assert.True( them.UserData.city.food < theirFood );
            Assert.Equal( food + theirFood - them.UserData.city.food, Data.Inst.City.food );
            Assert.Contains( Mails.Box( me ), g => g.MailTypeId == "battleAttackerReport" && ( (BattleReport)g.Reports[0] ).win && g.Rounds.Count == 1 && g.FromWhere == them.UserData.user.name );
            Assert.Contains( Mails.Box( them ), g => g.MailTypeId == "battleDefenderReport" && g.FromWhere == me.UserData.user.name );
            // the statistics: the battle's kills, the wounded their report shows and the win pushed to the player, the loss on theirs
            Assert.Equal( 20, Data.Inst.UserDataStatistics.troopsKilled );
            Assert.Equal( 5, Data.Inst.UserDataStatistics.enemyWounded );
            Assert.Equal( 1, Data.Inst.UserDataStatistics.win );
            Assert.Equal( 1, them.UserData.userDataStatistics.lose );
        }

        static void Yes( string message ) {
            UIConfirm c = null;
            Assert.True( Player.Until( () => ( c = Enumerable.Range( 0, GRoot.inst.numChildren ).Select( i => GRoot.inst.GetChildAt( i ) ).OfType<UIConfirm>().LastOrDefault() ) != null ) );
            Assert.Equal( message, c.message.text );
            c.yesBtn.onClick.Call();
        }

        // the protected player's scout of a city under an anti-scout: the confirm, the scout ends the protection, the
        // failed report shows its reason and the city's owner reads why; a scout of a shielded city fails for the shield
        [Fact]
        public void AScoutOfACityUnderAnAntiScoutOrAShieldFailsWithItsReason() {
            int now = GameServer.Program.Now();
            Player.ReachTheCity( a => { Ready( a ); a.UserData.city.protectStartTime = now; a.UserData.city.protectEndTime = now + 3600; } );
            Accounts.Created = a => { Player.PastTheTutorial( a ); a.UserData.city.antiScoutStartTime = now; a.UserData.city.antiScoutEndTime = now + 3600; };
            using var other = new OtherPlayer( "hidden" );
            Accounts.Created = null;
            Account me = Player.Account, them = other.Account;
            int theirXy = them.UserData.city.xy;
            EnterTheWorld();
            Assert.True( Player.Until( () => GameObject.Find( "Caslte_" + theirXy + "_1" ) != null, 20 ) );
            TapCell( theirXy );
            Menu( 2 );
            ScoutView scout = View<ScoutView>();
            Assert.True( Player.Until( () => scout.UI.scoutButton.GetChild( "label" ).text == "2" ) );
            scout.UI.scoutButton.onClick.Call();
            Yes( "A march or scout from your protected city ends your protection and gives you Fury for 30 minutes. Continue?" );
            Assert.True( Player.Until( () => Data.Inst.City.protectEndTime == 0 ) );
            Assert.True( Player.Until( () => Mails.Box( me ).Exists( g => g.MailTypeId == "scoutUserReport" ) && Mails.Box( them ).Exists( g => g.MailTypeId == "beScoutReport" ), 20 ) );
            Assert.Equal( Reason.UNDER_ANTI_SCOUT, ( (BeScoutReport)Mails.Box( them ).Single( g => g.MailTypeId == "beScoutReport" ).Reports[0] ).reason );
            Assert.True( Player.Until( () => Data.Inst.Troopss.Count == 0, 20 ) );
            Assert.StartsWith( "clicked", Commands.Run( "click WorldMain/menu/mailBtn" ) );
            Assert.True( Player.Until( () => Commands.Run( "screen" ).Contains( "mailTitleTxt GTextField \"Welcome" ) ) );
            Assert.StartsWith( "clicked", Commands.Run( "click MailSystem/reportButton" ) );
            Assert.True( Player.Until( () => Commands.Run( "screen" ).Contains( "mailTitleTxt GTextField \"Scout report\"" ) ) );
            string screen = "";
            Assert.True( Player.Until( () => Commands.Run( "click MailSystem/mailList/0" ).StartsWith( "clicked" ) && ( screen = Commands.Run( "screen" ) ).Contains( "mailType=scout" ) ), screen );
            Assert.Contains( "scoutContent UIScoutContent scoutType=fail", screen );
            Assert.Contains( "shortMsg GTextField \"The target is protected against scouting.\"", screen );

            lock ( GameServer.Program.Gate ) them.UserData.city.protectEndTime = GameServer.Program.Now() + 3600;
            Assert.Equal( RetCode.SUCCESS, Player.Request<CommonResp>( MsgId.ID_SCOUT, new ScoutReq { kingdom = Data.Inst.City.kingdom, targetXy = theirXy } ).code );
            Assert.True( Player.Until( () => Mails.Box( me ).Count( g => g.MailTypeId == "scoutUserReport" ) == 2, 20 ) );
            ScoutReport shielded = Mails.Box( me ).Where( g => g.MailTypeId == "scoutUserReport" ).Select( g => (ScoutReport)g.Reports[0] ).Last();
            Assert.Equal( ( false, Reason.TARGET_UNDER_PROTECT, 0 ), ( shielded.success, shielded.reason, shielded.soldiers.Count ) );
        }

        // the protected player's attack: the confirm names the fury's minutes (FuryLastTime of castle level 3), the
        // battle ends the protection and gives fury; the boost list counts it down, the fury view is active
        [Fact]
        public void AProtectedPlayersAttackEndsTheProtectionAndGivesFury() {
            int now = GameServer.Program.Now();
            Player.ReachTheCity( a => { Ready( a ); a.UserData.city.protectStartTime = now; a.UserData.city.protectEndTime = now + 3600; } );
            using var other = new OtherPlayer( "target" );
            int theirXy = other.Account.UserData.city.xy;
            EnterTheWorld();
            Assert.True( Player.Until( () => GameObject.Find( "Caslte_" + theirXy + "_1" ) != null, 20 ) );
            TapCell( theirXy );
            Menu( 3 );
            March().UI.btnMarch.onClick.Call();
            Yes( "A march or scout from your protected city ends your protection and gives you Fury for 30 minutes. Continue?" );
            Assert.True( Player.Until( () => Data.Inst.Troopss.Count == 1 ), string.Join( ";", Tips() ) );
            Assert.True( Data.Inst.City.protectEndTime > now ); // until the battle
            Assert.True( Player.Until( () => Data.Inst.City.protectEndTime == 0, 30 ), "no battle" );
            UserBuffTemporary fury = Data.Inst.UserBuffTemporaryByTypeId( "armyATKRate", UserBuffTemporary.BuffType.BUFF_TYPE_FURY );
            Assert.InRange( fury.endTime - GameServer.Program.Now(), 1790, 1800 );
            Assert.Equal( 0.1f, fury.value ); // furyInitialATKRate
            Assert.StartsWith( "clicked", Commands.Run( "click WorldMain/boostButton" ) );
            CityBuffView buffs = View<CityBuffView>();
            Assert.True( Player.Until( () => Commands.Run( "screen" ).Contains( "buffName GTextField \"Fury\"" ) ) );
            UICityBuffSubItem row = buffs.UI.buffList.GetChildren().Cast<UICityBuffItem>().SelectMany( c => c.buffList.GetChildren().Cast<UICityBuffSubItem>() ).Single( r => r.boostData.BoostId == "fury" );
            Assert.Matches( "^00:(29:[5-9]|30:0)", row.timePb.GetChild( "value" ).asTextField.text );
            Assert.StartsWith( "clicked", Commands.Run( "click CityBuff/buffList/0/buffList/2" ) );
            FuryBuffView view = View<FuryBuffView>();
            Assert.True( Player.Until( () => view.UI.lastTimeLabel.text.StartsWith( "00:29:" ) || view.UI.lastTimeLabel.text == "00:30:00" ) );
            Assert.Equal( ( "true", 3 ), ( view.UI.active.selectedPage, view.UI.lastTimeList.numItems ) );
        }

        // on the world map a new mail's tip, then the mail opened by a typed click lists it: five times
        [Fact]
        public void TheMailOpensFromTheWorldMapAfterANewMailsTip() {
            Player.ReachTheCity( Ready );
            EnterTheWorld();
            for ( int i = 0; i < 5; i++ ) {
                lock ( GameServer.Program.Gate ) Mails.Welcome( Player.Account );
                Assert.True( Player.Until( () => Tips().Contains( "New mail" ) ) );
                System.IO.TextWriter console = Console.Out;
                var log = new System.IO.StringWriter();
                Console.SetOut( log ); // the frames' exceptions are logged
                try {
                    Assert.StartsWith( "clicked", Commands.Run( "click WorldMain/menu/mailBtn" ) );
                    System.Threading.Thread.Sleep( 100 ); // the outline's reply in before the next frame
                    Assert.True( Player.Until( () => Commands.Run( "screen" ).Contains( "mailTitleTxt GTextField \"Welcome" ) ), Launcher.Screen.Print() );
                } finally {
                    Console.SetOut( console );
                }
                Assert.DoesNotContain( "Exception", log.ToString() );
                Assert.StartsWith( "clicked", Commands.Run( "click MailSystem/closeButton" ) );
                Assert.True( Player.Until( () => !Tips().Any() && UIManager.Inst.GetCurrentView<UI.mail.MailHomeView>() == null ) );
            }
        }

        // a mine tapped on the map, its menu's collect opens the march; the troop gathers at the mine's WorldResource speed
        // up to what is left, comes home and the food is in the city with a gathering report
        [Fact]
        public void AMineIsGatheredAndItsResourcesComeHome() {
            Player.ReachTheCity( Ready );
            Account me = Player.Account;
            int mineXy;
            lock ( GameServer.Program.Gate ) {
                mineXy = World.Xy( World.X( me.UserData.city.xy ), World.Y( me.UserData.city.xy ) + 3 );
                World.Of( me.UserData.city.kingdom ).Elements[mineXy] = new WorldMine { id = World.NewId(), xy = mineXy, resourceId = "food", level = 1, collectedNumber = 5000 - 30 };
            }
            long food = Data.Inst.City.food;
            EnterTheWorld();
            Assert.True( Player.Until( () => ObjectUtils.WorldSceneLogic() != null && GameObject.Find( "FoodMine_" + mineXy + "_0" ) != null, 20 ), "no mine on the map" );
            TapCell( mineXy );
            Menu( 2 ); // view, collect
            March().UI.btnMarch.onClick.Call();
            Assert.True( Player.Until( () => Data.Inst.Troopss.Count == 1 && Data.Inst.Troopss[0].state == Troops.TroopState.STATE_STAY, 20 ), string.Join( ";", Tips() ) );
            Assert.Equal( Troops.TroopTask.TASK_COLLECT, Data.Inst.Troopss[0].task );
            Assert.True( Player.Until( () => Data.Inst.Troopss.Count == 0, 30 ), "the troop did not come home" );
            Assert.Equal( food + 30, Data.Inst.City.food );
            Assert.Contains( Mails.Box( me ), g => g.MailTypeId == "collectReport" && g.FromWhere.EndsWith( GameUtils.xy2String( mineXy ) ) ); // "Gathered at #k X: Y:"
        }

        // a gatherer's load is its soldiers' carry or what the mine has left, whichever is less, gathered at the mine
        // level's WorldResource collectSpeed; it comes home with it
        [Fact]
        public void AGathererLoadsItsCarryOrWhatIsLeftAtTheMinesSpeed() {
            Accounts.Created = a => { a.UserData.user.nobility = "2"; a.UserListData.soldiers.Find( x => x.sid == "13000001" ).count = 3; };
            using var p = new OtherPlayer( "gatherer" );
            Accounts.Created = null;
            Account me = p.Account;
            WorldMine full, few;
            lock ( GameServer.Program.Gate ) {
                int x = World.X( me.UserData.city.xy ), y = World.Y( me.UserData.city.xy );
                full = new WorldMine { id = World.NewId(), xy = World.Xy( x + 2, y ), resourceId = "food", level = 2 }; // 10000 at 20 a second
                few = new WorldMine { id = World.NewId(), xy = World.Xy( x, y + 2 ), resourceId = "food", level = 1, collectedNumber = 5000 - 5 };
                World.Of( me.UserData.city.kingdom ).Elements[full.xy] = full;
                World.Of( me.UserData.city.kingdom ).Elements[few.xy] = few;
            }
            long food = me.UserData.city.food;
            foreach ( var ( mine, n ) in new[] { ( full, 2 ), ( few, 1 ) } ) {
                MarchTroopReq req = new MarchTroopReq { kingdom = me.UserData.city.kingdom, targetXy = mine.xy, troopTask = MarchTroopReq.TroopTask.TASK_COLLECT };
                req.soldiers.Add( new SoldierData { sid = "13000001", number = n } );
                Assert.Equal( RetCode.SUCCESS, p.Request<CommonResp>( MsgId.ID_MARCH_TROOPS, req ).code );
            }
            var seen = new Dictionary<WorldMine, string>(); // each gathers for about a second, not always in the same one
            Assert.True( Player.Until( () => { foreach ( WorldMine m in new[] { full, few } ) if ( m.collectingUid == me.Uid ) seen[m] = m.carry + " " + m.collectSpeed; return seen.Count == 2; }, 10 ) );
            Assert.Equal( ( 2 * 10 + " 20", "5 10" ), ( seen[full], seen[few] ) );
            Assert.True( Player.Until( () => me.UserListData.troopss.Count == 0, 20 ) );
            Assert.Equal( food + 25, me.UserData.city.food );
            Assert.Equal( 20, full.collectedNumber );
        }

        // a barbarian's units are its Barbarian row's Monster units, its power (4120) their WorldMonster power; 100
        // soldiers beat its 30 and bring a relic, the beaten barbarian leaves its cell; one soldier loses, nothing is won, the
        // barbarian stays; the reports' monsters and replay are those units, the player's mail shows the reports
        [Fact]
        public void ABarbarianFightsWithItsRowsUnits() {
            Player.ReachTheCity( a => { a.UserData.user.nobility = "2"; a.UserListData.soldiers.Find( x => x.sid == "13000001" ).count = 101; } );
            Account me = Player.Account;
            string k = me.UserData.city.kingdom;
            WorldBarbarian strong, weak;
            lock ( GameServer.Program.Gate ) {
                int x = World.X( me.UserData.city.xy ), y = World.Y( me.UserData.city.xy );
                strong = new WorldBarbarian { id = World.NewId(), xy = World.Xy( x + 2, y ), level = 1, endTime = GameServer.Program.Now() + 3600 };
                weak = new WorldBarbarian { id = World.NewId(), xy = World.Xy( x, y + 2 ), level = 1, endTime = strong.endTime };
                World.Of( k ).Elements[strong.xy] = strong;
                World.Of( k ).Elements[weak.xy] = weak;
            }
            BarbarianInfoResp info = Player.Request<BarbarianInfoResp>( MsgId.ID_BARBARIAN_INFO, new BarbarianInfoReq { barbarianId = strong.id } );
            Assert.Equal( ( 1, 30 ), ( info.barbarianInfo.level, info.barbarianInfo.power ) );
            foreach ( var ( b, n ) in new[] { ( strong, 100 ), ( weak, 1 ) } ) {
                MarchTroopReq req = new MarchTroopReq { kingdom = k, targetXy = b.xy, troopTask = MarchTroopReq.TroopTask.TASK_ATTACK_BARBARIAN };
                req.soldiers.Add( new SoldierData { sid = "13000001", number = n } );
                Assert.Equal( RetCode.SUCCESS, Player.Request<CommonResp>( MsgId.ID_MARCH_TROOPS, req ).code );
            }
            Assert.True( Player.Until( () => Mails.Box( me ).Count( g => g.MailTypeId == "battleAttackerReport" ) == 2, 10 ) );
            List<Mails.Group> mails = Mails.Box( me ).Where( g => g.MailTypeId == "battleAttackerReport" ).ToList();
            BattleReport won = mails.Select( g => (BattleReport)g.Reports[0] ).Single( r => r.happenXy == strong.xy ), lost = mails.Select( g => (BattleReport)g.Reports[0] ).Single( r => r.happenXy == weak.xy );
            Assert.True( won.win && won.mapType == BattleReport.MapType.MAP_TYPE_BARBARIAN && won.defence.monsters[0].survive == 0 );
            Assert.Equal( ( "barbarianInfantry", 1, 30 ), ( won.defence.monsters[0].mid, won.defence.monsters[0].level, won.defence.monsters[0].number ) );
            Assert.All( mails, g => Assert.Equal( "barbarianInfantry", g.Rounds[0].defenceSide.soldiers.Single().configId ) );
            Assert.Equal( won.things[0].tid, Assert.Single( me.UserListData.barbarianGoodss ).gid );
            Assert.False( lost.win );
            Assert.Empty( lost.things );
            lock ( GameServer.Program.Gate ) {
                Assert.Null( World.At( k, strong.xy ) );
                Assert.Same( weak, World.At( k, weak.xy ) );
            }
            Assert.Equal( "clicked Main/menu/mailBtn", Commands.Run( "click Main/menu/mailBtn" ) );
            Assert.True( Player.Until( () => Commands.Run( "screen" ).Contains( "mailTitleTxt GTextField \"Welcome" ) ) );
            Assert.Equal( "clicked MailSystem/reportButton", Commands.Run( "click MailSystem/reportButton" ) );
            Assert.True( Player.Until( () => Commands.Run( "screen" ).Contains( "icon=AB://jpgs/report/lose" ) ), Commands.Run( "screen" ) ); // the newest, the lost fight
            Commands.Run( "click MailSystem/mailList/1" ); // the won fight: the barbarian's units, their WorldMonster power lost
            string screen = "";
            Assert.True( Player.Until( () => ( screen = Commands.Run( "screen" ) ).Contains( "barbarianLevel GTextField \"Lv.1 Barbarians\"" ) && screen.Contains( "powerLoseTxt GTextField \"30\"" ) ), screen );
            Commands.Run( "click MailSystem/battleContent/result/replayButton" ); // its replay draws the barbarian's units by their models
            war.WarSceneLogic logic = null;
            Assert.True( Player.Until( () => ( logic = ObjectUtils.WarSceneLogic() ) != null && logic.IsRun, 30 ), "the replay does not start" );
            Transform front = GameObject.Find( "enemy" ).transform.Find( "infantry1" );
            Assert.Contains( Enumerable.Range( 0, front.childCount ), i => front.GetChild( i ).name == "Orc_L(Clone)" );
        }

        // a block's monsters, barbarians and mines from MonsterRefresh, Barbarian and WorldResource on free cells, none in a temple's forbidden
        // square; the same cells asked again give the same elements; a used-up monster is placed again in its block
        [Fact]
        public void TheMapIsLaidOutFromTheTables() {
            using var p = new OtherPlayer( "first" );
            string k = p.Account.UserData.city.kingdom;
            List<int> cells = new List<int>();
            for ( int x = 481; x <= 500; x++ ) for ( int y = 481; y <= 500; y++ ) cells.Add( World.Xy( x, y ) );
            GetMapElementsReq req = new GetMapElementsReq { kingdom = k, centerXy = cells[210] };
            req.xys.AddRange( cells );
            GetMapElementsResp one = p.Request<GetMapElementsResp>( MsgId.ID_GET_MAP_ELEMENTS, req );
            Assert.Equal( 3, one.worldMonsters.Count ); // 2 of level 1, 1 of level 2
            Assert.Equal( 4, one.worldMines.Count );
            Assert.All( one.worldMines, m => Assert.Equal( 2, m.level ) ); // within the level-2 square of 100 around the centre
            Assert.Single( one.worldCastles );
            Assert.Equal( new[] { 1, 2 }, one.worldBarbarians.Select( b => b.level ).OrderBy( l => l ) ); // a Barbarian row's number each
        }

        // resources sent to an alliance member arrive less the sender's embassy tax (EmbassyUpgrade 0.1 percent), the
        // carrier comes home empty, both get a transport report; to a player of no alliance the transport is refused and nothing moves
        [Fact]
        public void ATransportReachesTheMemberLessTheTax() {
            Accounts.Created = a => {
                a.UserData.user.unionId = a.Passport == "loner" ? 0 : 7;
                a.UserListData.buildings.Add( new Building { id = a.NewId(), bid = "embassy", land = "", level = 1 } );
            };
            using var sender = new OtherPlayer( "sender" );
            using var member = new OtherPlayer( "member" );
            using var loner = new OtherPlayer( "loner" );
            Accounts.Created = null;
            long wood = sender.Account.UserData.city.wood, theirs = member.Account.UserData.city.wood;
            Assert.Equal( RetCode.FAIL, sender.Request<CommonResp>( MsgId.ID_TRANSPORT, new TransportReq { targetUid = loner.Account.Uid, wood = 1000 } ).code );
            Assert.Equal( wood, sender.Account.UserData.city.wood );
            Assert.Equal( RetCode.SUCCESS, sender.Request<CommonResp>( MsgId.ID_TRANSPORT, new TransportReq { targetUid = member.Account.Uid, wood = 1000 } ).code );
            Assert.Equal( wood - 1000, sender.Account.UserData.city.wood );
            Assert.True( Player.Until( () => sender.Account.UserListData.troopss.Count == 0, 20 ) );
            Assert.Equal( theirs + 999, member.Account.UserData.city.wood );
            Assert.Contains( Mails.Box( member.Account ), g => g.MailTypeId == "beTransportReport" && g.FromWhere == sender.Account.UserData.user.name ); // "Transport: <sender>"
        }

        // march time is the distance over the slowest soldier's speed (marchTimeRate 1), a scout's distance x scoutTimeRate;
        // a troop's load is the soldiers' carry
        [Fact]
        public void MarchTimeAndLoadFollowTheSoldierTable() {
            using var p = new OtherPlayer( "marcher" );
            List<SoldierData> troop = new List<SoldierData> { new SoldierData { sid = "13000001", number = 10 }, new SoldierData { sid = "13000002", number = 5 } };
            double slowest = Math.Min( Things.Num( GameServer.Program.Tables["Soldier"]["13000001"], "speed" ), Things.Num( GameServer.Program.Tables["Soldier"]["13000002"], "speed" ) );
            Assert.Equal( (int)Math.Ceiling( 7.5 / slowest ), Marches.MarchTime( p.Account, Troops.TroopTask.TASK_ATTACK_MONSTER, 7.5f, troop ) );
            Assert.Equal( 8, Marches.MarchTime( p.Account, Troops.TroopTask.TASK_SCOUT, 7.5f, null ) );
            Assert.Equal( 10 * 10 + (int)Math.Ceiling( 5 * Things.Num( GameServer.Program.Tables["Soldier"]["13000002"], "carry" ) ), Marches.Carry( troop ) );
            Assert.Equal( 2.5 * Math.Sqrt( 2 ), Marches.Distance( World.Xy( 500, 500 ), World.Xy( 502, 502 ), false ), 3 ); // from the castle's middle (499.5, 499.5)
        }

        // the typed input on the world map: a drag pans it by about the finger's way, the point `screen` prints for an element hits it
        static bool Printed( string pattern, out Vector2 point ) {
            Match m = Regex.Match( Commands.Run( "screen" ), "\n  " + pattern + " \\((\\d+), (\\d+)\\)" );
            point = m.Success ? new Vector2( int.Parse( m.Groups[1].Value ), int.Parse( m.Groups[2].Value ) ) : Vector2.zero;
            return m.Success;
        }

        [Fact]
        public void ADragPansTheWorldByTheFingersWayAndTheCastlesPrintedPointHitsIt() {
            Player.ReachTheCity( a => a.UserListData.tasks.Add( new nornera.proto.Task { id = a.NewId(), tid = GameServer.Program.Tables["TaskIds"]["renameId"].ToString() } ) );
            LocalData.Inst.SetRoleRenamed();
            LocalData.Inst.HasMapIntroduced = 1;
            Assert.StartsWith( "clicked", Commands.Run( "click Main/sceneSwitchButton" ) );
            Assert.True( Player.Until( () => SceneManager.GetActiveScene().name == "WorldScene" && !UICloudSpineLoad.Exist, 30 ), "not in the world" );
            string castle = "Caslte_" + Data.Inst.City.xy + "_\\d+";
            Vector2 before = Vector2.zero, after;
            Assert.True( Player.Until( () => Printed( castle, out before ), 20 ), Launcher.Screen.Print() );
            Commands.Run( "drag 500 300 600 300" ); // a flick's glide carried the map twice the finger's way
            Assert.True( Printed( castle, out after ) );
            Assert.InRange( after.x - before.x, 70, 115 );
            Assert.InRange( after.y - before.y, -20, 20 );
            Assert.StartsWith( "tapped", Commands.Run( "tap " + after.x + " " + after.y ) ); // the map rests: the castle's own menu
            Assert.Contains( "\"<u>" + GameUtils.xy2String( Data.Inst.City.xy ) + "</u>\"", Commands.Run( "screen" ) );
        }
    }
}
