extern alias srv;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using ALMETRA.Operations;
using ExitGames.Client.Photon;
using srv::Server;
using UnityEngine;
using Xunit;

// One client scene and one server stand-in serve every flow test, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The client as the start builds it, driven by typed commands, against a server stand-in run
/// in-process on free ports; Bot is another player on the wire.
/// </summary>
public static class Flow
{
    public const string Panels = "UI Root/Panels/";
    static GameServer server;

    public static GameServer Server
    {
        get
        {
            if (server == null)
            {
                server = new GameServer(0, 0);
                server.Start();
                // The fixed hosts of the messaging app and the forum go to the server stand-in.
                Environment.SetEnvironmentVariable("WWW_HOSTS", "api.weixin.qq.com=127.0.0.1:" + server.WebPort + ",login.cardgame.example=127.0.0.1:" + server.WebPort);
                Application.persistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "flow-" + Environment.ProcessId);
                Program.Build();
            }
            return server;
        }
    }

    public static string Address => "127.0.0.1:" + Server.GamePort;
    public static string Web => "http://127.0.0.1:" + Server.WebPort + "/";

    /// <summary>Runs one typed command, as a player types it.</summary>
    public static string Do(string command)
    {
        _ = Server;
        return Player.Command(command);
    }

    /// <summary>Runs frames until the condition holds; false after the time is up.</summary>
    public static bool Until(Func<bool> done, int ms = 5000)
    {
        _ = Server;
        DateTime end = DateTime.Now.AddMilliseconds(ms);
        while (!done())
        {
            if (DateTime.Now > end) return false;
            Player.Frame();
            Thread.Sleep(5);
        }
        return true;
    }

    public static GameObject Find(string path)
    {
        GameObject go = GameObject.Find(path);
        return go != null && go.activeInHierarchy ? go : null;
    }

    public static bool Shows(string path, string text) => Do("show " + path).Contains(text);

    /// <summary>Logs in by account from the login screen, as B1 does, and waits for the lobby.</summary>
    public static void Login(string name, string password = "pw")
    {
        if (Find(Panels + "GameLobbyPanel") != null || Find(Panels + "GameRoom") != null) Logout();
        Do("type " + Panels + "LoginPanel/ipInput " + Address);
        Do("type " + Panels + "LoginPanel/ipInputAccountType " + Web);
        Do("type " + Panels + "LoginPanel/ipInput2 " + name);
        Do("type " + Panels + "LoginPanel/ipInputpws " + password);
        Do("call " + Panels + "LoginPanel loginaa");
        Assert.True(Until(() => Find(Panels + "GameLobbyPanel") != null || Find(Panels + "GameRoom") != null), "no lobby after login");
    }

    /// <summary>Leaves whatever screen is shown for the login screen (B4).</summary>
    public static void Logout()
    {
        com.spring.paohuzi.socket.UserClient.loginOut();
        Until(() => Find(Panels + "LoginPanel") != null);
        Do("wait 100");
    }
}

/// <summary>A player on the wire: logs in through the account service and the game server.</summary>
public class Bot : IDisposable
{
    readonly TcpClient tcp = new TcpClient();
    readonly List<Wire.Frame> frames = new List<Wire.Frame>();
    public int Id;

    public Bot(string name, string password = "pw")
    {
        var http = new System.Net.Http.HttpClient();
        var form = new System.Net.Http.FormUrlEncodedContent(new Dictionary<string, string> { { "username", name }, { "password", password } });
        string json = http.PostAsync(Flow.Web + "login.aspx", form).Result.Content.ReadAsStringAsync().Result;
        string token = System.Text.Json.JsonDocument.Parse(json).RootElement.GetProperty("Token").GetProperty("Id").ToString();
        tcp.Connect("127.0.0.1", Flow.Server.GamePort);
        new Thread(() =>
        {
            try { Wire.Frame f; while ((f = Wire.Receive(tcp.GetStream())) != null) lock (frames) frames.Add(f); }
            catch (Exception) { } // the bot was disposed
        }) { IsBackground = true }.Start();
        Id = Convert.ToInt32(Ask(OperationCode.LoginNew, ParameterCode.Password, token).Parameters[(byte)ParameterCode.ActorNr]);
    }

    public void Send(OperationCode op, params object[] kv)
    {
        var p = new Dictionary<byte, object>();
        for (int i = 0; i < kv.Length; i += 2) p[Convert.ToByte(kv[i])] = kv[i + 1];
        Wire.Send(tcp.GetStream(), new Wire.Frame { Kind = Wire.Request, Code = (byte)op, Parameters = p });
    }

    /// <summary>Sends a request and waits for its response.</summary>
    public Wire.Frame Ask(OperationCode op, params object[] kv)
    {
        int seen = Count(Wire.Response, (byte)op);
        Send(op, kv);
        return Wait(Wire.Response, (byte)op, seen);
    }

    public Wire.Frame Event(EventCode code, int after = 0) => Wait(Wire.Event, (byte)code, after);

    public int Count(byte kind, byte code)
    {
        lock (frames) return frames.Count(f => f.Kind == kind && f.Code == code);
    }

    /// <summary>Waits (running the client's frames meanwhile) for the frame of that kind and code after the first `after`.</summary>
    public Wire.Frame Wait(byte kind, byte code, int after = 0)
    {
        Wire.Frame found = null;
        Assert.True(Flow.Until(() =>
        {
            lock (frames) found = frames.Where(f => f.Kind == kind && f.Code == code).Skip(after).FirstOrDefault();
            return found != null;
        }), "no frame " + kind + "/" + code);
        return found;
    }

    public void Dispose() => tcp.Close();
}
