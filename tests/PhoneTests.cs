/*
 * Drives the client through jobs that go through the phone's native plug-ins: messaging-app login
 * and its stored token, invite links, shop orders, sharing, and the battery and network icons.
 * Most tests first reach a known screen through ToLogin, OwnRoom or OpenShop, then act with
 * Flow.Do commands. Native swaps the handler that answers one plug-in method for the length of a
 * single action and then puts the earlier handler back. Printed captures console output to see
 * what the native side was asked to do. Wx reaches the SDK object that holds the stored token,
 * which the tests clear, seed or check.
 */
extern alias srv;
using System;
using System.IO;
using System.Linq;
using ALMETRA.Operations;
using com.spring.paohuzi.effect;
using UnityEngine;
using Xunit;

// The jobs that go through the phone's plug-ins (B2, C6, C11, D4, D5, D25), against Phone.cs and the OAuth stand-in.
public class PhoneTests
{
    const string Login = Flow.Panels + "LoginPanel", Lobby = Flow.Panels + "GameLobbyPanel", Shop = Flow.Panels + "ShopPanel",
        Room = Flow.Panels + "GameRoom/RoomPanel", Ok = "UI Root/PromptPanel/CommonPrompt/OkButton";

    /// <summary>
    /// Read anew through InitCallback on each use; the tests only call its token methods.
    /// </summary>
    static WeiXingSDk Wx => WeiXingSDk.InitCallback();

    /// <summary>The login screen with the server's fields filled in and no stored token.</summary>
    static void ToLogin()
    {
        // A test may start from the lobby or from a room left by an earlier test; either case is
        // logged out before the fields are typed.
        if (Flow.Find(Lobby) != null || Flow.Find(Flow.Panels + "GameRoom") != null) Flow.Logout();
        Flow.Do("type " + Login + "/ipInput " + Flow.Address);
        Flow.Do("type " + Login + "/ipInputAccountType " + Flow.Web);
        // Clearing the token makes loginGuest ask the app for a code instead of refreshing a
        // stored token, which the first part of B2 relies on.
        Wx.clearOAuth();
    }

    /// <summary>Runs the command, then frames until `expect` is printed (by the phone's stand-in); gives what was printed.</summary>
    static string Printed(string command, string expect)
    {
        // Console.Out is swapped for a StringWriter so that text printed during the command can be
        // searched. The finally puts the earlier writer back even when the command throws.
        TextWriter was = Console.Out;
        StringWriter w = new StringWriter();
        Console.SetOut(w);
        // Until stops as soon as expect appears or the wait runs out; on a timeout, the Assert
        // below reports everything that was captured.
        try { Flow.Do(command); Flow.Until(() => w.ToString().Contains(expect)); }
        finally { Console.SetOut(was); }
        Assert.True(w.ToString().Contains(expect), w.ToString());
        return w.ToString();
    }

    /// <summary>Logs in and makes a room from the lobby (C4); gives its id.</summary>
    static string OwnRoom(string name)
    {
        Flow.Login(name);
        Flow.Do("call " + Lobby + " openCreateRoom");
        Flow.Do("call " + Lobby + " createShareRoom");
        string id = null;
        Assert.True(Flow.Until(() =>
        {
            // The room found is the first one on the server owned by this name. It only counts
            // once the room panel shows the same id, which means the client has entered it.
            lock (Flow.Server) id = Flow.Server.Rooms.Values.FirstOrDefault(r => r.Owner.Name == name)?.Id.ToString();
            return id != null && Flow.Find(Room + "/roomdIdLabel") != null && Flow.Shows(Room + "/roomdIdLabel", id);
        }), "no room");
        return id;
    }

    /// <summary>Runs the action with the phone's plug-in method answering as given.</summary>
    static void Native(string method, Func<AndroidJavaObject, object[], object> answer, Action run)
    {
        // The earlier handler is kept and restored in finally, so the override lasts only for run,
        // even if an assertion inside it fails.
        var was = AndroidJavaObject.handlers[method];
        AndroidJavaObject.handlers[method] = answer;
        try { run(); }
        finally { AndroidJavaObject.handlers[method] = was; }
    }

    [Fact]
    public void B2MessagingAppLoginThenByItsStoredTokenUntilLogOut()
    {
        ToLogin();
        Flow.Do("call " + Login + " loginGuest");
        Assert.True(Flow.Until(() => Flow.Find(Lobby) != null), "no lobby");
        // An account made through the app has a nickname starting with wx; name is kept to compare
        // with the second login.
        string name = Flow.Do("show " + Lobby + "/nickNameLabel");
        Assert.Contains("\"wx", name);
        Assert.True(Wx.isOAuth());

        // With the token stored, the app is not asked again: the token is refreshed, for the same account.
        Flow.Logout();
        // Any call to getWxCode now throws, so reaching the lobby proves that the stored token
        // alone logged in.
        Native("getWxCode", (o, a) => throw new InvalidOperationException("asked the app"), () =>
        {
            Flow.Do("call " + Login + " loginGuest");
            Assert.True(Flow.Until(() => Flow.Find(Lobby) != null), "no lobby by the stored token");
        });
        Assert.Equal(name, Flow.Do("show " + Lobby + "/nickNameLabel"));

        // A log-out through the lobby's confirm dialog is checked to drop the stored token.
        Flow.Do("call " + Lobby + " evenLogout");
        Flow.Do("click UI Root/PromptPanel/ChoosePrompt/YesButton");
        Assert.True(Flow.Until(() => Flow.Find(Login) != null), "no login screen");
        Assert.False(Wx.isOAuth());
    }

    [Theory]
    [InlineData("-1", null)]     // the user cancels in the app
    [InlineData("bad", null)]    // the service refuses the code
    [InlineData(null, "stale")]  // the service refuses the stored token, which is dropped
    public void B2RefusedAuthorisationOnlyClosesTheWait(string code, string stored)
    {
        ToLogin();
        if (stored != null) Wx.saveRefreshToken(stored);
        // The handler answers the way the app would: it sends code back to the SDK object by
        // SendMessage and returns nothing. In the stored-token case a token is tried first, so
        // this code may never be asked for.
        Native("getWxCode", (o, a) => { GameObject.Find("(WeiXingSDk)").SendMessage("getWxCodeCallBack", code); return null; }, () =>
        {
            Flow.Do("call " + Login + " loginGuest");
            // The wait panel closing marks the end of the attempt; the lines below check that it
            // ended without a lobby.
            Assert.True(Flow.Until(() => Flow.Find(Login + "/waitPanel") == null), "still waiting");
        });
        // The extra 200 ms gives a late switch to the lobby time to show before the asserts run.
        Flow.Do("wait 200");
        Assert.NotNull(Flow.Find(Login));
        Assert.Null(Flow.Find(Lobby));
        // In every case no token is left: a refused token is dropped, and a refused code stores
        // none.
        Assert.False(Wx.isOAuth());
    }

    [Fact]
    public void C6TappedInviteLinkJoinsTheRoom()
    {
        Bot owner = new Bot("c6owner");
        // CreateShareRoom with Count 10 answers with the new room's id under ActorNr.
        object id = owner.Ask(OperationCode.CreateShareRoom, ParameterCode.Count, 10).Parameters[(byte)ParameterCode.ActorNr];
        Flow.Login("c6guest");
        // mLinkUri takes the link's query as JSON, with roomId as a string, the way the plug-in
        // hands it over when a link is tapped.
        Flow.Do("call UI Root/SplPlugins mLinkUri {\"roomId\":\"" + id + "\",\"myCode\":\"0\"}");
        Assert.True(Flow.Until(() => Flow.Find(Room + "/roomdIdLabel") != null && Flow.Shows(Room + "/roomdIdLabel", id.ToString())), "not in the linked room");
    }

    [Theory]
    [InlineData("12345")]   // shorter than 6
    [InlineData("12345a")]  // not a number
    public void C6BadLinkCodeIsIgnored(string code)
    {
        int joins = 0;
        // joins counts the JoinShareRoom replies the client hears. The listener is removed in
        // finally so it cannot count in later tests.
        Action<int, com.spring.paohuzi.socket.PhotonData> joined = (c, d) => joins++;
        Flow.Login("c6bad");
        com.spring.paohuzi.socket.PhotonClient.addOpListener(OperationCode.JoinShareRoom, joined);
        try
        {
            Flow.Do("call UI Root/SplPlugins mLinkUri {\"roomId\":\"" + code + "\"}");
            // 300 ms gives a join, if one had been sent, time to be answered.
            Flow.Do("wait 300");
        }
        finally { com.spring.paohuzi.socket.PhotonClient.removeOpListener(OperationCode.JoinShareRoom, joined); }
        Assert.Equal(0, joins);
        // No loading overlay shows in the lobby either, so no join was started.
        Assert.Null(Flow.Find(Lobby + "/lodingOb"));
    }

    /// <summary>Logs in, binds a code (C9) and opens the shop (C10).</summary>
    static srv::Server.Account OpenShop(string name)
    {
        Bot agent = new Bot(name + "agent");
        Flow.Login(name);
        // The code bound is the id of a bot account made for that purpose.
        Flow.Do("type " + Lobby + "/codeDialog/codeInput " + agent.Id);
        Flow.Do("call " + Lobby + " setAgentCode");
        Assert.True(Flow.Until(() => Flow.Find(Ok) != null), "no answer to the code");
        // Ok is clicked so the answer's prompt no longer covers the lobby when goShop is called.
        Flow.Do("click " + Ok);
        Flow.Do("call " + Lobby + " goShop");
        Assert.True(Flow.Until(() => Flow.Find(Shop) != null), "no shop");
        Flow.Do("wait 100");
        // The server's own account is returned so tests can compare its money before and after.
        lock (Flow.Server) return Flow.Server.Accounts.Find(a => a.Name == name);
    }

    [Fact]
    public void C11OrdersAreAnsweredUnpaid()
    {
        srv::Server.Account buyer = OpenShop("c11buyer");
        long money = buyer.Money;
        Flow.Do("call " + Shop + " chooseMoney 50");
        // Choosing 50 shows 500 on the mango label, ten per unit; C11TypedAmountPicksItsToggle
        // checks the same rule.
        Assert.True(Flow.Shows(Shop + "/mangoLabel", "\"500\""));
        // The two pay methods are told apart by payId 2 and 1, and each printed order carries the
        // chosen or typed amount.
        Printed("call " + Shop + " PayWeiXing", "\"payId\":2,\"amount\":50}: unpaid");
        Flow.Do("type " + Shop + "/codeInput 6");
        Printed("call " + Shop + " PayZhifubao", "\"payId\":1,\"amount\":6}: unpaid");
        // An unpaid answer closes the shop's wait and shows the failure prompt.
        Assert.Null(Flow.Find(Shop + "/waitShop"));
        Assert.True(Flow.Shows("UI Root/PromptPanel/CommonPrompt", "充值失败"));
        Printed("call " + Lobby + " createOrder", "unpaid");
        Flow.Do("wait 200");
        Flow.Do("click " + Ok);
        // Money is unchanged both on the server and on the lobby label, because nothing was paid.
        Assert.Equal(money, buyer.Money);
        Assert.True(Flow.Shows(Lobby + "/moneyLabel", "\"" + money + "\""));
    }

    /// <summary>
    /// A typed 5000 is cut to 1000 and selects toggle 4; a typed 20 matches a preset and selects
    /// toggle 2.
    /// </summary>
    [Theory]
    [InlineData("5000", "1000", 4)]  // capped
    [InlineData("20", "20", 2)]      // a preset
    public void C11TypedAmountPicksItsToggle(string typed, string kept, int toggle)
    {
        // Each case uses its own account, named after the typed amount, so the two runs do not
        // share a buyer.
        OpenShop("c11amount" + typed);
        Flow.Do("type " + Shop + "/codeInput " + typed);
        Flow.Do("call " + Shop + " submitCode");
        Assert.True(Flow.Shows(Shop + "/codeInput", "\"" + kept + "\""));
        // The mango label shows ten times the kept amount, written as kept followed by a 0; for
        // example, 20 gives 200.
        Assert.True(Flow.Shows(Shop + "/mangoLabel", "\"" + kept + "0\""));
        Assert.True(Flow.Shows(Shop + "/toggleList_" + toggle, "value=true"));
    }

    [Fact]
    public void D4InviteSharesTheRoomLinkThenToTheChosenTarget()
    {
        string id = OwnRoom("d4user");
        string link = "http://a.mlinks.cc/YOUR_MLINK_KEY?roomId=" + id + "&myCode=0 | 来米跑得快(房号：" + id + ") | 我在来米跑得快：";
        // shareText sends the room's link, title and text, joined by " | ", to target 1; picking
        // type 0 on the share panel sends the same text to target 0.
        Printed("call " + Room + " shareText", "Shared to 1: " + link);
        Printed("call UI Root/sharePanel chooseShareType 0", "Shared to 0: " + link);
    }

    [Fact]
    public void D5ScreenshotIsCapturedThenShared()
    {
        OwnRoom("d5user");
        // The expected print names the capture file under persistentDataPath, followed by its size
        // as printed.
        string shot = Application.persistentDataPath + "/shareShot.PNG | 0 bytes";
        Printed("call " + Room + " shareImg", "Shared to 1: " + shot);
        Printed("call UI Root/sharePanel chooseShareType 0", "Shared to 0: " + shot);
    }

    [Fact]
    public void D25BatteryAndNetworkIconsReadTheDevice()
    {
        // getBattery answers 37 only while the room is being made; the icon keeps that reading and
        // shows it as a fill of 0.37.
        Native("getBattery", (o, a) => 37, () => OwnRoom("d25user"));
        BatteryNet icons = GameObject.Find(Room + "/BatteryNet").GetComponent<BatteryNet>();
        Assert.Equal(0.37f, icons.batterySprite.fillAmount, 3);
        Assert.True(Flow.Shows(Room + "/BatteryNet/NetSprite", "MG75"));
    }
}
