using System;
using System.Text.RegularExpressions;
using data;
using Launcher;
using UI;
using UI.components;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests {
    // the typed input on the world map: a drag pans it by about the finger's way, the point `screen` prints for an element hits it
    public class InputTests : IDisposable {
        public InputTests() {
            EngineLoop.Reset();
            LocalServer.Start();
        }

        public void Dispose() {
            EngineLoop.Reset();
            LocalServer.Stop();
            // the cloud of the scene switch is a static widget over the scene's spine object, which the reset destroyed
            typeof( UICloudSpineLoad ).GetField( "_inst", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static ).SetValue( null, null );
        }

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
