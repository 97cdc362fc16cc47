// Stand-in for the game's account web service (own code): login.aspx over a small HTTP/1.1 handler, accounts in memory.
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
                // The other *.aspx that AccountHttp calls (SignUp, ChangePassword, serverlist, ...) come here later.
            }
            return null;
        }
    }
}
