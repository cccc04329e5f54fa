/*
 * End-to-end tests that drive the game client against an in-process server. The tests act in three
 * ways: they click widgets by their slash paths, they send client commands through
 * ControllerManager, and they send raw protocol requests as OtherPlayer accounts. They also change
 * server state directly while holding GameServer.Program.Gate, most often by setting an end time
 * to 0 so that a march or timer finishes on the next tick. After each action, Player.Until polls
 * until the client's Data.Inst or the server's account lists show the result. The static `said`
 * collects the announcement text that the command-sending Send helper captures, and later
 * assertions search it.
 */
using data;
using FairyGUI;
using GameServer;
using Launcher;
using manager;
using nornera.proto;
using System;
using System.Linq;
using UI;
using UnityEngine;
using UI.world;
using Xunit;

namespace Game.Tests {
    // the king's powers from the temple's views; battalion presets and rallies; embassy and resource requests
    public class TempleRallyJobTests : IDisposable {
        /// <summary>
        /// xUnit builds a new instance for each [Fact], so every test starts from a freshly reset
        /// engine loop and a newly started local server.
        /// </summary>
        public TempleRallyJobTests() {
            EngineLoop.Reset();
            LocalServer.Start();
        }

        public void Dispose() {
            // The engine is reset before the server is stopped, and the static cloud widget is
            // cleared only after both, so the next test's constructor finds no leftover scene
            // state.
            EngineLoop.Reset();
            LocalServer.Stop();
            // the cloud of the scene switch is a static widget over the scene's spine object, which the reset destroyed
            typeof( UI.components.UICloudSpineLoad ).GetField( "_inst", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static ).SetValue( null, null );
        }

        /// <summary>
        /// Finds the capital temple in the account's own kingdom by its fixed id, so the same
        /// account must already have a city and a kingdom.
        /// </summary>
        static WorldTemple Capital( Account a ) {
            return Temples.Temple( a.UserData.city.kingdom, "capitalTemple" );
        }

        // the player holds the capital temple (the king)
        static void King( Account a ) {
            // The account becomes the temple's holder as of the server's current time, which makes
            // it the king for the decree and title tests.
            Temples.Take( a, Capital( a ), GameServer.Program.Now() );
            // Gives the difference between 500 and the current count, so the balance ends at
            // exactly 500. The decree test relies on this: 500 before and 400 after means the
            // decree cost 100.
            Things.Give( a, "diamond", 500 - Things.Count( a, "diamond" ), new Changes() );
        }

        static T View<T>() where T : class, UI.IView {
            // Polls with a limit of 10 until the view is current. If it never appears the method
            // returns null, so callers that don't assert NotNull fail later with a
            // NullReferenceException.
            return Player.Until( () => UIManager.Inst.GetCurrentView<T>() != null, 10 ) ? UIManager.Inst.GetCurrentView<T>() : null;
        }

        static string Click( string path ) {
            // The launcher's click command takes a widget path such as "Temple/decreeButton".
            string r = Launcher.Commands.Run( "click " + path );
            // Asserting the reply here makes a wrong or absent path fail at the click itself, not
            // at a later and less clear assertion.
            Assert.StartsWith( "clicked", r );
            return r;
        }

        static Account Other( Account me ) {
            // Account creation touches shared server state, so it runs under the same gate lock as
            // the server's own ticks.
            lock ( GameServer.Program.Gate ) {
                // The name is built from the given account's uid, so chaining Other(Other(me))
                // gives each new account a different name.
                Account o = GameServer.Program.Accounts.Create( "other" + me.Uid, "en", GameServer.Program.Now() );
                // Moving the new account into the caller's kingdom lets titles, largess and temple
                // fights reach it.
                o.UserData.city.kingdom = me.UserData.city.kingdom;
                return o;
            }
        }

        // the temple shows its king; the decree view's button buys the harvest decree (diamonds, the kingdom buff);
        // the announcement goes to the kingdom's chat; worship below the castle level only shows its tip
        [Fact]
        public void TheKingDecreesAndAnnouncesFromTheTemple() {
            // King runs as the setup callback, so the account is already king when the client
            // loads the city.
            Player.ReachTheCity( King );
            Account me = Player.Account;
            // The view takes the world element through the "elementInfo" parameter and shows that
            // temple's holder.
            UIManager.Inst.OpenFull<TempleView>( new Params { { "elementInfo", Capital( me ) } } );
            TempleView temple = View<TempleView>();
            Assert.True( Player.Until( () => temple.UI.kingName.text == me.UserData.user.name ), "no king shown" );
            // The announcement is read and its result dropped, so the next read shows only what
            // the worship click produced.
            Launcher.Screen.Announce();
            Click( "Temple/kingWorshipBtn" );
            Assert.Contains( "castle", Launcher.Screen.Announce().ToLower() );
            // The tip is the only effect of the click: the daily worship flag stays false.
            Assert.False( Player.Account.UserData.dailyLog.worship );

            Click( "Temple/decreeButton" );
            TempleDecreeView decree = View<TempleDecreeView>();
            Click( "TempleDecree/decreeList/1/buyButton" ); // sorted ids: amnesty, harvest
            // The buff comes back to the client asynchronously, so the test polls before it reads
            // it.
            Assert.True( Player.Until( () => Data.Inst.KingdomBuffs.Any( b => b.hashId == "harvest" ) ), "no kingdom buff" );
            KingdomBuff buff = Data.Inst.KingdomBuffs.First( b => b.hashId == "harvest" );
            // The harvest buff lasts 24 × 3600 = 86400 seconds, one day from its start.
            Assert.Equal( 24 * 3600, buff.endTime - buff.startTime );
            // 500 before the purchase and 400 after it means the decree cost 100 diamonds.
            Assert.Equal( 400, Things.Count( me, "diamond" ) );
            Click( "TempleDecree/decreeList/1/buyButton" ); // cooling down: the tip, nothing paid
            Assert.True( Player.Until( () => Launcher.Screen.Announce().Contains( "cooling" ) ) );
            // The refused second purchase leaves the balance at 400.
            Assert.Equal( 400, Things.Count( me, "diamond" ) );
        }

        // the presets view lists the technology's presets; a preset's set button opens the formation; saving without
        // soldiers shows the tip; with soldiers typed in it is stored (4160), and renamed (4161)
        [Fact]
        public void ABattalionPresetIsSavedAndRenamed() {
            Player.ReachTheCity( a => {
                a.UserListData.technologys.Add( new Technology { id = a.NewId(), tid = "battalionSaver", level = 1 } );
                Rally.FillSavers( a, new Changes() );
            } );
            Assert.Single( Data.Inst.BattalionSavers );
            UIManager.Inst.OpenFull<UI.mass.BattalionSaverView>();
            Assert.NotNull( View<UI.mass.BattalionSaverView>() );
            Click( "TalentPreset/preTalentList/0/setButton" );
            Assert.NotNull( View<UI.mass.FormationSetView>() );
            // Earlier announcements are dropped so the check after the save sees only the save's
            // tip.
            Launcher.Screen.Announce();
            Click( "FormationSet/saveButton" );
            Assert.NotEqual( "", Launcher.Screen.Announce() ); // no soldiers: the tip, no request
            // The server's copy of the preset still has an empty soldier string, so no request got
            // through.
            Assert.Equal( "", Player.Account.UserListData.battalionSavers[0].soldiers );
            Click( "FormationSet/soldierList/0/numberSlider/addButton" );
            Click( "FormationSet/saveButton" );
            Assert.True( Player.Until( () => Data.Inst.BattalionSavers[0].soldiers == "13000001,1" ), "not saved: " + Data.Inst.BattalionSavers[0].soldiers );
            // The rename goes straight through the controller, not the UI, and names the preset by
            // the id the client received.
            ControllerManager.Inst.SendCommand( CommandType.SET_BATTALION_SAVER_NAME, new Params { { "name", "Raid" }, { "saverId", Data.Inst.BattalionSavers[0].id } } );
            Assert.True( Player.Until( () => Data.Inst.BattalionSavers[0].name == "Raid" ) );
        }

        /// <summary>
        /// Collects the announcements that Send(CommandType, Params) captures, so a test can check
        /// all of a sequence's tips at the end.
        /// </summary>
        static string said = "";

        /// <summary>
        /// Sends a client command and records everything announced soon afterwards.
        /// </summary>
        static void Send( CommandType id, Params p ) {
            // Drops any earlier announcement so that `said` gets only this command's text.
            Launcher.Screen.Announce();
            ControllerManager.Inst.SendCommand( id, p );
            // String concatenation never gives null, so the predicate is false on every poll.
            // Until therefore runs to its limit of 1, appending each poll's announcement to `said`
            // along the way.
            Player.Until( () => ( said += Launcher.Screen.Announce() ) == null, 1 );
        }

        // one title a player and one holder a title (the king's never given), taken back; a largess once a
        // player up to its number; a player without a title has no privilege
        [Fact]
        public void TitlesAndLargessFollowTheirLimits() {
            Player.ReachTheCity( King );
            // other is named from me's uid and third from other's uid, so all three accounts are
            // different players in the same kingdom.
            Account me = Player.Account, other = Other( me ), third = Other( other );
            Send( CommandType.AWARD_TITLE, new Params { { "tid", "general" }, { "targetUid", other.Uid } } );
            // Single also checks that the award gave exactly one title.
            Assert.Equal( "general", other.UserListData.userVassalTitles.Single().tid );
            Send( CommandType.AWARD_TITLE, new Params { { "tid", "queen" }, { "targetUid", other.Uid } } ); // TARGET_ALREADY_AWARDED
            Send( CommandType.AWARD_TITLE, new Params { { "tid", "general" }, { "targetUid", third.Uid } } ); // held
            // The king's title is never given to anyone: like the held "general", this award
            // leaves third with no title.
            Send( CommandType.AWARD_TITLE, new Params { { "tid", "king" }, { "targetUid", third.Uid } } );
            Assert.Empty( third.UserListData.userVassalTitles );
            // other still has only "general", since the refused "queen" award added nothing.
            Assert.Single( other.UserListData.userVassalTitles );
            // Cancelling by target uid takes back whatever title that player holds.
            Send( CommandType.CANCEL_AWARD_TITLE, new Params { { "targetUid", other.Uid } } );
            Assert.Empty( other.UserListData.userVassalTitles );
            // The chest counts are recorded first, so the checks below compare differences and
            // don't depend on what each account started with.
            long chests = Things.Count( other, "resourceChest" ), mine = Things.Count( me, "resourceChest" ), thirds = Things.Count( third, "resourceChest" );
            // First largess to other: it is given.
            Send( CommandType.GIVE_LARGESS, new Params { { "gid", "resourceChest" }, { "targetUid", other.Uid } } );
            // The same gift to the same player again is refused, and the refusal's text is checked
            // later through `said`.
            Send( CommandType.GIVE_LARGESS, new Params { { "gid", "resourceChest" }, { "targetUid", other.Uid } } ); // GIVEN_LARGESS
            // Largess to third is given; that makes two gifts in all.
            Send( CommandType.GIVE_LARGESS, new Params { { "gid", "resourceChest" }, { "targetUid", third.Uid } } );
            // A third gift, even to the king himself, is refused because the count of two is
            // reached.
            Send( CommandType.GIVE_LARGESS, new Params { { "gid", "resourceChest" }, { "targetUid", me.Uid } } ); // number 2 reached
            // Worked out: other +1, third +1, me +0, which matches one accepted gift for each of
            // the two others.
            Assert.Equal( chests + 1, Things.Count( other, "resourceChest" ) );
            Assert.Equal( thirds + 1, Things.Count( third, "resourceChest" ) );
            Assert.Equal( mine, Things.Count( me, "resourceChest" ) );
            Assert.Contains( "already got", said );
            // Clearing my titles under the lock takes away the king's title, so the next largess
            // is refused.
            lock ( GameServer.Program.Gate ) me.UserListData.userVassalTitles.Clear();
            Send( CommandType.GIVE_LARGESS, new Params { { "gid", "speedup1h" }, { "targetUid", other.Uid } } );
            // The refusal for a player with no title says that only a king or queen has the
            // privilege.
            Assert.Contains( "king or queen", said );
        }

        // troops of the account leave for the cell now, arriving on the next tick
        static Troops Send( Account a, int xy, int soldiers, Troops.TroopTask task ) {
            // The soldiers are added to the barracks first, so the march that follows has soldiers
            // to take.
            lock ( GameServer.Program.Gate ) {
                Changes c = new Changes();
                Barracks.AddSoldiers( a, "13000001", soldiers, 0, c );
                // Every march sends a single line of soldier 13000001 with the given count. The
                // Changes collected here are not sent to anyone.
                return Marches.Leave( a, a.UserData.city.kingdom, xy, new System.Collections.Generic.List<SoldierData> { new SoldierData { sid = "13000001", number = soldiers } }, 0, 0, task, 1, c );
            }
        }

        /// <summary>
        /// Meant to be a Until predicate: each call moves returning troops' end time to 0 so they
        /// arrive on the next tick, then reports whether the account has no troops left.
        /// </summary>
        static bool Home( Account a ) {
            lock ( GameServer.Program.Gate ) a.UserListData.troopss.ForEach( t => { if ( t.state == Troops.TroopState.STATE_RETURN ) t.endTime = 0; } );
            return a.UserListData.troopss.Count == 0;
        }

        // a troop on a free temple stays and starts the stage's occupation time; recalled, the count stops; an
        // attacker beaten by the garrison goes home (reports to both); held for the time, the temple is taken (king)
        [Fact]
        public void ATempleIsOccupiedByMarch() {
            Account a;
            // A plain server account, not the UI player, becomes the temple's occupier.
            lock ( GameServer.Program.Gate ) a = GameServer.Program.Accounts.Create( "holder", "en", GameServer.Program.Now() );
            Account b = Other( a );
            WorldTemple temple = Capital( a );
            // The hold record gives the temple's cell and its timers, which the test reads and
            // changes directly.
            Temples.Hold h = Temples.Of( temple );
            // A troop with 50 soldiers occupies the free temple.
            Troops t = Send( a, h.Xy, 50, Troops.TroopTask.TASK_OCCUPY_TEMPLE );
            // StateEndTime is set only once the troop has arrived and stayed, so this wait also
            // covers the march.
            Assert.True( Player.Until( () => h.StateEndTime > 0 ) );
            Assert.Equal( Troops.TroopState.STATE_STAY, t.state );
            Assert.Equal( WorldTemple.TempleState.STATE_FIGHT, temple.templeState );
            Assert.Equal( t.startTime + 60 * 60, h.StateEndTime ); // stage 0: 60 minutes
            // Recalling the staying troop stops the occupation count at once, as the next check
            // shows.
            lock ( GameServer.Program.Gate ) Marches.EndStay( a, t, GameServer.Program.Now() );
            Assert.Equal( 0, h.StateEndTime );
            // Home pulls the recalled troop back on the next tick, so the second attempt starts
            // with an empty troop list.
            Assert.True( Player.Until( () => Home( a ) ) );

            t = Send( a, h.Xy, 50, Troops.TroopTask.TASK_OCCUPY_TEMPLE );
            Assert.True( Player.Until( () => h.StateEndTime > 0 ) );
            // b attacks with 5 soldiers against the garrison of 50.
            Send( b, h.Xy, 5, Troops.TroopTask.TASK_OCCUPY_TEMPLE );
            // The wait covers both the beaten attacker's return and the defender's mail, since the
            // two can arrive on different ticks.
            Assert.True( Player.Until( () => Home( b ) && Mails.Box( a ).Count > 0 ) );
            Assert.Contains( Mails.Box( b ), g => g.MailTypeId == "battleAttackerReport" );
            Assert.Contains( Mails.Box( a ), g => g.MailTypeId == "battleDefenderReport" );
            // The garrison won: a's troop still stays, and a is still the commander.
            Assert.Equal( Troops.TroopState.STATE_STAY, t.state );
            Assert.Equal( a.Uid, temple.commanderUid );
            // Setting the end time to now finishes the 60-minute stage on the next tick instead of
            // waiting an hour.
            lock ( GameServer.Program.Gate ) h.StateEndTime = GameServer.Program.Now();
            Assert.True( Player.Until( () => a.UserListData.userVassalTitles.Count > 0 ) );
            // Once the occupation time has passed, the temple moves from fight to protected.
            Assert.Equal( WorldTemple.TempleState.STATE_PROTECTED, temple.templeState );
            Assert.Equal( a.Uid, h.OccupierUid );
            Assert.Contains( a.UserListData.userVassalTitles, v => v.tid == "king" );
        }

        // a member taps its alliance's temple by the name `screen` prints; the garrison view's reinforce button marches
        // there (4112 TASK_REINFORCE to the temple) and the troop joins the garrison the view lists; while no alliance holds
        // the temple such a march is refused
        [Fact]
        public void AMemberReinforcesItsAlliancesTemple() {
            using OtherPlayer friend = Friend();
            // The UI player is the member who reinforces, and the friend is the alliance member
            // who holds the temple.
            Account me = Player.Account, holder = friend.Account;
            Temples.Hold h = Temples.Of( Capital( me ) );
            // Aimed at the temple's cell in its kingdom; the soldier line is added below.
            MarchTroopReq march = new MarchTroopReq { kingdom = h.Kingdom, targetXy = h.Xy, troopTask = MarchTroopReq.TroopTask.TASK_REINFORCE };
            march.soldiers.Add( new SoldierData { sid = "13000001", number = 10 } );
            // Before any alliance holds the temple, the friend's reinforcement is refused with
            // TROOPS_TARGET_CHANGE.
            Assert.Equal( RetCode.TROOPS_TARGET_CHANGE, friend.Request<CommonResp>( MsgId.ID_MARCH_TROOPS, march ).code );
            lock ( GameServer.Program.Gate ) holder.UserListData.buildings.Add( new Building { id = holder.NewId(), bid = "rallyPoint", land = "land_plot7", level = 1 } ); // the garrison's room
            Troops held = Send( holder, h.Xy, 50, Troops.TroopTask.TASK_OCCUPY_TEMPLE );
            // Waiting for the stay means the friend's alliance holds the temple before the player
            // reinforces it.
            Assert.True( Player.Until( () => held.state == Troops.TroopState.STATE_STAY ) );

            LocalData.Inst.SetRoleRenamed();
            LocalData.Inst.HasMapIntroduced = 1;
            // The reply is not asserted, so the test goes on whether or not that window was open.
            Launcher.Commands.Run( "click ShopOne/closeButton" );
            Click( "Main/sceneSwitchButton" );
            // Up to 30 polls for the world scene's logic to exist and the switch cloud to go away
            // before the camera is moved.
            Assert.True( Player.Until( () => ObjectUtils.WorldSceneLogic() != null && !UI.components.UICloudSpineLoad.Exist, 30 ), "not in the world" );
            // Moving the camera to the temple's cell puts the temple's object on screen.
            ObjectUtils.WorldSceneLogic().CameraPosition( h.Xy, true );
            // The screen dump lists objects by name followed by " (", which the test waits for
            // before tapping.
            Assert.True( Player.Until( () => Launcher.Screen.Print().Contains( "Temple_capitalTemple (" ) ), "no temple on the screen" );
            Assert.StartsWith( "tapped Temple_capitalTemple", Launcher.Commands.Run( "tap Temple_capitalTemple" ) );
            Assert.True( Player.Until( () => Launcher.Screen.Print().Contains( "\"Garrison\"" ) ), "no garrison in the menu" );
            Click( "WorldUI/WorldMenu/menu2" );
            TempleTroopsView view = View<TempleTroopsView>();
            // One row only: the holder's occupying troop.
            Assert.True( Player.Until( () => view.UI.troopList.numItems == 1 ) );
            Click( "AssistDetail/reinforceButton" );
            UI.military.MarchView marchView = View<UI.military.MarchView>();
            // The march view is used only after its selection controller reaches the "true" page.
            Assert.True( Player.Until( () => marchView.UI.selection.selectedPage == "true" ) );
            // The march button's handler is called directly, not by a click path.
            marchView.UI.btnMarch.onClick.Call();
            Assert.True( Player.Until( () => me.UserListData.troopss.Count == 1 ), "no march" );
            Troops mine = me.UserListData.troopss[0];
            // A zero end time makes the march arrive on the next tick.
            lock ( GameServer.Program.Gate ) mine.endTime = 0;
            // Data.Inst.Troopss is the client's copy, so this also shows the server pushed the new
            // state.
            Assert.True( Player.Until( () => Data.Inst.Troopss.Exists( t => t.state == Troops.TroopState.STATE_STAY ) ), "not stationed" );
            Assert.Equal( Troops.TroopTask.TASK_REINFORCE, mine.task );
            // Closing everything makes the garrison view open again and list the current garrison.
            UIManager.Inst.CloseAll();
            Launcher.Commands.Run( "tap Temple_capitalTemple" );
            Assert.True( Player.Until( () => Launcher.Screen.Print().Contains( "\"Garrison\"" ) ) );
            Click( "WorldUI/WorldMenu/menu2" );
            view = View<TempleTroopsView>();
            // The holder's troop and the player's reinforcement make two rows.
            Assert.True( Player.Until( () => view.UI.troopList.numItems == 2 ), "not in the garrison" );
        }

        // a rally (4112) waits its RallyTime at the leader's city, the alliance sees it; a member joins (1169, 1171
        // lists both); a join beyond the capacity fails; at the launch both troops march as one (1174) on the target city,
        // fight once and both come home; a second rally is cancelled (1170) and its troops are home at once
        [Fact]
        public void ARallyIsJoinedLaunchedAndCancelled() {
            // The UI player, with no setup, is the rally's target city.
            Player.ReachTheCity( a => { } );
            Account target = Player.Account;
            using var leader = new OtherPlayer( "leader" );
            using var member = new OtherPlayer( "member" );
            Account l = leader.Account, m = member.Account;
            // The leader gets diamonds, a rally point and 100 soldiers. The member gets 2000
            // soldiers, more than any join may carry.
            lock ( GameServer.Program.Gate ) {
                l.UserData.user.diamond = 10000;
                l.UserListData.buildings.Add( new Building { id = l.NewId(), bid = "rallyPoint", level = 1 } );
                Barracks.AddSoldiers( l, "13000001", 100, 0, new Changes() );
                Barracks.AddSoldiers( m, "13000001", 2000, 0, new Changes() );
            }
            Assert.Equal( RetCode.SUCCESS, leader.Request<CreateUnionResp>( MsgId.ID_CREATE_UNION, new CreateUnionReq { unionName = "Wolves", unionTag = "WLF", language = "en" } ).code );
            // The member joins the leader's new alliance directly on the server, at rank R1.
            lock ( GameServer.Program.Gate ) Alliances.Join( m, Alliances.Of( l ), User.UnionPos.UNION_POS_R1, new Changes() );
            MarchTroopReq march = new MarchTroopReq { kingdom = target.UserData.city.kingdom, targetXy = target.UserData.city.xy, rallyTimeId = "rally5", troopTask = MarchTroopReq.TroopTask.TASK_RALLY };
            march.soldiers.Add( new SoldierData { sid = "13000001", number = 100 } );
            Assert.Equal( RetCode.SUCCESS, leader.Request<CommonResp>( MsgId.ID_MARCH_TROOPS, march ).code );
            // The rally shows in the member's alliance list, which proves the alliance sees it.
            RallyTask task = m.UnionListData.rallyTasks.Single();
            // rally5 waits 5 × 60 = 300 seconds from its start.
            Assert.Equal( 5 * 60, task.stateEndTime - task.stateStartTime );
            JoinRallyReq join = new JoinRallyReq { rallyId = task.id };
            join.soldiers.Add( new SoldierData { sid = "13000001", number = 1000 } ); // 100 + 1000 > 1000
            Assert.Equal( RetCode.RALLY_SOLDIERS_FULL, member.Request<CommonResp>( MsgId.ID_JOIN_RALLY, join ).code );
            // 100 + 900 = 1000 fills the capacity exactly, so the join succeeds.
            join.soldiers[0].number = 900;
            Assert.Equal( RetCode.SUCCESS, member.Request<CommonResp>( MsgId.ID_JOIN_RALLY, join ).code );
            // The rally's troops are the leader's and the member's.
            Assert.Equal( 2, leader.Request<GetRallyTroopsResp>( MsgId.ID_GET_RALLY_TROOPS, new GetRallyTroopsReq { rallyId = task.id } ).troopsDatas.Count );
            // usedTroopsNum is the total of 100 from the leader and 900 from the member.
            Assert.Equal( 1000, task.usedTroopsNum );
            // A zero state end time ends the waiting stage, so the rally launches on the next
            // tick.
            lock ( GameServer.Program.Gate ) task.stateEndTime = 0;
            Assert.True( Player.Until( () => member.All<CommonResp>( MsgId.ID_RALLY_MARCHING_NOTIFY ).Count > 0 ) );
            // Every troop of both players arrives at once, both the march out and the way back.
            lock ( GameServer.Program.Gate ) l.UserListData.troopss.Concat( m.UserListData.troopss ).ToList().ForEach( t => t.endTime = 0 );
            // The rally fought once and both troops came home within 20 polls.
            Assert.True( Player.Until( () => Home( l ) && Home( m ), 20 ) );
            Assert.Contains( Mails.Box( l ), g => g.MailTypeId == "battleAttackerReport" );
            // The finished rally is removed from the alliance list.
            Assert.Empty( m.UnionListData.rallyTasks );

            // The same request starts a second rally with only 10 soldiers.
            march.soldiers[0].number = 10;
            Assert.Equal( RetCode.SUCCESS, leader.Request<CommonResp>( MsgId.ID_MARCH_TROOPS, march ).code );
            task = m.UnionListData.rallyTasks.Single();
            join.rallyId = task.id;
            join.soldiers[0].number = 10;
            Assert.Equal( RetCode.SUCCESS, member.Request<CommonResp>( MsgId.ID_JOIN_RALLY, join ).code );
            Assert.Equal( RetCode.SUCCESS, leader.Request<CommonResp>( MsgId.ID_CANCEL_RALLY, new CancelRallyReq { rallyId = task.id } ).code );
            // Cancelling takes both troops home at once: the lists are already empty when the
            // reply arrives.
            Assert.Empty( l.UserListData.troopss );
            Assert.Empty( m.UserListData.troopss );
            Assert.True( Player.Until( () => member.All<CommonResp>( MsgId.ID_CANCEL_RALLY_NOTIFY ).Count == 1 ) ); // pushed before the leader's reply

            WorldBarbarian b; // a rally on a barbarian: launched, it fights; beaten, the barbarian leaves
            lock ( GameServer.Program.Gate ) {
                Barracks.AddSoldiers( l, "13000001", 100, 0, new Changes() );
                // Places a level 1 barbarian two cells east of the leader's city that lasts an
                // hour. The leader gets 100 new soldiers, since its earlier ones went out in the
                // rallies.
                b = new WorldBarbarian { id = World.NewId(), xy = World.Xy( World.X( l.UserData.city.xy ) + 2, World.Y( l.UserData.city.xy ) ), level = 1, endTime = GameServer.Program.Now() + 3600 };
                // The barbarian is put straight into the kingdom's world elements, under the lock.
                World.Of( l.UserData.city.kingdom ).Elements[b.xy] = b;
            }
            march = new MarchTroopReq { kingdom = l.UserData.city.kingdom, targetXy = b.xy, rallyTimeId = "rally5", troopTask = MarchTroopReq.TroopTask.TASK_RALLY };
            march.soldiers.Add( new SoldierData { sid = "13000001", number = 100 } );
            Assert.Equal( RetCode.SUCCESS, leader.Request<CommonResp>( MsgId.ID_MARCH_TROOPS, march ).code );
            lock ( GameServer.Program.Gate ) l.UnionListData.rallyTasks.Single().stateEndTime = 0;
            // Every poll moves the leader's troops to arrive at once, so both the march out and
            // the return finish.
            Assert.True( Player.Until( () => { lock ( GameServer.Program.Gate ) l.UserListData.troopss.ForEach( t => t.endTime = 0 ); return Home( l ); }, 20 ) );
            // Two attacker reports: the first rally's fight on the city and this one on the
            // barbarian.
            Assert.Equal( 2, Mails.Box( l ).Count( g => g.MailTypeId == "battleAttackerReport" ) );
            // The beaten barbarian is gone from its cell.
            lock ( GameServer.Program.Gate ) Assert.Null( World.At( l.UserData.city.kingdom, b.xy ) );
        }

        // the player's rally on a barbarian, launched, marches; its row in the world's troop list opens the rally's speed-up
        [Fact]
        public void ALaunchedRallysRowOpensTheRallySpeedUp() {
            using var friend = new OtherPlayer( "friend" );
            // The friend's alliance gives the player an alliance to join for the rally.
            Assert.Equal( RetCode.SUCCESS, friend.Request<CreateUnionResp>( MsgId.ID_CREATE_UNION, new CreateUnionReq { unionName = "Wolves", unionTag = "WLF", language = "en" } ).code );
            Player.ReachTheCity( a => {
                // Adds a task whose id comes from the TaskIds table's "renameId" entry, converted
                // to a string.
                a.UserListData.tasks.Add( new nornera.proto.Task { id = a.NewId(), tid = GameServer.Program.Tables["TaskIds"]["renameId"].ToString() } );
                a.UserListData.buildings.Add( new Building { id = a.NewId(), bid = "rallyPoint", land = "land_plot8", level = 1 } );
                Alliances.Join( a, Alliances.Of( friend.Account ), User.UnionPos.UNION_POS_R1, new Changes() );
            } );
            Account me = Player.Account;
            // A cell 20 to the east of the player's city, in the same row.
            int xy = World.Xy( World.X( me.UserData.city.xy ) + 20, World.Y( me.UserData.city.xy ) );
            lock ( GameServer.Program.Gate ) World.Of( me.UserData.city.kingdom ).Elements[xy] = new WorldBarbarian { id = World.NewId(), xy = xy, level = 1, endTime = GameServer.Program.Now() + 3600 };
            // The client command gives the soldiers as a "sid,count" string: 10 of soldier
            // 13000001.
            ControllerManager.Inst.SendCommand( CommandType.START_MARCH, new Params { { "kingdom", me.UserData.city.kingdom }, { "targetXy", xy }, { "task", MarchTroopReq.TroopTask.TASK_RALLY }, { "rallyTimeId", "rally5" }, { "soldiers", "13000001,10" } } );
            // Both the troop and the rally task reach the client before the launch.
            Assert.True( Player.Until( () => Data.Inst.Troopss.Count == 1 && Data.Inst.RallyTasks.Count == 1 ) );
            // Ending the waiting stage launches the rally on the next tick.
            lock ( GameServer.Program.Gate ) me.UnionListData.rallyTasks.Single().stateEndTime = 0;
            Assert.True( Player.Until( () => Data.Inst.Troopss[0].state == Troops.TroopState.STATE_MARCH && Data.Inst.RallyTasks[0].state == RallyTask.RallyState.STATE_MARCH ) );
            LocalData.Inst.SetRoleRenamed();
            LocalData.Inst.HasMapIntroduced = 1;
            ( (UI.main.UIMain)(object)GameObject.Find( "UIPanel" ).GetComponent<UIPanel>().ui ).sceneSwitchButton.onClick.Call();
            // Up to 30 polls until the world's troop queue list has the rally's single row.
            Assert.True( Player.Until( () => UIManager.Inst.WorldMainView != null && UIManager.Inst.WorldMainView.UI.troopsExtendCom.troopsQueueList.numChildren == 1, 30 ), "no troop row" );
            ( (UI.main.UITroopQueueItem)UIManager.Inst.WorldMainView.UI.troopsExtendCom.troopsQueueList.GetChildAt( 0 ) ).accButton.onClick.Call();
            // The speed-up view opened from the row belongs to that troop.
            Assert.Equal( Data.Inst.Troopss[0].id, View<UI.mass.RallyTroopsSpeedView>().QueueId );
        }

        // two reinforcements out when the world first opens, the member's city's row first: both cells are asked for (4100),
        // and the row of the fortress, below its full health, shows the fortress's build icon
        [Fact]
        public void BothReinforcementRowsAskForTheirCellsWhenTheWorldOpens() {
            using var friend = new OtherPlayer( "friend" );
            // The friend's alliance owns the fortress that one reinforcement goes to.
            Assert.Equal( RetCode.SUCCESS, friend.Request<CreateUnionResp>( MsgId.ID_CREATE_UNION, new CreateUnionReq { unionName = "Wolves", unionTag = "WLF", language = "en" } ).code );
            Player.ReachTheCity( a => {
                a.UserListData.tasks.Add( new nornera.proto.Task { id = a.NewId(), tid = GameServer.Program.Tables["TaskIds"]["renameId"].ToString() } );
                Alliances.Join( a, Alliances.Of( friend.Account ), User.UnionPos.UNION_POS_R1, new Changes() );
                // The alliance's castle is placed 20 cells east of the player's city, in the same
                // kingdom.
                UnionCastle fortress = Alliances.Of( friend.Account ).Data.unionCastle;
                fortress.xy = World.Xy( World.X( a.UserData.city.xy ) + 20, World.Y( a.UserData.city.xy ) );
                fortress.kingdom = a.UserData.city.kingdom;
                fortress.level = 1;
                // originHealth is set to 1, so the fortress is below its full health.
                fortress.originHealth = 1;
                // 20 soldiers are enough for the two marches of 10 each.
                Barracks.AddSoldiers( a, "13000001", 20, 0, new Changes() );
                // The friend's city is first and the fortress second, which gives the row order
                // that row index 1 depends on.
                foreach ( int xy in new[] { friend.Account.UserData.city.xy, fortress.xy } )
                    Marches.Leave( a, a.UserData.city.kingdom, xy, new System.Collections.Generic.List<SoldierData> { new SoldierData { sid = "13000001", number = 10 } }, 0, 0, Troops.TroopTask.TASK_REINFORCE, 3600, new Changes() );
            } );
            LocalData.Inst.SetRoleRenamed();
            LocalData.Inst.HasMapIntroduced = 1;
            ( (UI.main.UIMain)(object)GameObject.Find( "UIPanel" ).GetComponent<UIPanel>().ui ).sceneSwitchButton.onClick.Call();
            Assert.True( Player.Until( () => UIManager.Inst.WorldMainView != null && UIManager.Inst.WorldMainView.UI.troopsExtendCom.troopsQueueList.numChildren == 2, 30 ), "no troop rows" );
            // Row 1 is the fortress's reinforcement, second in the send order.
            GObject fortressRow = UIManager.Inst.WorldMainView.UI.troopsExtendCom.troopsQueueList.GetChildAt( 1 );
            // The icon may be set after the row appears, so it is polled; the failure message
            // shows the icon found.
            Assert.True( Player.Until( () => ( (GComponent)fortressRow ).GetChild( "icon" ).icon == UIUitls.IconPath( "TroopsTask", "build_unionCastle" ) ), "the fortress's row: " + ( (GComponent)fortressRow ).GetChild( "icon" ).icon );
        }

        /// <summary>
        /// Confirms the topmost confirmation dialog.
        /// </summary>
        static void Yes() {
            // A predicate that is always false waits the full limit of 1, giving the dialog time
            // to open.
            Player.Until( () => false, 1 );
            // The last UIConfirm among GRoot's children is taken as the one just opened.
            UI.components.UIConfirm c = Enumerable.Range( 0, GRoot.inst.numChildren ).Select( i => GRoot.inst.GetChildAt( i ) ).OfType<UI.components.UIConfirm>().LastOrDefault();
            Assert.NotNull( c );
            c.yesBtn.onClick.Call();
        }

        // a member (with soldiers) of a new alliance, and the player joining it with an embassy (level 1: room for 1000)
        static OtherPlayer Friend() {
            // The caller owns the returned player and disposes it with `using`.
            OtherPlayer friend = new OtherPlayer( "friend" );
            lock ( GameServer.Program.Gate ) {
                // The friend gets diamonds and 2000 soldiers, more than the 1000 the embassy has
                // room for. The friend's own embassy is for reinforcements sent to it.
                friend.Account.UserData.user.diamond = 10000;
                Barracks.AddSoldiers( friend.Account, "13000001", 2000, 0, new Changes() );
                friend.Account.UserListData.buildings.Add( new Building { id = friend.Account.NewId(), bid = "embassy", land = "land_plot8", level = 1 } );
            }
            // The friend's new alliance is the one the UI player joins in the city setup below.
            Assert.Equal( RetCode.SUCCESS, friend.Request<CreateUnionResp>( MsgId.ID_CREATE_UNION, new CreateUnionReq { unionName = "Wolves", unionTag = "WLF", language = "en" } ).code );
            Player.ReachTheCity( a => {
                // The player's level 1 embassy sets the room: 1001 soldiers are refused and 600
                // accepted.
                a.UserListData.buildings.Add( new Building { id = a.NewId(), bid = "embassy", land = "land_plot8", level = 1 } );
                Alliances.Join( a, Alliances.Of( friend.Account ), User.UnionPos.UNION_POS_R1, new Changes() );
            } );
            return friend;
        }

        static MarchTroopReq Reinforce( Account target, int soldiers ) {
            // Aimed at the target's city, in the target's kingdom, as a reinforcement.
            MarchTroopReq march = new MarchTroopReq { kingdom = target.UserData.city.kingdom, targetXy = target.UserData.city.xy, troopTask = MarchTroopReq.TroopTask.TASK_REINFORCE };
            march.soldiers.Add( new SoldierData { sid = "13000001", number = soldiers } );
            return march;
        }

        // a member's reinforcement beyond the embassy's room is refused; within it, it marches and stays in the city:
        // EmbassyView lists it with the room taken; its row's send-back button (1152, confirmed) sends it home
        [Fact]
        public void AMembersReinforcementStaysAndIsSentBack() {
            using OtherPlayer friend = Friend();
            Account me = Player.Account;
            // 1001 is one over the embassy's room of 1000, so it is refused.
            Assert.Equal( RetCode.REINFORCE_SOLDIERS_FULL, friend.Request<CommonResp>( MsgId.ID_MARCH_TROOPS, Reinforce( me, 1001 ) ).code );
            Assert.Equal( RetCode.SUCCESS, friend.Request<CommonResp>( MsgId.ID_MARCH_TROOPS, Reinforce( me, 600 ) ).code );
            Troops t = friend.Account.UserListData.troopss.Single();
            // The march arrives on the next tick.
            lock ( GameServer.Program.Gate ) t.endTime = 0;
            // TargetTroopss holds the guests in the player's city, as the client sees them.
            Assert.True( Player.Until( () => Data.Inst.TargetTroopss.Count == 1 ), "no reinforcement" );
            Assert.Equal( Troops.TroopState.STATE_STAY, t.state );
            UIManager.Inst.OpenFull<UI.embassy.EmbassyView>();
            UI.embassy.EmbassyView view = View<UI.embassy.EmbassyView>();
            // The label shows room taken over room, with a thousands separator.
            Assert.Equal( "600/1,000", view.UI.armyLimitLabel.text );
            Assert.Equal( 1, view.UI.troopList.numItems );
            Click( "Embassy/troopList/0/sendBackButton" );
            // The send-back asks for confirmation, and Yes presses its yes button.
            Yes();
            // The guest leaves the client's list and the friend's troop turns to return.
            Assert.True( Player.Until( () => Data.Inst.TargetTroopss.Count == 0 && t.state == Troops.TroopState.STATE_RETURN ), "not sent back" );
            Assert.Equal( "none", view.UI.stateControl.selectedPage );
        }

        // of two reinforcements listed, each row open on its soldiers, the first sent back; the row left shows the second's soldiers
        [Fact]
        public void TheRowLeftAfterASendBackShowsItsOwnSoldiers() {
            using OtherPlayer friend = Friend();
            using OtherPlayer second = new OtherPlayer( "second" );
            Account me = Player.Account;
            lock ( GameServer.Program.Gate ) {
                // The second player gets 300 soldiers and its own embassy, and joins the friend's
                // alliance.
                Barracks.AddSoldiers( second.Account, "13000001", 300, 0, new Changes() );
                second.Account.UserListData.buildings.Add( new Building { id = second.Account.NewId(), bid = "embassy", land = "land_plot8", level = 1 } );
                Alliances.Join( second.Account, Alliances.Of( friend.Account ), User.UnionPos.UNION_POS_R1, new Changes() );
            }
            // The reinforcements arrive one at a time, the 600 first, so the embassy lists the 600
            // first.
            foreach ( var ( p, n ) in new[] { ( friend, 600 ), ( second, 300 ) } ) {
                Assert.Equal( RetCode.SUCCESS, p.Request<CommonResp>( MsgId.ID_MARCH_TROOPS, Reinforce( me, n ) ).code );
                lock ( GameServer.Program.Gate ) p.Account.UserListData.troopss.Single().endTime = 0;
                // After the 600 the client expects 1 guest, and after the 300 it expects 2.
                Assert.True( Player.Until( () => Data.Inst.TargetTroopss.Count == ( n == 600 ? 1 : 2 ) ), "no reinforcement" );
            }
            UIManager.Inst.OpenFull<UI.embassy.EmbassyView>();
            UI.embassy.EmbassyView view = View<UI.embassy.EmbassyView>();
            // Reads the first row's first soldier count on every call, so after a send-back it
            // reads whichever row is now first.
            Func<string> soldiers = () => ( (UI.components.UITroopsSoldierItem)( (UI.embassy.UIQuarterTroopItem)view.UI.troopList.GetChildAt( 0 ) ).soldierList.GetChildAt( 0 ) ).soldierCount.text;
            Assert.Equal( "600", soldiers() );
            Click( "Embassy/troopList/0/sendBackButton" );
            Yes();
            // Both the client data and the list must shrink to one before the remaining row is
            // read.
            Assert.True( Player.Until( () => Data.Inst.TargetTroopss.Count == 1 && view.UI.troopList.numChildren == 1 ), "not sent back" );
            Assert.Equal( "300", soldiers() );
        }

        // the supply view's request button opens the publish window whose button asks the alliance (1154); the request
        // shows in the list; a second one while it lasts only shows its tip; the cancel button (1155, confirmed) takes it back
        [Fact]
        public void AResourceRequestIsPublishedAndCancelled() {
            using OtherPlayer friend = Friend();
            UIManager.Inst.OpenFull<UI.embassy.SupplyView>();
            UI.embassy.SupplyView supply = View<UI.embassy.SupplyView>();
            Click( "Supply/requireResButton" );
            Assert.NotNull( View<UI.embassy.PublishDemandView>() );
            // The publish button sends the request to the alliance.
            Click( "PublishRequirement/publishButton" );
            Assert.True( Player.Until( () => Data.Inst.ResourceNeeds.Count == 1 ), "no request" );
            // The server side: the request is stored in the friend's alliance list under the
            // player's uid.
            ResourceNeed need = friend.Account.UnionListData.resourceNeeds.Single();
            Assert.Equal( Player.Account.Uid, need.needUid );
            // The food asked for is positive and is the same on server and client.
            Assert.True( need.needFood > 0 && need.needFood == Data.Inst.ResourceNeeds[0].needFood );
            // The publish window closes after a successful publish.
            Assert.True( Player.Until( () => supply.UI.requirementList.numItems == 1 && UIManager.Inst.GetCurrentView<UI.embassy.PublishDemandView>() == null ), "the window stays" );
            Launcher.Screen.Announce();
            Click( "Supply/requireResButton" );
            Assert.Contains( "still open", Launcher.Screen.Announce() ); // one request a member: the tip, no window
            Assert.Null( UIManager.Inst.GetCurrentView<UI.embassy.PublishDemandView>() );
            // Cancelling also asks for confirmation, and Yes presses its yes button.
            Click( "Supply/cancelResButton" );
            Yes();
            Assert.True( Player.Until( () => Data.Inst.ResourceNeeds.Count == 0 ), "not cancelled" );
            Assert.Empty( friend.Account.UnionListData.resourceNeeds );
        }

        // a rally on a member's city shows its alliance a reinforce task (1175: the member's embassy room, the
        // rally's leader); the member's guests are listed (1176) and the alliance told (1177); a second troop of one player
        // is refused; the host sends all home (1153); the task goes with the rally; a transport reaching a request counts a help
        // and lowers what it still needs; a reinforcement defends the host's city
        [Fact]
        public void ARallyOnAMemberShowsItsDefenceAndRequestsCountHelps() {
            // The hook runs for every account created while it is set: diamonds, wood, nobility
            // "2", an embassy, a rally point and 1000 soldiers.
            Accounts.Created = a => {
                a.UserData.user.diamond = 10000;
                a.UserData.city.wood = 10000;
                a.UserData.user.nobility = "2";
                a.UserListData.buildings.Add( new Building { id = a.NewId(), bid = "embassy", land = "land_plot8", level = 1 } );
                a.UserListData.buildings.Add( new Building { id = a.NewId(), bid = "rallyPoint", land = "land_plot7", level = 1 } );
                Barracks.AddSoldiers( a, "13000001", 1000, 0, new Changes() );
            };
            using var host = new OtherPlayer( "host" );
            using var helper = new OtherPlayer( "helper" );
            using var leader = new OtherPlayer( "leader" );
            // Cleared right after the three players exist, so accounts created later don't get the
            // setup.
            Accounts.Created = null;
            Account h = host.Account, m = helper.Account;
            // Two alliances: the host's, which the helper joins, and the leader's, which rallies
            // on the host.
            Assert.Equal( RetCode.SUCCESS, host.Request<CreateUnionResp>( MsgId.ID_CREATE_UNION, new CreateUnionReq { unionName = "Hosts", unionTag = "HST", language = "en" } ).code );
            Assert.Equal( RetCode.SUCCESS, leader.Request<CreateUnionResp>( MsgId.ID_CREATE_UNION, new CreateUnionReq { unionName = "Raid", unionTag = "RAD", language = "en" } ).code );
            lock ( GameServer.Program.Gate ) Alliances.Join( m, Alliances.Of( h ), User.UnionPos.UNION_POS_R1, new Changes() );
            Assert.Equal( RetCode.SUCCESS, helper.Request<CommonResp>( MsgId.ID_MARCH_TROOPS, Reinforce( h, 300 ) ).code );
            // A player may have only one troop in a host's city, so the second is refused.
            Assert.Equal( RetCode.REINFORCE_SAME_MEMBER, helper.Request<CommonResp>( MsgId.ID_MARCH_TROOPS, Reinforce( h, 10 ) ).code );
            lock ( GameServer.Program.Gate ) m.UserListData.troopss[0].endTime = 0;
            Assert.True( Player.Until( () => h.UserListData.targetTroopss.Count == 1 ) );
            // A rally on the host's city creates the reinforce task for the host's alliance.
            MarchTroopReq rally = new MarchTroopReq { kingdom = h.UserData.city.kingdom, targetXy = h.UserData.city.xy, rallyTimeId = "rally5", troopTask = MarchTroopReq.TroopTask.TASK_RALLY };
            rally.soldiers.Add( new SoldierData { sid = "13000001", number = 100 } );
            Assert.Equal( RetCode.SUCCESS, leader.Request<CommonResp>( MsgId.ID_MARCH_TROOPS, rally ).code );
            ReinforceTask task = m.UnionListData.reinforceTasks.Single();
            ReinforceTaskData info = helper.Request<GetReinforceTaskResp>( MsgId.ID_GET_REINFORCE_TASK, new GetReinforceTaskReq() ).reinforceTaskDatas.Single();
            // reinforce is the 300 already there and maxReinforce the host's level 1 embassy room
            // of 1000. The leader's name and the tag "RAD" name the rally's side.
            Assert.Equal( (task.id, h.Uid, 300, 1000, leader.Account.UserData.user.name, "RAD"), (info.reinforceId, info.uid, info.reinforce, info.maxReinforce, info.initiateName, info.initiateTag) );
            TroopsData guest = host.Request<GetReinforceTroopsResp>( MsgId.ID_GET_REINFORCE_TROOPS, new GetReinforceTroopsReq { reinforceId = task.id } ).troopsDatas.Single();
            Assert.Equal( (m.Uid, h.UserListData.targetTroopss[0].id), (guest.uid, guest.id) );
            // The host sends every guest home with one request.
            Assert.Equal( RetCode.SUCCESS, host.Request<CommonResp>( MsgId.ID_SEND_BACK_ALL_REINFORCE_TROOPS, new SendBackAllReinforceTroopsReq() ).code );
            Assert.Empty( h.UserListData.targetTroopss );
            Assert.Equal( Troops.TroopState.STATE_RETURN, m.UserListData.troopss[0].state );
            Assert.True( Player.Until( () => helper.All<RallyReinforceTroopsNotify>( MsgId.ID_RALLY_REINFORCE_TROOPS_NOTIFY ).Count == 1 ) ); // it left
            // Cancelling the rally also removes the reinforce task that came with it.
            Assert.Equal( RetCode.SUCCESS, leader.Request<CommonResp>( MsgId.ID_CANCEL_RALLY, new CancelRallyReq { rallyId = leader.Account.UnionListData.rallyTasks[0].id } ).code );
            Assert.Empty( m.UnionListData.reinforceTasks );

            lock ( GameServer.Program.Gate ) m.UserListData.troopss[0].endTime = 0;
            // The helper's returning troop has to be home before it can transport.
            Assert.True( Player.Until( () => Home( m ) ) );
            Assert.Equal( RetCode.SUCCESS, host.Request<CommonResp>( MsgId.ID_PUBLISH_RESOURCE_NEED, new PublishResourceNeedReq { wood = 500 } ).code );
            // Only one open request per member: the second is refused.
            Assert.Equal( RetCode.RESOUCE_NEED_UNIQUE, host.Request<CommonResp>( MsgId.ID_PUBLISH_RESOURCE_NEED, new PublishResourceNeedReq { wood = 5 } ).code );
            // The helper carries exactly the 500 wood asked for.
            Assert.Equal( RetCode.SUCCESS, helper.Request<CommonResp>( MsgId.ID_TRANSPORT, new TransportReq { targetUid = h.Uid, wood = 500 } ).code );
            lock ( GameServer.Program.Gate ) m.UserListData.troopss[0].endTime = 0;
            // Arriving counts one help on the request.
            Assert.True( Player.Until( () => m.UnionListData.resourceNeeds.Single().helpTimes == 1 ) );
            double tax = Things.Num( GameServer.Program.Tables["EmbassyUpgrade"][0], "transportTax" );
            // The transport tax is taken off the load. For example, with a tax of 10, floor(500 ×
            // 90 / 100) = 450 arrives, so 500 − 450 = 50 wood is still needed.
            Assert.Equal( 500 - (long)Math.Floor( 500 * ( 100 - tax ) / 100 ), m.UnionListData.resourceNeeds.Single().needWood ); // less what arrived

            // the member's reinforcement defends the host's city: its fallen are wounded into its owner's hospital, the
            // rest stay (the host's entry too), and both get the defence report listing both defenders
            Assert.True( Player.Until( () => Home( m ) ) );
            // A hospital for the helper gives its fallen soldiers somewhere to go as wounded.
            lock ( GameServer.Program.Gate ) m.UserListData.buildings.Add( new Building { id = m.NewId(), bid = "hospital", land = "land_plot2", level = 1 } );
            Assert.Equal( RetCode.SUCCESS, helper.Request<CommonResp>( MsgId.ID_MARCH_TROOPS, Reinforce( h, 300 ) ).code );
            lock ( GameServer.Program.Gate ) m.UserListData.troopss[0].endTime = 0;
            Assert.True( Player.Until( () => h.UserListData.targetTroopss.Count == 1 ) );
            // A scout of the host's city by the leader, with no troop, produces a report that
            // lists the guest.
            lock ( GameServer.Program.Gate ) Fights.Scout( leader.Account, null, h, GameServer.Program.Now() ); // a scout sees the guest
            ScoutReport seen = (ScoutReport)Mails.Box( leader.Account ).Last( g => g.MailTypeId == "scoutUserReport" ).Reports[0];
            // The scout report shows the helper as the one guest, with 300 soldiers.
            Assert.Equal( (m.Uid, 300), (seen.reinforcePlayers.Single().uid, seen.reinforceSoldiers.Single().original) );
            // The rally request is reused as a direct attack with all 1000 of the leader's
            // soldiers.
            rally.troopTask = MarchTroopReq.TroopTask.TASK_ATTACK_CITY;
            rally.soldiers[0].number = 1000;
            Soldier mine = m.UserListData.soldiers.Single( x => x.sid == "13000001" );
            // The helper's wounded count before the fight, so the check below uses the difference.
            int wounded = mine.woundedCount;
            Assert.Equal( RetCode.SUCCESS, leader.Request<CommonResp>( MsgId.ID_MARCH_TROOPS, rally ).code );
            lock ( GameServer.Program.Gate ) leader.Account.UserListData.troopss[0].endTime = 0;
            Assert.True( Player.Until( () => Mails.Box( m ).Exists( g => g.MailTypeId == "battleDefenderReport" ) ) );
            BattleReport report = (BattleReport)Mails.Box( h ).Single( g => g.MailTypeId == "battleDefenderReport" ).Reports[0];
            // The host is listed first, then the helper as the second defender.
            Assert.Equal( new[] { h.Uid, m.Uid }, report.defence.players.Select( p => p.uid ) );
            BPlayerSoldier line = report.defence.players[1].playerSoldiers.Single();
            Troops guard = m.UserListData.troopss.Single();
            // Some of the guest's soldiers fell, and some of those were wounded, not lost.
            Assert.True( line.survive < 300 && line.wounded > 0, line.survive + " " + line.wounded );
            // The line's 300 matches the troop sent. Its survivors equal what the helper's troop
            // keeps, and its wounded equal the rise in the helper's wounded count.
            Assert.Equal( (300, line.survive, line.wounded), (line.original, guard.soldierNum, mine.woundedCount - wounded) );
            // The host's guest entry and the helper's own troop show the same soldiers after the
            // fight.
            Assert.Equal( guard.soldiers, h.UserListData.targetTroopss.Single().soldiers );
        }
    }
}
