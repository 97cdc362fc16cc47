// Stand-in for the game's server (own code, not the real one): accounts, sessions, login and the lobby operations over Wire.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ALMETRA.Operations;
using ExitGames.Client.Photon;

namespace Server
{
    public class Account
    {
        public int Id;
        public string Name, Password, OpenId, NickName, Ip = "127.0.0.1", AgentCode = "";
        public long Money = 100;
        public Session Session;
        public Room Room;

        /// <summary>The player's own invitation code (another player binds it with SetAgentCode).</summary>
        public string MyCode => Id.ToString();

        /// <summary>The keys a profile edit (SetUser) has set: Sex, Avatar, Area, Count3 (language).</summary>
        public readonly Dictionary<byte, object> Profile = new Dictionary<byte, object>();

        /// <summary>The keys PlayerData.parse reads.</summary>
        public Dictionary<byte, object> Props() => new Dictionary<byte, object>(GameServer.P(ParameterCode.ActorNr, Id, ParameterCode.NickName, NickName,
            ParameterCode.Ip, Ip, ParameterCode.Money, Money, ParameterCode.Code, AgentCode, ParameterCode.ItemId4, MyCode).Concat(Profile));
    }

    /// <summary>
    /// A finished room session, written by the room when its games end: Rows are the rows SharePlayerData.getShareLog
    /// reads (byte keys 0..14), one per player; Details those of getShareLogDetail (byte keys 0..10), one per player and hand.
    /// </summary>
    public class ShareLog
    {
        public int SeqId, RoomId;
        public DateTime Time = DateTime.Now;
        public List<Hashtable> Rows = new List<Hashtable>(), Details = new List<Hashtable>();
    }

    /// <summary>One client connection. Its frames are handled one at a time under the server's lock.</summary>
    public class Session
    {
        public readonly GameServer Server;
        public Account Account;
        readonly TcpClient tcp;

        public Session(GameServer server, TcpClient tcp)
        {
            Server = server;
            this.tcp = tcp;
        }

        public void Send(byte kind, byte code, short ret, Dictionary<byte, object> p)
        {
            try { Wire.Send(tcp.GetStream(), new Wire.Frame { Kind = kind, Code = code, ReturnCode = ret, Parameters = p }); }
            catch (Exception) { Close(); }
        }

        public void Event(EventCode code, Dictionary<byte, object> p) => Send(Wire.Event, (byte)code, 0, p);

        public void Close() => tcp.Close();

        internal void Run()
        {
            try
            {
                for (Wire.Frame f; (f = Wire.Receive(tcp.GetStream())) != null;)
                    lock (Server) Server.Handle(this, f);
            }
            catch (Exception) { }
            lock (Server) Server.Dropped(this);
            Close();
        }
    }

    /// <summary>
    /// The game server (TCP, Wire frames) and the account web service. Port 0 picks a free port; GamePort and
    /// WebPort give the chosen ones after Start. All state is touched under lock (this).
    /// </summary>
    public class GameServer
    {
        public readonly List<Account> Accounts = new List<Account>();
        public readonly Dictionary<string, Account> Tokens = new Dictionary<string, Account>();
        public readonly Dictionary<int, Room> Rooms = new Dictionary<int, Room>();
        public readonly List<ShareLog> Logs = new List<ShareLog>();
        /// <summary>Rounds → mango cost of a room.</summary>
        public readonly Hashtable Prices = new Hashtable { { 10, 1 }, { 20, 2 }, { 30, 3 } };
        /// <summary>Set by an operation to run after its reply has gone out (e.g. the Join event after a join).</summary>
        public Action After;
        public readonly Random Random = new Random();
        readonly TcpListener listener;
        readonly AccountWeb web;
        readonly List<Session> sessions = new List<Session>();

        public GameServer(int gamePort = 5055, int webPort = 8080)
        {
            listener = new TcpListener(IPAddress.Loopback, gamePort);
            web = new AccountWeb(this, webPort);
        }

        public int GamePort => ((IPEndPoint)listener.LocalEndpoint).Port;
        public int WebPort => web.Port;

        public void Start()
        {
            listener.Start();
            web.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Stop();
            web.Stop();
            lock (this) foreach (Session s in sessions.ToArray()) s.Close();
        }

        void Accept()
        {
            try
            {
                while (true)
                {
                    var s = new Session(this, listener.AcceptTcpClient());
                    lock (this) sessions.Add(s);
                    new Thread(s.Run) { IsBackground = true }.Start();
                }
            }
            catch (Exception) { }
        }

        /// <summary>Sends a lobby notice (EventCode.Message) to everybody logged in.</summary>
        public void Say(string text)
        {
            lock (this) foreach (Account a in Accounts) a.Session?.Event(EventCode.Message, P(ParameterCode.Text, text));
        }

        public Account NewAccount(string name, string password, string openId)
        {
            var a = new Account { Id = 10001 + Accounts.Count, Name = name, Password = password, OpenId = openId };
            a.NickName = name ?? "wx" + a.Id;
            Accounts.Add(a);
            return a;
        }

        public string IssueToken(Account a)
        {
            string t = Guid.NewGuid().ToString("N");
            Tokens[t] = a;
            return t;
        }

        /// <summary>Adds to the mango balance and tells the player (PropertiesChanged).</summary>
        public void Charge(Account a, long amount)
        {
            a.Money += amount;
            a.Session?.Event(EventCode.PropertiesChanged, P(ParameterCode.Properties, a.Props()));
        }

        /// <summary>A parameter table from key/value pairs (keys: ParameterCode or byte).</summary>
        public static Dictionary<byte, object> P(params object[] kv)
        {
            var d = new Dictionary<byte, object>();
            for (int i = 0; i < kv.Length; i += 2) d[Convert.ToByte(kv[i])] = kv[i + 1];
            return d;
        }

        public static int Int(Dictionary<byte, object> p, ParameterCode k) => p.TryGetValue((byte)k, out object v) ? Convert.ToInt32(v) : 0;
        public static string Str(Dictionary<byte, object> p, ParameterCode k) => p.TryGetValue((byte)k, out object v) ? Convert.ToString(v) : "";

        internal void Dropped(Session s)
        {
            sessions.Remove(s);
            if (s.Account == null || s.Account.Session != s) return;
            s.Account.Session = null;
            s.Account.Room?.Online(s.Account, false);
        }

        /// <summary>Answers a request under the code it came in with; the room handles what the lobby does not.</summary>
        internal void Handle(Session s, Wire.Frame f)
        {
            if (f.Kind != Wire.Request) return;
            var p = f.Parameters;
            var r = new Dictionary<byte, object>();
            var op = (OperationCode)f.Code;
            Account a = s.Account;
            short ret;
            After = null;
            try
            {
                if (op == OperationCode.Ping) ret = 0;
                else if (op == OperationCode.LoginNew) ret = Login(s, p, r);
                else if (a == null) ret = (short)ErrorCode.OperationDisabled;
                else ret = Lobby(s, a, op, p, r);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("op " + op + ": " + e);
                ret = (short)ErrorCode.InvalidOperationParameter;
                After = null;
            }
            s.Send(Wire.Response, f.Code, ret, r);
            After?.Invoke();
            After = null;
        }

        short Login(Session s, Dictionary<byte, object> p, Dictionary<byte, object> r)
        {
            if (!Tokens.TryGetValue(Str(p, ParameterCode.Password), out Account a)) return (short)ErrorCode.InvalidPassword;
            Session old = a.Session;
            if (old != null && old != s)
            {
                old.Event(EventCode.Response, P(ParameterCode.Text, "您的账号已在别处登录", ParameterCode.Type, (byte)1));
                old.Account = null;
                old.Close();
            }
            if (s.Account != null && s.Account != a && s.Account.Session == s) s.Account.Session = null;
            s.Account = a;
            a.Session = s;
            if (p.ContainsKey((byte)ParameterCode.Ip)) a.Ip = Str(p, ParameterCode.Ip);
            foreach (var e in a.Props()) r[e.Key] = e.Value;
            if (a.Room != null && a.Room.InHand) r[(byte)ParameterCode.GameId] = a.Room.Id;
            if (a.Room != null) After = () => a.Room?.Online(a, true);
            return 0;
        }

        short Lobby(Session s, Account a, OperationCode op, Dictionary<byte, object> p, Dictionary<byte, object> r)
        {
            switch (op)
            {
                case OperationCode.LogOut:
                    a.Session = null;
                    s.Account = null;
                    return 0;
                case OperationCode.SendMail:
                    return 0;
                case OperationCode.GetShareRoom:
                    var created = new Hashtable();
                    var joined = new Hashtable();
                    foreach (Room m in Rooms.Values)
                    {
                        Hashtable t = m.Owner == a ? created : m.Seats.ContainsKey(a) ? joined : null;
                        t?.Add(t.Count, m.Summary());
                    }
                    r[(byte)ParameterCode.ItemId] = created;
                    r[(byte)ParameterCode.ItemId2] = joined;
                    r[(byte)ParameterCode.RoomProperties] = Prices;
                    return 0;
                case OperationCode.CreateShareRoom:
                    int rounds = Int(p, ParameterCode.Count);
                    Room own = rounds == 0 ? Rooms.Values.FirstOrDefault(m => m.Owner == a) : null;
                    if (own != null)
                    {
                        // Count 0 takes the owner back into the room he made.
                        short back = own.Join(a);
                        if (back != 0) return back;
                        r[(byte)ParameterCode.ActorNr] = own.Id;
                        r[(byte)ParameterCode.GameProperties] = own.GameProperties();
                        After = () => own.Entered(a);
                        return 0;
                    }
                    if (!Prices.ContainsKey(rounds)) return (short)ErrorCode.InvalidCount;
                    int cost = (int)Prices[rounds];
                    if (a.Money < cost) return (short)ErrorCode.GoldNotEnough;
                    if (a.Room != null && !a.Room.Leave(a)) return (short)ErrorCode.JoinedRoom;
                    int id;
                    do id = Random.Next(100000, 1000000); while (Rooms.ContainsKey(id));
                    var room = new Room(this, id, a, rounds, cost, Str(p, ParameterCode.GameProperties));
                    Rooms[id] = room;
                    Charge(a, -cost);
                    room.Join(a);
                    r[(byte)ParameterCode.ActorNr] = id;
                    r[(byte)ParameterCode.GameProperties] = room.GameProperties();
                    After = room.SendJoin;
                    return 0;
                case OperationCode.JoinShareRoom:
                    if (!Rooms.TryGetValue(Int(p, ParameterCode.ItemId), out Room j)) return (short)ErrorCode.InvalidRoomId;
                    if (a.Room != null && a.Room != j && !a.Room.Leave(a)) return (short)ErrorCode.JoinedRoom;
                    short code = j.Join(a);
                    if (code != 0) return code;
                    r[(byte)ParameterCode.GameProperties] = j.GameProperties();
                    After = () => j.Entered(a);
                    return 0;
                case OperationCode.GetShareLog:
                    int roomId = Int(p, ParameterCode.ItemId), days = Int(p, ParameterCode.Count2), n = Int(p, ParameterCode.Count);
                    var rows = new Hashtable();
                    foreach (ShareLog l in Logs.AsEnumerable().Reverse()
                        .Where(l => l.Rows.Any(x => (int)x[(byte)1] == a.Id) && (roomId == 0 || l.RoomId == roomId)
                            && (days == 0 || l.Time > DateTime.Now.AddDays(-days))).Take(n))
                        foreach (Hashtable x in l.Rows) rows.Add(rows.Count, x);
                    r[(byte)ParameterCode.Data] = rows;
                    return 0;
                case OperationCode.GetShareLogDetail:
                    var details = new Hashtable();
                    ShareLog d = Logs.Find(l => l.SeqId == Int(p, ParameterCode.ItemId));
                    if (d != null) foreach (Hashtable x in d.Details) details.Add(details.Count, x);
                    r[(byte)ParameterCode.Data] = details;
                    return 0;
                case OperationCode.SetAgentCode:
                    string agent = Str(p, ParameterCode.Code);
                    if (a.AgentCode != "") return (short)ErrorCode.DuplicateAgentCode;
                    if (agent == a.MyCode || !Accounts.Any(x => x.MyCode == agent)) return 19;
                    a.AgentCode = agent;
                    Charge(a, 10);
                    return 0;
                // The requests no screen sends yet, answered plainly. Nothing is sold, held, owed or paid in-game here
                // (mango is bought through CreateOrder and the phone's pay, which answers unpaid): empty lists and refusals.
                case OperationCode.SetUser:
                    // A profile edit (UserClient's eid*): the keys sent change; the language (Count) comes back as Count3.
                    if (p.ContainsKey((byte)ParameterCode.NickName) && Str(p, ParameterCode.NickName).Trim() == "") return (short)ErrorCode.InvalidNickName;
                    if (p.ContainsKey((byte)ParameterCode.NickName)) a.NickName = Str(p, ParameterCode.NickName);
                    foreach (ParameterCode k in new[] { ParameterCode.Sex, ParameterCode.Avatar, ParameterCode.Area, ParameterCode.Count })
                        if (p.TryGetValue((byte)k, out object v)) a.Profile[(byte)(k == ParameterCode.Count ? ParameterCode.Count3 : k)] = v;
                    Charge(a, 0); // PropertiesChanged
                    return 0;
                case OperationCode.GetProperties:
                    foreach (var e in a.Props()) r[e.Key] = e.Value;
                    return 0;
                case OperationCode.ChatHistory:
                    // sendToken's device token table: taken; nothing here pushes to phones.
                    return p[(byte)ParameterCode.Properties] is IDictionary ? (short)0 : (short)ErrorCode.InvalidOperationParameter;
                case OperationCode.GetOnlineCount:
                    r[(byte)ParameterCode.Count] = Accounts.Count(x => x.Session != null);
                    return 0;
                case OperationCode.FindFriend:
                    r[(byte)ParameterCode.Data] = Accounts.Select(x => x.NickName).ToArray();
                    return 0;
                case OperationCode.Spin: case OperationCode.GetItems: case OperationCode.FindReward: case OperationCode.GetQuest:
                    if (p.ContainsKey((byte)ParameterCode.QuestId)) return (short)ErrorCode.InvalidOperationParameter;
                    r[(byte)ParameterCode.Data] = new Hashtable();
                    return 0;
                case OperationCode.GetReward: return (short)ErrorCode.NotGetRewardTime;
                case OperationCode.ClearInventory: return (short)ErrorCode.InvalidShop;
                case OperationCode.NotifyOrder: return (short)ErrorCode.InvalidOrderID;
                case OperationCode.VerifyReceipt: case OperationCode.ReportDevice: return (short)ErrorCode.InvalidReceipt;
                case OperationCode.Join when a.Room != null:
                    After = a.Room.SendJoin;
                    return 0;
                case OperationCode.GetShareActorProperties when a.Room != null:
                    r[(byte)ParameterCode.ActorProperties] = new Hashtable(a.Room.Seats.Keys.ToDictionary(x => x.Id, x => x.Props()));
                    return 0;
                case OperationCode.Kickedout when a.Room != null:
                    // The owner puts a player out before game 1: Leave to the others, CloseShareRoom to him (his screen leaves).
                    Account kicked = Accounts.Find(x => x.Id == Int(p, ParameterCode.ActorNr));
                    if (a != a.Room.Owner || kicked == a || kicked?.Room != a.Room) return (short)ErrorCode.OperationDenied;
                    if (!a.Room.Leave(kicked)) return (short)ErrorCode.IsPlaying;
                    kicked.Session?.Event(EventCode.CloseShareRoom, P(ParameterCode.GameId, a.Room.Id));
                    return 0;
                case OperationCode.CreateOrder:
                case OperationCode.GetProduct:
                    // An order: Data its id, Data2 what the phone's pay SDK is handed. Paying is the phone's; nothing pays here.
                    int fee = Int(p, p.ContainsKey((byte)ParameterCode.Amount) ? ParameterCode.Amount : ParameterCode.ProductId), pay = Int(p, ParameterCode.PayId);
                    if (op == OperationCode.CreateOrder && (fee < 1 || fee > 1000 || pay < 1 || pay > 2)) return (short)ErrorCode.InvalidOperationParameter;
                    string order = Guid.NewGuid().ToString("N");
                    r[(byte)ParameterCode.Data] = order;
                    r[(byte)ParameterCode.Data2] = "{\"orderId\":\"" + order + "\",\"payId\":" + pay + ",\"amount\":" + fee + "}";
                    return 0;
            }
            if (a.Room == null) return (short)(op == OperationCode.Leave ? 33 : (int)ErrorCode.NoJoinRoom);
            return a.Room.Op(a, op, p, r);
        }
    }
}
