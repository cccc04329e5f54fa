using manager;
using nornera.proto;
using network;
using ProtoBuf;
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.ExceptionServices;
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
            // the scene transitions' singletons hold art objects that EngineLoop.Reset destroyed: each test makes new ones
            // and UICommon, whose current scene (a scene switch to it is dropped) is a fresh game's
            foreach ( Type t in new[] { typeof( UI.components.UICloudSpineLoad ), typeof( UI.components.UILightScreenLoad ), typeof( UI.UICommon ) } )
                t.GetField( "_inst", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static ).SetValue( null, null );
            // the last test's guide (its layer and observers) goes, as the game disposes it on leaving (UICommon.DisposeLoneUI)
            ( typeof( UI.Guide ).GetField( "_inst", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static ).GetValue( null ) as UI.Guide )?.Dispose();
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

    // the program's own NetworkManager / SocketClient (as GameSystem joins them) against the server stand-in or a bare listener
    public class NetworkTests : IDisposable {
        NetworkManager network;
        TcpListener bare;
        TcpClient peer;
        Func<bool> clientConnected;

        public NetworkTests() {
            EngineLoop.Reset();
            LocalServer.Start();
        }

        public void Dispose() {
            if ( peer != null ) {
                // the client sees the close and raises its reconnect flag on this test's UIManager, not the next test's
                peer.Close();
                SpinWait.SpinUntil( () => !clientConnected(), 5000 );
                bare.Stop();
            }
            EngineLoop.Reset();
            LocalServer.Stop();
        }

        void Join() {
            new GameObject( "GameSystem" ).AddComponent<GameSystem>();
            network = GameSystem.Inst.GetManager<NetworkManager>();
        }

        // GAME_SERVER at a bare listener, whose side of the connection the test writes and reads
        void JoinBare() {
            bare = new TcpListener( IPAddress.Loopback, 0 );
            bare.Start();
            Environment.SetEnvironmentVariable( "GAME_SERVER", "127.0.0.1:" + ( (IPEndPoint)bare.LocalEndpoint ).Port );
            Join();
        }

        NetworkStream Accept( Func<bool> connected ) {
            var accept = bare.AcceptTcpClientAsync();
            Assert.True( accept.Wait( 5000 ), "no connection" );
            peer = accept.Result;
            peer.NoDelay = true;
            clientConnected = connected;
            NetworkStream stream = peer.GetStream();
            stream.ReadTimeout = 5000;
            return stream;
        }

        static byte[] Frame( short id, byte[] body ) {
            return SocketData.BuildWithPbData( id, body ).byteArray;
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
            Join();
            network.Connect();
            Assert.True( LocalServer.RunUntil( () => network.IsConnected, 10 ), "not connected" );

            // first run: nothing cached, both documents come gzipped
            ConfigResp config = Request<ConfigResp>( MsgId.ID_CONFIG, new ConfigReq { configHash = "", configI18nHash = "", locale = "en" } );
            Assert.Equal( RetCode.SUCCESS, config.code );
            Assert.Contains( "\"BuildingIds\"", Gunzip( config.config ) );
            Assert.NotEmpty( Gunzip( config.configI18n ) );

            // a later start sends the hashes of its cached documents (as LoadingView does): nothing to fetch
            ConfigResp cached = Request<ConfigResp>( MsgId.ID_CONFIG, new ConfigReq { configHash = CryptoUtils.Md5( config.config ), configI18nHash = CryptoUtils.Md5( config.configI18n ), locale = "en" } );
            Assert.Equal( RetCode.CONFIG_NO_CHANGE, cached.code );
            Assert.True( cached.config == null && cached.configI18n == null );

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

        // frames split over several reads, several in one read, an empty body and a gzipped one longer than the read buffer come out whole, in order
        [Fact]
        public void SocketClientReassemblesFrames() {
            JoinBare();
            var client = new SocketClient();
            client.ConnectServer();
            NetworkStream stream = Accept( () => client.Connected );
            byte[] big = new byte[3000];
            new System.Random( 7 ).NextBytes( big );
            var frames = new (short id, byte[] body)[] { ( 300, new byte[] { 1, 2, 3, 4, 5 } ), ( 301, new byte[0] ), ( 302, big ), ( -300, new byte[] { 9 } ) };
            byte[] bytes = frames.SelectMany( f => Frame( f.id, f.body ) ).ToArray();
            int at = 0;
            foreach ( int cut in new[] { 1, 2, 5, 8, 12, bytes.Length - 3, bytes.Length } ) {
                stream.Write( bytes, at, cut - at );
                at = cut;
                Thread.Sleep( 30 );
            }
            Assert.True( SpinWait.SpinUntil( () => client.socketQueue.Count == frames.Length, 5000 ), "frames read: " + client.socketQueue.Count );
            foreach ( var f in frames ) {
                SocketData read = client.socketQueue.Dequeue();
                Assert.Equal( f.id, read.msgId );
                Assert.Equal( f.body, read.pbByteDatas );
            }
        }

        // a connection dropped in the middle of a frame: the next connection's frames are read from their first byte
        [Fact]
        public void SocketClientReadsANewConnectionFromItsFirstByte() {
            JoinBare();
            var client = new SocketClient();
            client.ConnectServer();
            NetworkStream stream = Accept( () => client.Connected );
            stream.Write( Frame( 300, new byte[] { 1, 2, 3, 4, 5 } ), 0, 9 ); // the header and two of the five body bytes
            Thread.Sleep( 100 );
            peer.Close();
            Assert.True( SpinWait.SpinUntil( () => UIManager.Inst.IsReconnectConfirm, 5000 ), "drop not seen" ); // raised once the client has closed
            client.ConnectServer();
            stream = Accept( () => client.Connected );
            stream.Write( Frame( 301, new byte[] { 6, 7 } ) );
            Assert.True( SpinWait.SpinUntil( () => client.socketQueue.Count == 1, 5000 ), "frames read: " + client.socketQueue.Count );
            SocketData read = client.socketQueue.Dequeue();
            Assert.Equal( (short)301, read.msgId );
            Assert.Equal( new byte[] { 6, 7 }, read.pbByteDatas );
        }

        // a frame of an unknown type: the client closes the connection and begins no read on the closed stream
        [Fact]
        public void SocketClientClosesOnAFrameOfUnknownType() {
            JoinBare();
            var client = new SocketClient();
            client.ConnectServer();
            NetworkStream stream = Accept( () => client.Connected );
            // a read begun on the closed stream throws on the read thread, and the retry's throw there would end the test host:
            // the first throw is noted and its thread held
            Exception readOnClosed = null;
            EventHandler<FirstChanceExceptionEventArgs> onThrow = ( sender, e ) => {
                if ( e.Exception is ObjectDisposedException && new StackTrace().ToString().Contains( "SocketClient.OnReadData" ) ) {
                    readOnClosed = e.Exception;
                    Thread.Sleep( Timeout.Infinite );
                }
            };
            AppDomain.CurrentDomain.FirstChanceException += onThrow;
            stream.Write( new byte[] { 5, 1, 44, 0, 0, 0, 0 } );
            Assert.True( SpinWait.SpinUntil( () => !client.Connected, 5000 ), "not closed" );
            SpinWait.SpinUntil( () => readOnClosed != null, 1000 );
            AppDomain.CurrentDomain.FirstChanceException -= onThrow;
            Assert.Null( readOnClosed );
            Assert.False( client.Connected );
        }

        // a repeat of the last request (with a handler) is not sent until its reply arrives or the block runs out in frame time
        [Fact]
        public void RepeatOfTheLastRequestWaitsForItsReplyOrTheBlock() {
            JoinBare();
            network.Connect();
            NetworkStream stream = Accept( () => network.IsConnected );
            Assert.True( LocalServer.RunUntil( () => network.IsConnected, 5 ), "not connected" );
            int replies = 0;
            Action<byte> send = mark => network.HandleProcess( MsgId.ID_CONFIG, new[] { mark }, bytes => replies++ );
            send( 1 );
            send( 2 ); // dropped: the same id inside the block
            stream.Write( Frame( (short)MsgId.ID_CONFIG, new byte[0] ) );
            Assert.True( LocalServer.RunUntil( () => replies == 1, 5 ), "no reply handled" );
            send( 3 ); // the reply to the last id lifted the block
            send( 4 ); // dropped
            for ( int i = 0; i < 45; i++ ) EngineLoop.Frame( 1 / 30f ); // 1.5 s of frames without a reply
            send( 5 ); // the block ran out
            foreach ( byte mark in new byte[] { 1, 3, 5 } ) {
                byte[] expected = Frame( (short)MsgId.ID_CONFIG, new[] { mark } ), sent = new byte[expected.Length];
                stream.ReadExactly( sent );
                Assert.Equal( expected, sent );
            }
        }
    }
}
