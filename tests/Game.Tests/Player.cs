using data;
using GameServer;
using Launcher;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests {
    // a player's session for the job tests: the launcher's start into the city against the in-process server stand-in
    static class Player {
        // the server's account of the player in the city
        public static Account Account {
            get { return GameServer.Program.Accounts.Get( Data.Inst.User.uid ); }
        }

        // the buildings a player has past the tutorial and then built through the building menu, which the job tests use: bid, land, level
        static readonly string[,] Built = {
            { "11000011", "10000026", "2" }, { "11000012", "10000031", "2" }, { "11000013", "10000039", "1" }, { "11000017", "10000018", "2" },
            { "hospital", "land_plot2", "1" }, { "academy", "land_plot3", "1" }, { "warehouse", "land_plot4", "1" },
            { "watchTower", "land_plot5", "1" }, { "altar", "land_plot6", "1" }, { "blacksmith", "land_plot7", "10" } };

        // past the tutorial: its last step (9999) saved and those buildings (the resource ones producing from the start)
        public static void PastTheTutorial( Account a ) {
            int now = GameServer.Program.Now();
            for ( int i = 0; i < Built.GetLength( 0 ); i++ ) {
                var b = new nornera.proto.Building { id = a.NewId(), bid = Built[i, 0], land = Built[i, 1], level = int.Parse( Built[i, 2] ) };
                a.UserListData.buildings.Add( b );
                if ( GameServer.Resources.ResourceOf( b.bid ) != "" )
                    a.UserListData.resourceProduces.Add( new nornera.proto.ResourceProduce { id = a.NewId(), buildingId = b.id, startTime = now } );
            }
            GameServer.Buildings.Power( a, new Changes() );
            a.UserData.userChallengeLog = new nornera.proto.UserChallengeLog { stage = "33010001", afkStartTime = now };
            a.UserListData.guides.Add( new nornera.proto.Guide { id = a.NewId(), guideId = "9999", type = nornera.proto.Guide.GuideType.TYPE_NOVICE } );
        }

        // the start as StartTests runs it, past the tutorial unless the test is the tutorial's; setup (on the server, before the
        // login's snapshot) gives the account what the job needs
        public static void ReachTheCity( Action<Account> setup = null, bool tutorial = false ) {
            Accounts.Created = a => {
                if ( !tutorial ) PastTheTutorial( a );
                if ( setup != null ) setup( a );
            };
            UI.role.RoleCommon.Inst.ShopDataList = null;
            CitySceneLogic.isFirstEnter = true; // a fresh start of the game: the city's first entry sets up the guide

            Scenes.Register();
            SceneManager.LoadScene( "LoadScene" );
            Assert.True( LocalServer.RunUntil( () => SceneManager.GetActiveScene().name == "CityScene" && Data.Inst.Buildings.Count > 0
                && Data.Inst.Buildings.TrueForAll( b => GameObject.Find( "building_" + b.id ) != null ), 60 ),
                "not in the city with its buildings; scene " + SceneManager.GetActiveScene().name );
            // the lazy login's reply handled: the pushed offer (if any) opens now, not over the test's first view
            Assert.True( LocalServer.RunUntil( () => UI.role.RoleCommon.Inst.ShopDataList != null, 30 ), "no lazy login data" );
            Accounts.Created = null;
        }

        // frames of 1/30 s until done (replies and pushes come from the socket thread)
        public static bool Until( Func<bool> done, int seconds = 10 ) {
            return LocalServer.RunUntil( done, seconds );
        }

        // a request as the client's controllers send it; the reply parsed (data changes are applied before it)
        public static T Request<T>( nornera.proto.MsgId id, object request ) {
            var body = new System.IO.MemoryStream();
            ProtoBuf.Serializer.NonGeneric.Serialize( body, request );
            byte[] reply = null;
            GameSystem.Inst.GetManager<manager.NetworkManager>().HandleProcess( id, body.ToArray(), bytes => reply = bytes );
            Assert.True( Until( () => reply != null ), "no reply to " + id );
            return ProtoBuf.Serializer.Deserialize<T>( new System.IO.MemoryStream( reply ) );
        }
    }
}
