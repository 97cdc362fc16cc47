/*
 * Opens the settings panel inside a share room and checks that each switch really changes sound,
 * music, dialect, table background and vibration there. Bomb puts another seat's bomb on the
 * table, so the audio state becomes visible. The vibration test also rigs the server room's deck
 * and seats two bots, so the bombs are played at a known turn.
 */
extern alias srv;
using System.Collections.Generic;
using System.Linq;
using ALMETRA.Operations;
using com.spring.paodekuai;
using com.spring.paodekuai.card;
using com.spring.paohuzi.domain;
using com.spring.paohuzi.socket;
using srv::Server;
using UnityEngine;
using Xunit;

/// <summary>E1–E3: the settings panel opened in a room, and what its switches change there.</summary>
public class SettingsTests
{
    const string S = "UI Root/SettingsPanel/", Room = Flow.Panels + "GameRoom/RoomPanel";

    static void OpenInRoom(string name)
    {
        Flow.Login(name);
        Flow.Do("call " + Flow.Panels + "GameLobbyPanel createShareRoom");
        Assert.True(Flow.Until(() => Flow.Find(Room) != null), "no room");
        Tap(Room + "/settingButton");
    }

    /// <summary>
    /// A click counts as done only when Flow.Do prints nothing for it.
    /// </summary>
    static void Tap(string path) => Assert.Equal("", Flow.Do("click " + path));

    /// <summary>Another seat's bomb of four 3s, as the room shows a play.</summary>
    static void Bomb()
    {
        PlayerData p = new PlayerData { UserId = -1, myPlayCardType = 6 };
        // Ids 2 + 13 * i for i = 0 to 3 give the same number in all four suits.
        for (int i = 0; i < 4; i++) p.playCardList.Add(new Card(2 + 13 * i));
        GameObject.Find(Room).GetComponent<RoomPanel>().refreshDesktop(p, true, true);
    }

    [Theory]
    [InlineData("Sound", "Music", "stopped volume 0", "stopped volume 1")]
    [InlineData("Music", "Music", "playing volume 0", "playing volume 1")]
    [InlineData("Dialect", "Music", "_0 at 1", "_1 at 1")]
    [InlineData("Background", Room + "/backGround0", "_0\"", "_1\"")]
    public void SwitchTurnsItsSettingOffAndOn(string type, string shown, string off, string on)
    {
        OpenInRoom("e1" + type);
        // Resets a switch left off by an earlier run, so every case starts from the same state.
        if (Flow.Shows(S + type, "offOb")) Tap(S + type + "/offOb");
        // Tapping the shown onOb turns the setting off and swaps the switch to offOb; the bomb
        // then shows the effect.
        Tap(S + type + "/onOb");
        Bomb();
        Assert.True(Flow.Shows(S + type, "offOb") && Flow.Shows(shown, off));
        Tap(S + type + "/offOb");
        Bomb();
        Assert.True(Flow.Shows(S + type, "onOb") && Flow.Shows(shown, on));
        Tap(S + "CloseButton");
    }

    [Fact]
    public void MusicAfterAFirstSoundPlaysAtTheSavedVolume()
    {
        _ = Flow.Server;
        MyTools.musicVolume = 0;
        MyTools.soundVolume = 1;
        // A new start whose first audio is a sound: the sound makes the "Music" object.
        UnityEngine.Object.DestroyImmediate(GameObject.Find("Music"));
        // Clears the remembered track name, as on a fresh start.
        MyTools.curMusicName = string.Empty;
        MyTools.PlaySound("Audio/sound/choose");
        MyTools.PlayMusic("Audio/Music/cover_1", true);
        // The music must start at the saved volume of 0, even though the sound created the object
        // at sound volume 1.
        Assert.True(Flow.Shows("Music", "cover_1 playing loop volume 0"));
        MyTools.musicVolume = 1;
    }

    [Fact]
    public void BackgroundToggleChangesTheTableAtOnce()
    {
        OpenInRoom("e2set");
        Tap(S + "Background/toggleList_2");
        Assert.True(Flow.Shows(Room + "/backGround0", "BJ2_"));
        Tap(S + "Background/toggleList_0");
        // The new table appears on backGround1 this time, and choosing toggle 0 clears toggle 2.
        Assert.True(Flow.Shows(Room + "/backGround1", "BJ0_") && Flow.Shows(S + "Background/toggleList_2", "value=false"));
        Tap(S + "CloseButton");
    }

    [Fact]
    public void BombInTheRoomVibratesOnlyWhenVibrationIsOn()
    {
        OpenInRoom("e3set");
        RoomPanel panel = GameObject.Find(Room).GetComponent<RoomPanel>();
        Room r;
        // The server's rooms are read under a lock on the server object.
        lock (Flow.Server) r = Flow.Server.Rooms[Game.game.shareRoomdId];
        r.Options[(byte)ParameterCode.StartCard] = 0;
        // Bot A holds ♠3 and two bombs (four 6s, four 7s) and leads; nothing in the client's hand beats a bomb.
        byte[] six = { 5, 18, 31, 44 }, seven = { 6, 19, 32, 45 };
        List<byte> rest = Enumerable.Range(0, 52).Select(i => (byte)i).Where(i => i != 2 && !six.Contains(i) && !seven.Contains(i) && i != 14 && i != 27 && i != 39 && i != 40).ToList();
        // Deck positions 16 to 24 hold code 2 and both bombs, the nine cards the comment above
        // gives bot A.
        r.Deck = rest.Take(16).Append((byte)2).Concat(six).Concat(seven).Concat(rest.Skip(16)).ToList();
        Bot a = new Bot("e3setA"), b = new Bot("e3setB");
        foreach (Bot bot in new[] { a, b })
        {
            Assert.Equal(0, bot.Ask(OperationCode.JoinShareRoom, ParameterCode.ItemId, r.Id).ReturnCode);
            Assert.True(Flow.Until(() => panel.playerDict.ContainsKey(bot.Id)));
        }
        Flow.Do("call " + Room + " readyShareRoom");
        a.Ask(OperationCode.ReadyShareRoom);
        b.Ask(OperationCode.ReadyShareRoom);
        Assert.True(Flow.Until(() => r.Turn?.Id == a.Id && panel.curState == RoomPanel.STATE_ROUND_PLAYERING, 10000), "no deal");
        // Taken after the deal, so only vibrations caused by the bombs below are counted.
        int n = Handheld.vibrateCount;
        a.Ask(OperationCode.Play, ParameterCode.CardCodes, six);
        Assert.True(Flow.Until(() => Handheld.vibrateCount == n + 1), "no vibration");
        // Tapping VibrateOn switches vibration off, matching the onOb/offOb pattern of the other
        // switches.
        Tap(S + "VibrateOn");
        // A new start with the same data: MyTools has not read the saved setting yet, as in a fresh process.
        foreach (var (field, value) in new[] { ("mVibrateLoaded", false), ("mIsOnVibrate", true) })
            typeof(MyTools).GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, value);
        // B passes by answering with no cards, which returns the lead to A.
        Assert.True(Flow.Until(() => r.Turn?.Id == b.Id));
        b.Ask(OperationCode.Contact, ParameterCode.CardCodes, new byte[0]);
        Assert.True(Flow.Until(() => r.Turn?.Id == a.Id));
        a.Ask(OperationCode.Play, ParameterCode.CardCodes, seven);
        Assert.True(Flow.Until(() => panel.playCardNumber == 4));
        // The second bomb must not vibrate, so MyTools must have read the saved off setting after
        // the reset above.
        Assert.Equal(n + 1, Handheld.vibrateCount);
        // Turns vibration back on, so later tests start with it enabled.
        Tap(S + "VibrateOff");
        Tap(S + "CloseButton");
    }
}
