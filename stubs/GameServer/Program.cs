// Stand-in for the game server: listens on 127.0.0.1 only. The socket speaks the client's frames
// ([type:1][msgId:int16][length:int32][body], big-endian, type 8 = gzip body, built by network.SocketData)
// with the message classes of src/; HTTP answers the resource file list (no update) and the
// maintenance notice (none). Usage: GameServer [port] [httpPort]; defaults come from the port in
// GAME_SERVER / GAME_WEB, else 1024 and 8080.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using LitJson;
using network;
using nornera.proto;
using ProtoBuf;

namespace GameServer
{
    public class Session
    {
        public NetworkStream Stream;
        public Account Account;

        /// <summary>Sends the changes (a DATA_CHANGE naming the request's id, then union/custom blocks), then the reply.</summary>
        public void Reply<T>(MsgId id, T reply, Changes changes = null)
        {
            if (changes != null)
            {
                changes.Send(this, id);
            }
            Send(id, reply);
        }

        /// <summary>Writes one frame; bodies from 1024 bytes go out gzip-compressed (type 8).</summary>
        public void Send<T>(MsgId id, T message)
        {
            MemoryStream ms = new MemoryStream();
            Serializer.Serialize(ms, message);
            byte[] frame = SocketData.BuildWithPbData((short)id, ms.ToArray()).byteArray;
            lock (this)
            {
                try
                {
                    Stream.Write(frame, 0, frame.Length);
                }
                catch (Exception e) when (e is IOException || e is ObjectDisposedException)
                {
                    // the player went offline: pushes to a closed session are dropped
                }
            }
        }
    }

    public static class Program
    {
        static ConfigDocs configs;
        static Accounts accounts;
        /// <summary>Every request and every tick runs under this lock: the accounts change one step at a time.</summary>
        public static readonly object Gate = new object();
        /// <summary>Run about once a second (under Gate) with the server's clock: each finishes what is due in every account.</summary>
        public static readonly List<Action<int>> Ticks = new List<Action<int>>();
        static readonly Dictionary<int, Session> online = new Dictionary<int, Session>();
        static Timer tick;

        /// <summary>The main config document (data/config.json), as the client reads it.</summary>
        public static JsonData Tables { get { return configs.Main; } }
        public static Accounts Accounts { get { return accounts; } }

        /// <summary>The session of the account's player when online, else null.</summary>
        public static Session SessionOf(int uid)
        {
            lock (online)
            {
                Session s;
                return online.TryGetValue(uid, out s) ? s : null;
            }
        }

        /// <summary>The one handler table: the start's handlers below, and those each job group's Register adds.</summary>
        static readonly Dictionary<MsgId, Action<Session, byte[]>> handlers = new Dictionary<MsgId, Action<Session, byte[]>>
        {
            { MsgId.ID_CONFIG, Config },
            { MsgId.ID_LOGIN, Login },
            { MsgId.ID_LAZY_LOGIN_DATA, LazyLoginData },
            { MsgId.ID_LOAD_STORES, LoadStores },
            { MsgId.ID_ON_DEMAND_DATA, OnDemandData },
            { MsgId.ID_ON_DEMAND_UNION_DATA, OnDemandUnionData },
            { MsgId.ID_ON_DEMAND_CUSTOM_DATA, OnDemandCustomData },
            { MsgId.ID_HEART_BEAT, HeartBeat },
            { MsgId.ID_SAVE_GUIDE, SaveGuide },
            { MsgId.ID_SAVE_ADID, (s, body) => { } },
            { MsgId.ID_REGISTERED_TOKEN, (s, body) => { } },
        };

        static TcpListener listener;
        static HttpListener http;

        public static void Main(string[] args)
        {
            Start(args.Length > 0 ? int.Parse(args[0]) : PortOf("GAME_SERVER", 1024), args.Length > 1 ? int.Parse(args[1]) : PortOf("GAME_WEB", 8080));
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>Listens on both ports from background threads and returns (a test runs the server in-process); Stop ends it.</summary>
        public static void Start(int port, int httpPort)
        {
            configs = new ConfigDocs(ConfigDocs.FindDir());
            accounts = new Accounts(configs.Main);
            if (!registered)
            {
                // each job group's file declares a static Register(handlers) that adds its requests and ticks
                foreach (Type type in typeof(Program).Assembly.GetTypes())
                {
                    MethodInfo register = type.GetMethod("Register", BindingFlags.Public | BindingFlags.Static, null, new[] { handlers.GetType() }, null);
                    if (register != null)
                    {
                        register.Invoke(null, new object[] { handlers });
                    }
                }
                registered = true;
            }
            tick = new Timer(_ => Tick(), null, 1000, 1000);
            http = new HttpListener();
            http.Prefixes.Add("http://127.0.0.1:" + httpPort + "/");
            http.Start();
            new Thread(() => ServeHttp(http)) { IsBackground = true }.Start();
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(() => Accept(listener)) { IsBackground = true }.Start();
            Console.WriteLine("game server stand-in on 127.0.0.1:" + port + ", http 127.0.0.1:" + httpPort + ", config " + configs.Dir);
        }

        static bool registered;

        static void Tick()
        {
            lock (Gate)
            {
                if (accounts == null)
                {
                    return;
                }
                foreach (Action<int> t in Ticks)
                {
                    try
                    {
                        t(Now());
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("tick failed: " + e);
                    }
                }
            }
        }

        public static void Stop()
        {
            tick.Dispose();
            lock (online)
            {
                online.Clear();
            }
            listener.Stop();
            http.Close();
        }

        static void Accept(TcpListener listener)
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (Exception e) when (e is SocketException || e is InvalidOperationException)
            {
                // stopped (before or while waiting for a connection)
            }
        }

        static int PortOf(string env, int fallback)
        {
            string value = Environment.GetEnvironmentVariable(env);
            if (string.IsNullOrEmpty(value))
            {
                return fallback;
            }
            if (value.Contains("://"))
            {
                return new Uri(value).Port;
            }
            int colon = value.LastIndexOf(':');
            return colon < 0 ? fallback : int.Parse(value.Substring(colon + 1));
        }

        static void ServeHttp(HttpListener http)
        {
            while (http.IsListening)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = http.GetContext();
                }
                catch (Exception)
                {
                    return; // stopped (Close ends the wait while IsListening still reads true)
                }
                string path = ctx.Request.Url.AbsolutePath;
                string body = null;
                if (path.EndsWith(".flist"))
                {
                    // Same version and md5 as a client without a downloaded pack: nothing to fetch.
                    body = "{\"fullzip\":{\"version\":\"\",\"md5\":\"\",\"name\":\"\",\"size\":0},\"updateList\":[]}";
                }
                else if (path.StartsWith("/maintain.epicwar."))
                {
                    // An end time in the past: no maintenance.
                    body = "{\"endtime\":0,\"content\":\"\"}";
                }
                Console.WriteLine("http " + path + (body == null ? " 404" : ""));
                ctx.Response.StatusCode = body == null ? 404 : 200;
                byte[] bytes = Encoding.UTF8.GetBytes(body ?? "");
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
        }

        static void Serve(TcpClient client)
        {
            Session session = new Session { Stream = client.GetStream() };
            try
            {
                byte[] head = new byte[7];
                while (ReadFully(session.Stream, head))
                {
                    short id = (short)(head[1] << 8 | head[2]);
                    int length = head[3] << 24 | head[4] << 16 | head[5] << 8 | head[6];
                    byte[] body = new byte[length];
                    if (!ReadFully(session.Stream, body))
                    {
                        break;
                    }
                    body = SocketData.BuildWithSocketData(head[0], id, length, body).pbByteDatas;
                    Action<Session, byte[]> handler;
                    if (handlers.TryGetValue((MsgId)id, out handler))
                    {
                        Console.WriteLine("<- " + (MsgId)id + " (" + body.Length + " bytes)");
                        lock (Gate)
                        {
                            handler(session, body);
                        }
                    }
                    else
                    {
                        Console.WriteLine("<- unhandled msgId " + id + " (" + (MsgId)id + "): replying FAIL");
                        session.Send((MsgId)id, new CommonResp { code = RetCode.FAIL });
                    }
                }
            }
            catch (IOException)
            {
            }
            client.Close();
            if (session.Account != null)
            {
                lock (online)
                {
                    Session current;
                    if (online.TryGetValue(session.Account.Uid, out current) && current == session)
                    {
                        online.Remove(session.Account.Uid);
                    }
                }
            }
            Console.WriteLine("connection closed");
        }

        static bool ReadFully(Stream stream, byte[] buffer)
        {
            for (int read = 0, n; read < buffer.Length; read += n)
            {
                n = stream.Read(buffer, read, buffer.Length - read);
                if (n <= 0)
                {
                    return false;
                }
            }
            return true;
        }

        public static T Parse<T>(byte[] body)
        {
            return Serializer.Deserialize<T>(new MemoryStream(body));
        }

        public static int Now()
        {
            return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        /// <summary>Server seconds minus the client's clock (sent in seconds or milliseconds).</summary>
        static long Offset(long clientTimestamp)
        {
            return Now() - (clientTimestamp > 100000000000L ? clientTimestamp / 1000 : clientTimestamp);
        }

        /// <summary>16: each document whose MD5 differs from the client's cached one; CONFIG_NO_CHANGE when both match.</summary>
        static void Config(Session s, byte[] body)
        {
            ConfigReq req = Parse<ConfigReq>(body);
            ConfigDocs.Doc i18n = configs.I18n(req.locale);
            bool mainSame = string.Equals(req.configHash, configs.MainDoc.Md5, StringComparison.OrdinalIgnoreCase);
            bool i18nSame = string.Equals(req.configI18nHash, i18n.Md5, StringComparison.OrdinalIgnoreCase);
            ConfigResp resp = new ConfigResp { code = mainSame && i18nSame ? RetCode.CONFIG_NO_CHANGE : RetCode.SUCCESS };
            if (!mainSame)
            {
                resp.config = configs.MainDoc.Gzip;
            }
            if (!i18nSame)
            {
                resp.configI18n = i18n.Gzip;
            }
            s.Send(MsgId.ID_CONFIG, resp);
        }

        /// <summary>256: the account of the uid or passport, else a new one; the full snapshot of all six blocks.</summary>
        static void Login(Session s, byte[] body)
        {
            LoginReq req = Parse<LoginReq>(body);
            LoginResp.LoginType loginType;
            Account account = accounts.Find(req.uid, req.passport, out loginType) ?? accounts.Create(req.passport, req.locale, Now());
            s.Account = account;
            lock (online)
            {
                online[account.Uid] = s;
            }
            Console.WriteLine("   login " + loginType + " uid " + account.Uid);
            s.Send(MsgId.ID_LOGIN, new LoginResp
            {
                code = RetCode.SUCCESS,
                loginType = loginType,
                passport = account.Passport,
                timeOffset = Offset(req.timestamp),
                userData = account.UserData,
                userListData = account.UserListData,
                unionData = account.UnionData,
                unionListData = account.UnionListData,
                customData = account.CustomData,
                customListData = account.CustomListData
            });
        }

        /// <summary>
        /// 257: what the account has beyond the login snapshot. The marches at the account's city (Marches); the stand-in keeps no alliance
        /// diplomacy or nobility gift, so unionDiplomacy is 0; the chat channels with
        /// their history (Chat) and the unread mail counts (Mails); the stores are the offers on sale to the account.
        /// </summary>
        static void LazyLoginData(Session s, byte[] body)
        {
            LazyLoginDataResp resp = new LazyLoginDataResp { code = s.Account == null ? RetCode.FAIL : RetCode.SUCCESS };
            if (s.Account != null)
            {
                resp.marchingTroopss.AddRange(Marches.At(s.Account));
                resp.chatChannelDatas.AddRange(Chat.Channels(s.Account));
                resp.unreadMails.AddRange(Mails.Unread(s.Account));
                resp.stores.AddRange(accounts.Stores(s.Account));
            }
            s.Send(MsgId.ID_LAZY_LOGIN_DATA, resp);
        }

        /// <summary>336: the offers on sale to the account, as in 257 (the shop screen asks again when it opens).</summary>
        static void LoadStores(Session s, byte[] body)
        {
            LoadStoresResp resp = new LoadStoresResp { code = s.Account == null ? RetCode.FAIL : RetCode.SUCCESS };
            if (s.Account != null)
            {
                resp.stores.AddRange(accounts.Stores(s.Account));
            }
            s.Send(MsgId.ID_LOAD_STORES, resp);
        }

        /// <summary>35: echoes the flags with the account's data blocks, so every flagged list is present.</summary>
        static void OnDemandData(Session s, byte[] body)
        {
            OnDemandDataReq req = Parse<OnDemandDataReq>(body);
            Account a = s.Account ?? new Account();
            s.Send(MsgId.ID_ON_DEMAND_DATA, new OnDemandDataResp { onDemandUserData = req.onDemandUserData, onDemandUserListData = req.onDemandUserListData, userData = a.UserData, userListData = a.UserListData });
        }

        static void OnDemandUnionData(Session s, byte[] body)
        {
            OnDemandUnionDataReq req = Parse<OnDemandUnionDataReq>(body);
            Account a = s.Account ?? new Account();
            s.Send(MsgId.ID_ON_DEMAND_UNION_DATA, new OnDemandUnionDataResp { onDemandUnionData = req.onDemandUnionData, onDemandUnionListData = req.onDemandUnionListData, unionData = a.UnionData, unionListData = a.UnionListData });
        }

        static void OnDemandCustomData(Session s, byte[] body)
        {
            OnDemandCustomDataReq req = Parse<OnDemandCustomDataReq>(body);
            Account a = s.Account ?? new Account();
            s.Send(MsgId.ID_ON_DEMAND_CUSTOM_DATA, new OnDemandCustomDataResp { onDemandCustomData = req.onDemandCustomData, onDemandCustomListData = req.onDemandCustomListData, customData = a.CustomData, customListData = a.CustomListData });
        }

        static void HeartBeat(Session s, byte[] body)
        {
            HeartbeatReq req = Parse<HeartbeatReq>(body);
            s.Send(MsgId.ID_HEART_BEAT, new HeartbeatResp { code = RetCode.SUCCESS, timeOffset = Offset(req.timestamp) });
        }

        /// <summary>259: kept in the account's guides (sent back at the next login); no reply.</summary>
        static void SaveGuide(Session s, byte[] body)
        {
            SaveGuideReq req = Parse<SaveGuideReq>(body);
            if (s.Account != null)
            {
                List<Guide> guides = s.Account.UserListData.guides;
                lock (guides)
                {
                    guides.Add(new Guide { id = guides.Count + 1, guideId = req.guideId, type = (Guide.GuideType)(int)req.type });
                }
            }
        }
    }
}
