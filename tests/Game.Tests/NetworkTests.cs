using manager;
using nornera.proto;
using ProtoBuf;
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

namespace Game.Tests {
    // the server stand-in in-process on free loopback ports; GAME_SERVER / GAME_WEB point at it, GAME_DATA at a fresh folder
    static class LocalServer {
        public static void Start() {
            int port = FreePort(), httpPort = FreePort();
            Environment.SetEnvironmentVariable( "GAME_SERVER", "127.0.0.1:" + port );
            Environment.SetEnvironmentVariable( "GAME_WEB", "http://127.0.0.1:" + httpPort );
            Environment.SetEnvironmentVariable( "GAME_DATA", Directory.CreateTempSubdirectory( "game-data" ).FullName );
            GameServer.Program.Start( port, httpPort );
        }

        public static void Stop() {
            GameServer.Program.Stop();
        }

        static int FreePort() {
            var probe = new TcpListener( IPAddress.Loopback, 0 );
            probe.Start();
            int port = ( (IPEndPoint)probe.LocalEndpoint ).Port;
            probe.Stop();
            return port;
        }

        // frames of 1/30 s, about ten times real-time pace (replies come from the socket thread), until done or the time limit
        public static bool RunUntil( Func<bool> done, int seconds ) {
            DateTime end = DateTime.UtcNow.AddSeconds( seconds );
            while ( !done() ) {
                if ( DateTime.UtcNow > end ) return false;
                EngineLoop.Frame( 1 / 30f );
                Thread.Sleep( 3 );
            }
            return true;
        }
    }

    // the config and login exchange through the program's own NetworkManager / SocketClient (the managers GameSystem joins)
    public class NetworkTests : IDisposable {
        readonly NetworkManager network;

        public NetworkTests() {
            EngineLoop.Reset();
            LocalServer.Start();
            new GameObject( "GameSystem" ).AddComponent<GameSystem>();
            network = GameSystem.Inst.GetManager<NetworkManager>();
        }

        public void Dispose() {
            EngineLoop.Reset();
            LocalServer.Stop();
        }

        T Request<T>( MsgId id, object request ) {
            var body = new MemoryStream();
            Serializer.NonGeneric.Serialize( body, request );
            byte[] reply = null;
            network.HandleProcess( id, body.ToArray(), bytes => reply = bytes );
            Assert.True( LocalServer.RunUntil( () => reply != null, 10 ), "no reply to " + id );
            return Serializer.Deserialize<T>( new MemoryStream( reply ) );
        }

        static string Gunzip( byte[] bytes ) {
            using ( var gz = new GZipStream( new MemoryStream( bytes ), CompressionMode.Decompress ) )
            using ( var text = new StreamReader( gz, Encoding.UTF8 ) ) return text.ReadToEnd();
        }

        [Fact]
        public void ConfigAndLoginOverTheSocket() {
            network.Connect();
            Assert.True( LocalServer.RunUntil( () => network.IsConnected, 10 ), "not connected" );

            // first run: nothing cached, both documents come gzipped
            ConfigResp config = Request<ConfigResp>( MsgId.ID_CONFIG, new ConfigReq { configHash = "", configI18nHash = "", locale = "en" } );
            Assert.Equal( RetCode.SUCCESS, config.code );
            Assert.Contains( "\"BuildingIds\"", Gunzip( config.config ) );
            Assert.NotEmpty( Gunzip( config.configI18n ) );

            LoginResp login = Request<LoginResp>( MsgId.ID_LOGIN, new LoginReq { passport = "network-test", locale = "en", apkPlatform = "android", version = "1.0.0" } );
            Assert.Equal( RetCode.SUCCESS, login.code );
            Assert.Equal( LoginResp.LoginType.NEW_USER, login.loginType );
            Assert.True( login.userData.user.uid > 0 );
            Assert.NotEmpty( login.userListData.buildings );
            Assert.NotNull( login.unionData );
            Assert.NotNull( login.customListData );

            // the same passport logs in to the same account
            LoginResp again = Request<LoginResp>( MsgId.ID_LOGIN, new LoginReq { passport = "network-test", locale = "en", apkPlatform = "android", version = "1.0.0" } );
            Assert.Equal( login.userData.user.uid, again.userData.user.uid );
            Assert.Equal( LoginResp.LoginType.PASSPORT, again.loginType );
        }
    }
}
