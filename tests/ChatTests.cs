/*
 * Checks room chat: quick phrases from the talk panel, recorded voice clips, and how another
 * player's phrase or clip shows over his seat. Each test starts with EnterRoom, where a Bot
 * creates a room and the client enters its code on the lobby keypad. What the client raises is
 * read from the Bot's frame log, and the Bot's own RaiseEvent sends drive the incoming side.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using ALMETRA.Operations;
using ExitGames.Client.Photon;
using com.spring.paohuzi.socket;
using Xunit;

/// <summary>Quick phrases and voice in a room (D21-D23), the client and a bot in it.</summary>
public class ChatTests
{
    /// <summary>
    /// Room is the panel path used in calls; R is the prefix for its children.
    /// </summary>
    const string Room = Flow.Panels + "GameRoom/RoomPanel", R = Room + "/";

    /// <summary>The bot makes a room and the client joins it by its code, so the bot sits at the client's left (upFrame).</summary>
    static Bot EnterRoom(string name)
    {
        Bot bot = new Bot(name + "b");
        // The create response's ActorNr parameter holds the room code the keypad takes.
        string id = bot.Ask(OperationCode.CreateShareRoom, ParameterCode.Count, 10, ParameterCode.GameProperties, "{}").Parameters[(byte)ParameterCode.ActorNr].ToString();
        Flow.Login(name);
        Flow.Do("call " + Flow.Panels + "GameLobbyPanel openJoinRoom");
        foreach (char d in id) Flow.Do("call " + Flow.Panels + "GameLobbyPanel onClickNumble " + d);
        Assert.True(Flow.Until(() => Flow.Shows(R + "upFrame/nameLabel", name + "b")), "bot not seated");
        return bot;
    }

    [Fact]
    public void D21_PhraseIsSentAndASecondWithinThreeSecondsIsRefused()
    {
        Bot bot = EnterRoom("chat21");
        // The phrase gate must be open before the first send.
        Assert.True(Flow.Until(() => Game.game.isTalkText), "chat stays locked");
        Flow.Do("wait 100"); // a frame with the gate open, so the 3 s lock counts from the send
        Flow.Do("click " + R + "talkButton");
        Assert.True(Flow.Shows(R + "TalkPanel/ScrollView/Grid/item8", "下次再玩吧，我要走了。"));
        Flow.Do("click " + R + "TalkPanel/ScrollView/Grid/item2");
        Assert.Null(Flow.Find(R + "TalkPanel"));
        // The bot's first Chat event carries item2's phrase under key 45 and the text "1" under
        // key 22.
        Hashtable said = (Hashtable)bot.Event(EventCode.Chat).Parameters[(byte)ParameterCode.Data];
        Assert.Equal("快点吧，我等到花儿都谢了。", said[(byte)45]);
        Assert.Equal("1", said[(byte)22]);
        Assert.True(Flow.Until(() => Flow.Shows(R + "myFrame/talkTextPrefab", "快点吧")), "no own bubble");

        // A second phrase right away is refused with a popup, the panel closes, and after 300 ms
        // the bot still has exactly one Chat event.
        Flow.Do("click " + R + "talkButton");
        Flow.Do("click " + R + "TalkPanel/ScrollView/Grid/item3");
        Assert.True(Flow.Shows("UI Root/PopupsMessage", "你发送快捷聊天频率太快"));
        Assert.Null(Flow.Find(R + "TalkPanel"));
        Flow.Do("wait 300");
        Assert.Equal(1, bot.Count(Wire.Event, (byte)EventCode.Chat));
    }

    [Fact]
    public void D22_RecordedClipIsUploadedAndSent()
    {
        Bot bot = EnterRoom("chat22");
        Flow.Do("call " + Room + " startRecord");
        // Recording stays on for 1600 ms, by which time the recording mark must show.
        Flow.Do("wait 1600");
        Assert.NotNull(Flow.Find(R + "recordAudio/recordAudioSprite"));
        Flow.Do("call " + Room + " stopRecord");
        Wire.Frame sent = bot.Event(EventCode.Chat);
        Hashtable voice = (Hashtable)sent.Parameters[(byte)ParameterCode.Data];
        // The clip goes out under the client's own user id, as a file URI under key 19 that must
        // exist locally, with 1 under key 134.
        Assert.Equal(Game.game.myPlayer.UserId, sent.Parameters[(byte)ParameterCode.ActorNr]);
        Assert.Null(Flow.Find(R + "recordAudio"));
        Assert.True(File.Exists(new Uri((string)voice[(byte)19]).LocalPath));
        Assert.Equal(1, voice[(byte)134]);
    }

    [Fact]
    public void ReleaseBeforeTheRecordingStartsRecordsNothing()
    {
        EnterRoom("chat22t");
        // Stopping in the same frame as starting leaves the recorder off once 400 ms have passed.
        Flow.Do("call " + Room + " startRecord");
        Flow.Do("call " + Room + " stopRecord");
        Flow.Do("wait 400");
        Assert.False(YayaPhoneInput.getInstance().isRecordAudio);
    }

    [Fact]
    public void D23_PhraseAndVoiceOfAnotherShowOverHisSeat()
    {
        Bot bot = EnterRoom("chat23");
        // The bot raises code 22 with a phrase under key 45; the bubble shows in upFrame, the
        // bot's seat, and then goes away.
        bot.Send(OperationCode.RaiseEvent, ParameterCode.Code, (byte)22, ParameterCode.Data,
            new Dictionary<byte, object> { { 45, "不要走，决战到天亮！" }, { 22, "2" } });
        Assert.True(Flow.Until(() => Flow.Shows(R + "upFrame/talkTextPrefab", "不要走")), "no bubble");
        Assert.True(Flow.Until(() => Flow.Find(R + "upFrame/talkTextPrefab") == null), "bubble stays");

        // The clip file is named per process so the URI under key 19 points at a real file.
        string clip = Path.Combine(Path.GetTempPath(), "chat23-" + Environment.ProcessId + ".amr");
        File.WriteAllText(clip, "#!AMR\n");
        bot.Send(OperationCode.RaiseEvent, ParameterCode.Code, (byte)22, ParameterCode.Data,
            new Dictionary<byte, object> { { 19, new Uri(clip).AbsoluteUri }, { 22, 0 }, { 134, 4 } });
        // The mark shows the 4 sent under key 134 followed by an escaped quote.
        Assert.True(Flow.Until(() => Flow.Shows(R + "upFrame/soundOb/soundSeconds", "4\\\"")), "no voice mark");
        File.Delete(clip);
    }
}
