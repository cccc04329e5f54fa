/*
 * Keeps a TCP connection to a game server and turns the incoming byte stream into framed messages
 * on a shared queue. ConnectServer starts TryConnect, which blocks on an event until the
 * asynchronous OnConnect callback or a 5-second timeout releases it. Failed attempts move on to
 * the next server entry, and after three failures a notification or UI flag is raised. Once
 * connected, a chain of asynchronous reads appends data to handleBuffer. HandleBufferToSocketData
 * then parses one field per call in the order type, id, length, content, and enqueues each
 * finished frame.
 */
using manager;
using System;
using System.Net.Sockets;
using System.Threading;
namespace network {
    public class SocketClient {
        /// <summary>
        /// Parser state that survives between reads, so a frame split across chunks resumes at the
        /// field where it stopped.
        /// </summary>
        private ReaderStatus readerStatus;
        private TcpClient client;
        private NetworkStream networkStream;
        private bool isConnectionSuccessful;
        /// <summary>
        /// Type, id and content buffer of the frame being assembled, filled in across successive
        /// parser calls.
        /// </summary>
        private byte msgType;
        private short msgId;
        private byte[] contentBytes;
        /// <summary>
        /// Receive chunk for a single asynchronous read, copied into handleBuffer and then zeroed.
        /// </summary>
        private byte[] readBuffer = new byte[1024];
        private const int TRY_MAX_COUNT = 3;
        private string[] serverIps;
        /// <summary>
        /// connectTryTimes counts failed attempts toward TRY_MAX_COUNT. connectTryIndex picks the
        /// serverIps entry tried next.
        /// </summary>
        private int connectTryTimes;
        private int connectTryIndex;
        /// <summary>
        /// Signalled by OnConnect, or by the failure path, so the blocking wait in TryConnect
        /// returns.
        /// </summary>
        private ManualResetEvent timeoutObject = new ManualResetEvent(false);
        private ByteBuffer handleBuffer = ByteBuffer.Allocate(1024);
        private enum ReaderStatus {
            TYPE,
            ID,
            LENGTH,
            CONTENT,
        }
        /// <summary>
        /// A non-empty GAME_SERVER environment variable replaces the built-in server list with that
        /// single entry.
        /// </summary>
        public SocketClient() {
            socketQueue = new ConcurrentQueue<SocketData>();
            string gameServer = Environment.GetEnvironmentVariable( "GAME_SERVER" );
            serverIps = !string.IsNullOrEmpty( gameServer ) ? new string[] { gameServer } : new string[] { "game-server1.example", "203.0.113.10", "203.0.113.10" };
        }
        /// <summary>
        /// Filled from the read callback thread, so a concurrent queue lets another thread drain
        /// it.
        /// </summary>
        public ConcurrentQueue<SocketData> socketQueue { get; private set; }
        public bool Connected {
            get {
                return client != null ? client.Connected : false;
            }
        }
        /// <summary>
        /// Nothing happens unless the client is connected. A client that exists but is unconnected
        /// keeps its reference.
        /// </summary>
        public void Close() {
            if ( ( client != null ) && client.Connected ) {
                client.Close();
                client = null;
            }
        }
        public void ConnectServer() {
            if ( ( client != null ) && client.Connected ) {
                client.Close();
            }
            TryConnect();
        }
        /// <summary>
        /// Each attempt builds a new TcpClient. Any failure, including the timeout, closes it,
        /// advances the try state and calls TryConnect again until the count reaches TRY_MAX_COUNT.
        /// </summary>
        void TryConnect() {
            client = new TcpClient();
            client.SendTimeout = 1000;
            client.ReceiveTimeout = 1000;
            client.NoDelay = true;
            try {
                isConnectionSuccessful = false;
                timeoutObject.Reset();
                // An entry may carry a port after a colon. For example, "host:9000" gives port
                // 9000, and an entry without a colon uses 1024.
                string[] hostPort = this.serverIps[connectTryIndex].Split( ':' );
                string str = hostPort[0];
                int port = hostPort.Length > 1 ? int.Parse( hostPort[1] ) : 1024;
                LogUtils.D( "start connect to " + str + ":" + port );
                client.BeginConnect( str, port, OnConnect, client );
                // The event is reset above and waited on here for up to 5000 ms. If it is not
                // signalled in time, TimeoutException routes the attempt into the catch below.
                if ( timeoutObject.WaitOne( 5000, false ) ) {
                    LogUtils.D( "isConnectionSuccessful:" + isConnectionSuccessful );
                }
                else {
                    throw new TimeoutException( "TimeOut Exception" );
                }
            }
            catch ( Exception e ) {
                LogUtils.D( "disconnect:{0}", e.GetType().Name );
                client.Close();
                timeoutObject.Set();
                _incTryCount();
                if ( connectTryTimes >= TRY_MAX_COUNT ) {
                    _resetTryCount();
                    GameNotification.Inst.SendNotifiaction( NotificationType.CANCONNECT );
                }
                else {
                    TryConnect();
                }
            }
        }
        /// <summary>
        /// The index wraps around the list. With three entries it goes 0, 1, 2, 0, while
        /// connectTryTimes keeps counting toward the limit.
        /// </summary>
        void _incTryCount() {
            connectTryTimes++;
            connectTryIndex++;
            if ( connectTryIndex >= serverIps.Length ) {
                connectTryIndex = 0;
            }
        }
        void _resetTryCount() {
            connectTryTimes = connectTryIndex = 0;
        }
        /// <summary>
        /// Runs on the connect callback. On success it clears the try state, resets the parser to
        /// TYPE, empties handleBuffer and starts the read loop. The finally block always signals
        /// the event so TryConnect stops waiting.
        /// </summary>
        private void OnConnect( IAsyncResult asr ) {
            try {
                if ( client.Connected ) {
                    isConnectionSuccessful = true;
                    connectTryTimes = 0;
                    connectTryIndex = 0;
                    LogUtils.D( "++++++++++++++++++++server connected" );
                    networkStream = client.GetStream();
                    client.EndConnect( asr );
                    readerStatus = ReaderStatus.TYPE;
                    handleBuffer.Clear();
                    BeginRead();
                    GameNotification.Inst.SendNotifiaction( NotificationType.CONNECTED );
                }
                else {
                    LogUtils.D( "++++++++++++++++++++cannot connect to server" );
                    _incTryCount();
                    if ( connectTryTimes >= TRY_MAX_COUNT ) {
                        _resetTryCount();
                        UIManager.Inst.IsReconnectConfirm = true;
                    }
                    else {
                        TryConnect();
                    }
                }
            }
            catch ( SocketException ex ) {
                LogUtils.D( "++++++++++++++++++++连接服务器异常：" + ex.Message );
                _incTryCount();
                if ( connectTryTimes >= TRY_MAX_COUNT ) {
                    _resetTryCount();
                    UIManager.Inst.IsReconnectConfirm = true;
                }
                else {
                    TryConnect();
                }
            }
            finally {
                timeoutObject.Set();
            }
        }
        /// <summary>
        /// Sends synchronously when connected. Otherwise the unsent data travels with the
        /// CANCONNECT notification.
        /// </summary>
        public void Write( SocketData socketData ) {
            if ( Connected ) {
                byte[] sendBytes = socketData.byteArray;
                networkStream.Write( sendBytes, 0, sendBytes.Length );
            }
            else {
                CloseConnection( socketData );
            }
        }
        /// <summary>
        /// The default is null because parser errors close the connection without any pending data.
        /// </summary>
        private void CloseConnection( SocketData _socketData = null ) {
            LogUtils.D( "close!" );
            Close();
            handleBuffer.Clear();
            Params p = new Params();
            p.Add( "socketData", _socketData );
            GameNotification.Inst.SendNotifiaction( NotificationType.CANCONNECT, p );
        }
        private void BeginRead() {
            networkStream.BeginRead( readBuffer, 0, readBuffer.Length, OnReadData, networkStream );
        }
        /// <summary>
        /// An exception from EndRead, or a zero-byte read, closes the connection and sets
        /// IsReconnectConfirm. Any other outcome schedules the next read while client is still set.
        /// </summary>
        private void OnReadData( IAsyncResult asr ) {
            int readLength = 0;
            try {
                readLength = networkStream.EndRead( asr );
            }
            catch ( System.Exception ) {
                Close();
                UIManager.Inst.IsReconnectConfirm = true;
                return;
            }
            try {
                if ( readLength > 0 ) {
                    handleBuffer.WriteBytes( readBuffer, readLength );
                    HandleBufferToSocketData();
                    // Zeroing is safe because the bytes have already been copied into
                    // handleBuffer.
                    Array.Clear( readBuffer, 0, readBuffer.Length );
                    if ( client != null ) {
                        BeginRead();
                    }
                }
                else {
                    LogUtils.D( "Read empty bytes error,reconnect the connection" );
                    Close();
                    UIManager.Inst.IsReconnectConfirm = true;
                }
            }
            catch ( Exception e ) {
                if ( client != null ) {
                    BeginRead();
                }
                LogUtils.D( e.Message );
            }
        }
        /// <summary>
        /// Handles one field per call and then calls itself again, so a buffer holding several
        /// frames is drained in one pass. Once no readable bytes remain, the buffer is cleared.
        /// </summary>
        private void HandleBufferToSocketData() {
            if ( handleBuffer.ReadableBytes() > 0 ) {
                // The mark lets an incomplete field be retried: the catch below rewinds to it, and
                // the same readerStatus reads the field again after more data arrives.
                handleBuffer.MarkReaderIndex();
                try {
                    if ( readerStatus == ReaderStatus.TYPE ) {
                        msgType = handleBuffer.ReadByte();
                        // The only accepted type bytes are 0 and 8. Any other value closes the
                        // connection.
                        if ( msgType == 0 || msgType == 8 ) {
                            readerStatus = ReaderStatus.ID;
                        }
                        else {
                            CloseConnection();
                            LogUtils.D( "Handle Data Error.Msg Type:" + msgType );
                        }
                    }
                    else if ( readerStatus == ReaderStatus.ID ) {
                        msgId = handleBuffer.ReadShort();
                        readerStatus = ReaderStatus.LENGTH;
                    }
                    else if ( readerStatus == ReaderStatus.LENGTH ) {
                        int length = handleBuffer.ReadInt();
                        // A frame header is 1 type byte, 2 id bytes and 4 length bytes. A length
                        // of 0 yields a frame with an empty payload straight away, and a negative
                        // length closes the connection.
                        if ( length > 0 ) {
                            contentBytes = new byte[length];
                            readerStatus = ReaderStatus.CONTENT;
                        }
                        else if ( length == 0 ) {
                            SocketData socketData = SocketData.BuildWithSocketData( msgType, msgId, 0, new byte[0] );
                            socketQueue.Enqueue( socketData );
                            // Called after every finished frame, in both the length-0 and the
                            // content branch, before the parser returns to TYPE.
                            handleBuffer.DiscardReadByte();
                            readerStatus = ReaderStatus.TYPE;
                        }
                        else {
                            CloseConnection();
                            LogUtils.D( "Handle Data Error.Length:" + length );
                        }
                    }
                    else if ( readerStatus == ReaderStatus.CONTENT ) {
                        handleBuffer.ReadBytes( contentBytes, 0, contentBytes.Length );
                        SocketData socketData = SocketData.BuildWithSocketData( msgType, msgId, contentBytes.Length, contentBytes );
                        socketQueue.Enqueue( socketData );
                        handleBuffer.DiscardReadByte();
                        readerStatus = ReaderStatus.TYPE;
                    }
                    else {
                        CloseConnection();
                        LogUtils.D( "Handle Data Error.Read Type Error:" + readerStatus );
                    }
                    HandleBufferToSocketData();
                }
                catch ( IndexOutOfRangeException ) {
                    handleBuffer.ResetReaderIndex();
                }
                catch ( Exception e ) {
                    LogUtils.D( e.Message );
                    GameNotification.Inst.SendNotifiaction( NotificationType.CANCONNECT );
                }
            }
            else {
                handleBuffer.Clear();
            }
        }
    }
}
