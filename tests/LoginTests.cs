extern alias srv;
using System;
using System.Collections;
using System.Net;
using System.Net.Sockets;
using com.spring.paohuzi;
using com.spring.paohuzi.socket;
using srv::Server;
using Xunit;

// Start-up, login, log-out and connection upkeep (jobs A2, A4, B1, B4) as a player goes through them.
public class LoginTests
{
    const string Login = Flow.Panels + "LoginPanel", Lobby = Flow.Panels + "GameLobbyPanel", Prompt = "UI Root/PromptPanel/";

    static bool Prompted(string text, int ms = 5000) =>
        Flow.Until(() => Flow.Find(Prompt + "CommonPrompt") != null && Flow.Shows(Prompt + "CommonPrompt", text), ms);

    [Fact]
    public void B1AccountLoginShowsThePlayerAndKeepsTheFields()
    {
        Flow.Login("b1user", "b1pw");
        Account a = Flow.Server.Accounts.Find(x => x.Name == "b1user");
        string lobby = Flow.Do("show " + Lobby);
        Assert.Contains("text=\"b1user\"", lobby);
        Assert.Contains("text=\"" + a.Money + "\"", lobby);
        Assert.Contains("uid:" + a.Id, lobby);
        // What the login screen fills its fields from at the next start.
        Assert.Equal(new[] { "b1user", "b1pw", Flow.Address, Flow.Web },
            new[] { SaveManager.GetUserName(), SaveManager.GetPassWord(), SaveManager.GetIP(), SaveManager.GetAccountHttp() });
    }

    [Theory]
    [InlineData(false, "提供的密码无效")]
    [InlineData(true, "无法连接到服务器")]
    public void B1LoginFailureShowsItsPrompt(bool serverDown, string text)
    {
        Flow.Login("b1fail", "right");
        Flow.Logout();
        Flow.Do("type " + Login + "/ipInputpws wrong");
        // A closed port stands for the stopped account service.
        if (serverDown) Flow.Do("type " + Login + "/ipInputAccountType http://127.0.0.1:" + FreePort() + "/");
        Flow.Do("call " + Login + " loginaa");
        Assert.True(Prompted(text));
        Assert.NotNull(Flow.Find(Login));
        Flow.Do("click " + Prompt + "CommonPrompt/OkButton");
    }

    [Fact]
    public void B4LogoutReturnsToTheLoginScreenForGood()
    {
        Flow.Login("b4user");
        Flow.Do("call " + Lobby + " evenLogout");
        Flow.Do("click " + Prompt + "ChoosePrompt/YesButton");
        Assert.True(Flow.Until(() => Flow.Find(Login) != null && Flow.Find(Lobby) == null));
        Assert.False(PhotonClient.isConnected);
        Assert.False(PhotonClient.isNeedConnect);
        Assert.Null(Flow.Server.Accounts.Find(x => x.Name == "b4user").Session);
    }

    [Fact]
    public void A2UpdateCheckWithoutAnswerLeavesTheLoginScreen()
    {
        Flow.Login("a2user");
        Flow.Logout();
        LoginPanel login = Game.game.loginPanel;
        login.waitPanel.SetActive(true);
        var doVersion = (Action<ArrayList>)Delegate.CreateDelegate(typeof(Action<ArrayList>), login, "doVersion");
        login.getVersionInformation(1, doVersion);
        Assert.True(Flow.Until(() => !login.waitPanel.activeSelf));
        Assert.NotNull(Flow.Find(Login));
        Assert.Null(Flow.Find(Prompt + "ChoosePrompt"));
    }

    /// <summary>Logs the client in to a server of its own on that port (after a warm-up login on the shared one).</summary>
    static void LogIn(GameServer server, int port, string user)
    {
        Flow.Login("a4warm");
        Flow.Logout();
        Flow.Do("type " + Login + "/ipInput 127.0.0.1:" + port);
        Flow.Do("type " + Login + "/ipInputAccountType http://127.0.0.1:" + server.WebPort + "/");
        Flow.Do("type " + Login + "/ipInput2 " + user);
        Flow.Do("call " + Login + " loginaa");
        Assert.True(Flow.Until(() => Flow.Find(Lobby) != null));
    }

    /// <summary>The stopped server comes back, on the same port, as a new one with its accounts.</summary>
    static void Restart(GameServer first, GameServer back)
    {
        back.Accounts.AddRange(first.Accounts);
        foreach (var t in first.Tokens) back.Tokens[t.Key] = t.Value;
        back.Start();
    }

    /// <summary>
    /// Pings are answered; a stopped server is retried, then noticed; the notice's button reconnects once the
    /// server is back. The retry count is cut to 1 and the ping interval to 100 ms (about 6 s in all).
    /// </summary>
    [Fact]
    public void A4ConnectionUpkeep()
    {
        int port = FreePort(), tries = PhotonClient.reConnectCount, heart = PhotonClient.heartTime;
        var first = new GameServer(port, 0);
        var back = new GameServer(port, 0);
        first.Start();
        try
        {
            LogIn(first, port, "a4user");
            PhotonClient.heartTime = 100;
            Flow.Until(() => false, 1500);
            Assert.True(PhotonClient.isConnected);

            PhotonClient.reConnectCount = 1;
            first.Stop();
            Assert.True(Flow.Until(() => Flow.Find(Prompt + "Loading") != null));
            Assert.True(Prompted("连接游戏失败，请检测您的网络或继续连接。", 8000), "no notice after the retries");
            Assert.Null(Flow.Find(Prompt + "Loading"));

            // The server comes back with its accounts; the notice's button logs in again.
            Restart(first, back);
            Flow.Do("click " + Prompt + "CommonPrompt/OkButton");
            Assert.True(Flow.Until(() => back.Accounts.Find(x => x.Name == "a4user").Session != null && Flow.Find(Prompt + "Loading") == null));
            Assert.NotNull(Flow.Find(Lobby));
            Flow.Logout();
        }
        finally
        {
            PhotonClient.reConnectCount = tries;
            PhotonClient.heartTime = heart;
            first.Stop();
            back.Stop();
        }
    }

    [Fact]
    public void A4DisconnectDropsTheScheduledRetry()
    {
        int port = FreePort();
        var first = new GameServer(port, 0);
        var back = new GameServer(port, 0);
        first.Start();
        try
        {
            LogIn(first, port, "a4drop");
            first.Stop();
            Assert.True(Flow.Until(() => Flow.Find(Prompt + "Loading") != null), "no retry");
            PhotonClient.disConnect();
            Restart(first, back);
            Flow.Until(() => false, 6500);
            Assert.False(PhotonClient.isConnected);
            Assert.Null(back.Accounts.Find(x => x.Name == "a4drop").Session);
        }
        finally
        {
            // Nothing answers a deliberate disconnect of a dropped link, so the spinner and the lobby stay.
            Game.game.connectLoading(false);
            Game.game.loginPanel.goCover();
            first.Stop();
            back.Stop();
        }
    }

    [Fact]
    public void A4SecondLoginPushesTheFirstOut()
    {
        Flow.Login("a4twice");
        using (new Bot("a4twice"))
        {
            Assert.True(Prompted("您的账号已在别处登录"));
            Assert.True(Flow.Until(() => Flow.Find(Login) != null && !PhotonClient.isConnected));
            Assert.False(PhotonClient.isNeedConnect);
            Flow.Do("click " + Prompt + "CommonPrompt/OkButton");
        }
    }

    static int FreePort()
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }
}
