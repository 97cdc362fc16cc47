/*
 * Drives the running scene through Flow and checks its own parts: the start screen, the room's
 * play effects, message and touch dispatch, the popup stack and the saved login fields. Two tests
 * instead start a separate client process, type console commands into it and read what it prints.
 * Several tests read Flow.Server first, which has to be done before they touch scene objects.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using com.spring.garnotix.units;
using com.spring.paodekuai;
using com.spring.paohuzi.domain;
using garnotix.units;
using UnityEngine;
using Xunit;

/// <summary>The scene's own components (start screen, room effects) and the utilities they rest on.</summary>
public class SceneTests
{
    const string Effects = Flow.Panels + "GameRoom/RoomPanel/effectPanel";
    /// <summary>
    /// Collects what the listeners saw; xUnit makes a new class instance for each test, so every
    /// test starts with an empty list.
    /// </summary>
    readonly List<string> seen = new List<string>();

    /// <summary>Starts the client program on a fresh data folder, types the lines and gives what it printed until it ended.</summary>
    static string Client(params string[] lines)
    {
        // Input and output are both redirected, so the test can type commands and read the printed
        // scene.
        var start = new System.Diagnostics.ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
        start.ArgumentList.Add(typeof(Program).Assembly.Location);
        // Each run gets a new folder under the temp path, so the client starts with no saved data.
        start.ArgumentList.Add(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "boot-" + Guid.NewGuid()));
        // Maps the client's host names to Flow's game address and to the local web port, so its
        // requests reach the test server.
        start.Environment["WWW_HOSTS"] = "s1.pdk.gamehost.example=" + Flow.Address + ",ucenter.gamehost.example=127.0.0.1:" + Flow.Server.WebPort;
        using var client = System.Diagnostics.Process.Start(start);
        // Output is read asynchronously before any input is written, so a full output pipe cannot
        // block the client while the test is still writing.
        var output = client.StandardOutput.ReadToEndAsync();
        foreach (string line in lines) client.StandardInput.WriteLine(line);
        // The typed lines must end the client within 30 seconds, either through quit or through a
        // click that quits.
        Assert.True(client.WaitForExit(30000), "the client did not end");
        return output.Result;
    }

    [Fact]
    public void A1TheClientStartsOnTheLoginScreen()
    {
        string shown = Client("wait 300", "show UI Root/Panels", "quit");
        Assert.Contains("versionLabel [UILabel text=\"V1.7\"]", shown);
        Assert.DoesNotContain("GameLobbyPanel", shown);
    }

    [Fact]
    public void A3EscapeAsksThenYesQuits()
    {
        // No quit command is typed: the YesButton click has to end the process itself, or the exit
        // wait in Client fails.
        string shown = Client("wait 300", "key Escape", "wait 100", "show UI Root/PromptPanel/ChoosePrompt", "click UI Root/PromptPanel/ChoosePrompt/YesButton");
        Assert.Contains("你确认要退出游戏？", shown);
    }

    [Fact]
    public void StartScreenMakesItsStarsAnewOnEachReturn()
    {
        Flow.Login("scene1");
        Flow.Logout();
        // After logging in and out, the login background is checked for 10 to 14 StarItem
        // children.
        int stars = Regex.Matches(Flow.Do("show " + Flow.Panels + "LoginPanel/Background"), "StarItem").Count;
        Assert.InRange(stars, 10, 14);
    }

    [Fact]
    public void RoomPlayEffectsShowAndClearThemselves()
    {
        Flow.Login("scene2");
        Flow.Do("call " + Flow.Panels + "GameLobbyPanel openCreateRoom");
        Flow.Do("call " + Flow.Panels + "GameLobbyPanel createShareRoom");
        Assert.True(Flow.Until(() => Flow.Find(Flow.Panels + "GameRoom") != null));
        // Each play below is placed at seat 0 with five cards (ids 0 to 4), and only the effect
        // chosen by its type is checked.
        RoomPanel room = Flow.Find(Flow.Panels + "GameRoom/RoomPanel").GetComponent<RoomPanel>();
        // Bomb, consecutive pairs, plane, straight.
        foreach (int type in new[] { 6, 3, 5, 2 })
        {
            PlayerData play = new PlayerData { UserId = room.playerSedIds[0], myPlayCardType = type };
            for (int i = 0; i < 5; i++) play.playCardList.Add(new com.spring.paodekuai.card.Card(i));
            room.refreshDesktop(play, false, true);
        }
        string shown = Flow.Do("show " + Effects);
        foreach (string name in new[] { "zhadan", "liandui", "feijidaichibang", "shunzi_" }) Assert.Contains(name + "(Clone)", shown);
        // The spawned effect clones must remove themselves from effectPanel within 8 seconds.
        Assert.True(Flow.Until(() => !Flow.Shows(Effects, "(Clone)"), 8000));
    }

    [Theory]
    [InlineData(typeof(DiamondEffect))]
    [InlineData(typeof(com.spring.paohuzi.effect.EatCardEffect))]
    public void EffectGoesWhenDisabled(Type type)
    {
        // Flow.Server is read only to run its getter; the value is discarded.
        _ = Flow.Server;
        GameObject go = new GameObject("effect");
        go.AddComponent(type);
        Player.Frame();
        go.SetActive(false);
        Player.Frame();
        // A destroyed Unity object compares as false, so this checks that disabling the effect
        // destroyed its GameObject within one frame.
        Assert.False(go);
    }

    [Fact]
    public void MessagesGoAtOnceOrNextFrameAndNotToRemovedListeners()
    {
        _ = Flow.Server;
        // Records the type followed by the first argument, so dispatching "scene" with 1 adds
        // "scene1".
        Action<Message> listener = m => seen.Add(m.type + m.args[0]);
        GameObject owner = new GameObject("owner");
        MessageManager.addListener("scene", listener);
        MessageManager.addListener("scene", () => seen.Add("bound"), owner);
        MessageManager.dispatch("scene", 1);
        MessageManager.dispatchAsyn("scene", 2);
        // dispatch reaches both listeners at once, while dispatchAsyn has not delivered 2 yet.
        Assert.Equal(new[] { "scene1", "bound" }, seen);
        // Destroying the owner before the next frame means the listener bound to it must not
        // receive the queued message, so only "scene2" is added.
        UnityEngine.Object.DestroyImmediate(owner);
        Assert.True(Flow.Until(() => seen.Count == 3));
        Assert.Equal("scene2", seen[2]);
        MessageManager.removeListener("scene", listener);
        MessageManager.dispatch("scene", 3);
        // After removeListener, and with the owner gone, a third dispatch adds nothing.
        Assert.Equal(3, seen.Count);
    }

    void First(EventMessage m) { seen.Add("first"); }
    /// <summary>
    /// Writes "second" only if the message's target chain has the previous entry pointing at this
    /// instance and find locates it, then sets stop so later listeners are skipped.
    /// </summary>
    void Second(EventMessage m) { seen.Add(m.target.prev.target == this && m.find(this) ? "second" : "no chain"); m.stop = true; }
    void Third() { seen.Add("third"); }

    [Fact]
    public void TouchEventsReachEachListenerOnceAlongTheTargetChainUntilStopped()
    {
        TouchManager.addEventListener(EventMessageType.onDrag, First);
        // First is registered twice, yet "first" must appear once, so a repeated registration is
        // ignored.
        TouchManager.addEventListener(EventMessageType.onDrag, First);
        TouchManager.addEventListener(EventMessageType.onDrag, Second);
        TouchManager.addEventListener(EventMessageType.onDrag, Third);
        TouchManager.dispatch.dispatch("onDrag");
        // The second dispatch must add nothing, so the test expects removal with a null handler to
        // clear every onDrag listener.
        TouchManager.removeEventListener(EventMessageType.onDrag, (Action)null);
        TouchManager.dispatch.dispatch("onDrag");
        Assert.Equal(new[] { "first", "second" }, seen);
    }

    [Fact]
    public void PopupsStackNewestLowestAndDropARepeatWhileItShows()
    {
        _ = Flow.Server;
        Transform popups = GameObject.Find("PopupsMessage").transform;
        // A popup left by an earlier test would shift the positions, so the test waits for it to
        // leave before counting.
        Flow.Until(() => !Flow.Shows("UI Root/PopupsMessage", "msgObj")); // an earlier test's popup leaves first
        int n = popups.childCount;
        PopupsMessage.PopupsMsg("popup one", 0.1f);
        PopupsMessage.PopupsMsg("popup two", 0.1f);
        // Repeating "popup two" while it still shows adds no child, so the count rises by 2, not
        // 3.
        PopupsMessage.PopupsMsg("popup two", 0.1f);
        Assert.Equal(n + 2, popups.childCount);
        Flow.Do("wait 150");
        // The older popup sits 44 units higher and the newest sits at y = 0.
        Assert.Equal(new[] { 44f, 0f }, new[] { popups.GetChild(n).localPosition.y, popups.GetChild(n + 1).localPosition.y });
        Assert.True(Flow.Until(() => !Flow.Shows("UI Root/PopupsMessage", "msgObj")));
        Assert.Equal(0, popups.childCount); // a popup that has left is gone, not kept hidden
        PopupsMessage.PopupsMsg("popup two", 0.1f);
        // Once the earlier "popup two" has gone, the same text may show again.
        Assert.True(Flow.Shows("UI Root/PopupsMessage", "popup two"));
    }

    static string[] Saved() => new[] { SaveManager.GetUserName(), SaveManager.GetPassWord(), SaveManager.GetIP(), SaveManager.GetAccountHttp() };

    static void Save(string[] v)
    {
        SaveManager.SaveUserName(v[0]);
        SaveManager.SavePassWord(v[1]);
        SaveManager.SaveIP(v[2]);
        SaveManager.SaveAccountHttp(v[3]);
    }

    [Fact]
    public void SavedLoginFieldsComeBackAndMissingOnesFallBack()
    {
        _ = Flow.Server;
        // Keeps the current values so that Save(kept) can restore them for later tests.
        string[] kept = Saved();
        foreach (string key in new[] { SaveManager.KEY_USERNAME, SaveManager.KEY_PASSWORD, SaveManager.KEY_IP, SaveManager.KEY_HTTP }) PlayerPrefs.DeleteKey(key);
        // With the keys deleted, user name and password read as empty, while IP and account URL
        // fall back to fixed defaults.
        Assert.Equal(new[] { "", "", "s1.pdk.gamehost.example:4530", "http://ucenter.gamehost.example/" }, Saved());
        Save(new[] { "ann", "pw9", "127.0.0.1:9", "http://127.0.0.1:9/" });
        Assert.Equal(new[] { "ann", "pw9", "127.0.0.1:9", "http://127.0.0.1:9/" }, Saved());
        Save(kept);
    }
}
