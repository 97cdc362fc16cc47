// Stand-in for the game's account web service (own code): login.aspx and the other *.aspx over a small HTTP/1.1 handler, accounts in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace Server
{
    public class AccountWeb
    {
        readonly GameServer server;
        readonly TcpListener listener;
        /// <summary>What accounts have bound ("Phone", "Email", "DeviceUniqueIdentifier" → value, one each) and the forum's threads (server, name, subject, message).</summary>
        readonly Dictionary<(Account, string), string> bound = new Dictionary<(Account, string), string>();
        readonly List<string[]> threads = new List<string[]>();

        public AccountWeb(GameServer server, int port)
        {
            this.server = server;
            listener = new TcpListener(IPAddress.Loopback, port);
        }

        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        public void Start()
        {
            listener.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        TcpClient c = listener.AcceptTcpClient();
                        new Thread(() => Serve(c)) { IsBackground = true }.Start();
                    }
                }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
        }

        public void Stop() => listener.Stop();

        /// <summary>One request per connection: the path's query and the url-encoded body are both read as fields.</summary>
        void Serve(TcpClient c)
        {
            using (c)
            {
                try
                {
                    var reader = new StreamReader(c.GetStream(), Encoding.ASCII);
                    string[] line = reader.ReadLine().Split(' ');
                    int length = 0;
                    for (string h; (h = reader.ReadLine()) != "";)
                        if (h.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)) length = int.Parse(h.Substring(15).Trim());
                    char[] body = new char[length];
                    for (int got = 0; got < length;) got += reader.Read(body, got, length - got);
                    string[] target = line[1].Split('?');
                    var fields = Fields(new string(body));
                    if (target.Length > 1) foreach (var e in Fields(target[1])) fields[e.Key] = e.Value;
                    string answer;
                    lock (server) answer = Answer(target[0].Trim('/'), fields);
                    byte[] bytes = Encoding.UTF8.GetBytes(answer ?? "{\"ReturnCode\":-1}");
                    string head = (answer == null ? "HTTP/1.1 404 Not Found" : "HTTP/1.1 200 OK") + "\r\nContent-Type: application/json; charset=utf-8\r\nContent-Length: "
                        + bytes.Length + "\r\nConnection: close\r\n\r\n";
                    c.GetStream().Write(Encoding.ASCII.GetBytes(head));
                    c.GetStream().Write(bytes);
                }
                catch (Exception) { }
            }
        }

        static Dictionary<string, string> Fields(string s) => s.Split('&', StringSplitOptions.RemoveEmptyEntries)
            .Select(kv => kv.Split('=', 2)).GroupBy(kv => WebUtility.UrlDecode(kv[0]))
            .ToDictionary(g => g.Key, g => WebUtility.UrlDecode(g.Last().Length > 1 ? g.Last()[1] : ""));

        /// <summary>The JSON answer for a path, or null when the path is unknown.</summary>
        string Answer(string path, Dictionary<string, string> f)
        {
            string F(string k) => f.TryGetValue(k, out string v) ? v : "";
            Account u = server.Accounts.Find(x => x.Name == F("Username"));
            string kind = path.Contains("Phone") ? "Phone" : path.Contains("Email") ? "Email" : "DeviceUniqueIdentifier";
            bool device = kind == "DeviceUniqueIdentifier";
            int Bad(int deviceCode) => kind == "Phone" ? 58 : kind == "Email" ? 30 : deviceCode;
            string Bound() => u != null && bound.TryGetValue((u, kind), out string v) ? v : null;
            switch (path)
            {
                case "login.aspx":
                    Account a;
                    if (F("aid") == "34")
                    {
                        // The messaging app's login: token is {access_token, openid}; the account goes by openid.
                        string openId;
                        try { openId = JsonDocument.Parse(F("token")).RootElement.GetProperty("openid").GetString(); }
                        catch (Exception) { return "{\"ReturnCode\":-1}"; }
                        if (string.IsNullOrEmpty(openId)) return "{\"ReturnCode\":-1}";
                        a = server.Accounts.Find(x => x.OpenId == openId) ?? server.NewAccount(null, null, openId);
                    }
                    else
                    {
                        if (F("username") == "") return "{\"ReturnCode\":33}"; // ErrorCode.InvalidUserName
                        a = server.Accounts.Find(x => x.Name == F("username")) ?? server.NewAccount(F("username"), F("password"), null);
                        if (a.Password != F("password")) return "{\"ReturnCode\":29}"; // ErrorCode.InvalidPassword
                    }
                    return "{\"ReturnCode\":0,\"Token\":{\"Id\":\"" + server.IssueToken(a) + "\"}}";
                case "sns/oauth2/access_token": case "sns/oauth2/refresh_token": return OAuth.Answer(path, F); // the messaging app's (WWW_HOSTS maps its host here)
                // The other *.aspx that AccountHttp calls. No text or mail goes out here, so any non-empty verification code passes.
                // Codes: ErrorCode's (27 name taken, 29 password, 30 mail, 33 name, 40 verification code, 58 phone), and those
                // AccountHttp names itself: ChangePassword 3 wrong password; devices -2 wrong password, -6 bad device, -11 not bound.
                case "serverlist.aspx":
                    return F("appname") == "Lite" ? "[{\"ip\":\"127.0.0.1\",\"port\":" + server.GamePort + "}]" : "[]";
                case "CheckUserName.aspx":
                case "SignUp.aspx":
                    string name = F("username");
                    int bad = name == "" ? 33 : server.Accounts.Any(x => x.Name == name) ? 27 : path == "SignUp.aspx" && F("password") == "" ? 29 : 0;
                    if (bad != 0 || path == "CheckUserName.aspx") return R(bad);
                    a = server.NewAccount(name, F("password"), null);
                    if (F("email") != "") bound[(a, "Email")] = F("email");
                    return "{\"ReturnCode\":0,\"Token\":{\"Id\":\"" + server.IssueToken(a) + "\"}}";
                case "NewThread.aspx":
                    if (u == null || u.Password != F("Password")) return R(u == null ? 33 : 29);
                    threads.Add(new[] { F("ServerId"), u.Name, F("Subject"), F("Message") });
                    return R(0);
                case "MyThread.aspx":
                    return JsonSerializer.Serialize(threads.Where(t => t[0] == F("ServerId") && t[1] == F("Username")).Select(t => new { Subject = t[2], Message = t[3] }));
                case "ChangePassword.aspx":
                    if (u == null || u.Password != F("Password")) return R(u == null ? 33 : 3);
                    u.Password = F("NewPassword");
                    return R(0);
                case "AddPhone.aspx": case "AddEmail.aspx": case "AddDevice.aspx": case "DelDevice.aspx":
                    if (u == null || u.Password != F("Password")) return R(u == null ? 33 : device ? -2 : 29);
                    if (F(kind) == "" || kind == "Email" && !F(kind).Contains('@') || path == "DelDevice.aspx" && Bound() != F(kind)) return R(Bad(-6));
                    if (!device && F("Code") == "") return R(40);
                    if (path == "DelDevice.aspx") bound.Remove((u, kind)); else bound[(u, kind)] = F(kind);
                    return R(0);
                case "RestPhone.aspx": case "RestEmail.aspx": case "RestDevice.aspx":
                    // A new password through what the account has bound.
                    if (u == null) return R(33);
                    if (F(kind) == "" || Bound() != F(kind)) return R(Bad(-11));
                    if (!device && F("Code") == "") return R(40);
                    u.Password = F("Password");
                    return R(0);
            }
            return null;
        }

        static string R(int code) => "{\"ReturnCode\":" + code + "}";
    }
}
