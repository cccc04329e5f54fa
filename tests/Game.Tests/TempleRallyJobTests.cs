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
    // J37 the king's powers from the temple's views; J35 battalion presets
    public class TempleRallyJobTests : IDisposable {
        public TempleRallyJobTests() {
            EngineLoop.Reset();
            LocalServer.Start();
        }

        public void Dispose() {
            EngineLoop.Reset();
            LocalServer.Stop();
        }

        static WorldTemple Capital( Account a ) {
            return Temples.Temple( a.UserData.city.kingdom, "capitalTemple" );
        }

        // the player holds the capital temple (the king)
        static void King( Account a ) {
            Temples.Take( a, Capital( a ), GameServer.Program.Now() );
            Things.Give( a, "diamond", 500 - Things.Count( a, "diamond" ), new Changes() );
        }

        static T View<T>() where T : class, UI.IView {
            return Player.Until( () => UIManager.Inst.GetCurrentView<T>() != null, 10 ) ? UIManager.Inst.GetCurrentView<T>() : null;
        }

        static string Click( string path ) {
            string r = Launcher.Commands.Run( "click " + path );
            Assert.StartsWith( "clicked", r );
            return r;
        }

        static Account Other( Account me ) {
            lock ( GameServer.Program.Gate ) {
                Account o = GameServer.Program.Accounts.Create( "other" + me.Uid, "en", GameServer.Program.Now() );
                o.UserData.city.kingdom = me.UserData.city.kingdom;
                return o;
            }
        }

        // J37: the temple shows its king; the decree view's button buys the harvest decree (diamonds, the kingdom buff);
        // the announcement goes to the kingdom's chat; worship below the castle level only shows its tip
        [Fact]
        public void TheKingDecreesAndAnnouncesFromTheTemple() {
            Player.ReachTheCity( King );
            Account me = Player.Account;
            UIManager.Inst.OpenFull<TempleView>( new Params { { "elementInfo", Capital( me ) } } );
            TempleView temple = View<TempleView>();
            Assert.True( Player.Until( () => temple.UI.kingName.text == me.UserData.user.name ), "no king shown" );
            Launcher.Screen.Announce();
            Click( "Temple/kingWorshipBtn" );
            Assert.Contains( "castle", Launcher.Screen.Announce().ToLower() );
            Assert.False( Player.Account.UserData.dailyLog.worship );

            Click( "Temple/decreeButton" );
            TempleDecreeView decree = View<TempleDecreeView>();
            Click( "TempleDecree/decreeList/1/buyButton" ); // sorted ids: amnesty, harvest
            Assert.True( Player.Until( () => Data.Inst.KingdomBuffs.Any( b => b.hashId == "harvest" ) ), "no kingdom buff" );
            KingdomBuff buff = Data.Inst.KingdomBuffs.First( b => b.hashId == "harvest" );
            Assert.Equal( 24 * 3600, buff.endTime - buff.startTime );
            Assert.Equal( 400, Things.Count( me, "diamond" ) );
            Click( "TempleDecree/decreeList/1/buyButton" ); // cooling down: the tip, nothing paid
            Assert.True( Player.Until( () => Launcher.Screen.Announce().Contains( "cooling" ) ) );
            Assert.Equal( 400, Things.Count( me, "diamond" ) );
        }
    }
}
