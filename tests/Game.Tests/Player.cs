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

        // the start as StartTests runs it; setup (on the server, before the login's snapshot) gives the account what the job needs
        public static void ReachTheCity( Action<Account> setup = null ) {
            Accounts.Created = setup;
            UI.role.RoleCommon.Inst.ShopDataList = null;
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
    }
}
